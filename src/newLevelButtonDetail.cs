/*
 * Drives one tower row of the upgrade screen. SetData fills the row with a tower's prefab id,
 * level, icon, status and price, and SetData2DPS fills the stats panel. The buy button checks
 * status and price, then spends gold or diamonds from the saved user data. It then unlocks the
 * tower or raises its unlock level and asks the upgrade screen to reload. The info button switches
 * between the two detail panels.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using EVROVIA.TD;
public class newLevelButtonDetail : MonoBehaviour
{

    public GameObject Detail1;
    public TextMeshProUGUI LevelText;
    public Image icon;
    public Image ImageButtonStatus;
    public TextMeshProUGUI ButtonStatusText;

    public GameObject Detail2;
    public TextMeshProUGUI firstTextIcons;
    public TextMeshProUGUI[] infoTexts;

    public int prefabID=-1;
    public int level=-1;
    /// <summary>
    /// ButtonBuyClick reads a negative cost as a diamond price and zero or more as a gold price.
    /// </summary>
    public int cost=-1;
    public int typeStatus = -1; //0 - lock, 1 - upgrade, 2 - buy
    public void SetData(int _prefabID, int _level, Sprite _icon, Sprite ButtonStatus, string StatusText, int _cost, int _typeStatus)
    {
        prefabID = _prefabID;
        level = _level;
        cost = _cost;
        typeStatus = _typeStatus;
        // level is zero-based, so level 0 shows as LV1.
        LevelText.text = "LV" + (level + 1);
        icon.sprite = _icon;
        ImageButtonStatus.sprite = ButtonStatus;
        // Chooses the font material from MediumFonts: index 4 for type 0, 3 for type 1, and 1 for
        // any other type.
        if (typeStatus == 0)
        {
            ButtonStatusText.fontMaterial = newFontManager.instance.MediumFonts[4];
        }
        else if (typeStatus == 1)
        {
            ButtonStatusText.fontMaterial = newFontManager.instance.MediumFonts[3];
        }
        else
        {
            ButtonStatusText.fontMaterial = newFontManager.instance.MediumFonts[1];
        }
        ButtonStatusText.text = StatusText;
        // Only type 1 makes the status button non-interactable.
        if (typeStatus == 1)
            ImageButtonStatus.GetComponent<Button>().interactable = false;
        ShowDetail1();
    }
    public void SetData2DPS(float DPS,float Range,float Cost, int type = 0)
    {
        // infoTexts needs at least three entries: 0 for the first stat, 1 for range, 2 for cost.
        infoTexts[1].text = Range.ToString();
        infoTexts[2].text = Cost.ToString();
        // type sets the first stat's label and whether it gets a percent sign; any other type
        // leaves that label and value as they were.
        switch (type)
        {
            case 0:
                firstTextIcons.text = "<sprite=2>DPS";
                infoTexts[0].text = DPS.ToString();
                break;
            case 1:
                firstTextIcons.text = "<sprite=3>Slow";
                infoTexts[0].text = DPS.ToString() + "%";
                break;
            case 2:
                firstTextIcons.text = "<sprite=7>Boost ";
                infoTexts[0].text = DPS.ToString() + "%";
                break;
            default:
                break;
        }
    }
    private void ShowDetail1()
    {
        Detail1.SetActive(true);
        Detail2.SetActive(false);
    }
    private void ShowDetail2()
    {
        Detail1.SetActive(false);
        Detail2.SetActive(true);
    }
    public void ButtonBuyClick()
    {
        SoundManager.Instance.PlayNormalClick();
        TutorialManager.OnButtonClick();
        // Type 0 only warns and spends nothing, so it never reaches the price checks.
        if (typeStatus == 0)
        {
            Debug.Log("Lock");
            WarningController.instance.ShowWarning("Tower Locked", "Unlock the previous Tower first", false);
        }
        else if (cost >= 0)
        {
            if (DataController.Instance()._UserData.GoldCount >= cost)
            {
                // The gold is taken before the unlock change, and the coin display is refreshed
                // straight after.
                DataController.Instance()._UserData.GoldCount -= cost;
                GoldTabController.instance.UpdateResource();
                // At level 0 the tower is unlocked through DataController; otherwise the first
                // saved entry with this prefab id gets one more unlock level.
                if (level == 0)
                {
                    DataController.Instance().UnlockNewTower(prefabID);
                }
                else
                {
                    for (int i = 0; i < DataController.Instance()._UserData.TowerUnlocked.Count; i++)
                    {
                        if (DataController.Instance()._UserData.TowerUnlocked[i].IDPrefab == prefabID)
                        {
                            DataController.Instance()._UserData.TowerUnlocked[i].UnlockLevel++;
                            break;
                        }
                    }
                }
                newUpgrade.instance.ReloadData(true);
            }
            else
            {
                Debug.Log("Not Enough Gold");
                // Reports the shortfall: a cost of 300 with 120 gold shows 180.
                int gold = cost - DataController.Instance()._UserData.GoldCount;
                WarningController.instance.ShowWarningGold(gold);
            }
        }
        else
        {
            // A cost of -50 means a price of 50 diamonds.
            int diamond = Mathf.Abs(cost);
            if (DataController.Instance()._UserData.DiamondCount >= diamond)
            {
                DataController.Instance()._UserData.DiamondCount -= diamond;
                GoldTabController.instance.UpdateResource();
                if (level == 0)
                {
                    DataController.Instance().UnlockNewTower(prefabID);
                }
                else
                {
                    for (int i = 0; i < DataController.Instance()._UserData.TowerUnlocked.Count; i++)
                    {
                        if (DataController.Instance()._UserData.TowerUnlocked[i].IDPrefab == prefabID)
                        {
                            DataController.Instance()._UserData.TowerUnlocked[i].UnlockLevel++;
                            break;
                        }
                    }
                }
                newUpgrade.instance.ReloadData(true);
            }
            else
            {
                Debug.Log("Not Enough Diamond");
                // Shortfall in diamonds, worked out as in the gold branch.
                int gems = diamond - DataController.Instance()._UserData.DiamondCount;
                WarningController.instance.ShowWarningDiamond(gems);
            }
        }
    }
    public void ButtonInfoClick()
    {
        // The toggle sound gets the panel state from before the switch.
        SoundManager.Instance.PlayToggle(Detail1.activeSelf);
        if (Detail1.activeSelf)
        {
            ShowDetail2();
        }
        else
        {
            ShowDetail1();
        }
    }
}
