// Stand-in for the Transitions asset's TransitionalObject and TransitionGroup: a transition in shows the object at once, a fade-out hides it.
using UnityEngine;

public class TransitionalObject : MonoBehaviour
{
	public void TriggerTransition() { gameObject.SetActive(true); }

	public void TriggerFadeOut() { gameObject.SetActive(false); }

	/// <summary>Transitions here finish the moment they start, so none is ever left running to stop.</summary>
	public void Stop() { }
}

/// <summary>The group is this object with every TransitionalObject under it.</summary>
public class TransitionGroup : MonoBehaviour
{
	public void TriggerGroupTransition()
	{
		gameObject.SetActive(true);
		foreach (var t in GetComponentsInChildren<TransitionalObject>(true)) t.TriggerTransition();
	}

	public void TriggerGroupFadeOut()
	{
		foreach (var t in GetComponentsInChildren<TransitionalObject>(true)) t.TriggerFadeOut();
		gameObject.SetActive(false);
	}
}
