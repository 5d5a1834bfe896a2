/*
 * TowerSlotData carries a slot's icon, unlock flag and prefab ID. TowerSlotCellView uses it to
 * show either the lock overlay or the icon. Clicks on unlocked slots go to
 * MapConfirmControllerNew.TowerSlotClick with the slot index and prefab ID, where -1 means the
 * slot is empty. ShowHighlight and HideHightlight toggle the highlight object separately.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class TowerSlotCellView : MonoBehaviour {
    public RawImage IconImage;
    public GameObject LockObject;
    public GameObject HightlightObject;
    private MapConfirmControllerNew thisController;
    public bool _isUnlock;
    private TowerSlotData _data;
    /// <summary>
    /// -1 means no tower in the slot and stays so until SetData assigns a value.
    /// </summary>
    public int prefabID = -1;

    // Use this for initialization
    void Start () {
	
	}

    public void SetData(TowerSlotData data,MapConfirmControllerNew controller)
    {
        // A locked slot leaves IconImage as it was; an unlocked slot without an image hides the
        // icon.
        if (data.IsUnlock)
        {
            LockObject.SetActive(false);
            if (data.Image != null)
            {
                IconImage.gameObject.SetActive(true);
                IconImage.texture = data.Image;
            }
            else
            {
                IconImage.gameObject.SetActive(false);
            }

        }
        else
        {
            LockObject.SetActive(true);
        }

        prefabID = data.PrefabID;
        _isUnlock = data.IsUnlock;


        thisController = controller;
    }
    public void OnClick(int index)
    {
        if (_isUnlock == true)
        {
            // Both branches pass prefabID's value, since it equals -1 in the else branch.
            if (prefabID != -1)
            {
                thisController.TowerSlotClick(index,prefabID);
            }
            else
            {
                thisController.TowerSlotClick(index, -1);
            }
            
        }
    }

    public void ShowHighlight()
    {
        HightlightObject.SetActive(true);
    }

    public void HideHightlight()
    {
        HightlightObject.SetActive(false);
    }
}

public class TowerSlotData
{
    public Texture Image;
    public bool IsUnlock;
    public int PrefabID;

    public TowerSlotData(Texture _Image, bool _IsUnlock, int _PrefabID)
    {
        this.Image = _Image;
        this.IsUnlock = _IsUnlock;
        this.PrefabID = _PrefabID;
    }
}
