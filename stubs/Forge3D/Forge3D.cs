// Stand-in for Forge3D's pool manager, projectile and timer: a pool spawn makes a copy of the prefab, timers repeat on the stand-in clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Forge3D
{
	public class F3DPoolManager
	{
		/// <summary>Every pool name is served; a pool is made the first time it is named.</summary>
		public static readonly F3DPoolManager Pools = new F3DPoolManager();
		readonly Dictionary<string, F3DPool> pools = new Dictionary<string, F3DPool>();

		public F3DPool this[string name]
		{
			get { return pools.TryGetValue(name, out var pool) ? pool : pools[name] = new F3DPool(); }
		}
	}

	public class F3DPool
	{
		public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation, Transform parent)
		{
			return UnityEngine.Object.Instantiate(prefab, position, rotation, parent);
		}
	}

	public class F3DProjectile : MonoBehaviour
	{
		float offset;

		public void SetOffset(float offset) { this.offset = offset; }
	}

	public class F3DTime
	{
		public static readonly F3DTime time = new F3DTime();

		class Timer { public int id; public float rate, due; public Action callback; }
		readonly List<Timer> timers = new List<Timer>();
		int lastId;
		Runner runner;

		/// <summary>Calls back every rate seconds until removed; returns the timer's id.</summary>
		public int AddTimer(float rate, Action callback)
		{
			if (runner == null)
			{
				var go = new GameObject("F3DTime");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<Runner>();
			}
			timers.Add(new Timer { id = ++lastId, rate = rate, due = Time.time + rate, callback = callback });
			return lastId;
		}

		public void RemoveTimer(int id) { timers.RemoveAll(t => t.id == id); }

		class Runner : MonoBehaviour
		{
			void Update()
			{
				foreach (var t in time.timers.ToArray())
					if (t.due <= Time.time && time.timers.Contains(t)) { t.due += t.rate; t.callback(); }
			}
		}
	}
}
