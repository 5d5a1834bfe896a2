/*
 * Sends this cell's world position to the map selection controller when the cell is clicked.
 */
using UnityEngine;

public class newMapCell : MonoBehaviour
{
    public newMapCell()
    { }
    void Start()
    {

    }

    public void OnClick()
    {
        MapSelectController.instance.MapClickButton(transform.position);
    }
}
