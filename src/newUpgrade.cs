using System.Collections.Generic;
using UnityEngine;
using TMPro;
using TDTK;
using EVROVIA.TD;

/// <summary>
/// Tower upgrade screen: a card per tower, locked or open with its level, and for the chosen tower
/// one row per level to unlock or upgrade it. Prices come from TowerMapData.PriceList, where a
/// negative price is paid in diamonds.
/// </summary>
public class newUpgrade : MonoBehaviour
{
    public GameObject UpgradePanel;
    public GameObject CardsPanel;
    public GameObject DetailPanel;
    public NewUpgradeData CardPrefab;
    public Transform ParentCards;
    public TextMeshProUGUI DetailNameText;
    public newLevelButtonDetail LevelButtonPrefab;
    public Transform ParentLevelButtons;
    /// <summary>
    /// Row icon per level, LevelIcons[0] for level 1.
    /// </summary>
    public Sprite[] LevelIcons;
    /// <summary>
    /// Row button look per status: 0 locked, 1 owned, 2 to buy.
    /// </summary>
    public Sprite[] StatusSprites;

    public static newUpgrade instance;
    /// <summary>
    /// Set by the shop before Show; Back then returns to the shop. Leaving the screen clears it.
    /// </summary>
    public bool isGoFromShop;

    private DataController.MenuScene PreviousScene;
    private TowerMapData currentTowerData;
    private List<NewUpgradeData> cards = new List<NewUpgradeData>();
    private string goldIcon = "<sprite=4>";

    protected void Awake()
    {
        instance = this;
    }

    protected void Start()
    {
        UpgradePanel.SetActive(false);
    }

    public void Show()
    {
        // As in the shop, the caller is recorded only on first entry, so coming back from the shop
        // opened here keeps the original return target.
        if (DataController.Instance().CurrentMenuScene != DataController.MenuScene.upgrade
        && PreviousScene != DataController.MenuScene.mapSelect
        && PreviousScene != DataController.MenuScene.confirm)
        {
            PreviousScene = DataController.Instance().CurrentMenuScene;
        }
        DataController.Instance().CurrentMenuScene = DataController.MenuScene.upgrade;
        UpgradePanel.transform.localPosition = Vector3.zero;
        UpgradePanel.SetActive(true);
        ReloadData(false);
    }

    public void Hide()
    {
        UpgradePanel.SetActive(false);
        isGoFromShop = false;
    }

    public void BackButtonClick()
    {
        SoundManager.Instance.PlayCancelClick();
        if (!isGoFromShop && DetailPanel.activeSelf)
        {
            ReloadData(false);
            return;
        }
        bool backToShop = isGoFromShop;
        Hide();
        if (backToShop)
        {
            newShop.instance.Show();
        }
        else if (PreviousScene == DataController.MenuScene.confirm)
        {
            newConfirm.instance.Show(-1, -1, -1);
        }
        else
        {
            MapSelectController.instance.Show();
        }
        PreviousScene = DataController.MenuScene.none;
    }

    /// <summary>
    /// True when some open tower's next level is affordable.
    /// </summary>
    public bool IsAvailableUpgrade()
    {
        List<TowerMapData> towers = DataController.Instance().MapsFixedDataBlock.TowersData;
        for (int i = 0; i < towers.Count; i++)
        {
            if (!towers[i].isSpeacial && CanBuyNextLevel(towers[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Refreshes the cards, one per tower of the data, made on the first call; special towers,
    /// which maps hand out, are locked. With isShowDetail the rows of the current tower are
    /// rebuilt and stay shown, otherwise the cards are shown.
    /// </summary>
    public void ReloadData(bool isShowDetail)
    {
        List<TowerMapData> towers = DataController.Instance().MapsFixedDataBlock.TowersData;
        for (int i = 0; i < towers.Count; i++)
        {
            if (cards.Count <= i)
            {
                GameObject obj = Instantiate(CardPrefab.gameObject);
                obj.transform.SetParent(ParentCards);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                cards.Add(obj.GetComponent<NewUpgradeData>());
            }
            cards[i].TowerData = towers[i];
            cards[i].SetLock(towers[i].isSpeacial);
            cards[i].Init(!towers[i].isSpeacial && CanBuyNextLevel(towers[i]), GetCurrentLevel(towers[i]));
        }
        if (isShowDetail && currentTowerData != null)
        {
            GotoScrollDetail(currentTowerData);
        }
        else
        {
            DetailPanel.SetActive(false);
            CardsPanel.SetActive(true);
        }
    }

    /// <summary>
    /// Shows one row per level: owned levels, the next level to buy, and locked levels after it.
    /// </summary>
    public void GotoScrollDetail(TowerMapData towerData)
    {
        currentTowerData = towerData;
        CardsPanel.SetActive(false);
        DetailPanel.SetActive(true);
        DetailNameText.text = towerData.NameInGame;

        // Destroy runs at end of frame, so old rows still count as children while the new ones are
        // added.
        foreach (Transform trans in ParentLevelButtons)
        {
            Destroy(trans.gameObject);
        }

        UnitTower unit = towerData._UnitTower;
        int currentLevel = GetCurrentLevel(towerData);
        for (int level = 0; level < unit.stats.Count; level++)
        {
            GameObject obj = Instantiate(LevelButtonPrefab.gameObject);
            obj.transform.SetParent(ParentLevelButtons);
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            newLevelButtonDetail row = obj.GetComponent<newLevelButtonDetail>();

            int cost = towerData.PriceList[level];
            int typeStatus = 0;
            string statusText = "Locked";
            if (level <= currentLevel)
            {
                typeStatus = 1;
                statusText = "Owned";
            }
            else if (level == currentLevel + 1)
            {
                typeStatus = 2;
                statusText = GetPriceText(cost);
            }
            row.SetData(unit.prefabID, level, LevelIcons[level], StatusSprites[typeStatus], statusText, cost, typeStatus);

            if (unit.type == _TowerType.SlowTower)
            {
                row.SetData2DPS((int)(unit.GetSlowEffect(level) * 100), unit.GetRange(level), unit.GetCostShop(level), 1);
            }
            else if (unit.type == _TowerType.Support)
            {
                row.SetData2DPS((int)(unit.GetBuffDamge(level) * 100), unit.GetRange(level), unit.GetCostShop(level), 2);
            }
            else
            {
                row.SetData2DPS(unit.GetDamageMaxWithLevel(level), unit.GetRange(level), unit.GetCostShop(level), 0);
            }
        }
    }

    /// <summary>
    /// The saved level of an unlocked tower, or -1 while it is locked.
    /// </summary>
    int GetCurrentLevel(TowerMapData towerData)
    {
        List<AlienDemons.Data.TowerData> towers = DataController.Instance()._UserData.TowerUnlocked;
        for (int i = 0; i < towers.Count; i++)
        {
            if (towers[i].IDPrefab == towerData._UnitTower.prefabID)
            {
                return towers[i].UnlockLevel;
            }
        }
        return -1;
    }

    bool CanBuyNextLevel(TowerMapData towerData)
    {
        int nextLevel = GetCurrentLevel(towerData) + 1;
        if (nextLevel >= towerData._UnitTower.stats.Count)
        {
            return false;
        }
        int cost = towerData.PriceList[nextLevel];
        if (cost >= 0)
        {
            return DataController.Instance()._UserData.GoldCount >= cost;
        }
        return DataController.Instance()._UserData.DiamondCount >= -cost;
    }

    string GetPriceText(int cost)
    {
        if (cost == 0)
        {
            return "FREE";
        }
        if (cost > 0)
        {
            return cost + goldIcon;
        }
        return -cost + " Diamonds";
    }
}
