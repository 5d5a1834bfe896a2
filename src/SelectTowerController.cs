/*
 * Shows the tower selection buttons, marking each tower as unlocked or locked and as placed in a
 * slot or not, using the user's TowerUnlocked data. A single click remembers the selected button.
 * ClickOK or a double click hides the panel and asks MapConfirmController to place that tower in
 * its chosen slot.
 */
using UnityEngine;
using AlienDemons.Data;
using System.Collections.Generic;
using DG.Tweening;

public class SelectTowerController : MonoBehaviour
{
		public TransitionalObject transitSelectTower;

        #region Dictionary Towers     
        [SerializeField] public SelectTowerButton[] towers;
		/// <summary>
		/// A value of -1 means no button has been chosen, so ClickOK only hides the panel.
		/// </summary>
		private int _curSelectIndex = -1;
        #endregion

    void Start()
    {
		
    }

    public void Show()
    {
		// A new opening starts with no tower chosen.
		_curSelectIndex = -1;

		// listIndex collects the buttons that have a matching unlocked tower, so the second loop
		// can mark the others.
		List<int> listIndex = new List<int>();
		List<bool> listChecked = new List<bool>();
		for (int i = 0; i < towers.Length; i++)
		{
            for (int j = 0; j < DataController.Instance()._UserData.TowerUnlocked.Count; j++)
            {
                if (towers[i].towerData._UnitTower.prefabID == DataController.Instance()._UserData.TowerUnlocked[j].IDPrefab)
                {
					listIndex.Add(i);
                    if (DataController.Instance()._UserData.TowerUnlocked[j].SlotNumber > -1)
                    {
						listChecked.Add(true);
				        // The second argument marks the tower as unlocked, and the third marks it
				        // as already placed in a slot.
				        towers[i].SetUp(towers[i].towerData._UnitTower.prefabID, true, true);
                    }
                    else
                    {
						listChecked.Add(false);
						towers[i].SetUp(towers[i].towerData._UnitTower.prefabID, true, false);
                    }
                }
            }
		}

		for (int i = 0; i < towers.Length; i++)
		{
			if (!listIndex.Contains(i)) {
				towers[i].SetUp(towers[i].towerData._UnitTower.prefabID, false, false);
			}
		}

	}

	
	public void ClickOK() {
		Hide();
		// Hide runs before the check, so the map is restored even when nothing was chosen.
		if (_curSelectIndex == -1)
			return;
		

		GameObject.FindObjectOfType<MapConfirmController>().ChooseTowerInThisTile(towers[_curSelectIndex].towerData._UnitTower.prefabID);


    }

	public void ClickCancel() {
		Hide();
	}

    void Hide()
    {
			GameObject.FindObjectOfType<MapConfirmController>().ClickHideSelectTower();
    }

	public void SingleClickTower(int index)
		{
			 MenuController.instance.PlayClickButtonSound();
		for (int i = 0; i < towers.Length; i++)
		{
			// Every other button is reset. The clicked button keeps whatever state it set itself.
			if (i != index)
			{
				towers[i].SetNormal();
			}

		}

			if (index != _curSelectIndex) {
		_curSelectIndex = index;
				Debug.Log("SingleClickTower : " + index);
			}
		}



    public void DoubleClickTower(int index)
    {
		 MenuController.instance.PlayClickButtonSound();
		// The index is set and confirmed at once, so no earlier single click is needed.
		_curSelectIndex = index;
        Debug.Log("DoubleClickTower : " + index);
			ClickOK();
    }
}
