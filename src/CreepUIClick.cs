/*
 * When the mouse is released over this creep, opens the monster info popup for its creepdata.
 * DontClick turns this off and CanClick turns it back on.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using AlienDemons.Data;

public class CreepUIClick : MonoBehaviour
{
		public CreepMapDataBlock creepdata;
	    private bool isCanClick = true;
    // Use this for initialization
    void Start()
    {

    }

    protected void OnMouseDown()
    {

    }

    protected void OnMouseUp()
    {
	    if (!isCanClick) {
		    return;
	    }

		FindObjectOfType<MapConfirmController>().ClickShowMonsterInfo(creepdata);

    }
    	public void DontClick(){
		isCanClick = false;
	}

	public void CanClick(){
		isCanClick = true;
	}
}
