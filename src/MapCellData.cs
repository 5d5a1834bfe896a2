/*
 * Holds what one map cell shows: an empty placeholder, a coming-soon cell, or a real map with its
 * name, preview, stars and open and new flags. The static factories build each kind. Only the
 * MapDataBlock overload sets mapdata, and MapCellView.SetData reads mapdata for real maps.
 */
using UnityEngine;

using AlienDemons.Data;

public class MapCellData
{
	public bool IsEmpty;
	public bool IsComingSoon;

	public string Name;
	public string SceneName = "Map1";
	public int Star;

	public Texture Image;

	public bool IsOpen;
	public bool IsNew;

	public MapDataBlock mapdata;

	public MapCellData()
	{
	}
	public MapCellData(string name)
	{
		IsEmpty = false;
		IsComingSoon = false;

		Name = name;
		Star = 0;
		Image = null;

		IsOpen = false;
	}

	public static MapCellData CreateEmpty()
	{
		return new MapCellData { IsEmpty = true };
	}

	public static MapCellData CreateComingSoon()
	{
		return new MapCellData { IsEmpty = false, IsComingSoon = true };
	}

	public static MapCellData CreateMapTemplate(string name, bool isOpen)
	{
		return new MapCellData(name) { IsOpen = isOpen };
	}
	
	public static MapCellData CreateMapTemplate(MapDataBlock mapdata, bool isOpen, bool isNew, int starPass)
	{
		return new MapCellData(mapdata.Name) 
		{ 
			mapdata = mapdata, 
			IsOpen = isOpen, 
			Image = mapdata.MapPreview,
			IsNew = isNew,
			Star = starPass,
		};
	}

}
