/*
 * Runs the confirmation screen shown before a chosen map is played. Show remembers the map index,
 * type and difficulty. InitData then writes these into DataController, resolves the map block, and
 * lays out the turret slots and draggable turret cards, either from the player's unlocked towers
 * or from the map's special tower. The info area switches between default help text, icons for
 * skills, damage types and locked slots, and a 3D hologram with details for a tapped tower. The
 * map block's scene loads only after at least one unlocked tower has a slot.
 */
using EVROVIA.TD;
using System.Collections.Generic;
using TDTK;
using UnityEngine;
using UnityEngine.UI;

public class newConfirm : MonoBehaviour
{
    public static newConfirm instance;
    public GameObject MapConfirm;
    public List<Transform> SlotPosts;
    public List<NewDropMeBase> ListTowerDrops;
    public List<NewDropMeUser> ListTowerSlotPicked;
    public TMPro.TextMeshProUGUI SkillCountText;
    public GameObject CameraHolo;
    public Transform HoloPos;
    public TMPro.TextMeshProUGUI DefaultText;
    public TMPro.TextMeshProUGUI TowerNameText;
    public TMPro.TextMeshProUGUI TowerDetailText;
    public GameObject SignMapInfo;
    public GameObject SignUprade;
    public Sprite[] TypeIcons;
    public Sprite TurretSlotIcon;
    public Sprite SkillIcon;

    public GameObject Image3D;
    public GameObject ImageIcon;
    Image _ImageIcon;

    private DataController _DataController;

    /// <summary>
    /// Remembered selection; it stays -1 until Show receives a map and is reused when Show is
    /// called without arguments.
    /// </summary>
    private int currentIndex = -1;
    private int currentTypeMode;
    private int currentHardMode;

    private GameObject objHoloTower;
    /// <summary>
    /// Tower whose details are on screen; tapping the same tower again skips rebuilding the
    /// hologram.
    /// </summary>
    private TowerMapData currentTowerData;
    private Vector3 scaleTower = new Vector3(10, 10, 10);
    protected void Awake()
    {
        instance = this;
    }
    void Start()
    {
        _ImageIcon = ImageIcon.GetComponent<Image>();
        Hide();
    }
    void InitData(int _index, int _typeMode, int _hardMode)
    {
        _DataController = DataController.Instance();
        SkillCountText.text = "x" + _DataController._UserData.SkillCount;
        _DataController.CurrentIndexMap = _index;
        _DataController.CurrentTypeMode = _typeMode;
        _DataController.CurrentHardMode = _hardMode;
        _DataController.CurrentMenuScene = DataController.MenuScene.confirm;

        // Same selection as DataController.GetCurrentMapData, but the name is always taken from
        // the normal list, so a hard map shows its normal map's name.
        if(_DataController.CurrentTypeMode == 0)
        {
            _DataController.CurrentMapName = _DataController.MapsFixedDataBlock.MapsData[_DataController.CurrentIndexMap].Name;
            if (_DataController.CurrentHardMode == 0)
            {
                _DataController.CurrentMapDataBlock = _DataController.MapsFixedDataBlock.MapsData[_DataController.CurrentIndexMap];
            }
            else if (_DataController.CurrentHardMode == 1)
            {
                _DataController.CurrentMapDataBlock = _DataController.MapsFixedDataBlock.HardMapsData[_DataController.CurrentIndexMap];
            }
        }
        else if(_DataController.CurrentTypeMode == 1)
        {
            _DataController.CurrentMapName = _DataController.MapsFixedDataBlock.MapsBonusData[_DataController.CurrentIndexMap].Name;
            if (_DataController.CurrentHardMode == 0)
            {
                _DataController.CurrentMapDataBlock = _DataController.MapsFixedDataBlock.MapsBonusData[_DataController.CurrentIndexMap];
            }
            else if (_DataController.CurrentHardMode == 1)
            {
                _DataController.CurrentMapDataBlock = _DataController.MapsFixedDataBlock.HardMapsBonusData[_DataController.CurrentIndexMap];
            }
        }

        // A map with special towers overrides the player's loadout: every player slot is turned
        // off, every card is locked, and only the card matching the first special tower is placed
        // in slot 0.
        if (_DataController.CurrentMapDataBlock.ListTowerSpecial.Count > 0)
        {
            for (int i = 0; i < ListTowerSlotPicked.Count; i++)
            {
                ListTowerSlotPicked[i].InitData(false);
            }
            for (int i = 0; i < ListTowerDrops.Count; i++)
            {
                if(ListTowerDrops[i].towerData._UnitTower.prefabID == _DataController.CurrentMapDataBlock.ListTowerSpecial[0]._UnitTower.prefabID)
                {
                    ListTowerDrops[i].InitDragObject();
                    ListTowerDrops[i].SetLockTowerDrag(true);
                    ListTowerDrops[i].SetIndexInTowerUnlockData(0);
                    // Slot 0 is enabled after the loop above turned every slot off, so it is the
                    // only open slot.
                    ListTowerSlotPicked[0].InitData(true);
                    ListTowerDrops[i].SetMoveToSlot(ListTowerSlotPicked[0]);
                }
                else
                {
                    ListTowerDrops[i].InitDragObject();
                    ListTowerDrops[i].SetLockTowerDrag(true);
                }
            }
        }
        else
        {
            // Slots below SlotTowerCount are open; with a count of 2 and six slots, slots 0 and 1
            // open and slots 2 to 5 stay locked.
            for (int i = 0; i < ListTowerSlotPicked.Count; i++)
            {
                if(i < _DataController._UserData.SlotTowerCount)
                {
                    ListTowerSlotPicked[i].InitData(true);
                }
                else
                {
                    ListTowerSlotPicked[i].InitData(false);
                }
            }
            for (int i = 0; i < ListTowerDrops.Count; i++)
            {
                ListTowerDrops[i].InitDragObject();
                // Each card starts locked and unlocks only when a TowerUnlocked entry has the same
                // prefab ID; the entry's index is passed to the card so a drop can update its
                // SlotNumber.
                ListTowerDrops[i].SetLockTowerDrag(true);
                for (int j = 0; j < _DataController._UserData.TowerUnlocked.Count; j++)
                {
                    if(_DataController._UserData.TowerUnlocked[j].IDPrefab == ListTowerDrops[i].towerData._UnitTower.prefabID)
                    {
                        ListTowerDrops[i].SetLockTowerDrag(false);
                        ListTowerDrops[i].SetIndexInTowerUnlockData(j);
                        // SlotNumber indexes ListTowerSlotPicked directly, so a saved slot is
                        // restored to the same slot widget.
                        if(_DataController._UserData.TowerUnlocked[j].SlotNumber != -1)
                        {
                            ListTowerDrops[i].SetMoveToSlot(ListTowerSlotPicked[_DataController._UserData.TowerUnlocked[j].SlotNumber]);
                        }
                    }
                }
            }
        }
        InitReadyObject();
        InitNewInMapInfo();
        ShowDefautlText();
    }
    public void InitReadyObject()
    {
        if (newUpgrade.instance.IsAvailableUpgrade())
        {
            SignUprade.SetActive(true);
        }
        else
        {
            SignUprade.SetActive(false);
        }
    }
    /// <summary>
    /// The map-info badge appears when any creep type in the map is missing from CreepIDUnlocked,
    /// and always for map blocks whose typeMode is 1.
    /// </summary>
    public void InitNewInMapInfo()
    {
        bool isHaveNew = false;
        for (int i = 0; i < _DataController.CurrentMapDataBlock.CreepsPrefabTypes.Count; i++)
        {
            if (!_DataController._UserData.CreepIDUnlocked.Contains(_DataController.CurrentMapDataBlock.CreepsPrefabTypes[i].PrefabID))
            {
                isHaveNew = true;
                break;
            }
        }
        if (isHaveNew)
        {
            SignMapInfo.SetActive(true);
        }
        else
        {
            SignMapInfo.SetActive(false);
        }
        if(_DataController.CurrentMapDataBlock.typeMode == 1)
        {
            SignMapInfo.SetActive(true);
        }
    }
    public void MapInfoButtonClick()
    {
        Hide();
        SoundManager.Instance.PlayNormalClick();
        newMapInfo.instance.Show();
    }
    public void ShopButtonClick()
    {
        Hide();
        SoundManager.Instance.PlayNormalClick();
        newShop.instance.Show();
    }
    public void UpgradeButtonClick()
    {
        Hide();
        SoundManager.Instance.PlayNormalClick();
        newUpgrade.instance.Show();
    }
    
    /// <summary>
    /// Only an unlocked tower with SlotNumber 0 or more counts as chosen; without one, a warning is
    /// shown and no scene loads.
    /// </summary>
    public void PlayButtonClick()
    {
        SoundManager.Instance.PlayNormalClick();
        bool isChooseTurret = false;
        for (int i = 0; i < _DataController._UserData.TowerUnlocked.Count; i++)
        {
            if(_DataController._UserData.TowerUnlocked[i].SlotNumber >= 0)
            {
                isChooseTurret = true;
                break;
            }
        }
        if (!isChooseTurret)
        {
            WarningController.instance.ShowWarning("Warning", "You must select at least 1 turret.", false);
            return;
        }
        
        TutorialManager.OnButtonClick();
        Play();
    }
    void Play()
    {
        // Logs the values stored by Show, then loads the scene named by the map block that
        // InitData picked.
        UnityAnalyticController.LogMapBegin(currentIndex, _DataController.CurrentMapDataBlock.NameScene, currentTypeMode, currentHardMode);
        newLoading.instance.LoadNewScene(_DataController.CurrentMapDataBlock.NameScene);
    }
    public void BackButton()
    {
        Hide();
        SoundManager.Instance.PlayCancelClick();
        MapSelectController.instance.Show();
    }
    #region BUTTONS
    public void SkillsButtonClick()
    {
        SoundManager.Instance.PlayNormalClick();
        ShowDefautlText();
        ShowIcon(SkillIcon);
        TowerNameText.gameObject.SetActive(true);
        TowerNameText.fontMaterial = newFontManager.instance.MediumFonts[3];
        TowerNameText.text = "Overload";

        DefaultText.text = "- Deal 9999 damage to all enemies." 
            + "<br>- " + DataController.Instance()._UserData.SkillCount + " items left";
    }
    /// <summary>
    /// Type 0, 1 and 2 pick Radiant, Magnetic and Photon with the matching font, icon and colored
    /// material tag; any other value leaves colorText empty, so the two sentences show no type
    /// name.
    /// </summary>
    public void IconTypeClick(int type = 0)
    {
        SoundManager.Instance.PlayNormalClick();
        ShowDefautlText();
        TowerNameText.gameObject.SetActive(true);
        string colorText = string.Empty;
        switch (type)
        {
            case 0:
                TowerNameText.fontMaterial = newFontManager.instance.MediumFonts[0];
                TowerNameText.text = "Radiant";
                ShowIcon(TypeIcons[0]);
                colorText = "<material=\"orbitron-light SDF Red\">Radiant</material>";
                break;
            case 1:
                TowerNameText.fontMaterial = newFontManager.instance.MediumFonts[1];
                TowerNameText.text = "Magnetic";
                ShowIcon(TypeIcons[1]);
                colorText = "<material=\"orbitron-light SDF Green\">Magnetic</material>";
                break;
            case 2:
                TowerNameText.fontMaterial = newFontManager.instance.MediumFonts[2];
                TowerNameText.text = "Photon";
                ShowIcon(TypeIcons[2]);
                colorText = "<material=\"orbitron-light SDF Blue\">Photon</material>";
                break;
            default:
                break;
        }
        DefaultText.text = "- Group of turrets dealing " + colorText + " damage."
            + "<br>- Deal less damage against "+ colorText + " armor units.";
    }
    public void TurretSlotClick()
    {
        SoundManager.Instance.PlayNormalClick();
        ShowDefautlText();
        ShowIcon(TurretSlotIcon);
        TowerNameText.gameObject.SetActive(true);
        TowerNameText.fontMaterial = newFontManager.instance.MediumFonts[3];
        TowerNameText.text = "Turret Slot";
        DefaultText.text = "- Locked turret slot." 
            + "<br>- Go to Store to unlock.";
    }
    /// <summary>
    /// The icon and the 3D hologram share one spot, so showing the icon hides the hologram.
    /// </summary>
    void ShowIcon(Sprite icon)
    {
        Image3D.SetActive(false);
        ImageIcon.SetActive(true);
        _ImageIcon.sprite = icon;
        _ImageIcon.SetNativeSize();
    }
    void HideIconAnd3D()
    {
        Image3D.SetActive(false);
        ImageIcon.SetActive(false);
    }
    void ShowDefautlText()
    {
        // The details give way to the default text, so the next tower tap shows them again.
        currentTowerData = null;
        DefaultText.gameObject.SetActive(true);
        TowerNameText.gameObject.SetActive(false);
        TowerDetailText.gameObject.SetActive(false);
        DefaultText.text = "- Tap a turret for details."
            + "<br>- Drag a turret to select.";
        HideIconAnd3D();
    }
    #endregion
    /// <summary>
    /// An index of -1 reopens the screen with the previous selection; any other index stores all
    /// three values.
    /// </summary>
    public void Show(int _index = -1, int _typeMode = -1, int _hardMode = -1)
    {
        if (_index != -1)
        {
            currentIndex = _index;
            currentTypeMode = _typeMode;
            currentHardMode = _hardMode;
        }
        GoldTabController.instance.Show();
        CameraHolo.SetActive(true);
        MapConfirm.transform.localPosition = Vector3.zero;
        MapConfirm.SetActive(true);
        InitData(currentIndex, currentTypeMode, currentHardMode);
        TutorialManager.OnMapConfirm(currentIndex);
    }
    /// <summary>
    /// When the same tower is tapped twice, the 3D view is turned on and nothing else changes.
    /// </summary>
    public void ShowInfoTower(TowerMapData towerData)
    {
        Image3D.SetActive(true);
        ImageIcon.SetActive(false);
        if(towerData == currentTowerData){
            return;
        }
        else
        {
            currentTowerData = towerData;
        }
        
        // Only one hologram exists at a time; the previous one is destroyed before the new one is
        // made.
        if (objHoloTower != null)
        {
            Destroy(objHoloTower);
        }
        objHoloTower = Instantiate(towerData.PrefabHologram);
        objHoloTower.transform.SetParent(HoloPos);
        objHoloTower.transform.localPosition = Vector3.zero;
        objHoloTower.transform.localScale = scaleTower;
        objHoloTower.GetComponent<HoloController>().ShowHolo(0f, 0.5f);

        DefaultText.gameObject.SetActive(false);
        TowerNameText.gameObject.SetActive(true);
        TowerDetailText.gameObject.SetActive(true);

        // The tower's attribute type picks the font pair at index 0, 1 or 2, as in IconTypeClick;
        // any other type keeps the previous fonts.
        switch (towerData.Type)
        {
            case CreepMapDataBlock.AttributeType.Radiant:
                TowerNameText.fontMaterial = newFontManager.instance.MediumFonts[0];
                TowerDetailText.fontMaterial = newFontManager.instance.LightsFonts[0];
                break;
            case CreepMapDataBlock.AttributeType.Magnetic:
                TowerNameText.fontMaterial = newFontManager.instance.MediumFonts[1];
                TowerDetailText.fontMaterial = newFontManager.instance.LightsFonts[1];
                break;
            case CreepMapDataBlock.AttributeType.Photon:
                TowerNameText.fontMaterial = newFontManager.instance.MediumFonts[2];
                TowerDetailText.fontMaterial = newFontManager.instance.LightsFonts[2];
                break;
            default:
                break;
        }
        TowerNameText.text = towerData.NameInGame;
        TowerDetailText.text = towerData.TextInfo;
    }
    /// <summary>
    /// Hiding turns off the hologram camera as well as the panel.
    /// </summary>
    public void Hide()
    {
        CameraHolo.SetActive(false);
        MapConfirm.SetActive(false);
    }
}
