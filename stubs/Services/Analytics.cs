// Stand-in for Unity Analytics (UnityEngine.Analytics): custom events are kept in a log instead of being sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> SentEvents = new List<KeyValuePair<string, IDictionary<string, object>>>();

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			SentEvents.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
		}
	}
}
