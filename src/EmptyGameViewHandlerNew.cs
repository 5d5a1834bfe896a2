/// <summary>
/// A no-op IGameViewNew: each of its eight callbacks, from drag-build start and end to gold, creep,
/// wave and tip-window updates, has an empty body, so any event sent here is ignored.
/// </summary>
public class EmptyGameViewHandlerNew : IGameViewNew
{
    public void BeginDragBuild(int tower)
    {
    }

    public void CreepDead(int creep)
    {
    }

    public void EndDragBuild(int tower, bool isBuiltSuccess)
    {
    }

    public void GameOver(bool isWin)
    {
    }

    public void NewGold(int gold)
    {
    }

    public void NewTowerBuilt(int tower)
    {
    }

    public void NewWave(int wave)
    {
    }

    public void TipWindowClosed(int window)
    {
    }
}
