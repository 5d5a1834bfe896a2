/// <summary>
/// View handler ids; the menu screens ask for the GameMenu handler as id 0.
/// </summary>
public class ViewType
{
    public const int GameMenu = 0;
}
