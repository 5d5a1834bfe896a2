/*
 * Passes drag and end-drag events received on this object to the assigned ScrollSnap, which does
 * the scrolling.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragScroll : MonoBehaviour, IDragHandler, IEndDragHandler
{
    [SerializeField] public ScrollSnap ScrollSnapControl;


    protected void Awake()
    {

    }

    public void OnDrag(PointerEventData data)
	{
		ScrollSnapControl.OnDrag (data);
   	}

	public void OnEndDrag(PointerEventData data)
	{
		ScrollSnapControl.OnEndDrag (data);
	}

}
