// Stand-in for the Facebook SDK's FB (Facebook.Unity): initializes at once and keeps every app event in a log.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public static class FB
	{
		/// <summary>One logged app event: its name, value to sum and parameters.</summary>
		public class AppEvent
		{
			public string name;
			public float? valueToSum;
			public Dictionary<string, object> parameters;
		}

		public static readonly List<AppEvent> LoggedEvents = new List<AppEvent>();

		public static bool IsInitialized { get; private set; }

		public static void Init(Action onInitComplete, Action<bool> onHideUnity)
		{
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		/// <summary>Logged under the SDK's own name for an app activation.</summary>
		public static void ActivateApp() { LogAppEvent("fb_mobile_activate_app"); }

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			LoggedEvents.Add(new AppEvent { name = logEvent, valueToSum = valueToSum, parameters = parameters });
		}
	}
}
