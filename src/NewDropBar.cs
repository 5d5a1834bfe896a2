/*
 * Drop target for dragged turret cards. It remembers whether a drag has entered its area. A drop
 * there sends an unlocked NewDragMe to the first slot in ListDrops and writes that slot number
 * into the player's tower data.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NewDropBar : MonoBehaviour, IDropHandler,
    IPointerEnterHandler, IPointerExitHandler
{
    public NewDropMeUser[] ListDrops;

    /// <summary>
    /// Set only while a drag is over the bar, so drops that did not pass over it are ignored.
    /// </summary>
    bool isInDropArea;
    #region IPointerEnterHandler implementation

    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        if (eventData.pointerDrag == null)
            return;

        if (!isInDropArea)
        {
            isInDropArea = true;
        }
    }

    #endregion
    #region IPointerExitHandler implementation

    public virtual void OnPointerExit(PointerEventData eventData)
    {
        if (eventData.pointerDrag == null)
            return;

        if (isInDropArea)
        {
            isInDropArea = false;
        }
    }

    #endregion
    #region IDropHandler implementation

    public virtual void OnDrop(PointerEventData eventData)
    {
        if (isInDropArea)
        {
            CheckCanDrop(eventData);
        }
    }

    #endregion

    public virtual void CheckCanDrop(PointerEventData eventData)
    {
        NewDragMe draggedTower = eventData.pointerDrag.GetComponent<NewDragMe>();
        if (draggedTower != null && !draggedTower.IsLock())
        {
            draggedTower.parentToReturnTo = ListDrops[0].transform;
            draggedTower.CurrentDrop = ListDrops[0];
            // An index of -1 marks a card with no entry in TowerUnlocked, so there is no slot to
            // record.
            if (draggedTower.index != -1)
            {
                DataController.Instance()._UserData.TowerUnlocked[draggedTower.index].SlotNumber = ListDrops[0].slotNumber;
            }
        }
    }
}
