/*
 * Drives a map confirmation screen. Show plays the entry transition, shows the 3D creep previews
 * that match the map's creep types, closes any open info dialog, activates as many tower slot
 * indicators as the user has slots and rebuilds the towers that the user data places in slots.
 * ChooseTowerInThisTile places, replaces or swaps towers between indicators and keeps each
 * TowerData.SlotNumber in the user data in step with the scene. currentIndexCreeps records which
 * creep previews are visible, so the popup helpers can hide them while a dialog is open and show
 * them again afterwards. Neither dialog opens while any placed tower's animator is enabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using AlienDemons;

using AlienDemons.Data;

public class MapConfirmController1 : MonoBehaviour {
    public TransitionalObject transitMapConfirm;
    /// <summary>
    /// Creep preview objects. They are matched to the map's creeps by creepdata._CreepType and are
    /// cloned for the monster info dialog.
    /// </summary>
    public List<CreepUIClick> ListPrefab;
    /// <summary>
    /// Anchors for placed towers, indexed in parallel with ListIndicatorTower: slot i uses
    /// ListPointTower[i] and ListIndicatorTower[i].
    /// </summary>
    public List<Transform> ListPointTower;
    public List<IndicatorUIClick> ListIndicatorTower;
    public MapDataBlock thisdata;

    public GameObject MonsterInfoDialog;
    public GameObject TowerInfoDialog;

    public Transform MonsterPrefabInfoPos;
    public UnityEngine.UI.Text MonsteInfoText;

    /// <summary>
    /// Set by ClickShowSelectTower and read later by ChooseTowerInThisTile, so those two calls must
    /// come in that order.
    /// </summary>
    [HideInInspector]
    public int CurrentSlotChoose;

    /// <summary>
    /// Indices into ListPrefab of the previews made visible by the last ShowCreepDataOnMap call;
    /// the list is emptied at the start of each call.
    /// </summary>
    List<int> currentIndexCreeps = new List<int>();

	void Start () {
        
	}

    /// <summary>
    /// With no argument the previous thisdata is reused, so a first call without data needs
    /// thisdata already assigned.
    /// </summary>
    public void Show(MapDataBlock data = null)
    {
        if (data != null)
        {
            thisdata = data;
        }

        transitMapConfirm.TriggerTransition();

        // Creeps are listed before any open dialog is closed, so WhenHidePopUp reactivates the
        // previews for this map rather than those of an earlier one.
        ShowCreepDataOnMap(thisdata.CreepsPrefabTypes);

        if (MonsterInfoDialog.activeSelf)
        {
            MonsterInfoDialog.SetActive(false);
            WhenHidePopUp();
        }

        if (TowerInfoDialog.activeSelf)
        {
            TowerInfoDialog.SetActive(false);
            WhenHidePopUp();
        }

        ShowUnlockSlots();
        ShowTower();
    }

    void ShowUnlockSlots()
    {
        // Indicators 0 to SlotTowerCount-1 are switched on. For example, a count of 3 activates
        // indicators 0, 1 and 2 and leaves the rest unchanged. The count must not exceed
        // ListIndicatorTower.Count.
        for (int i = 0; i < DataController.Instance()._UserData.SlotTowerCount; i++)
        {
            if (!ListIndicatorTower[i].gameObject.active)
            {
                ListIndicatorTower[i].gameObject.SetActive(true);
            }
        }
    }

    void ShowTower()
    {
        for (int i = 0; i < DataController.Instance()._UserData.TowerUnlocked.Count; i++)
        {
            TowerData TD = DataController.Instance()._UserData.TowerUnlocked[i];
            Debug.Log(TD.IDPrefab);
            Debug.Log(TD.SlotNumber);
            // SlotNumber -1 marks an unlocked tower that is not placed. A tower is built only
            // where the indicator holds none, so repeated Show calls do not stack towers.
            if (TD.SlotNumber > -1)
            {
               if (ListIndicatorTower[TD.SlotNumber].CurrentTowerScript == null)
                {
                    CreateNewTower(TD.IDPrefab, TD.SlotNumber);
                }
            }
        }
    }

    /// <summary>
    /// Linear search of the fixed tower table by _UnitTower.prefabID; the first match wins and an
    /// unknown ID returns null.
    /// </summary>
    GameObject FindTowerPrefab(int IDPrefab)
    {
        for (int i = 0; i < DataController.Instance().MapsFixedDataBlock.TowersData.Count; i++)
        {
            if (DataController.Instance().MapsFixedDataBlock.TowersData[i]._UnitTower.prefabID == IDPrefab)
            {
                return DataController.Instance().MapsFixedDataBlock.TowersData[i].PrefabShop;
               
            }
        }

        return null;
    }

    void ShowCreepDataOnMap(List<CreepMapDataBlock> list)
    {
        currentIndexCreeps.Clear();

        HideAllCreepPrefab();

        // An empty list shows every preview. Because HideAllCreepPrefab has just run, all previews
        // are inactive, so every index gets recorded.
        if (list.Count > 0)
        {
            for (int j = 0; j < list.Count; j++)
            {
                // A preview that matches several list entries is recorded once per match, so
                // currentIndexCreeps can hold the same index more than once.
                for (int i = 0; i < ListPrefab.Count; i++)
                {
                    if (ListPrefab[i].creepdata._CreepType == list[j]._CreepType)
                    {
                        ListPrefab[i].transform.gameObject.SetActive(true);
                        currentIndexCreeps.Add(i);

                    }

                }
            }
        }
        else
        {
            ShowAllCreepPrefab();
        }
    }

    void HideAllCreepPrefab()
    {
        for (int i = 0; i < ListPrefab.Count; i++)
        {
            if (ListPrefab[i].transform.gameObject.activeSelf)
            {
                ListPrefab[i].transform.gameObject.SetActive(false);
            }

        }
    }
    void ShowAllCreepPrefab()
    {
        for (int i = 0; i < ListPrefab.Count; i++)
        {
            if (!ListPrefab[i].transform.gameObject.activeSelf)
            {
                ListPrefab[i].transform.gameObject.SetActive(true);

                currentIndexCreeps.Add(i);
            }

        }
    }

    public void BackHome()
    {
        transitMapConfirm.TriggerFadeOut();
        FindObjectOfType<MapScrollController>().Show();
    }

    public void ClickShopTowerUpgrade()
    {
        transitMapConfirm.TriggerFadeOut();
        FindObjectOfType<MapConfirmControllerNew>().Show();
    }

    public void ClickShowMonsterInfo(CreepMapDataBlock data)
    {
        if (CheckIfAnimationRunning() == true)
        {
            return;
        }

        MonsterInfoDialog.SetActive(true);
        WhenShowPopUp();

        ShowPrefabMonsterInfo(data);
    }

    /// <summary>
    /// Clones each preview of the matching creep type into MonsterPrefabInfoPos, turned 180 degrees
    /// about Y, scaled by 100 and without its Collider. The clones remain until BackShowMonsterInfo
    /// destroys the children.
    /// </summary>
    void ShowPrefabMonsterInfo(CreepMapDataBlock data)
    {
        for (int i = 0; i < ListPrefab.Count; i++)
        {
            if (ListPrefab[i].creepdata._CreepType == data._CreepType)
            {
                GameObject go = Instantiate(ListPrefab[i].transform.gameObject);
                // WhenShowPopUp has just deactivated the source previews, so the clone starts
                // inactive and must be switched on.
                go.SetActive(true);
                go.transform.SetParent(MonsterPrefabInfoPos.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localEulerAngles = new Vector3(0, 180, 0);
                go.transform.localScale = new Vector3(100, 100, 100);

                Destroy(go.GetComponent<Collider>());

                MonsteInfoText.text = data.NameInGame;
            }
        }
    }

    public void BackShowMonsterInfo()
    {
        foreach (Transform child in MonsterPrefabInfoPos.transform)
        {
            Destroy(child.gameObject);
        }

        MonsterInfoDialog.SetActive(false);

        WhenHidePopUp();
    }
    
    public void ClickShowSelectTower(int index)
    {
        if (CheckIfAnimationRunning() == true)
        {
            return;
        }

        Debug.Log("ClickShowSelectTower");
        CurrentSlotChoose = index;

        
        TowerInfoDialog.SetActive(true);
        FindObjectOfType<SelectTowerController>().Show();

        WhenShowPopUp();
    }

    public void ClickHideSelectTower()
    {
        TowerInfoDialog.SetActive(false);

        WhenHidePopUp();
    }

    /// <summary>
    /// Let S be CurrentSlotChoose and P the chosen tower. If S is empty and P stands elsewhere, P
    /// moves: its old copy is cleared and the new one is built after 1 s. If S is empty and P is
    /// unplaced, P is built at once. If S already holds P, nothing happens. If S holds Q and P
    /// stands at slot T, the two swap and Q goes to T. If S holds Q and P is unplaced, Q is cleared
    /// and P is built after 1 s.
    /// </summary>
    public void ChooseTowerInThisTile(int PrefabID)
    {
        Debug.Log ("CurrentSlotChoose: " + CurrentSlotChoose);
        Debug.Log ("Choose PrefabID: " + PrefabID);

        if (ListIndicatorTower[CurrentSlotChoose].CurrentTowerScript == null)
        {
            bool Moving=false;

            //Check if need to move tower
            for (int i = 0; i < ListIndicatorTower.Count; i++)
			{
                if (ListIndicatorTower[i].CurrentTowerScript != null && ListIndicatorTower[i].CurrentTowerScript.PrefabID == PrefabID)
				{
                    Moving=true;

                    ListIndicatorTower[i].CurrentTowerScript.DeConstruct();

                    GameObject go = ListIndicatorTower[i].CurrentTowerScript.gameObject;
                    // ClearOldTower resets P's SlotNumber to -1 at once and CreateNewTower sets it
                    // to S a second later, so in between the user data shows P as unplaced.
                    StartCoroutine(ClearOldTower(go, ListIndicatorTower[i].CurrentTowerScript.PrefabID));

                    break;
				}
			}

            if (Moving)
            {
                // The new tower waits the same 1 s that ClearOldTower waits before destroying the
                // old object.
                StartCoroutine(CreateNewTowerCoroutine(PrefabID, CurrentSlotChoose));
            }
            else
            {
                CreateNewTower(PrefabID, CurrentSlotChoose);
            }
        }
        else if (ListIndicatorTower[CurrentSlotChoose].CurrentTowerScript != null)
        {
             Debug.Log("CurrentSlotChoose ID: " + ListIndicatorTower[CurrentSlotChoose].CurrentTowerScript.PrefabID);

            if (ListIndicatorTower[CurrentSlotChoose].CurrentTowerScript.PrefabID == PrefabID)
            {
                return; //No change
            }

            bool Moving = false;

            int TargetPrefabID = PrefabID;
            int TargetPrefabIDMove = -1;

            int TargetIndex = CurrentSlotChoose;
            int TargetIndexMove = -1;

            //Check if need to move tower
            for (int i = 0; i < ListIndicatorTower.Count; i++)
            {
                if (ListIndicatorTower[i].CurrentTowerScript != null && ListIndicatorTower[i].CurrentTowerScript.PrefabID == PrefabID)
                {
                    Moving = true;

                    // The tower currently in S; it will take slot i, where P stood.
                    TargetPrefabIDMove = ListIndicatorTower[CurrentSlotChoose].CurrentTowerScript.PrefabID;

                    TargetIndexMove = i;

                    break;
                }
            }

            //Move tower
            if (Moving)
            {
                StartCoroutine(CreateNewTowerSameTime(TargetPrefabID, TargetPrefabIDMove, TargetIndex, TargetIndexMove));
            }
            else
            {
                //Hide old
                ListIndicatorTower[TargetIndex].CurrentTowerScript.DeConstruct();

                GameObject go = ListIndicatorTower[TargetIndex].CurrentTowerScript.gameObject;
                // Q's SlotNumber becomes -1 here, since Q is not placed anywhere after the
                // replacement.
                StartCoroutine(ClearOldTower(go, ListIndicatorTower[TargetIndex].CurrentTowerScript.PrefabID));

                StartCoroutine(CreateNewTowerCoroutine(TargetPrefabID, TargetIndex));
            }
        }
    }

    IEnumerator CreateNewTowerCoroutine(int newPrefabID, int indexIndicator)
    {
        yield return MathUtils.GetWaitForSeconds(1.0f);

        CreateNewTower(newPrefabID, indexIndicator);
    }

    /// <summary>
    /// Resets SlotNumber only on the first TowerUnlocked entry with this ID, then destroys the
    /// object after 1 s.
    /// </summary>
    IEnumerator ClearOldTower(GameObject go, int prefabID)
    {
        for (int i = 0; i < DataController.Instance()._UserData.TowerUnlocked.Count; i++)
        {
            if (DataController.Instance()._UserData.TowerUnlocked[i].IDPrefab == prefabID)
            {
                DataController.Instance()._UserData.TowerUnlocked[i].SlotNumber = -1;
                break;
            }
        }

        yield return MathUtils.GetWaitForSeconds(1.0f);

        Destroy(go);
    }

    /// <summary>
    /// Deconstructs both towers, waits 1 s, destroys both and builds id1 at index1 and id2 at
    /// index2; CreateNewTower records the new slot numbers. For example, if slot 0 holds tower 5,
    /// slot 2 holds tower 7 and 7 is picked for slot 0, this runs with id1=7, index1=0, id2=5,
    /// index2=2. The indicators are read again after the wait, so they must still hold the same
    /// towers.
    /// </summary>
    IEnumerator CreateNewTowerSameTime(int id1, int id2, int index1, int index2)
    {
        ListIndicatorTower[index1].CurrentTowerScript.DeConstruct();
        ListIndicatorTower[index2].CurrentTowerScript.DeConstruct();

        yield return MathUtils.GetWaitForSeconds(1.0f);

        GameObject go1 = ListIndicatorTower[index1].CurrentTowerScript.gameObject;
        GameObject go2 = ListIndicatorTower[index2].CurrentTowerScript.gameObject;

        Destroy(go1);
        Destroy(go2);

        CreateNewTower(id1, index1);
        CreateNewTower(id2, index2);
    }

    /// <summary>
    /// Instantiates the shop prefab under the slot's anchor at the local origin and unit scale,
    /// links its TowerUIClick to the indicator and calls Construct. It then stores the slot index
    /// as SlotNumber on the first matching TowerUnlocked entry. The ID must exist in TowersData,
    /// because a null prefab cannot be instantiated.
    /// </summary>
    void CreateNewTower(int newPrefabID, int indexIndicator)
    {
     
        GameObject Prefab = FindTowerPrefab(newPrefabID);

        GameObject go = Instantiate(Prefab);
        go.transform.SetParent(ListPointTower[indexIndicator]);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        ListIndicatorTower[indexIndicator].CurrentTowerScript = go.GetComponent<TowerUIClick>();
        ListIndicatorTower[indexIndicator].CurrentTowerScript.PrefabID = newPrefabID;
        ListIndicatorTower[indexIndicator].CurrentTowerScript.Construct();

        //SaveUnlockTowerOnMap
        for (int i = 0; i < DataController.Instance()._UserData.TowerUnlocked.Count; i++)
        {
            if (DataController.Instance()._UserData.TowerUnlocked[i].IDPrefab == newPrefabID)
            {
                DataController.Instance()._UserData.TowerUnlocked[i].SlotNumber = indexIndicator;
                break;
            }
        }
    }

    /// <summary>
    /// An enabled animator on any placed tower counts as a running animation; empty indicators are
    /// skipped.
    /// </summary>
    bool CheckIfAnimationRunning()
    {
        for (int i = 0; i < ListIndicatorTower.Count; i++)
        {
            if (ListIndicatorTower[i].CurrentTowerScript != null)
            {
                if (ListIndicatorTower[i].CurrentTowerScript.ani.enabled)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Hides the recorded creep previews and every placed tower and disables each indicator's
    /// Collider2D, so only the dialog is seen and slots take no clicks. WhenHidePopUp reverses each
    /// of these steps.
    /// </summary>
    void WhenShowPopUp()
    {
        for (int i = 0; i < currentIndexCreeps.Count; i++)
        {
            ListPrefab[currentIndexCreeps[i]].gameObject.SetActive(false);
        }

        for (int i = 0; i < ListIndicatorTower.Count; i++)
        {
            if (ListIndicatorTower[i].CurrentTowerScript != null)
            {
                ListIndicatorTower[i].CurrentTowerScript.gameObject.SetActive(false);
            }

            ListIndicatorTower[i].GetComponent<Collider2D>().enabled = false;
        }
    }

    void WhenHidePopUp()
    {
        for (int i = 0; i < currentIndexCreeps.Count; i++)
        {
            ListPrefab[currentIndexCreeps[i]].gameObject.SetActive(true);
        }

        for (int i = 0; i < ListIndicatorTower.Count; i++)
        {
            // Unity's bool conversion of a component is false for null or destroyed objects.
            if (ListIndicatorTower[i].CurrentTowerScript)
            {
                ListIndicatorTower[i].CurrentTowerScript.gameObject.SetActive(true);
            }

            ListIndicatorTower[i].GetComponent<Collider2D>().enabled = true;
        }
    }

    public void ClickPlay()
    {
        // Loads the scene named by the current thisdata.
        newLoading.instance.LoadNewScene(thisdata.NameScene);
    }
}
