/// <summary>
/// Orders the menu tutorial steps; NoTut comes last here, with value 11.
/// </summary>
public enum TutorialMenuStep
{
    ChooseMap1, Play, PlayMap1, DoneMap1, PlayMap2, DoneMap2,
    UnlockTower1, SelectTowerToSlot1, ViewTowerInfo, ViewMonsterInfo, SelectTowerToSlot2, NoTut
}
