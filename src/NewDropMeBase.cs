/*
 * Home slot that owns one tower's icon. InitDragObject instantiates PrefabDrag the first time,
 * reuses it afterwards, and sets BaseDrop and CurrentDrop to this slot. InitDragObject must run
 * before SetLockTowerDrag, SetIndexInTowerUnlockData or SetMoveToSlot, because they all use
 * towerDrag. Drops are accepted only when the dragged icon's prefabID matches this slot's tower.
 */
using TDTK;
using UnityEngine;
using UnityEngine.EventSystems;

public class NewDropMeBase : NewDropMe
{
    public TowerMapData towerData;

    public GameObject PrefabDrag;

    private GameObject towerDragObject;
    private NewDragMe towerDrag;

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public void InitDragObject()
    {
        if (towerDragObject == null)
        {
            towerDragObject = Instantiate(PrefabDrag);
        }
        // Each call puts the icon back under this slot at zero local position and unit scale.
        towerDragObject.transform.SetParent(transform);
        towerDragObject.transform.localPosition = Vector3.zero;
        towerDragObject.transform.localScale = Vector3.one;

        towerDrag = towerDragObject.GetComponent<NewDragMe>();
        towerDrag.InitData(towerData);
        towerDrag.BaseDrop = this;
        towerDrag.CurrentDrop = this;
    }

    public void SetLockTowerDrag(bool _isLock)
    {
        towerDrag.SetLock(_isLock);
    }

    public void SetIndexInTowerUnlockData(int _index)
    {
        towerDrag.SetIndexInTowerUnlockData(_index);
    }

    public override void CheckCanDrop(PointerEventData eventData)
    {
        if (GetDropTowerID(eventData) != towerData._UnitTower.prefabID)
        {
            return;
        }
        base.CheckCanDrop(eventData);
    }

    /// <summary>
    /// Returns -1 when nothing is dragged or the dragged object has no NewDragMe, so the prefabID
    /// comparison fails.
    /// </summary>
    private int GetDropTowerID(PointerEventData data)
    {
        var _pointerDrag = data.pointerDrag;
        if (_pointerDrag == null)
            return -1;

        var _NewDrag = _pointerDrag.GetComponent<NewDragMe>();
        if (_NewDrag == null)
            return -1;

        return _NewDrag.towerData._UnitTower.prefabID;
    }

    public void SetMoveToSlot(NewDropMeUser DropObject)
    {
        towerDrag.MoveToNewSlotUser(DropObject);
    }
}
