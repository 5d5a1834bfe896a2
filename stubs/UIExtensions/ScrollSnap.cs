// Stand-in for Unity UI Extensions' ScrollSnap and HorizontalScrollSnap: slides its content (its first child) sideways so one of its items sits at the left edge.
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollSnap : MonoBehaviour
{
	Transform Content { get { return transform.GetChild(0); } }

	public void OnDrag(PointerEventData data) { MoveContent(Content.localPosition.x + data.delta.x); }

	/// <summary>Snaps to the item nearest the left edge.</summary>
	public void OnEndDrag(PointerEventData data)
	{
		int nearest = 0;
		for (int i = 1; i < Content.childCount; i++)
			if (Mathf.Abs(Content.localPosition.x + Content.GetChild(i).localPosition.x) < Mathf.Abs(Content.localPosition.x + Content.GetChild(nearest).localPosition.x)) nearest = i;
		ShowItem(nearest);
	}

	protected void ShowItem(int index) { MoveContent(-Content.GetChild(index).localPosition.x); }

	void MoveContent(float x)
	{
		var p = Content.localPosition;
		p.x = x;
		Content.localPosition = p;
	}
}

public class HorizontalScrollSnap : ScrollSnap
{
	int[] itemsPerTab;

	/// <summary>Keeps how many items each tab has, in tab order.</summary>
	public void Init(int[] itemsPerTab) { this.itemsPerTab = itemsPerTab; }

	public void JumpToIndex(int index, int tab) { ShowItem(index); }
}
