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
	public const string Menu = "Menu", OldMenu = "OldMenu", OldMap1 = "OldMap1";
	static readonly Assembly game = typeof(DataController).Assembly;
	static readonly List<GameObject> building = new List<GameObject>();
	static MapsDataBlock content;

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
		Tutorials(scene);
		Activate();
		// The level's start, the toolkit's part: the wave timeline is laid out once the spawner holds its waves.
		if (scene != Menu && scene != OldMenu) TimeLineManager.instance.Init();
	}

	static void BuildPersistent()
	{
		if (DataController.Instance() != null) return;
		var data = Add<DataController>();
		data.MapsFixedDataBlock = content = DemoData.Maps();
		// Inspector values: the music's fade-in time, and 3 s voice lines ranked base attack > new wave > gold, each waiting up to 5 s.
		var sound = Add<EVROVIA.TD.SoundManager>();
		sound.timeDelayMusicToMaxVolumn = 2f;
		sound.dialogs = new EVROVIA.TD.DialogConfig { insufficientResources = Line("gold", 0), newWave = Line("wave", 1), theBaseIsUnderAttack = Line("attack", 2) };
		Add<FbTracking>();
		Add<NotificationManager>();
	}

	static void BuildMenu()
	{
		BuildPersistent();
		Add<newFirstLoading>(); Add<newLoading>(); MapSelect(Add<MapSelectController>()); Add<GoldTabController>();
		Confirm(Add<newConfirm>()); MapInfo(Add<newMapInfo>()); Shop(Add<newShop>()); Upgrade(Add<newUpgrade>()); Add<newSetting>();
		Gift(Add<dailyGiftController>()); Add<WarningController>(); Fonts(Add<newFontManager>());
	}

	// Per tower a home slot holding its drag card (a prefab), and six numbered turret slots; the
	// cards are dragged on the screen's canvas.
	static void Confirm(newConfirm confirm)
	{
		confirm.gameObject.AddComponent<Canvas>();
		confirm.ImageIcon = Part<Image>("ImageIcon", confirm).gameObject;
		confirm.ListTowerDrops = content.TowersData.Select(t =>
		{
			var home = Part<NewDropMeBase>("Home" + t.name, confirm);
			home.towerData = t;
			home.PrefabDrag = Prefab(typeof(NewDragMe), t.name, home);
			home.PrefabDrag.AddComponent<CanvasGroup>();
			return home;
		}).ToList();
		confirm.ListTowerSlotPicked = Parts<NewDropMeUser>("TurretSlot", 6, confirm).ToList();
		for (int i = 0; i < 6; i++) confirm.ListTowerSlotPicked[i].slotNumber = i;
		Child("DropBar", confirm).AddComponent<NewDropBar>().ListDrops = confirm.ListTowerSlotPicked.ToArray();
	}

	// An icon per main map and a "coming soon" icon after them, an icon per bonus map joined to the
	// second main icon, and the hard-mode button, which carries a raw image.
	static void MapSelect(MapSelectController map)
	{
		map.levelIcons = Parts<NewLevelData>("Level", content.MapsData.Count + 1, map, 1);
		map.levelIcons[content.MapsData.Count].isComingSoon = true;
		map.levelBonusIcons = Parts<NewLevelData>("Bonus", content.MapsBonusData.Count, map, 1);
		map.levelIconUnlockBonus = map.levelBonusIcons.Select(b => map.levelIcons[1]).ToArray();
		var hard = Child("HardButton", map);
		hard.AddComponent<RawImage>();
		map.HardButton = hard.AddComponent<Button>();
		for (int i = 0; i < 2; i++) Child("Planet" + i, map).AddComponent<planetController>().index = i;
	}

	// Font materials: Radiant, Magnetic, Photon, then the plain ones the screens use (up to index 4).
	static void Fonts(newFontManager fonts)
	{
		fonts.MediumFonts = Parts<Material>("Medium", 5, fonts);
		fonts.LightsFonts = Parts<Material>("Light", 5, fonts);
	}

	// The creep row prefab, the six lines of the creep panel and, in the panel that shows a chosen
	// creep, the viewer a drag spins it in.
	static void MapInfo(newMapInfo info)
	{
		info.CreepDataPrefab = Prefab(typeof(newCreepData), "CreepData", info);
		info.PanelCreepInfo = Child("PanelCreepInfo", info);
		Child("CreepViewer", info.PanelCreepInfo.transform).AddComponent<DragModel>();
		info.MonsteInfoText = Parts<TextMeshProUGUI>("MonsteInfoText", 6, info);
	}

	/// <summary>A prefab holding a wired part of that type: kept under an inactive object, out of the scene.</summary>
	static GameObject Prefab(Type type, string name, Component owner)
	{
		var prefabs = Child("Prefabs", owner);
		prefabs.SetActive(false);
		return ((Component)Make(type, name, prefabs.transform, 0)).gameObject;
	}

	// The chest (shaken by its tween), the reward text and the buttons (watch an ad to double, OK)
	// sit in the gift panel; the countdown and the "gift ready" sign are on the map's gift button.
	static void Gift(dailyGiftController gift)
	{
		// The panel sits at the path the game hides its X2 button by (PrintHelper).
		var panel = (gift.GiftPanel = Child("Panel Gift", Child("Canvas W", Add<Canvas>("New UI")).transform)).transform;
		gift.CloseChest = Child("CloseChest", panel);
		gift.CloseChest.AddComponent<DG.Tweening.DOTweenAnimation>();
		gift.OpenChest = Child("OpenChest", panel);
		gift.LightEffects = Child("LightEffects", panel);
		gift.GoldText = Part<TextMeshProUGUI>("GoldText", panel);
		gift.Buttons = new[] { "Button X2", "Button OK" }.Select(n => Part<Button>(n, panel).gameObject).ToArray();
	}

	// The cards sit in the cards panel; the chosen tower's name and level rows (whose own image is
	// their status and buy button) in the detail panel.
	static void Upgrade(newUpgrade upgrade)
	{
		upgrade.CardsPanel = Child("CardsPanel", upgrade);
		upgrade.DetailPanel = Child("DetailPanel", upgrade);
		upgrade.ParentCards = Child("ParentCards", upgrade.CardsPanel.transform).transform;
		upgrade.ParentLevelButtons = Child("ParentLevelButtons", upgrade.DetailPanel.transform).transform;
		upgrade.DetailNameText = Part<TextMeshProUGUI>("DetailNameText", upgrade.DetailPanel.transform);
		upgrade.CardPrefab = Prefab(typeof(NewUpgradeData), "Card", upgrade).GetComponent<NewUpgradeData>();
		upgrade.LevelButtonPrefab = Prefab(typeof(newLevelButtonDetail), "LevelButton", upgrade).GetComponent<newLevelButtonDetail>();
		var row = upgrade.LevelButtonPrefab;
		UnityEngine.Object.Destroy(row.ImageButtonStatus.gameObject);
		row.ImageButtonStatus = row.GetComponent<Image>();
		row.gameObject.AddComponent<Button>();
	}

	// The shop's five tabs, its scroll view holding the tabs' 19 items (4, 2, 4, 4, 5) in a row, and
	// the legendary tower's card (the RailGun).
	static void Shop(newShop shop)
	{
		shop.Tabs = Parts<Image>("Tab", 5, shop);
		shop.SnapController = Part<HorizontalScrollSnap>("Scroll View", shop);
		var items = Child("Content", shop.SnapController);
		for (int i = 0; i < 19; i++) Child("Item" + i, items.transform).transform.localPosition = new Vector3(400 * i, 0, 0);
		shop.RailGunButton = Part<NewUpgradeData>("RailGunButton", shop);
		shop.RailGunButton.TowerData = content.TowersData[2];
	}

	// The old menu, with the second menu's panels, the info dialog and the loading screen its confirm
	// screens play through. Inspector values: the loading fade's end calls HideLoadingScreen; each
	// screen's parts sit in its panel, hidden until shown; the map carousel is three cells wide and
	// the tower carousel one; the cell prefabs; six tower slots and five creep info rows. The 3D
	// confirm screen (set to the first map): a model per creep, six tiles (shown per open slot) and
	// the tower picker, with a button per tower, in its popup.
	static void BuildOldMenu()
	{
		BuildPersistent();
		var maps = Add<MapScrollController>(); var menu = Add<MenuController>(); var confirm = Add<MapConfirmControllerNew>();
		var confirm3D = Add<MapConfirmController>(); var dialog = Add<UpdatedDialogController>(); var options = Add<OptionScript>(); Add<newLoading>();
		var menu2 = Add<Menu2Controller>();
		menu2.PanelMenu1 = Child("PanelMenu1", menu2).AddComponent<CanvasGroup>().gameObject;
		var info = Add<DialogInformation>();
		Panel(info, info.thisDialogTransit = NewPanel(info));
		menu.transitLoading = Part<TransitionalObject>("LoadingFade", menu);
		menu.transitLoading.gameObject.AddComponent<WhenHidden>().then = menu.HideLoadingScreen;
		Panel(dialog, dialog.mainTransition = NewPanel(dialog));
		dialog.UpdatedText.text = "What's new: four Sirius maps and a bonus map.";
		options.mainTransition = options.gameObject.AddComponent<TransitionalObject>();
		maps.mapScroller = Sized(maps, 3 * maps.sizeCellView);
		maps.mapCellViewPrefab = Prefab(typeof(MapCellView), "MapCell", maps).GetComponent<MapCellView>();
		Panel(maps, maps.transitMapsList = NewPanel(maps), "darkBG", "transitPopupMapLock", "UnlockItemController", "Prefabs");
		Child("Text", maps.transitPopupMapLock).AddComponent<Text>().text = "Locked: win the previous map first.";
		maps.darkBG.gameObject.SetActive(false); maps.transitPopupMapLock.gameObject.SetActive(false);
		Panel(maps.UnlockItemController, maps.UnlockItemController.transitUnlockNewItemDialog = NewPanel(maps.UnlockItemController));
		confirm.towerScroller = Sized(confirm, confirm.sizeCellView);
		confirm.towerCellViewPrefab = Prefab(typeof(TowerCellView), "TowerCell", confirm).GetComponent<TowerCellView>();
		confirm.creepSlotViewPrefab = Prefab(typeof(CreepSlotCellView), "CreepSlot", confirm).GetComponent<CreepSlotCellView>();
		confirm.ListSlotCell = Parts<TowerSlotCellView>("TowerSlot", 6, confirm).ToList();
		confirm.MonsteInfoText = Parts<Text>("MonsterInfo", 5, confirm);
		Panel(confirm, confirm.transitConfirm = NewPanel(confirm), "LoadingCine", "Textloading", "transitPopupDiamondBoxes", "Prefabs");
		confirm.GoldCountText.gameObject.AddComponent<Text>(); confirm.DiamondCountText.gameObject.AddComponent<Text>();
		confirm3D.thisdata = content.MapsData[0];
		confirm3D.ListPrefab = content.MapsBonusData[0].CreepsPrefabTypes.Select(c =>
		{
			var model = Part<CreepUIClick>(c.name, confirm3D);
			model.creepdata = c;
			model.gameObject.AddComponent<Collider>();
			return model;
		}).ToList();
		confirm3D.ListPointTower = Enumerable.Range(0, 6).Select(i => Child("Point" + i, confirm3D).transform).ToList();
		confirm3D.ListIndicatorTower = Enumerable.Range(0, 6).Select(i =>
		{
			var tile = Part<IndicatorUIClick>("Tile" + i, confirm3D);
			tile.CurrentSlotIndex = i;
			tile.gameObject.AddComponent<Collider2D>();
			tile.gameObject.SetActive(false);
			return tile;
		}).ToList();
		Wire(confirm3D, confirm3D, 0);
		foreach (var part in new Component[] { confirm3D.MonsteInfoNameText, confirm3D.MonsteInfoText, confirm3D.MonsterPrefabInfoPos })
			part.transform.SetParent(confirm3D.transitMonsterChoose.transform, false);
		confirm3D.transitMonsterChoose.gameObject.SetActive(false);
		confirm3D.transitTowerChoose.gameObject.SetActive(false);
		var picker = Part<SelectTowerController>("TowerPicker", confirm3D.transitTowerChoose);
		picker.towers = content.TowersData.Select(t =>
		{
			var button = Part<SelectTowerButton>(t.name, picker);
			button.towerData = t;
			return button;
		}).ToArray();
	}

	static TransitionalObject NewPanel(Component screen) { return Part<TransitionalObject>("Panel", screen); }

	// Wires the screen, then moves its parts (all but the named ones) into its panel and hides it.
	static void Panel(Component screen, TransitionalObject panel, params string[] outside)
	{
		Wire(screen, screen, 0);
		foreach (Transform child in screen.transform)
			if (child != panel.transform && !outside.Contains(child.name)) child.SetParent(panel.transform, false);
		panel.gameObject.SetActive(false);
	}

	static EnhancedUI.EnhancedScroller.EnhancedScroller Sized(Component owner, float width)
	{
		var scroller = Part<EnhancedUI.EnhancedScroller.EnhancedScroller>("Scroller", owner);
		((RectTransform)scroller.transform).sizeDelta = new Vector2(width, 100);
		return scroller;
	}

	static void BuildMap()
	{
		BuildPersistent();
		Add<TDTK.GameControl>(); Add<TDTK.BuildManager>(); Add<TDTK.SpawnManager>();
		Add<TimeLineManager>(); Add<PuzzleGameManager>(); Add<BettingGameManager>();
		// The map's top-down camera, 20 m above the board.
		var cam = Add<Camera>("Main Camera");
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 20, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		BuildLevel(cam);
	}

	// The level's in-game parts: seven waves of the demo creeps (map 1's tutorial runs to wave 7), two creep paths with their markers,
	// preset puzzle towers per wave (PuzzleGameManager's lists; PuzzleGameManager2's wave children,
	// a fence in its second), prefabs for the timeline and the bets, the camera's parts, a planet
	// behind, the menu trail and the star line.
	static void BuildLevel(Camera cam)
	{
		var units = content.MapsBonusData[0].CreepsPrefabTypes.Select(c => c.CreepMapPrefab).ToArray();
		Built<TDTK.SpawnManager>().waveList = new[] { new[] { 0, 0 }, new[] { 0, 1 }, new[] { 1 }, new[] { 0 }, new[] { 1 }, new[] { 0 }, new[] { 1 } }
			.Select(w => new TDTK.Wave { subWaveList = w.Select(i => new TDTK.SubWave { unit = units[i] }).ToList() }).ToList();
		Add<TDTK.PlatformTD>();
		Add<PathIndicatorManager>().indicators = new[] { CreepPath("PathA", 0, 0, 10, 0, 10, 10, 30, 10), CreepPath("PathB", 0, -5, 5, -5, 15, -5) }.Select(path =>
		{
			var marker = Add<PathIndicator3>(path.name + "Marker");
			marker.path = path;
			marker.indicatorT = Child("Indicator", marker).AddComponent<TrailRenderer>().transform;
			return marker;
		}).ToArray();
		var puzzle = Built<PuzzleGameManager>();
		puzzle.staticTowerWavesList = Enumerable.Range(0, 3).Select(k => new ListStaticTowers { staticTowers = new[] { PresetTower(puzzle, k, content.TowersData[k], 2) } }).ToArray();
		var puzzle2 = Add<PuzzleGameManager2>();
		puzzle2.waves = Enumerable.Range(0, 3).Select(k => new PuzzleWave { waveParentObject = PresetTower(puzzle2, k, content.TowersData[k], -2).transform.parent.gameObject }).ToArray();
		var fence = Child("Fence", puzzle2.waves[1].waveParentObject.transform).AddComponent<ObstaclesPuzzle>();
		fence.transform.localPosition = new Vector3(5, 0, -2);
		fence.damage = 4;
		var prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		Built<TimeLineManager>().TimelineObjectPrefab = Child("TimelineIcon", prefabs.transform).AddComponent<Image>().gameObject;
		Built<BettingGameManager>().prefabResult = Child("BetResult", prefabs.transform).AddComponent<RawImage>().gameObject;
		cam.gameObject.AddComponent<CameraCinematic>();
		Add<GameController>(); Add<PlanetParalax>("Planet");
		var trail = Add<PathEffMenu>("MenuTrail");
		trail.indicatorT = Child("Indicator", trail).AddComponent<TrailRenderer>().transform;
		trail.listPointsTrans = Points(trail, 0, 0, 100, 0, 100, 100);
		var line = Add<LineController>("StarLine");
		line.gameObject.AddComponent<LineRenderer>();
		line.StarPoints = Points(line, 0, 0, 50, 80, 120, 40).ToArray();
	}

	// The tutorials each scene holds. Hint hands are hidden labelled images (the screen lists the
	// one shown); the tip window's panel starts hidden. OldMap1 is a map scene with the older map-1
	// tutorial in place of TutorialInGame.
	static void Tutorials(string scene)
	{
		if (scene == Menu)
		{
			var manager = Add<TutorialManager>();
			manager.Hands = Enumerable.Range(0, (int)eTutorialStep.Complete).Select(i => Hand(((eTutorialStep)i).ToString(), manager)).ToArray();
			return;
		}
		if (scene == OldMenu)
		{
			var controller = Add<TutorialMenuController>();
			controller.hands = Hands<TutMenuHands>(controller);
			controller.textNoteTut = (controller.ObjNoteTut = Hand("Note", controller)).GetComponent<Text>();
			var menu = Add<TutorialMenu>();
			menu.tutHands = Hands<TutHands>(menu);
			return;
		}
		Add<TDTK.UIHUD>();
		var over = Add<TutorialGameOver>();
		over.tutHands = Hands<TutHands>(over);
		if (scene == OldMap1)
		{
			var map1 = Add<TutorialMap1>();
			map1.hands = Hands<TutMap1Hands>(map1);
			map1.hands.Tower1.AddComponent<MoveLoop>();
			return;
		}
		var tut = Add<TutorialInGame>();
		tut.tips = Hands<TipsInGame>(tut);
		tut.tips.Window = Add<TutorialWindow>("TipWindow");
		Panel(tut.tips.Window, tut.tips.Window.transit = NewPanel(tut.tips.Window));
		foreach (var f in typeof(TutorialInGame).GetFields().Where(f => f.FieldType == typeof(TipsContent)))
			f.SetValue(tut, new TipsContent { text = "Tip: " + f.Name });
	}

	static T Hands<T>(Component owner) where T : new()
	{
		var hands = new T();
		foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(GameObject))) f.SetValue(hands, Hand(f.Name, owner));
		return hands;
	}

	static GameObject Hand(string name, Component owner)
	{
		var hand = Child("Hand" + name, owner);
		hand.AddComponent<Text>().text = "hand " + name;
		hand.SetActive(false);
		return hand;
	}

	static T Built<T>() where T : Component { return building.Select(g => g.GetComponent<T>()).First(c => c != null); }

	static TDTK.PathTD CreepPath(string name, params float[] xz)
	{
		var path = Add<TDTK.PathTD>(name);
		path.waypointTList = Points(path, xz);
		foreach (var wp in path.waypointTList) wp.localPosition = new Vector3(wp.localPosition.x, 0, wp.localPosition.y);
		return path;
	}

	static List<Transform> Points(Component owner, params float[] xy)
	{
		return Enumerable.Range(0, xy.Length / 2).Select(i => { var t = Child("Point" + i, owner).transform; t.localPosition = new Vector3(xy[2 * i], xy[2 * i + 1], 0); return t; }).ToList();
	}

	// A puzzle tower preset at node (2 + 2 * wave, 0, z), in its wave's group under the manager.
	static TDTK.staticTower PresetTower(Component manager, int wave, TowerMapData data, float z)
	{
		var tower = Child(data.name, Child("Wave" + wave, manager).transform).AddComponent<TDTK.staticTower>();
		tower.transform.localPosition = new Vector3(2 + 2 * wave, 0, z);
		tower.data = data;
		return tower;
	}

	static EVROVIA.TD.AudioDialogX Line(string name, int priority)
	{
		return new EVROVIA.TD.AudioDialogX { file = AudioClip.Create(name, 3 * 44100, 1, 44100, false), priority = priority, delayTime = 5f };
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
		foreach (var go in roots)
			foreach (var c in go.GetComponents<Component>().ToList()) Wire(c, c, 0);
		building.Clear();
		foreach (var c in roots.SelectMany(g => g.GetComponents<MonoBehaviour>()))
		{
			var panel = panels.Select(p => c.GetType().GetField(p)?.GetValue(c) as GameObject).FirstOrDefault(p => p != null);
			if (panel != null) foreach (var part in c.transform.Cast<Transform>().Where(t => t != panel.transform).ToList()) part.SetParent(panel.transform, false);
		}
		foreach (var go in roots) go.SetActive(true);
	}

	// Screens that show and hide one panel hold their parts (texts, buttons...) in it.
	static readonly string[] panels = { "ShopPanel", "UpgradePanel", "SettingPanel", "WarningPanel", "PanelMapSelect", "MapConfirm", "MapInfoPanel", "LoadingPanel" };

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
		// Game scripts and buttons sit on UI objects, which carry an image.
		if (type.Assembly == game || typeof(Selectable).IsAssignableFrom(type)) child.AddComponent<Image>();
		var part = child.GetComponent(type) ?? child.AddComponent(type);
		Wire(part, part, depth + 1);
		return part;
	}

	static T Part<T>(string name, Component owner) { return (T)Make(typeof(T), name, owner, 0); }

	/// <summary>count parts named name + first, name + (first + 1) and on.</summary>
	static T[] Parts<T>(string name, int count, Component owner, int first = 0)
	{
		return Enumerable.Range(first, count).Select(i => Part<T>(name + i, owner)).ToArray();
	}

	static UnityEngine.Object Named(UnityEngine.Object o, string name) { o.name = name; return o; }

	static GameObject Child(string name, Component owner)
	{
		var go = new GameObject(name);
		go.transform.SetParent(owner.transform, false);
		return go;
	}

	/// <summary>Delivers a tap: "Type.Method[:arg,arg]" calls that public method on the scene's
	/// object of that type ("Type[n]": its n-th active one, from 0; or the static one) and prints what it returns; "wait:seconds" runs the clock; "swipe:View,dx" and
	/// "click:Object" deliver a swipe over a scroll view and a click on a 3D object; "drag:From,To" drags
	/// the card in the object named From (a name or path) and drops it on To.</summary>
	public static void Tap(string tap)
	{
		Console.WriteLine("> " + tap);
		var parts = tap.Split(new[] { ':' }, 2);
		if (parts[0] == "wait") { EngineHost.Advance(float.Parse(parts[1], CultureInfo.InvariantCulture)); return; }
		var args = parts.Length > 1 ? parts[1].Split(',') : new string[0];
		// Drags, swipes and clicks reach only active objects (GameObject.Find finds no other).
		if (parts[0] == "drag") { var from = GameObject.Find(args[0]); var to = GameObject.Find(args[1]); if (from && to) Drag(from, to); EngineHost.Advance(0.5f); return; }
		if (parts[0] == "swipe") { var view = GameObject.Find(args[0]); if (view) Swipe(view, float.Parse(args[1], CultureInfo.InvariantCulture)); EngineHost.Advance(0.5f); return; }
		// A click on a 3D object (name or path): pressed and released over its collider, so none while that is off.
		if (parts[0] == "click")
		{
			var hit = GameObject.Find(args[0]);
			if (hit && (hit.GetComponent<Collider>() || hit.GetComponent<Collider2D>() is Collider2D flat && flat.enabled)) { hit.SendMessage("OnMouseDown"); hit.SendMessage("OnMouseUp"); }
			EngineHost.Advance(0.5f);
			return;
		}
		int dot = parts[0].LastIndexOf('.');
		var typeName = parts[0].Substring(0, dot);
		int nth = 0, bracket = typeName.IndexOf('[');
		if (bracket > 0) { nth = int.Parse(typeName.Substring(bracket + 1).TrimEnd(']')); typeName = typeName.Substring(0, bracket); }
		if (billingOnly.Contains(typeName + parts[0].Substring(dot))) { Console.WriteLine("  refused: only the billing service's answer reaches this"); return; }
		var type = game.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()).First(x => x.FullName == typeName || x.Name == typeName);
		var method = type.GetMethods().First(m => m.Name == parts[0].Substring(dot + 1) && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && args.Length <= m.GetParameters().Length);
		var target = method.IsStatic ? null : UnityEngine.Object.FindObjectsOfType(type)[nth];
		// The event system gives a button that is not interactable no click.
		if (target is Component c && c.GetComponent<Selectable>() is Selectable button && !button.interactable) { Console.WriteLine("  not interactable"); return; }
		var values = method.GetParameters().Select((p, i) => i >= args.Length ? p.DefaultValue : Arg(p.ParameterType, args[i])).ToArray();
		var result = method.Invoke(target, values);
		if (method.ReturnType != typeof(void)) Console.WriteLine("  = " + (result is UnityEngine.Object o ? o.name : result));
		EngineHost.Advance(0.5f);
	}

	// A paid item comes only from the billing service's answer, which the stand-in never gives as
	// paid (a test's own call may): taps on the way from that answer to a grant are refused.
	static readonly string[] billingOnly = { "ValvirelPurchase.OnPurchaseSuccess", "ValvirelPurchase.OnPurchaseFailed", "newShop.PurchaseSuccessful",
		"newShop.PurchaseFailed", "newShop.ActivePack1", "newShop.ActivePack2", "newShop.ActivePack3", "DataController.UnlockAllContent" };

	// A tap's argument: an enum's name, a list of ints ("5" or "5 0"), a unit or other part by its
	// object's name (prefabs included, for the toolkit's events), or a plain value.
	static object Arg(Type type, string arg)
	{
		if (type.IsEnum) return Enum.Parse(type, arg);
		if (type == typeof(List<int>)) return arg.Split(' ').Select(int.Parse).ToList();
		if (typeof(Component).IsAssignableFrom(type)) return UnityEngine.Object.FindObjectsOfType(type).FirstOrDefault(o => o.name == arg) ?? DemoData.Asset(arg).GetComponent(type);
		return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	// A finger swept sideways by dx over a scroll view: begin drag, drag, end drag.
	static void Swipe(GameObject view, float dx)
	{
		var e = new UnityEngine.EventSystems.PointerEventData(null) { pointerDrag = view, delta = new Vector2(dx, 0) };
		foreach (var h in view.GetComponents<UnityEngine.EventSystems.IBeginDragHandler>()) h.OnBeginDrag(e);
		foreach (var h in view.GetComponents<UnityEngine.EventSystems.IDragHandler>()) h.OnDrag(e);
		foreach (var h in view.GetComponents<UnityEngine.EventSystems.IEndDragHandler>()) h.OnEndDrag(e);
	}

	// As the event system does: begin drag, pointer enters the target, drop on it, end drag.
	static void Drag(GameObject from, GameObject to)
	{
		var card = from.GetComponentInChildren<UnityEngine.EventSystems.IBeginDragHandler>();
		// No card there, nothing to drag.
		if (card == null) return;
		var e = new UnityEngine.EventSystems.PointerEventData(null) { pointerDrag = ((Component)card).gameObject, pointerEnter = to };
		card.OnBeginDrag(e);
		foreach (var h in to.GetComponents<UnityEngine.EventSystems.IPointerEnterHandler>()) h.OnPointerEnter(e);
		foreach (var h in to.GetComponents<UnityEngine.EventSystems.IDropHandler>()) h.OnDrop(e);
		foreach (var h in e.pointerDrag.GetComponents<UnityEngine.EventSystems.IEndDragHandler>()) h.OnEndDrag(e);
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

/// <summary>What the inspector wires to a transition's end: runs when its object is faded out (hidden, not destroyed).</summary>
public class WhenHidden : MonoBehaviour
{
	public Action then;

	void OnDisable() { if (!gameObject.activeSelf) then(); }
}
