/// <summary>
/// Orders the in-game tutorial steps, numbered from zero in listed order.
/// </summary>
public enum TutorialIngameStep
{
    TapGround1, SelectTower1, ConfirmTower1, StartSpawn, WaitGold,
    TapGround2, BuildTower2, PlayWin, Skill,
};
