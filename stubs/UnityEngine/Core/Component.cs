// Stand-in for Unity's Component, Behaviour and MonoBehaviour (engine not rebuilt): lifecycle by reflection, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public partial class Component : Object
	{
		internal GameObject go;

		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		/// <summary>
		/// Any string is kept as the tag here, while Unity throws when a script sets a tag that is
		/// not defined in its tag list.
		/// </summary>
		public string tag { get { return go.tag; } set { go.tag = value; } }
		/// <summary>
		/// A tag that is not defined just compares unequal here, where Unity reports an error for
		/// it.
		/// </summary>
		public bool CompareTag(string other) { return go.tag == other; }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null) { go.SendMessage(methodName, value); }

		internal virtual void DestroyComponent()
		{
			destroyed = true;
			go.components.Remove(this);
		}
	}

	public partial class Behaviour : Component
	{
		internal bool enabledFlag = true;
		internal bool awoken, started, enableCalled;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (value) OnBecameActive(); else OnBecameInactive();
			}
		}
		public bool isActiveAndEnabled { get { return enabledFlag && go != null && go.activeInHierarchy; } }

		internal void OnBecameActive()
		{
			if (go == null || !go.activeInHierarchy) return;
			if (!awoken) { awoken = true; CallMethod("Awake"); }
			if (enabledFlag && !enableCalled && !destroyed) { enableCalled = true; CallMethod("OnEnable"); }
		}

		internal void OnBecameInactive()
		{
			if (enableCalled) { enableCalled = false; CallMethod("OnDisable"); }
			if (go == null || !go.activeInHierarchy) (this as MonoBehaviour)?.StopAllCoroutines();
		}

		internal override void DestroyComponent()
		{
			if (destroyed) return;
			OnBecameInactive();
			(this as MonoBehaviour)?.StopAllCoroutines();
			if (awoken) CallMethod("OnDestroy");
			base.DestroyComponent();
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			return methods[(type, name)] = found;
		}

		/// <summary>Calls a message method such as Awake or OnApplicationPause(bool) if the script has one.</summary>
		internal object CallMethod(string name, object arg = null, bool withArg = false)
		{
			var m = FindMethod(GetType(), name);
			if (m == null) return null;
			var args = m.GetParameters().Length == 1 ? new[] { arg } : new object[0];
			try
			{
				var result = m.Invoke(this, args);
				if (result is IEnumerator routine && this is MonoBehaviour mb) mb.StartCoroutine(routine);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}
	}

	public partial class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> routines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			routines.Add(co);
			EngineHost.coroutines.Add(co);
			co.Step();
			return co;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator)FindMethod(GetType(), methodName).Invoke(this, new object[0])); }

		public void StopCoroutine(Coroutine routine) { routine?.Stop(); }
		public void StopCoroutine(IEnumerator routine) { routines.FirstOrDefault(c => c.Root == routine)?.Stop(); }
		/// <summary>
		/// Stops every running routine of that method, however it was started, while Unity's string
		/// form stops only routines that were started by name.
		/// </summary>
		public void StopCoroutine(string methodName) { foreach (var c in routines.Where(c => c.MethodName == methodName).ToList()) c.Stop(); }
		public void StopAllCoroutines() { foreach (var c in routines.ToList()) c.Stop(); }

		public void Invoke(string methodName, float time) { EngineHost.invokes.Add(new EngineHost.Invocation { target = this, method = methodName, due = Time.time + time, repeat = -1f }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.invokes.Add(new EngineHost.Invocation { target = this, method = methodName, due = Time.time + time, repeat = repeatRate }); }
		public void CancelInvoke() { EngineHost.invokes.RemoveAll(i => i.target == this); }
		public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(i => i.target == this && i.method == methodName); }
		public bool IsInvoking(string methodName) { return EngineHost.invokes.Any(i => i.target == this && i.method == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
