using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The stand-in engine is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scenes on a fresh save folder, as a first start on a new phone.</summary>
static class Play
{
	public static string Fresh(string scene = Scenes.Menu)
	{
		// A new run of the app: no objects, listeners or once-a-run flags are left over from earlier
		// tests (destroying an earlier ServicesManager makes Singleton's Instance null for the process).
		// Their OnDestroy saves go to the earlier save folder, before the new one is set.
		EngineHost.Reset();
		var folder = Path.Combine(Path.GetTempPath(), "td-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", folder);
		typeof(Singleton<ServicesManager>).GetField("applicationIsQuitting", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		ValvirelHelper.instance = new ValvirelHelper();
		EventManager.ClearListeners();
		foreach (var f in typeof(TDTK.TDTK).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
		Scenes.Start(scene);
		return folder;
	}
}
