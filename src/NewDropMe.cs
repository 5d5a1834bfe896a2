/*
 * Drop slot that tints its Image to highlightColor while a drag hovers over it. On a drop, it
 * claims the dragged NewDragMe by setting that icon's parentToReturnTo and CurrentDrop, so the
 * icon's OnEndDrag reparents it here. Subclasses override CheckCanDrop to filter which icons are
 * accepted.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class NewDropMe : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    private Color normalColor;
    public Color highlightColor = Color.yellow;

    private bool isInDropArea;

    public int slotNumber = -1;

    public virtual void OnEnable()
    {
        // Read on every enable, so later changes to the Image color become the restore color.
        normalColor = GetComponent<UnityEngine.UI.Image>().color;
    }

    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        // Plain hovers with nothing dragged are ignored.
        if (eventData.pointerDrag == null) return;
        GetComponent<UnityEngine.UI.Image>().color = highlightColor;
        if (!isInDropArea)
        {
            isInDropArea = true;
        }
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
        if (eventData.pointerDrag == null) return;

        GetComponent<UnityEngine.UI.Image>().color = normalColor;
        if (isInDropArea)
        {
            isInDropArea = false;
        }
    }

    public virtual void OnDrop(PointerEventData eventData)
    {
        GetComponent<UnityEngine.UI.Image>().color = normalColor;
        // A drop counts only after a drag has entered this slot, and locked icons are refused.
        if (isInDropArea)
        {
            if (eventData.pointerDrag.GetComponent<NewDragMe>().IsLock())
            {
                return;
            }
            CheckCanDrop(eventData);
        }
    }

    public virtual void CheckCanDrop(PointerEventData eventData)
    {
        NewDragMe newDrag = eventData.pointerDrag.GetComponent<NewDragMe>();
        if (newDrag != null)
        {
            newDrag.parentToReturnTo = this.transform;
            newDrag.CurrentDrop = this;
            if (newDrag.index != -1)
            {
                // With the default slotNumber of -1, the tower is recorded as unslotted.
                DataController.Instance()._UserData.TowerUnlocked[newDrag.index].SlotNumber = slotNumber;
            }
        }
    }
}
