/// <summary>
/// In-memory holder for tutorial progress: a version number and the current step, which
/// TutorialGameOver reads as a TutorialStep.
/// </summary>
public class TutorialData
{
    public int GameVersion;
    public int CurTutStep;

    public TutorialData()
    {

    }
}
