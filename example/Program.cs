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
		Heard(); Sent();
		foreach (var tap in taps) { Scenes.Tap(tap); Heard(); Sent(); }
		EngineHost.ApplicationQuit();
		Console.WriteLine("--- screen (" + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ") ---");
		foreach (var line in Scenes.Screen()) Console.WriteLine(line);
	}

	static int heard;

	/// <summary>Prints the sounds started since the last call: source, clip and volume.</summary>
	static void Heard()
	{
		foreach (var (source, clip, volume) in AudioSource.Played.Skip(heard))
			Console.WriteLine("  heard " + source.name + ": " + clip.name + " @" + volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
		heard = AudioSource.Played.Count;
	}

	static int fbSent, analyticsSent, popups;
	static string pending = "";

	/// <summary>Prints the app and analytics events sent and the notification popups shown since the last call, and the pending notifications when they change.</summary>
	static void Sent()
	{
		foreach (var e in Facebook.Unity.FB.LoggedEvents.Skip(fbSent)) Console.WriteLine("  fb " + e.name + " " + e.valueToSum + Params(e.parameters));
		foreach (var e in UnityEngine.Analytics.Analytics.SentEvents.Skip(analyticsSent)) Console.WriteLine("  analytics " + e.Key + Params(e.Value));
		fbSent = Facebook.Unity.FB.LoggedEvents.Count;
		analyticsSent = UnityEngine.Analytics.Analytics.SentEvents.Count;
		foreach (var n in UM_NotificationController.Instance.ShownPopups.Skip(popups)) Console.WriteLine("  notification shown: " + n.title + " " + n.message);
		popups = UM_NotificationController.Instance.ShownPopups.Count;
		var now = string.Join(", ", UM_NotificationController.Instance.Scheduled.Select(n => "#" + n.id + " in " + n.seconds + "s: " + n.title));
		if (now != pending) Console.WriteLine("  notifications pending: " + (pending = now));
	}

	static string Params(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, object>> p)
	{
		return p == null ? "" : " {" + string.Join(", ", p.Select(x => x.Key + "=" + x.Value)) + "}";
	}
}
