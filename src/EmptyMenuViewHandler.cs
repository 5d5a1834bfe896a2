/// <summary>
/// Fulfils IView with nine empty methods, so map choice, shop tower selection, info screens, map
/// drag and settings calls made on it have no effect.
/// </summary>
public class EmptyMenuViewHandler : IView
{
    public void ChooseMap(int map)
    {
    }

    public void ConfirmMap()
    {
    }

    public void InfoMonster()
    {
    }

    public void InfoTower()
    {
    }

    public void ShopTowerSelected(int tower)
    {
    }

    public void ShopTowerLock(int tower)
    {
    }

    public void ShopTowerUnselect(int tower)
    {
    }

    public void MapDrag()
    {
    }

    public void Setting()
    {
    }
}
