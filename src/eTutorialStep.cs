/// <summary>
/// Menu tutorial steps in play order; saved as int, so an inserted member renumbers saved steps.
/// </summary>
public enum eTutorialStep
{
    TapUpgrade, BuyTower, ChooseMap, PlayMap, PlayConfirm, Complete
}
