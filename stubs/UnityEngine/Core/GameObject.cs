// Stand-in for Unity's GameObject (engine not rebuilt): hierarchy, active state, components and their lifecycle.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad;
		bool activeFlag = true;
		Transform trans;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (var type in components) AddComponent(type);
		}
		GameObject(string name, bool register)
		{
			this.name = name;
			// Every object here gets a RectTransform, where Unity gives a plain Transform to
			// objects that are not UI elements.
			trans = new RectTransform();
			Attach(trans);
			if (register) EngineHost.Register(this);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return activeFlag; } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool activeInHierarchy { get { return activeFlag && !destroyed && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); } }
		public bool CompareTag(string other) { return tag == other; }

		public void SetActive(bool value)
		{
			if (activeFlag == value || destroyed) return;
			bool was = activeInHierarchy;
			activeFlag = value;
			if (!was && activeInHierarchy) Activate();
			else if (was && !activeInHierarchy) Deactivate();
		}

		// Runs Awake/OnEnable down the tree once it is active in the hierarchy.
		internal void Activate()
		{
			if (!activeInHierarchy) return;
			foreach (var c in components.ToList())
				if (c is Behaviour b && !b.destroyed) b.OnBecameActive();
			foreach (var child in trans.children.ToList())
				if (child.gameObject.activeFlag) child.gameObject.Activate();
		}

		internal void Deactivate()
		{
			foreach (var c in components.ToList())
				if (c is Behaviour b) b.OnBecameInactive();
			foreach (var child in trans.children.ToList())
				if (child.gameObject.activeFlag) child.gameObject.Deactivate();
		}

		void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is Behaviour b && activeInHierarchy) b.OnBecameActive();
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}
		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(components.OfType<T>());
			foreach (var child in trans.children) child.gameObject.Collect(found, includeInactive);
		}
		public T GetComponentInParent<T>()
		{
			for (var t = trans; t != null; t = t.parent)
			{
				var c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default;
		}

		/// <summary>
		/// A message that no script receives is dropped silently here, while Unity's default
		/// SendMessage logs an error when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToList())
				if (c is MonoBehaviour mb) mb.CallMethod(methodName, value, true);
		}

		/// <summary>Finds an active object by name, or by a path of names from a root ("a/b/c").</summary>
		public static GameObject Find(string name)
		{
			var path = name.TrimStart('/').Split('/');
			foreach (var go in EngineHost.objects)
			{
				if (!go.activeInHierarchy || go.name != path[0]) continue;
				if (path.Length == 1 && !name.StartsWith("/")) return go;
				if (go.trans.parent != null) continue;
				var t = path.Length == 1 ? go.trans : go.trans.Find(string.Join("/", path.Skip(1)));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		/// <summary>
		/// A tag that is not defined just finds nothing here, whereas Unity's FindWithTag throws
		/// for it.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return EngineHost.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineHost.objects.Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }

		internal GameObject CloneStructure(Dictionary<object, object> map)
		{
			var copy = new GameObject(name, false) { tag = tag, layer = layer, activeFlag = activeFlag };
			map[this] = copy;
			map[trans] = copy.trans;
			copy.trans.localPosition = trans.localPosition;
			copy.trans.localRotation = trans.localRotation;
			copy.trans.localScale = trans.localScale;
			Object.CopyFields(trans, copy.trans, map);
			foreach (var c in components)
			{
				if (c is Transform) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b) ((Behaviour)cc).enabledFlag = b.enabledFlag;
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (var child in trans.children)
			{
				var cc = child.gameObject.CloneStructure(map);
				cc.trans.parentTransform = copy.trans;
				copy.trans.children.Add(cc.trans);
			}
			return copy;
		}

		internal void DestroyTree()
		{
			if (destroyed) return;
			foreach (var child in trans.children.ToList()) child.gameObject.DestroyTree();
			foreach (var c in components.ToList()) c.DestroyComponent();
			destroyed = true;
			trans.parentTransform?.children.Remove(trans);
			EngineHost.objects.Remove(this);
		}
	}
}
