// Stand-in for Unity's UnityEvent (engine not rebuilt): holds listeners and calls them on Invoke.
using System;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	// Listeners live in a delegate field, so Instantiate gives a copy with none, as Unity does for runtime listeners.
	[Serializable]
	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) { calls += call; }
		public void RemoveListener(UnityAction call) { calls -= call; }
		public void RemoveAllListeners() { calls = null; }
		public void Invoke() { calls?.Invoke(); }
	}
}
