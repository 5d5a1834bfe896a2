/*
 * Datablock describing one tower: its kind, effect label, shop and hologram prefabs, the UnitTower
 * that supplies its prefabID and shop cost, display texts, icon and price list.
 */
using UnityEngine;
using System.Collections.Generic;

[DatablockCategoryAttribute("TD")]
public class TowerMapData : Datablock
{
    public enum TowerType
    {
        Mortar, Plasma, RailGun, Shrink, Boost, Stun, Tesla, Missle
    };

    public TowerType _TowerType;
    public string Effect = "None";

    public GameObject PrefabShop;
    public GameObject PrefabHologram;

    public TDTK.UnitTower _UnitTower;
    public string NameInGame;
    public string TextInfo;

    /// <summary>
    /// NewDragMe.InitData uses this to choose the button sprite and price material.
    /// </summary>
    public CreepMapDataBlock.AttributeType Type;

    public string MenuLabel;

    public Texture IconShop;

    public List<int> PriceList;

    public bool isSpeacial;
}
