/*
 * Sends Unity Analytics custom events for map begin, map end, skill use and tower unlock. Each
 * method builds a string-keyed parameter dictionary and passes it to Analytics.CustomEvent under a
 * fixed event name. The integer LogMapBegin overload turns mode codes into labels and forwards
 * them to the string overload. Map indexes are sent as text with the prefix "map_id_".
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;

public class UnityAnalyticController
{
    const string event_use_skill = "use_skill";
    const string event_map_begin = "map_begin";
    const string event_map_end = "map_end";
    const string event_tower_unlock = "tower_unlock";

    /// <summary>
    /// Copies each child entry into the parent under a prefixed key, overwriting any existing key:
    /// the prefix "tower_" and the key "gun" give "tower_gun". If either dictionary is null,
    /// nothing is copied.
    /// </summary>
    static void AddChildParamDict<T>(Dictionary<string, object> parentDict, Dictionary<string, T> childDict, string param_prefix)
    {
        if (parentDict == null || childDict == null)
        {
            return;
        }

        foreach (var key in childDict.Keys)
        {
            parentDict[param_prefix + key] = childDict[key];
        }
    }

    public static void LogMapBegin(int index, string mapName, int typeMode, int hardMode)
    {
        string hard, type;
        // Codes outside the listed values become "Unknown"; for example, typeMode 1 and hardMode 2
        // give "Bonus" and "Heroic".
        switch (typeMode)
        {
            case 0:
                type = "Normal";
                break;
            case 1:
                type = "Bonus";
                break;
            default:
                type = "Unknown";
                break;
        }
        switch (hardMode)
        {
            case 0:
                hard = "Easy";
                break;
            case 1:
                hard = "Hard";
                break;
            case 2:
                hard = "Heroic";
                break;
            default:
                hard = "Unknown";
                break;
        }
        LogMapBegin(index, mapName, type, hard);
    }

    public static void LogMapBegin(int mapIndex, string mapName, string typeMode, string hardMode)
    {
        // The index is sent as a string, so mapIndex 3 is sent as "map_id_3".
        var analyticParams = new Dictionary<string, object>()
        {
            { "map_index", "map_id_" + mapIndex },
            { "map_name", mapName },
            { "type_mode", typeMode },
            { "hard_mode", hardMode }
        };

        Analytics.CustomEvent(event_map_begin, analyticParams);
    }

    public static void LogMapEnd(int mapIndex, string mapName, string endType,
        int baseHpLost, float endTime, int currentGold, int usedGold,
        Dictionary<string, int> towerCount, Dictionary<string, int> towerLevelMax)
    {
        // Adds up the counts over all tower types: {a:2, b:3} gives 5, and an empty dictionary
        // gives 0.
        var towerTotalBuild = towerCount.Sum(x => x.Value);
        // LINQ Max throws InvalidOperationException on an empty dictionary, so towerLevelMax needs
        // at least one entry; a null dictionary throws ArgumentNullException in either call.
        var maxTowerLevel = towerLevelMax.Max(x => x.Value);

        var analyticParams = new Dictionary<string, object>()
        {
            { "map_index", "map_id_" + mapIndex },
            { "map_name", mapName },
            { "end_type", endType },
            { "end_time", endTime },
            { "base_hp_lost", baseHpLost },
            { "gold_current", currentGold },
            { "gold_used", usedGold },
            { "tower_built", towerTotalBuild },
            { "tower_max_level", maxTowerLevel },
        };

        Analytics.CustomEvent(event_map_end, analyticParams);
    }

    public static void LogUseSkill(string skillName, string mapName, float timeInMap)
    {
        var analyticParams = new Dictionary<string, object>()
        {
            { "map_name", mapName },
            { "skill_name", skillName },
            { "map_time", timeInMap }
        };

        Analytics.CustomEvent(event_use_skill, analyticParams);
    }

    public static void LogTowerUnlock(string towerName, int level, string currentMap, float currentGold)
    {
        var analyticParams = new Dictionary<string, object>()
        {
            { "tower_name", towerName },
            { "level_unlock", level },
            { "current_map", currentMap },
            { "current_gold", currentGold },
        };

        Analytics.CustomEvent(event_tower_unlock, analyticParams);
    }


}
