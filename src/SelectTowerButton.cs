using UnityEngine;

/// <summary>
/// One tower in the tower picker: locked, placed in a slot, or chosen. Taps go to
/// SelectTowerController with this button's index in its towers; a second tap soon after is a
/// double click.
/// </summary>
public class SelectTowerButton : MonoBehaviour
{
		public TowerMapData towerData;
		public GameObject LockObject;
		public GameObject CheckObject;
		public GameObject HighlightObject;

		private bool isUnlock;
		private float lastClickTime = -1f;
		const float doubleClickTime = 0.3f;

	/// <summary>
	/// isChecked marks a tower already placed in a slot.
	/// </summary>
	public void SetUp(int prefabID, bool _isUnlock, bool isChecked)
	{
		isUnlock = _isUnlock;
		LockObject.SetActive(!isUnlock);
		CheckObject.SetActive(isChecked);
		SetNormal();
	}

	public void SetNormal()
	{
		HighlightObject.SetActive(false);
	}

	/// <summary>
	/// A locked tower cannot be chosen.
	/// </summary>
	public void OnClick()
	{
		if (!isUnlock)
			return;

		SelectTowerController controller = FindObjectOfType<SelectTowerController>();
		int index = System.Array.IndexOf(controller.towers, this);
		if (lastClickTime >= 0 && Time.time - lastClickTime <= doubleClickTime)
		{
			lastClickTime = -1f;
			controller.DoubleClickTower(index);
		}
		else
		{
			lastClickTime = Time.time;
			HighlightObject.SetActive(true);
			controller.SingleClickTower(index);
		}
	}
}
