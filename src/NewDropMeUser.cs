/*
 * A tower drop slot that is either locked or unlocked. A locked slot shows LockObject and sends
 * both clicks and drops to newConfirm.instance.TurretSlotClick. On an unlocked slot, a drop
 * records the dragged tower. If a tower was already recorded, the previous one is first sent to
 * where the newly dropped tower came from, and then base drop handling runs.
 */
using TDTK;
using UnityEngine;
using UnityEngine.EventSystems;

public class NewDropMeUser : NewDropMe
{
    private bool isUnlock = false;
    public GameObject LockObject;
    public NewDragMe CurrentDragTower = null;
    public override void OnEnable()
    {
        base.OnEnable();
    }
    /// <summary>
    /// LockObject is visible only while the slot is locked.
    /// </summary>
    public void InitData(bool _isUnlock)
    {
        isUnlock = _isUnlock;
        if (isUnlock)
        {
            LockObject.SetActive(false);
        }
        else
        {
            LockObject.SetActive(true);
        }
    }
    public void LockClick()
    {
        if (!isUnlock)
        {
            newConfirm.instance.TurretSlotClick();
        }
    }
    public override void CheckCanDrop(PointerEventData eventData)
    {
        if (!isUnlock)
        {
            newConfirm.instance.TurretSlotClick();
            return;
        }

        // First drop into an empty slot: a tower that reports itself locked is not recorded,
        // though base handling still runs.
        if (CurrentDragTower == null)
        {
            CurrentDragTower = eventData.pointerDrag.GetComponent<NewDragMe>();
            if (CurrentDragTower.IsLock())
                CurrentDragTower = null;
        }
        else
        {
            NewDragMe _tower = eventData.pointerDrag.GetComponent<NewDragMe>();
            // The previous tower swaps into the dropped tower's source, either another user slot
            // or back to the base slot. The checks compare exact types, so subclasses of either
            // slot type match neither.
            if (_tower.CurrentDrop.GetType() == typeof(NewDropMeUser))
                CurrentDragTower.MoveToNewSlotUser((NewDropMeUser)_tower.CurrentDrop);
            else if (_tower.CurrentDrop.GetType() == typeof(NewDropMeBase))
                CurrentDragTower.BackToBaseDrop();

            CurrentDragTower = _tower;
        }
        base.CheckCanDrop(eventData);
    }
}
