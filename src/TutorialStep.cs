/// <summary>
/// Lists tutorial progress stages; NoTut comes first here, with value 0.
/// </summary>
public enum TutorialStep
{
    NoTut, Map1, ShopTower1, NewTowerSlot, Map2, ShopTower2, ShopWatchAds
}
