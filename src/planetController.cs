/*
 * Forwards a click to the map selector with this planet's index.
 */
using UnityEngine;

public class planetController : MonoBehaviour {

    public int index;
    public void Click()
    {
        MapSelectController.instance.PlanetClickButton(index);
    }
}
