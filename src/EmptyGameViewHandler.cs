/// <summary>
/// Implements IGameView with three empty methods, so game-over, wave and tower-selection calls made
/// on it are ignored.
/// </summary>
public class EmptyGameViewHandler : IGameView
{
    public void GameOver(bool isWin)
    {

    }

    public void NewWave(int wave)
    {

    }

    public void SelectTower(float x, float y, float z)
    {

    }
}
