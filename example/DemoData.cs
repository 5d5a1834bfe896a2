using System.Collections.Generic;
using System.Linq;
using TDTK;
using UnityEngine;

/// <summary>The game's content assets for the example: a few maps, towers, creeps and tips.</summary>
public static class DemoData
{
	static GameObject assets;

	public static MapsDataBlock Maps()
	{
		// Prefabs are not in the scene: they sit under an inactive root that outlives scene loads.
		assets = new GameObject("Assets");
		assets.SetActive(false);
		Object.DontDestroyOnLoad(assets);
		var creeps = new[] { Creep(0, "Grey", CreepMapDataBlock.RankType.Common), Creep(1, "Spider", CreepMapDataBlock.RankType.Elite) };
		var towers = new[] { "Mortar", "Plasma", "RailGun", "Stun" }.Select((n, i) => Tower(i, n)).ToList();
		var maps = ScriptableObject.CreateInstance<MapsDataBlock>();
		for (int i = 1; i <= 4; i++)
		{
			maps.MapsData.Add(Map("Sirius " + i, "Map" + i, 0, 300 + 50 * i, creeps.Take(i == 1 ? 1 : 2)));
			maps.HardMapsData.Add(Map("Sirius " + i + " (hard)", "Map" + i, 0, 250 + 50 * i, creeps));
		}
		maps.MapsBonusData.Add(Map("Bonus 1", "Bonus1", 1, 500, creeps));
		maps.HardMapsBonusData.Add(Map("Bonus 1 (hard)", "Bonus1", 1, 400, creeps));
		maps.TowersData = towers;
		maps.Tips = new List<string> { "Stun towers hold creeps in place.", "Upgrade towers between maps.", "Bosses come last in a wave." };
		return maps;
	}

	/// <summary>The prefab of that name.</summary>
	public static GameObject Asset(string name) { return assets.transform.Find(name).gameObject; }

	static MapDataBlock Map(string name, string scene, int typeMode, int gold, IEnumerable<CreepMapDataBlock> creeps)
	{
		var map = ScriptableObject.CreateInstance<MapDataBlock>();
		map.name = map.Name = name;
		map.NameScene = scene;
		map.InfoText = "Hold the line on " + name + ".";
		map.MapPreview = new Texture2D(1, 1);
		map.GoldStart = gold;
		map.typeMode = typeMode;
		map.CreepsPrefabTypes = creeps.ToList();
		return map;
	}

	static CreepMapDataBlock Creep(int id, string name, CreepMapDataBlock.RankType rank)
	{
		var creep = ScriptableObject.CreateInstance<CreepMapDataBlock>();
		creep.name = creep.NameInGame = name;
		creep.PrefabID = id;
		creep._CreepType = (CreepMapDataBlock.CreepType)(2 * id);
		creep.Rank = rank;
		creep.TextInfo = name + " walks the path.";
		creep.Icon = new Texture2D(1, 1);
		creep.CreepMapPrefab = Prefab(name);
		// The unit a wave spawns; the wave timeline shows its icon.
		var unit = creep.CreepMapPrefab.AddComponent<UnitCreep>();
		unit.prefabID = id;
		unit.iconSprite = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), Vector2.zero);
		creep.CreepMapRendererPrefab = Prefab(name + "Renderer");
		return creep;
	}

	static TowerMapData Tower(int id, string name)
	{
		var tower = ScriptableObject.CreateInstance<TowerMapData>();
		tower.name = tower.NameInGame = tower.MenuLabel = name;
		tower.TextInfo = name + " tower.";
		tower.IconShop = new Texture2D(1, 1);
		tower.PrefabShop = Prefab(name + "Shop");
		// The 3D confirm screen builds the shop model on a tile and plays its build animation.
		tower.PrefabShop.AddComponent<Animator>();
		tower.PrefabShop.AddComponent<TowerUIClick>();
		tower.PrefabHologram = Prefab(name + "Hologram");
		tower.PrefabHologram.AddComponent<HoloController>().Material = new Material((Shader)null);
		var unit = Prefab(name).AddComponent<UnitTower>();
		unit.prefabID = id;
		for (int level = 0; level < 3; level++)
			unit.stats.Add(new UnitStat { damageMax = 10 * (id + 1) * (level + 1), range = 3 + level, aoeRadius = 1, costShop = 100 * (level + 1) });
		tower._UnitTower = unit;
		// Per level: the first tower is free (the tutorial buys it with no gold); negative is in diamonds.
		// One entry more than the stats: the older confirm screen shows the next price at the last level.
		tower.PriceList = new List<int> { 100 * id, 250, -30, 400 };
		return tower;
	}

	static GameObject Prefab(string name)
	{
		var go = new GameObject(name);
		go.transform.SetParent(assets.transform, false);
		return go;
	}
}
