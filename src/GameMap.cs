/// <summary>
/// Game view handler ids, used as ints.
/// </summary>
public enum GameMap
{
    Ingame
}
