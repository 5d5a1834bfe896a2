/*
 * Drives the map selection screen. Show marks the menu scene and opens the panel, then InitData
 * sets up level icons from the unlocked main and bonus map lists, draws the connecting lines,
 * toggles the upgrade sign and scrolls the drag object according to progress. Clicking a map goes
 * through ClickMap, which stores the mode and index that InitDataMap and MapInfoClickButton later
 * read. Opening the planet or map info panel hides the button group, and a background click closes
 * the panels and brings the buttons back. Other buttons hand off to the shop, upgrade, settings,
 * gift or warning controllers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EVROVIA.TD;
using UnityEngine.UI;
using TMPro;

public class MapSelectController : MonoBehaviour
{
    public GameObject PanelMapSelect;
    public GameObject MapInfo;
    public GameObject PlanetInfo;
    public GameObject SignUprade;
    public TextMeshProUGUI PlanetTitleText;
    public TextMeshProUGUI PlanetInfoText;
    public NewLevelData[] levelIcons;
    public NewLevelData[] levelIconUnlockBonus;
    public NewLevelData[] levelBonusIcons;
    public LineRenderer MainLine;
    public LineRenderer BonusLine;
    public TransitionGroup transitButtonGroup;
    public RectMask2D[] RectMasks;
    public RawImage MapInfoPreviewImage;
    public TextMeshProUGUI MapNameText;
    public Button HardButton;
    public GameObject DragObject;

    public static MapSelectController instance;
    private DataController _DataController;
    /// <summary>
    /// Starts false, so the first ShowButtons call plays the group transition; the flag keeps show
    /// and fade-out from triggering twice in a row.
    /// </summary>
    private bool isButtonsShow;
    private int currentTypeMode;
    /// <summary>
    /// Local X positions for DragObject, chosen by how many main maps are unlocked; counts past the
    /// table's length use its last entry.
    /// </summary>
    private int[] posX = { 2000, 2000, 2000, 1600, 1500, 1100, 800 };
    /// <summary>
    /// Copies of BonusLine, kept so later InitLineConnectMaps calls reuse them instead of
    /// instantiating new ones.
    /// </summary>
    private List<GameObject> LineList = new List<GameObject>();
    /// <summary>
    /// Selected map index, paired with currentTypeMode (0 main, 1 bonus); it stays -1 until
    /// ClickMap sets it.
    /// </summary>
    private int currentIndex = -1;

    /// <summary>
    /// Stars all main and bonus maps offer, 4 per map as in the planet summary.
    /// </summary>
    public static int TotalStars
    {
        get { return 4 * (DataController.Instance().MapsFixedDataBlock.MapsData.Count + DataController.Instance().MapsFixedDataBlock.MapsBonusData.Count); }
    }

    protected void Awake()
    {
        // Sets the static instance other scripts use, caps the frame rate at 60 and enables every
        // RectMask2D in RectMasks.
        instance = this;
        Application.targetFrameRate = 60;
        for (int i = 0; i < RectMasks.Length; i++)
        {
            RectMasks[i].enabled = true;
        }
    }

    void Start()
    {
        MapInfo.SetActive(false);
        PlanetInfo.SetActive(false);
        Show();
    }

    public void Show()
    {
        // Every call rebuilds icons, lines and the upgrade sign from the current unlocked lists,
        // so returning to this screen shows fresh progress.
        DataController.Instance().CurrentMenuScene = DataController.MenuScene.mapSelect;
        PanelMapSelect.SetActive(true);
        InitData();
        ShowButtons();
    }

    public void Hide()
    {
        PanelMapSelect.SetActive(false);
    }

    private void InitData()
    {
        Debug.Log("Load Data");
        _DataController = DataController.Instance();
        GoldTabController.instance.UpdateResource();
        InitDataMaps();
        InitLineConnectMaps();
        InitReadyObject();
        InitFollowCamera();
    }

    private void InitFollowCamera()
    {
        Vector3 pos = Vector3.zero;
        // Example: 3 unlocked maps use posX[2] = 2000; 9 unlocked maps exceed the seven entries
        // and use posX[6] = 800.
        if (_DataController._ListMapDataUnlocked.Count <= posX.Length)
        {
            pos = new Vector3(posX[_DataController._ListMapDataUnlocked.Count - 1], 0, 0);
        }
        else
        {
            pos = new Vector3(posX[posX.Length - 1], 0, 0);
        }
        DragObject.transform.localPosition = pos;
    }

    private void InitDataMaps()
    {
        for (int i = 0; i < levelIcons.Length; i++)
        {
            // Unlocked icons show their earned stars. The icon just after the last unlocked map is
            // locked, and its final flag is true only when that previous map has at least one
            // star. For example, with 3 unlocked maps, icon 3 gets the flag if map 2 has stars.
            if (i < _DataController._ListMapDataUnlocked.Count)
            {
                levelIcons[i].Init(0, i, false, _DataController._ListMapDataUnlocked[i].StarPass, false);
            }
            else if (i == _DataController._ListMapDataUnlocked.Count)
            {
                if (_DataController._ListMapDataUnlocked[i - 1].StarPass > 0)
                {
                    levelIcons[i].Init(0, i, true, 0, true);
                }
                else
                {
                    levelIcons[i].Init(0, i, true, 0, false);
                }
            }
            else
            {
                levelIcons[i].Init(0, i, true, 0, false);
            }
        }
        for (int b = 0; b < levelBonusIcons.Length; b++)
        {
            if (b < _DataController._ListMapBonusUnlocked.Count)
            {
                levelBonusIcons[b].Init(1, b, false, _DataController._ListMapBonusUnlocked[b].StarPass, false);
            }
            else
            {
                levelBonusIcons[b].Init(1, b, true, 0, false);
            }
        }
    }

    private void InitLineConnectMaps()
    {
        // Each unlocked map adds a vertex at its icon's local position. When the following icon is
        // a coming-soon one, the vertex count grows by one and the line reaches it. This reads
        // levelIcons[i + 1], so the array needs an icon after the last unlocked map.
        MainLine.SetVertexCount(_DataController._ListMapDataUnlocked.Count);
        for (int i = 0; i < _DataController._ListMapDataUnlocked.Count; i++)
        {
            MainLine.SetPosition(i, levelIcons[i].transform.localPosition);
            if (levelIcons[i+1].isComingSoon)
            {
                MainLine.SetVertexCount(_DataController._ListMapDataUnlocked.Count + 1);
                MainLine.SetPosition(i+1, levelIcons[i+1].transform.localPosition);
            }
          
        }
        for (int i = 0; i < _DataController._ListMapBonusUnlocked.Count; i++)
        {
            GameObject line = null;
            // Reuses the stored line for this index when one exists; otherwise it clones BonusLine
            // and keeps the clone. Each line is reparented, reset and given two points, running
            // from the icon in levelIconUnlockBonus[i] to bonus icon i.
            if (LineList.Count <= i)
            {
                line = Instantiate(BonusLine.gameObject);
                LineList.Add(line);

            }
            else
            {
                line = LineList[i];
            }
            line.transform.SetParent(BonusLine.transform.parent);
            line.transform.localScale = Vector3.one;
            line.transform.localPosition = Vector3.zero;
            LineRenderer lineRenderer = line.GetComponent<LineRenderer>();
            lineRenderer.SetVertexCount(2);
            lineRenderer.SetPosition(0, levelIconUnlockBonus[i].transform.localPosition);
            lineRenderer.SetPosition(1, levelBonusIcons[i].transform.localPosition);
        }
    }

    public void InitReadyObject()
    {
        // The sign mirrors whether the upgrade screen reports an available upgrade, and it is
        // refreshed on every Show.
        if (newUpgrade.instance.IsAvailableUpgrade())
        {
            SignUprade.SetActive(true);
        }
        else
        {
            SignUprade.SetActive(false);
        }
    }

    public void PlanetClickButton(int index)
    {
        PlanetInfo.SetActive(true);
        PlanetInfo.transform.localPosition = Vector3.zero;
        HideButtons();
        ShowInfoCampaign(index);
    }

    void ShowInfoCampaign(int index)
    {
        // Only index 0 has a summary; any other index closes the planet panel, restores the
        // buttons and shows a notice.
        if (index == 0)
        {
            PlanetTitleText.text = "Hyperion system";
            int maxMap = 10;
            int mapUnLocked = _DataController._ListMapDataUnlocked.Count + _DataController._ListMapBonusUnlocked.Count;
            int star_count = 0;
            int maxStar = 4 * maxMap;
            // Stars are summed over at most the first 7 main and 3 bonus maps, matching the 10
            // locations and maxStar of 4 × 10 = 40. Example: 5 main maps with 3 stars each plus 1
            // bonus with 2 stars gives 17/40, with 6 locations revealed.
            int NumMainMap = _DataController._ListMapDataUnlocked.Count < 7 ? _DataController._ListMapDataUnlocked.Count : 7;
            int NumBonusMap = _DataController._ListMapBonusUnlocked.Count < 3 ? _DataController._ListMapBonusUnlocked.Count : 3;
            Debug.Log(NumMainMap);
            Debug.Log(NumBonusMap);
            for (int i = 0; i < NumMainMap; i++)
            {
                star_count += _DataController._ListMapDataUnlocked[i].StarPass;
            }
            for (int i = 0; i < NumBonusMap; i++)
            {
                star_count += _DataController._ListMapBonusUnlocked[i].StarPass;
            }
            // Inside this branch index is 0, so only case 0 sets the text.
            switch (index)
            {
                case 0:
                    PlanetInfoText.text = "Stars Collected: " + star_count + "/" + maxStar + "<sprite=0>\n" + "Locations Revealed: " + mapUnLocked + "/" + maxMap;
                    break;
                case 1:
                    break;
                default:
                    break;
            }
        }
        else
        {
            if (PlanetInfo.activeSelf)
            {
                PlanetInfo.SetActive(false);
            }
            ShowButtons();
            WarningController.instance.ShowWarning("Notice", "You must pass all maps in hard mode first",false);
        }

    }

    public void MapClickButton(Vector3 pos)
    {
        SoundManager.Instance.PlayNormalClick();
        TutorialManager.OnButtonClick();
        MapInfo.SetActive(true);
        MapInfo.transform.localPosition = pos;
        InitDataMap();
        HideButtons();
    }

    void InitDataMap()
    {
        // The hard mode button stays grey and non-interactive until the user data marks hard mode
        // as unlocked.
        if (_DataController._UserData.isUnlockHard)
        {
            HardButton.GetComponent<RawImage>().color = Color.white;
            HardButton.interactable = true;
        }
        else
        {
            HardButton.GetComponent<RawImage>().color = Color.gray;
            HardButton.interactable = false;
        }
        // currentTypeMode picks the data list: 0 reads MapsData and 1 reads MapsBonusData, both at
        // currentIndex, which ClickMap must have set beforehand.
        if (currentTypeMode == 0)
        {
            MapInfoPreviewImage.texture = _DataController.MapsFixedDataBlock.MapsData[currentIndex].MapPreview;
            MapNameText.text = _DataController.MapsFixedDataBlock.MapsData[currentIndex].Name;
        }
        else if (currentTypeMode == 1)
        {
            MapInfoPreviewImage.texture = _DataController.MapsFixedDataBlock.MapsBonusData[currentIndex].MapPreview;
            MapNameText.text = _DataController.MapsFixedDataBlock.MapsBonusData[currentIndex].Name;
        }
    }

    public void BackGroundClick()
    {
        SoundManager.Instance.PlayCancelClick();
        if (MapInfo.activeSelf)
        {
            MapInfo.SetActive(false);
        }
        if (PlanetInfo.activeSelf)
        {
            PlanetInfo.SetActive(false);
        }
        ShowButtons();
    }

    public void MapInfoClickButton(int hardMode)
    {
        SoundManager.Instance.PlayNormalClick();
        TutorialManager.OnButtonClick();
        if (MapInfo.activeSelf)
        {
            MapInfo.SetActive(false);
        }
        if (PlanetInfo.activeSelf)
        {
            PlanetInfo.SetActive(false);
        }
        // Any open info panel and the whole map screen are closed before the current selection and
        // the hard mode choice are passed to the confirm screen.
        Hide();
        newConfirm.instance.Show(currentIndex, currentTypeMode, hardMode);
    }

    public void GiftClickButton()
    {
        SoundManager.Instance.PlayNormalClick();
        dailyGiftController.instance.TakeGift();
    }

    public void SettingClickButton()
    {
        SoundManager.Instance.PlayNormalClick();
        newSetting.instance.Show();
    }

    public void AchievementsClickButton()
    {
        SoundManager.Instance.PlayNormalClick();
        WarningController.instance.ShowWarning("Achievements", "Coming Soon",true);
    }

    public void EncyclopediaClickButton()
    {
        SoundManager.Instance.PlayNormalClick();
        WarningController.instance.ShowWarning("Encyclopedia", "Coming Soon",true);
    }

    public void QuestClickButton()
    {
        SoundManager.Instance.PlayNormalClick();
        WarningController.instance.ShowWarning("Daily Quest", "Coming Soon",true);
    }

    public void ShopClickButton()
    {
        Hide();
        SoundManager.Instance.PlayNormalClick();
        newShop.instance.Show();
    }

    public void UpgradeClickButton()
    {
        SoundManager.Instance.PlayNormalClick();
        TutorialManager.OnButtonClick();
        Hide();
        newUpgrade.instance.Show();
    }

    public void ShowButtons()
    {
        if (!isButtonsShow)
        {
            isButtonsShow = true;
            transitButtonGroup.TriggerGroupTransition();
        }
        // The tutorial is notified on every call, even when the buttons were already showing.
        TutorialManager.OnViewMapSelect();
    }

    public void HideButtons()
    {
        if (isButtonsShow)
        {
            isButtonsShow = false;
            transitButtonGroup.TriggerGroupFadeOut();
        }
    }

    public void ClickMap(int _typeMode, int _index)
    {
        // The selection is stored before MapClickButton runs, because InitDataMap reads it to fill
        // the preview image and the map name.
        currentTypeMode = _typeMode;
        currentIndex = _index;
        MapClickButton(Vector3.zero);
    }
}
