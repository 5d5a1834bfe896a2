/// <summary>
/// Raised when a map is chosen to play; it is TDMessageType.CHOOSE_MAP, the 500 that
/// TutorialMenuController waits for.
/// </summary>
public class GameEvent
{
    public const int START_LOAD_LEVEL = TDMessageType.CHOOSE_MAP;
}
