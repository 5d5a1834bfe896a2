/// <summary>
/// Holds analytics event names and parameter keys as string constants. Callers refer to the
/// constant, while the quoted text is the value that ends up in the event data.
/// </summary>
public static class FBAppEventName
{
    /// <summary>
    /// Changing any quoted text here gives a different event name, so data under the old and new
    /// names would no longer match.
    /// </summary>
    public const string SkillEvent = "skill_event_time_in_map";
    public const string CompletedMapEvent = "completed_map_event";
    public const string CompletedHPBaseEvent = "completed_event_hp_base";
    public const string CompletedTimeCompletedEvent = "completed_event_time_completed";
    public const string CompletedNumberOfTimeEvent = "completed_event_number_of_time_completed";
    public const string PlayMapEvent = "begin_map_event_number_of_time";
    public const string UnlockTowerEvent = "unlock_tower_event_current_gold";
    public const string WatchAdsEvent = "watch_ads_event";
    public const string SpentCreditEvent = "spent_credit_event";
}

/// <summary>
/// Parameter keys for the events above; trailing comments show the expected shape of the values.
/// </summary>
public static class FBAppEventParameterName
{
    public const string IDMap = "id_map"; //0, 1, 2,...
    public const string MapName = "map_name"; //map1, map2,...
    public const string TimeInMap = "time_in_map";
    public const string SkillName = "skill_name";
    public const string EndStatus = "end_status"; //win, lose

    /// <summary>
    /// The key text "time_played" differs from the constant name NumberTimePlayed; only the text is
    /// recorded.
    /// </summary>
    public const string NumberTimePlayed = "time_played";
    public const string HpBase = "hp_base";

    public const string TowerName = "tower_name";
    public const string TowerLevel = "tower_level";
    public const string CurrentGold = "current_gold";
}
