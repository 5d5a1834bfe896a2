/*
 * Holds the settings for one enemy type under the "TD" category. These are its prefabs, display
 * name, info text and icon, its rank and whether it moves on ground or in the air, a pair of
 * effect strings that default to "None", and one resistance and one weakness attribute.
 */
using UnityEngine;

[DatablockCategory("TD")]
public class CreepMapDataBlock : Datablock
{
    public enum AttributeType
    {
        None = 0,
        Magnetic,
        Radiant,
        Photon
    }
    public enum CreepType
    {
        /// <summary>
        /// Each kind is followed by its boss variant, so the normal kinds get even values and the
        /// bosses odd ones: Grey is 0, GreyBoss 1, and so on up to SlimBoss at 15.
        /// </summary>
        Grey = 0, GreyBoss,
        Spider, SpiderBoss,
        Green, GreenBoss,
        Red, RedBoss,
        Blue, BlueBoss,
        Droid, DroidBoss,
        Fly, FlyBoss,
        Slim, SlimBoss
    }

    public enum RankType
    {
        Common = 0,
        Elite
    }

    public enum TypeType
    {
        Ground = 0,
        Air
    }

    public int PrefabID;
    public CreepMapDataBlock.CreepType _CreepType;

    public GameObject CreepMapPrefab;
    public GameObject CreepMapRendererPrefab;

    public string NameInGame;
    public string TextInfo;
    public Texture Icon;

    public CreepMapDataBlock.RankType Rank;
    public CreepMapDataBlock.TypeType Type;

    public string EffectName = "None";
    public string Effect = "None";

    /// <summary>
    /// Both fields use AttributeType, so a field left unset reads as None (0).
    /// </summary>
    public CreepMapDataBlock.AttributeType Resistance;
    public CreepMapDataBlock.AttributeType Weakness;
}
