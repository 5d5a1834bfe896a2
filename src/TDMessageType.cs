/// <summary>
/// Integer message ids for the message hub. They must stay unique.
/// </summary>
public class TDMessageType
{
    /// <summary>
    /// The tutorials use it to mean no awaited message. No posted type should use it.
    /// </summary>
    public const int NULL_TYPE = -1;

    public const int TAP_GROUND = 1;
    public const int TAP_TOWER = 2;
    public const int TAP_UFO = 3;

    public const int ENOUGH_GOLD = 4;

    public const int TAP_OUT = 5;
    public const int WIN = 6;

    // tuto
    public const int FIRST_SPAWN = 7;

    // tutorial
    public const int SELECT_TOWER = 8;
    public const int PREVIEW_TOWER = 9;
    public const int TAP_OK = 10;
    public const int TAP_CANCEL = 11;
    // done tuto

    public const int TAP_BUY = 12;
    public const int TAP_WATCH_ADS = 13;
    public const int TAP_PLAY_NEXT = 14;
    public const int TAP_PLAY_START = 15;

    // game event 
    public const int UI_CHOOSE_MAP = 20;
    public const int UI_PRE_GAME = 21;
    public const int UI_MONSTER_INFO = 22;
    public const int UI_TOWER_SLOT = 23;
    public const int UI_TOWER_SHOP = 24;
    public const int UI_IN_GAME = 25;
    public const int UI_GAME_OVER = 26;
    public const int UI_SETTING = 27;

    public const int DX_NEED_RESOURCE = 30;

    public const int UNLOCK_TOWER = 50;
    public const int SELECT_TOWER_TO_SLOT = 52;
    public const int UNSELECT_TOWER_TO_SLOT = 53;
    public const int VIEW_TOWER_INFO = 54;
    public const int VIEW_MONSTER_INFO = 55;
    // end game event

    public const int VIEW_MAP_1 = 400;
    public const int CHANGE_VIEW_MAP = 401;

    public const int VIEW_TOWER_1 = 410;
    public const int CHANGE_VIEW_TOWER = 411;

    /// <summary>
    /// Ids are grouped: 1 to 15 for taps and the tutorial, 20 to 27 for screens, 30 and 50 to 55
    /// for game events, 400s for views, 500s for actions.
    /// </summary>
    public const int CHOOSE_MAP = 500;
    public const int START_PLAY = 501;
    public const int BACK = 502;

    public const int USE_SKILL = 503;
}
