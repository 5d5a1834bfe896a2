/// <summary>
/// Lists the newer in-game tutorial stages, from the build window to End.
/// </summary>
public enum TutorialIngameStepNew
{
    WindowBuild,
    BuildTower1,
    StartWave,
    WaitGold,
    WaitRed,
    BuildTower2,
    WaitEnd,
    Map2,
    End
}
