using System.Collections.Generic;

/// <summary>
/// The game's fixed content: the map lists for each mode and difficulty, every tower, and the
/// tips shown while loading.
/// </summary>
[DatablockCategory("TD")]
public class MapsDataBlock : Datablock
{
    public List<MapDataBlock> MapsData = new List<MapDataBlock>();
    public List<MapDataBlock> HardMapsData = new List<MapDataBlock>();
    public List<MapDataBlock> MapsBonusData = new List<MapDataBlock>();
    public List<MapDataBlock> HardMapsBonusData = new List<MapDataBlock>();

    public List<TowerMapData> TowersData = new List<TowerMapData>();

    public List<string> Tips = new List<string>();
}
