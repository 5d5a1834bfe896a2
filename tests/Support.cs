using System;
using System.IO;
using Xunit;

// The stand-in engine is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scenes on a fresh save folder, as a first start on a new phone.</summary>
static class Play
{
	public static string Fresh(string scene = Scenes.Menu)
	{
		var folder = Path.Combine(Path.GetTempPath(), "td-tests", Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", folder);
		Scenes.Start(scene);
		return folder;
	}
}
