/*
 * Fills one scroller cell from a MapCellData and, every frame, tilts and fades the cell by its
 * horizontal distance from the scroll rect's position. SetScrollRect must run before Update does
 * anything. OnClick reports dataIndex through OnViewClick, but only for real maps. CanvasUtils
 * switches a group's alpha, interactivity and raycast blocking together.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

using EnhancedUI.EnhancedScroller;
using AlienDemons.Data;
using DG.Tweening;

public class MapCellView : EnhancedScrollerCellView
{
	MapCellData _data;

	public CanvasGroup canvasGroup;
	public CanvasGroup groupInfo;
	public CanvasGroup groupComingSoon;
	public CanvasGroup groupLock;
	public Text textName;
	public RawImage ImageCell;
	public string SceneName;

	public GameObject NewObject;
	public GameObject BorderObject;
	public GameObject[] StarPass;
	public float AngleMax = 90f;
	RectTransform _scrollRect;
	RectTransform _cellRect;

    public float percent;
    float width;


	public Action<int> OnViewClick;

	public void SetData(MapCellData data)
	{

		_data = data;

		if (_data.IsEmpty)
		{
			// Update skips empty cells, so the zero alpha set here stays.
			canvasGroup.alpha = 0;
			return;
		}

		if (_data.IsComingSoon){
			
			CanvasUtils.HideGroup(groupInfo);
			CanvasUtils.ShowGroup(groupComingSoon);
			NewObject.SetActive(false);
			// Returning here leaves the lock, name, image, scene name, stars and border as the
			// last SetData call left them.
			return;
		}

		CanvasUtils.ShowGroup(canvasGroup);
		CanvasUtils.ShowGroup(groupInfo);
		CanvasUtils.HideGroup(groupComingSoon);

		if (_data.IsOpen)
		{
			CanvasUtils.HideGroup(groupLock);
		}
		else
		{
			CanvasUtils.ShowGroup(groupLock);
		}
		
		textName.text = data.Name;
		ImageCell.texture = data.Image;
		SceneName = data.SceneName;
		
		if (_data.IsNew)
        {
			NewObject.SetActive(true);
        }
        else
        {
			NewObject.SetActive(false);
        }


		// Every star is turned off first so a lower count clears leftover stars; data.Star must
		// not exceed StarPass.Length.
		for (int i = 0; i < StarPass.Length; i++) {
			StarPass[i].SetActive(false);
		}

		for (int i = 0; i < data.Star; i++)
        {
			StarPass[i].SetActive(true);
        }


		// mapdata must be set at this point, so real maps need the MapDataBlock overload of
		// CreateMapTemplate.
		if (_data.mapdata.ListTowerSpecial.Count > 0) {
			BorderObject.SetActive(true);
		} else {
			BorderObject.SetActive(false);
		}

	}

	public void SetScrollRect(RectTransform rect)
    {
		// Only the first rect is kept. width is its world-space width, measured from the
		// bottom-left corner to the top-right corner.
		if (_scrollRect != null)
			return;

		_scrollRect = rect;

		Vector3[] corners = new Vector3[4];
		rect.GetWorldCorners(corners);
		width = Mathf.Abs(corners[0].x - corners[2].x);
    }
    
    private void Update()
    {
		if (_scrollRect == null)
			return;

		if (_data == null || _data.IsEmpty)
			return;

		if (_cellRect == null)
        {
			_cellRect = GetComponent<RectTransform>();
        }

		// Example with width 1000 and AngleMax 90: an offset of 250 gives percent 0.4, a 36 degree
		// turn and alpha 0.4. An offset of 500 gives 72 degrees and alpha 0, because 1.2 is
		// clamped to 1.
		var offset = _cellRect.position.x - _scrollRect.position.x;
        percent = offset / width;
        percent *= 1.6f;
		var current = _cellRect.eulerAngles;
		current.y = AngleMax * percent;
		_cellRect.eulerAngles = current;
        percent = Mathf.Abs(percent);
        percent *= 1.5f;
        percent = Mathf.Clamp(percent, 0, 1);
        canvasGroup.alpha = 1 - percent;
    }

	public void OnClick()
	{
		if (_data.IsEmpty)
		{
			return;
		}

		if (_data.IsComingSoon)
		{
			return;
		}

		if (OnViewClick != null)
		{
			OnViewClick(dataIndex);
		}
	}
}

public class CanvasUtils
{
	public static void HideGroup(CanvasGroup group)
	{
		group.alpha = 0;
		group.interactable = false;
		group.blocksRaycasts = false;
	}

	public static void ShowGroup(CanvasGroup group)
	{
		group.alpha = 1;
		group.interactable = true;
		group.blocksRaycasts = true;
	}
}
