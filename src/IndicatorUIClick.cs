/*
 * When the mouse is released over this slot marker, opens tower selection for CurrentSlotIndex.
 * DontClick switches this off until CanClick switches it back on.
 */
using UnityEngine;
using AlienDemons.Data;

public class IndicatorUIClick : MonoBehaviour
{
		public TowerUIClick CurrentTowerScript;

		public int CurrentSlotIndex;
		private bool isCanClick = true;
    // Use this for initialization
    void Start()
    {
        
    }
    protected void OnMouseUp()
    {
	    if (!isCanClick) {
		    return;
	    }
	    FindObjectOfType<MapConfirmController>().ClickShowSelectTower(CurrentSlotIndex);

    }
    	public void DontClick(){
		isCanClick = false;
	}

	public void CanClick(){
		isCanClick = true;
	}

}
