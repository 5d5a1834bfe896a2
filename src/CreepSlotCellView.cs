/*
 * CreepSlotData holds one creep entry, the entry's icon (copied only when the entry is not null)
 * and an unlock flag. CreepSlotCellView shows that icon with a lock overlay and, when clicked,
 * reports the entry to its MapConfirmControllerNew. The overload of SetData that takes a
 * CreepSlotData must run before OnClick, because OnClick reads both the stored data and the stored
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

public class CreepSlotData
{
    public CreepMapDataBlock _CreepMapDataBlockData;
    public Texture IconImage;
    public bool IsUnlock;

    public CreepSlotData(CreepMapDataBlock CreepMapDataBlockData, bool _IsUnlock)
    {
        this._CreepMapDataBlockData = CreepMapDataBlockData;
        // For a null entry IconImage stays null, so SetData later leaves the cell's current
        // texture in place.
        if(_CreepMapDataBlockData != null)
        {
            this.IconImage = _CreepMapDataBlockData.Icon;
        }
        this.IsUnlock = _IsUnlock;
    }
}

public class CreepSlotCellView : MonoBehaviour {
    public CreepSlotData _data;
    public RawImage CreepIcon;
    public GameObject LockObject;
    private MapConfirmControllerNew thisController;

    // Use this for initialization
    void Start () {
	
	}

    public void SetData(CreepSlotData data,MapConfirmControllerNew controller)
    {
        _data = data;
        if(_data.IconImage != null)
        {
            CreepIcon.texture = this._data.IconImage;
            CreepIcon.SetNativeSize();
        }

        if (_data.IsUnlock)
        {
            LockObject.SetActive(false);
        }
        else
        {
            LockObject.SetActive(true);
        }

        thisController = controller;
    }

    /// <summary>
    /// Updates only the visuals; _data and the controller are left as they were.
    /// </summary>
    public void SetData(Texture image, bool isUnlock)
    {
        if (image != null)
        {
            CreepIcon.texture = image;
        }

        if (isUnlock)
        {
            LockObject.SetActive(false);
        }
        else
        {
            LockObject.SetActive(true);
        }

    }
    public void OnClick()
    {
        
        // Locked slots ignore the click.
        if (_data.IsUnlock == true)
        {
            thisController.CreepSlotClick(_data._CreepMapDataBlockData);
        }
    }
}
