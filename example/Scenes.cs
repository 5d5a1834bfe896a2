using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: builds the game's scenes from its real classes (what a Unity scene
/// file would hold), runs frames and delivers taps the way a button's stored click does.
/// </summary>
public static class Scenes
{
	public const string Menu = "Menu", OldMenu = "OldMenu";
	static readonly Assembly game = typeof(DataController).Assembly;
	static readonly List<GameObject> building = new List<GameObject>();

	/// <summary>Starts on an empty engine with the named scene, then runs its first second.</summary>
	public static void Start(string scene = Menu)
	{
		EngineHost.Reset();
		EngineHost.SceneLoader = Build;
		UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
		EngineHost.Advance(1f);
	}

	static void Build(string scene)
	{
		if (scene == Menu) BuildMenu();
		else if (scene == OldMenu) BuildOldMenu();
		else BuildMap();
		Activate();
	}

	static void BuildPersistent()
	{
		if (DataController.Instance() != null) return;
		var data = Add<DataController>();
		data.MapsFixedDataBlock = DemoData.Maps();
		Add<EVROVIA.TD.SoundManager>();
		Add<FbTracking>();
		Add<NotificationManager>();
	}

	static void BuildMenu()
	{
		BuildPersistent();
		Add<newFirstLoading>(); Add<newLoading>(); Add<MapSelectController>(); Add<GoldTabController>();
		Add<newConfirm>(); Add<newMapInfo>(); Add<newShop>(); Add<newUpgrade>(); Add<newSetting>();
		Add<dailyGiftController>(); Add<WarningController>(); Add<newFontManager>(); Add<TutorialManager>();
	}

	static void BuildOldMenu()
	{
		BuildPersistent();
		Add<MenuController>(); Add<MapScrollController>(); Add<MapConfirmControllerNew>();
		Add<MapConfirmController>(); Add<UpdatedDialogController>(); Add<OptionScript>();
	}

	static void BuildMap()
	{
		BuildPersistent();
		Add<TDTK.GameControl>(); Add<TDTK.BuildManager>(); Add<TDTK.SpawnManager>();
		Add<TutorialInGame>(); Add<TimeLineManager>(); Add<PuzzleGameManager>(); Add<BettingGameManager>();
	}

	/// <summary>Adds a script on a new inactive root object; it wakes when the scene is activated.</summary>
	public static T Add<T>(string name = null) where T : Component
	{
		var go = new GameObject(name ?? typeof(T).Name);
		go.SetActive(false);
		building.Add(go);
		return go.AddComponent<T>();
	}

	/// <summary>Fills the empty scene references of what was added, then wakes it (Awake, OnEnable).</summary>
	public static void Activate()
	{
		var roots = building.ToList();
		building.Clear();
		foreach (var go in roots)
			foreach (var c in go.GetComponents<Component>().ToList()) Wire(c, c, 0);
		foreach (var go in roots) go.SetActive(true);
	}

	// A reference left empty gets the scene's object of that game type, or a blank placeholder:
	// a child object holding the part (text, image, button...), or a blank asset. Inline
	// [Serializable] settings are filled the same way.
	static void Wire(object target, Component owner, int depth)
	{
		for (var t = target.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null || f.IsInitOnly) continue;
				var value = f.GetValue(target);
				var element = f.FieldType.IsArray ? f.FieldType.GetElementType()
					: f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>) ? f.FieldType.GetGenericArguments()[0] : null;
				if (element != null)
				{
					if (value != null && ((IList)value).Count > 0 || !typeof(UnityEngine.Object).IsAssignableFrom(element)) continue;
					var items = Enumerable.Range(0, 3).Select(i => Make(element, f.Name + i, owner, depth)).Where(o => o != null).ToList();
					IList list = f.FieldType.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(f.FieldType);
					for (int i = 0; i < items.Count; i++) if (f.FieldType.IsArray) list[i] = items[i]; else list.Add(items[i]);
					f.SetValue(target, list);
				}
				else if (value == null && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
					f.SetValue(target, Make(f.FieldType, f.Name, owner, depth));
				else if (f.FieldType.IsClass && f.FieldType.IsSerializable && f.FieldType.Assembly == game && depth < 2)
				{
					if (value == null) f.SetValue(target, value = Activator.CreateInstance(f.FieldType));
					Wire(value, owner, depth + 1);
				}
			}
	}

	static object Make(Type type, string name, Component owner, int depth)
	{
		if (type.IsAbstract || type.IsInterface || type.IsSubclassOf(typeof(Datablock))) return null;
		if (type == typeof(GameObject)) return Child(name, owner);
		if (type == typeof(AudioClip)) return AudioClip.Create(name, 44100, 1, 44100, false);
		if (type == typeof(Material)) return Named(new Material((Shader)null), name);
		if (type == typeof(Texture) || type == typeof(Texture2D)) return Named(new Texture2D(1, 1), name);
		if (!type.IsSubclassOf(typeof(Component))) return Activator.CreateInstance(type, true) is UnityEngine.Object o ? Named(o, name) : null;
		if (type.Assembly == game)
		{
			var existing = building.Select(g => g.GetComponent(type)).FirstOrDefault(x => x != null) ?? UnityEngine.Object.FindObjectOfType(type);
			if (existing != null || depth > 0) return existing;
		}
		var child = Child(name, owner);
		// Game scripts sit on UI objects, which carry an image.
		if (type.Assembly == game) child.AddComponent<Image>();
		var part = child.GetComponent(type) ?? child.AddComponent(type);
		Wire(part, part, depth + 1);
		return part;
	}

	static UnityEngine.Object Named(UnityEngine.Object o, string name) { o.name = name; return o; }

	static GameObject Child(string name, Component owner)
	{
		var go = new GameObject(name);
		go.transform.SetParent(owner.transform, false);
		return go;
	}

	/// <summary>Delivers a tap: "Type.Method[:arg,arg]" calls that public method on the scene's
	/// object of that type (or the static one); "wait:seconds" runs the clock.</summary>
	public static void Tap(string tap)
	{
		Console.WriteLine("> " + tap);
		var parts = tap.Split(new[] { ':' }, 2);
		if (parts[0] == "wait") { EngineHost.Advance(float.Parse(parts[1], CultureInfo.InvariantCulture)); return; }
		var args = parts.Length > 1 ? parts[1].Split(',') : new string[0];
		int dot = parts[0].LastIndexOf('.');
		var typeName = parts[0].Substring(0, dot);
		var type = game.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).First(x => x.FullName == typeName || x.Name == typeName);
		var method = type.GetMethods().First(m => m.Name == parts[0].Substring(dot + 1) && m.GetParameters().Length == args.Length);
		var target = method.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type);
		var values = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i])
			: Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		method.Invoke(target, values);
		EngineHost.Advance(0.5f);
	}

	/// <summary>What the screen shows: each active text with its object's path.</summary>
	public static List<string> Screen()
	{
		var texts = UnityEngine.Object.FindObjectsOfType<Text>().Select(t => (t.transform, t.text))
			.Concat(UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>().Select(t => (t.transform, t.text)));
		return texts.Where(t => !string.IsNullOrEmpty(t.text)).Select(t => Path(t.transform) + ": " + t.text).ToList();
	}

	static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
}
