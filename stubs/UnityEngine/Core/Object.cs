// Stand-in for Unity's Object base (engine not rebuilt): identity, Unity's null rule, Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public partial class Object
	{
		static int nextId;
		readonly int instanceId = ++nextId;
		internal bool destroyed;
		string objName;

		public virtual string name { get { return objName; } set { objName = value; } }
		public int GetInstanceID() { return instanceId; }

		static bool IsDead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsDead(a) || IsDead(b)) return IsDead(a) && IsDead(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsDead(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		public override int GetHashCode() { return instanceId; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsDead(obj)) return;
			// Outside a frame, a zero delay destroys the object at once, while Unity always defers
			// destruction until after the current update loop.
			if (t > 0f || EngineHost.InFrame) EngineHost.pendingDestroy.Add((obj, Time.time + t));
			else DestroyImmediate(obj);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (IsDead(obj)) return;
			if (obj is GameObject go) go.DestroyTree();
			else if (obj is Component c) c.DestroyComponent();
			else obj.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in EngineHost.objects.ToList())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				found.AddRange(go.components.Where(type.IsInstanceOfType));
			}
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, default, default); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, default, default); }
		/// <summary>
		/// worldPositionStays is ignored, so the clone always keeps its local placement under
		/// parent; Unity, given true, keeps the original's world placement.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, false, default, default); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, true, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, true, position, rotation); }
		public static Object Instantiate(Object original) { return Clone(original, null, false, default, default); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position, rotation); }

		static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			if (IsDead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var sourceGo = original as GameObject ?? (original as Component)?.gameObject;
			if (sourceGo == null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, copy, new Dictionary<object, object> { { original, copy } });
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>();
			var cloneGo = sourceGo.CloneStructure(map);
			cloneGo.name = sourceGo.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
			if (parent != null) cloneGo.transform.SetParent(parent, false);
			if (placed) { cloneGo.transform.position = position; cloneGo.transform.rotation = rotation; }
			EngineHost.Register(cloneGo);
			if (cloneGo.activeInHierarchy) cloneGo.Activate();
			return (Object)map[original];
		}

		static readonly HashSet<Type> coreTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

		internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			// Every writable non-delegate instance field is copied, private ones included, while
			// Unity's Instantiate copies only serialized fields.
			for (var t = src.GetType(); t != null && !coreTypes.Contains(t) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsInitOnly) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
		}

		// Objects inside the cloned hierarchy are remapped, other Objects are shared, lists, arrays
		// and [Serializable] classes are copied.
		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			if (map.TryGetValue(value, out var mapped)) return mapped;
			var type = value.GetType();
			if (value is Object || !(value is IList) && !type.IsSerializable) return value;
			if (value is Array array)
			{
				var copyArray = (Array)array.Clone();
				map[value] = copyArray;
				for (int i = 0; i < array.Length; i++) copyArray.SetValue(CopyValue(array.GetValue(i), map), i);
				return copyArray;
			}
			if (value is IList list && type.IsGenericType)
			{
				var copyList = (IList)Activator.CreateInstance(type);
				map[value] = copyList;
				foreach (var item in list) copyList.Add(CopyValue(item, map));
				return copyList;
			}
			if (value is IList) return value;
			var copy = Activator.CreateInstance(type, true);
			map[value] = copy;
			CopyFields(value, copy, map);
			return copy;
		}
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// This needs a public parameterless constructor and calls neither Awake nor OnEnable,
		/// while Unity's CreateInstance has no new() constraint and calls both.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}
}
