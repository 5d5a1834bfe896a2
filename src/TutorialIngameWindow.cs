/// <summary>
/// Names the in-game tutorial window kinds, numbered from zero.
/// </summary>
public enum TutorialIngameWindow
{
    Build1, Boss, Build2, Red, Spider
}
