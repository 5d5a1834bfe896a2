// Stand-in for EnhancedUI's EnhancedScroller: a horizontal row of cells whose count, sizes and views come from its Delegate.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace EnhancedUI.EnhancedScroller
{
	public class EnhancedScroller : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		/// <summary>An IEnhancedScrollerDelegate; that interface is kept with the game's scripts, out of this assembly's reach, so it is called late-bound.</summary>
		public dynamic Delegate;
		public Action onSnapDone;
		public Action onBeginDrag;

		/// <summary>Distance from the start of the first cell to the left edge of the view.</summary>
		public float ScrollPosition { get; private set; }

		// Where each cell starts, with the end of the last one after them.
		readonly List<float> starts = new List<float>();
		readonly List<(EnhancedScrollerCellView prefab, EnhancedScrollerCellView view)> views = new List<(EnhancedScrollerCellView, EnhancedScrollerCellView)>();
		readonly List<(EnhancedScrollerCellView prefab, EnhancedScrollerCellView view)> recycled = new List<(EnhancedScrollerCellView, EnhancedScrollerCellView)>();

		public void ReloadData()
		{
			foreach (var pair in views) pair.view.gameObject.SetActive(false);
			recycled.AddRange(views);
			views.Clear();
			starts.Clear();
			float end = 0f;
			int count = (int)Delegate.GetNumberOfCells(this);
			for (int i = 0; i < count; i++)
			{
				starts.Add(end);
				end += (float)Delegate.GetCellViewSize(this, i);
				var view = (EnhancedScrollerCellView)Delegate.GetCellView(this, i, i);
				view.dataIndex = i;
			}
			starts.Add(end);
		}

		/// <summary>Hands out a view made from the prefab, reusing one put aside by the last reload.</summary>
		public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
		{
			int found = recycled.FindIndex(r => r.prefab == cellPrefab && r.view != null);
			var view = found >= 0 ? recycled[found].view : Instantiate(cellPrefab, transform);
			if (found >= 0) recycled.RemoveAt(found);
			view.gameObject.SetActive(true);
			views.Add((cellPrefab, view));
			return view;
		}

		/// <summary>Puts the cell's start at the left edge of the view; an index off the list goes to its nearest end.</summary>
		public void JumpToDataIndex(int dataIndex)
		{
			ScrollPosition = starts[Mathf.Max(0, Mathf.Min(dataIndex, starts.Count - 2))];
			onSnapDone?.Invoke();
		}

		public int GetCellViewIndexAtPosition(float position)
		{
			int i = 0;
			while (i < starts.Count - 2 && starts[i + 1] <= position) i++;
			return i;
		}

		public void OnBeginDrag(PointerEventData data) { onBeginDrag?.Invoke(); }

		public void OnDrag(PointerEventData data) { ScrollPosition -= data.delta.x; }

		/// <summary>Snaps the cell under the middle of the view to its centre.</summary>
		public void OnEndDrag(PointerEventData data)
		{
			float width = GetComponent<RectTransform>().rect.width;
			int i = GetCellViewIndexAtPosition(ScrollPosition + width / 2f);
			ScrollPosition = (starts[i] + starts[i + 1] - width) / 2f;
			onSnapDone?.Invoke();
		}
	}

	public class EnhancedScrollerCellView : MonoBehaviour
	{
		public int dataIndex;
	}
}
