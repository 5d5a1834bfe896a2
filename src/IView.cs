/// <summary>
/// Defines menu handlers for settings, map choice, shop tower states and info panels.
/// </summary>
public interface IView
{
    void Setting();

    void MapDrag();

    void ChooseMap(int map);

    void ConfirmMap();

    void ShopTowerLock(int tower);

    void ShopTowerUnselect(int tower);

    void ShopTowerSelected(int tower);

    void InfoTower();

    void InfoMonster();
}
