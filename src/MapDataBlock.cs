using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Data asset describing one map: names, preview, starting gold, its creeps and any special
/// towers the player must use on it.
/// </summary>
[DatablockCategory("TD")]
public class MapDataBlock : Datablock
{
    public string Name;
    public string NameScene;
    public string InfoText;
    public Texture MapPreview;

    public int GoldStart;
    /// <summary>
    /// 0 is a main map, 1 a bonus map.
    /// </summary>
    public int typeMode;

    public List<CreepMapDataBlock> CreepsPrefabTypes = new List<CreepMapDataBlock>();
    public List<TowerMapData> ListTowerSpecial = new List<TowerMapData>();
}
