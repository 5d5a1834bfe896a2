/*
 * TowerCellData wraps one tower entry, or an empty marker made by CreateEmpty with data left null.
 * TowerCellView, a scroller cell, builds a sprite from the entry's shop icon, shows lock and new
 * badges from the flags it is given and sends a click to MapConfirmControllerNew.TowerScrollClick
 * with the entry's prefab ID. SetUnNew and SetUnlock change the badges later without a full
 * SetData.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using AlienDemons.Data;
using AlienDemons;

public class TowerCellData
{
    public TowerMapData data;
	public bool IsEmpty;

	public TowerCellData() { }
    public TowerCellData(TowerMapData data)
    {
        this.data = data;
    }

	/// <summary>
	/// Empty cells have data null, so they must not go to SetData, which reads Celldata.data.
	/// </summary>
	public static TowerCellData CreateEmpty() {
		return new TowerCellData () { IsEmpty = true };
	}
}

public class TowerCellView : EnhancedScrollerCellView {

	public TowerCellData _Celldata;
    
	public CanvasGroup canvasGroup;
    public Image image;
	public GameObject LockObject;
	public GameObject NewObject;

	private MapConfirmControllerNew thisController;
	private int prefabID;

	public bool _isUnlock;
	public bool _isNew;

    public float AngleMax = 90f;

    public float percent;

	private Sprite _sprite;
	private RectTransform _scrollRect;
	private RectTransform _cellRect;
	private float width;

    public void SetData(TowerCellData Celldata,bool isUnlock, bool isNew, MapConfirmControllerNew controller)
    {
        _Celldata = Celldata;

		// Rotation is reset to zero each time the cell is filled.
		this.transform.localEulerAngles = Vector3.zero;

        // IconShop must be a Texture2D; any other texture type gives null here and the width read
        // that follows throws. The sprite made for the earlier content is destroyed first.
        Texture2D tex = Celldata.data.IconShop as Texture2D;
        Destroy(_sprite);
        image.sprite = _sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));

        prefabID = Celldata.data._UnitTower.prefabID;
        _isUnlock = isUnlock;
        _isNew = isNew;

        // The new badge shows only for an unlocked tower; a locked tower shows the lock and never
        // the badge.
        if (isUnlock)
        {
            this.LockObject.SetActive(false);

            if (isNew)
            {
                this.NewObject.SetActive(true);
            }
            else
            {
                this.NewObject.SetActive(false);
            }
        }
        else
        {
            this.LockObject.SetActive(true);
            this.NewObject.SetActive(false);
        }

        this.thisController = controller;
	}

	public void SetUnNew() {
		this.NewObject.SetActive (false);
	}
	/// <summary>
	/// Only the lock is cleared; the new badge keeps its state.
	/// </summary>
	public void SetUnlock() {
		_isUnlock = true;
		this.LockObject.SetActive (false);
	}


	public void SetScrollRect(RectTransform rect) {
		if (this._scrollRect != null) {
			return;
		}
	}

    
    void Update()
    {
    }

    /// <summary>
    /// prefabID and thisController come from SetData, which must have run first.
    /// </summary>
    public void Onclick()
    {
        thisController.TowerScrollClick(prefabID);
    }
}
