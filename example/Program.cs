using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: `dotnet run --project example -- [Scene] Type.Method[:arg,...] wait:seconds ...`.
/// Builds the scene, delivers the taps in order, saves on quit as the game does, and prints what
/// the screen shows.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		var taps = args.ToList();
		var scene = Scenes.Menu;
		if (taps.Count > 0 && !taps[0].Contains('.') && !taps[0].Contains(':'))
		{
			scene = taps[0];
			taps.RemoveAt(0);
		}
		Scenes.Start(scene);
		foreach (var tap in taps) Scenes.Tap(tap);
		EngineHost.ApplicationQuit();
		Console.WriteLine("--- screen (" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ") ---");
		foreach (var line in Scenes.Screen()) Console.WriteLine(line);
	}
}
