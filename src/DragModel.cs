/*
 * Forwards every drag event on this object to newMapInfo.instance.OnDrag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TDTK;

public class DragModel : MonoBehaviour, IDragHandler {
    public void OnDrag(PointerEventData data)
    {
        newMapInfo.instance.OnDrag(data);
    }
}
