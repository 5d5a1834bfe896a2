// Stand-in for Unity's player loop (engine not rebuilt): the host advances a clock, runs frames and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>The host's side of the stand-in engine: tests and the example drive frames through it.</summary>
	public static class EngineHost
	{
		internal class Invocation { public MonoBehaviour target; public string method; public float due, repeat; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<(Object obj, float due)> pendingDestroy = new List<(Object, float)>();
		internal static string pendingScene;

		public static bool InFrame { get; private set; }
		/// <summary>Called with the scene's name when a script loads a scene, so the host can build it.</summary>
		public static Action<string> SceneLoader;

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			foreach (Transform child in go.transform) Register(child.gameObject);
		}

		/// <summary>Destroys every object and sets the clock back to zero: an empty scene.</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToList()) if (go.transform.parent == null) go.DestroyTree();
			objects.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroy.Clear();
			pendingScene = null;
			SceneManagement.SceneManager.active = new SceneManagement.Scene("");
			Time.ResetClock();
		}

		/// <summary>Runs one frame: Start, Update, Invoke timers, coroutines, LateUpdate, then deferred destroys and scene loads.</summary>
		public static void Frame(float dt = 1f / 30f)
		{
			Time.Tick(dt);
			InFrame = true;
			try
			{
				foreach (var b in Behaviours()) if (!b.started && b.isActiveAndEnabled) { b.started = true; b.CallMethod("Start"); }
				foreach (var b in Behaviours()) if (b.started && b.isActiveAndEnabled) b.CallMethod("Update");
				foreach (var i in invokes.ToList())
				{
					if (i.due > Time.time || !invokes.Contains(i)) continue;
					if (i.repeat >= 0f) i.due += Math.Max(i.repeat, 1e-4f); else invokes.Remove(i);
					if (i.target) i.target.CallMethod(i.method); else invokes.Remove(i);
				}
				foreach (var c in coroutines.ToList()) if (c.Ready) c.Step();
				foreach (var b in Behaviours()) if (b.started && b.isActiveAndEnabled) b.CallMethod("LateUpdate");
			}
			finally { InFrame = false; }
			foreach (var p in pendingDestroy.Where(p => p.due <= Time.time).ToList())
			{
				pendingDestroy.Remove(p);
				Object.DestroyImmediate(p.obj);
			}
			if (pendingScene != null) LoadPendingScene();
		}

		/// <summary>Runs frames for the given seconds of host time (frames still run while the game is paused).</summary>
		public static void Advance(float seconds, float dt = 1f / 30f)
		{
			for (float t = 0f; t < seconds - 1e-4f; t += dt) Frame(dt);
		}

		/// <summary>Sends OnApplicationPause(paused) to every active script, as a phone does on leaving the app.</summary>
		public static void ApplicationPause(bool paused) { foreach (var b in Behaviours()) if (b.isActiveAndEnabled) b.CallMethod("OnApplicationPause", paused, true); }
		public static void ApplicationQuit() { foreach (var b in Behaviours()) if (b.isActiveAndEnabled) b.CallMethod("OnApplicationQuit"); }

		static List<MonoBehaviour> Behaviours()
		{
			return objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		internal static void LoadPendingScene()
		{
			var name = pendingScene;
			pendingScene = null;
			foreach (var go in objects.ToList()) if (go.transform.parent == null && !go.keepOnLoad) go.DestroyTree();
			SceneManagement.SceneManager.active = new SceneManagement.Scene(name);
			Time.levelLoadTime = Time.time;
			SceneLoader?.Invoke(name);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		internal static float levelLoadTime;

		internal static void Tick(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			unscaledTime += dt;
			frameCount++;
		}
		internal static void ResetClock()
		{
			deltaTime = unscaledDeltaTime = time = unscaledTime = levelLoadTime = 0f;
			frameCount = 0;
			timeScale = 1f;
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine: a stack of enumerators stepped once a frame, or when its wait is over.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		float waitUntil;
		Coroutine waitFor;
		internal bool done;
		internal IEnumerator Root { get; }
		internal string MethodName { get; }

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			Root = routine;
			MethodName = routine.GetType().Name.Split('>')[0].TrimStart('<');
			stack.Push(routine);
		}

		internal bool Ready { get { return !done && Time.time >= waitUntil && (waitFor == null || waitFor.done); } }

		internal void Step()
		{
			waitFor = null;
			while (!done && stack.Count > 0)
			{
				var top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Stop(); return; }
				if (done) return;
				if (!more) { stack.Pop(); continue; }
				switch (top.Current)
				{
					case WaitForSeconds w: waitUntil = Time.time + w.seconds; return;
					case Coroutine c: waitFor = c; return;
					case IEnumerator nested: stack.Push(nested); continue;
					default: waitUntil = Time.time + 1e-6f; return;
				}
			}
			Stop();
		}

		internal void Stop()
		{
			done = true;
			owner.routines.Remove(this);
			EngineHost.coroutines.Remove(this);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public Scene(string name) { this.name = name; }
		public string name { get; }
	}

	public static class SceneManager
	{
		internal static Scene active = new Scene("");
		public static Scene GetActiveScene() { return active; }
		/// <summary>Loads at the end of the frame (at once when called outside a frame); the host builds the new scene.</summary>
		public static void LoadScene(string sceneName)
		{
			EngineHost.pendingScene = sceneName;
			if (!EngineHost.InFrame) EngineHost.LoadPendingScene();
		}
	}
}
