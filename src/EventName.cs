/// <summary>
/// Menu message ids. Each is the TDMessageType id for the same moment, because the menu tutorials
/// wait for those numbers: TutorialMenu for 21 to 23, TutorialMenuController for 500 to 502.
/// </summary>
public class EventName
{
    public const int OnOpenMapConfirmController = TDMessageType.UI_PRE_GAME;
    public const int OnOpenMonsterPopUp = TDMessageType.UI_MONSTER_INFO;
    public const int OnOpenSelectTowerController = TDMessageType.UI_TOWER_SLOT;

    public const int PlayMap = TDMessageType.START_PLAY;
    public const int Home = TDMessageType.BACK;
}
