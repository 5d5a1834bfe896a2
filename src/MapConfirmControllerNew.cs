/*
 * Runs the confirmation screen shown before a map is played. It lists the map's creeps, shows the
 * map preview, lets the player put unlocked towers into a row of slots, and lets them browse,
 * unlock or upgrade towers in a horizontal shop scroller before the map's scene is loaded. Show is
 * the entry point: its first call builds the slot row and the shop and picks a starting slot, and
 * later calls only refresh the centred tower. The scroller, the hologram list and the one-based
 * indices sent to the event handler all share the same shop index into _dataTowerCell. Slot and
 * unlock changes are written directly into dataController._UserData, and currentSlotIndex,
 * currentCenterIndex and currentChoosePrefabID tie the slot row, the scroller and the buttons
 * together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EVROVIA.TD;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using LaireonGames;
using TDTK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Acts as the delegate of towerScroller, so the scroller asks this class for its cell count, cell
/// sizes and cell views.
/// </summary>
public class MapConfirmControllerNew : MonoBehaviour, IEnhancedScrollerDelegate
{
    public TransitionalObject transitConfirm;
    public MapConfirmController oldMapConfirmController;
    public TransitionGroup transitBorder;
    public TransitionGroup transitDiamondGroup;

    [Header("Scroll")]
    
    public List<TowerSlotCellView> ListSlotCell = new List<TowerSlotCellView>();
    public GameObject MapDataPanel;
    public GameObject TowerDataPanel;
    public GameObject CreepDataPanel;
    public TowerSlotCellView towerSlotViewPrefab;
    public CreepSlotCellView creepSlotViewPrefab;
    public GameObject ListItemsTowers;
    public GameObject ListItemsCreeps;
    public ScrollRect ScrollTowers;
    public ScrollRect ScrollCreeps;
    List<TowerSlotData> _dataTowers = new List<TowerSlotData>();
    List<CreepSlotData> _dataCreeps = new List<CreepSlotData>();
    Vector2 offset = new Vector2(0, 100f);
	public Transform PosModel;
    
	[Header("InfoTower")]
    public EnhancedScroller towerScroller;
    public TowerCellView towerCellViewPrefab;
    /// <summary>
    /// Shop entries holding only the non-special towers, in TowersData order. Its index is the
    /// scroller's data index and also the index into listModel, so it can differ from a tower's
    /// position in TowersData.
    /// </summary>
    List<TowerCellData> _dataTowerCell = new List<TowerCellData>();
	public float sizeCellView = 100f;
    RectTransform shopScrollerRect;
    public Text NameTower;
    public Text InfoText;
    public Text InfoTypeTower;
    public Text InfoEffectTower;
    public Text textIndex;
    public Text AreaEffectText;
    string slash = "/";
    public Text[] Damages;
    public Text[] Costs;
    public Text[] Areas;
    public Text[] Ranges;
    public Button SelectButton;
    public TransitionalObject transitSelectButton;
    string fillTutText = "Select Tower to fill the empty slot";
    public GameObject PanelUnlock;
    public Text SelectStatus;
    public Text MonsteInfoNameText;
    public Text[] MonsteInfoText;
    public  Transform PosModelCreep;

    string unlockLevelText = "UNLOCK LEVEL";
    string unlockTowerText = "UNLOCK";

    /// <summary>
    /// Holograms indexed like _dataTowerCell. They are created lazily up to the highest index shown
    /// so far.
    /// </summary>
    List<HoloController> listModel = new List<HoloController>();
	Vector3 scaleHoloObject = new Vector3(10, 10f, 10);
    List<TowerCellView> listCellView = new List<TowerCellView>();
    /// <summary>
    /// Prefab id of the tower the panel, Select button and unlock buttons act on.
    /// </summary>
    int currentChoosePrefabID = -1;
    /// <summary>
    /// Index into ListSlotCell of the highlighted slot, or -1 while none is highlighted.
    /// </summary>
    int currentSlotIndex = -1;
    /// <summary>
    /// Shop index of the tower last shown by showDataOnIndex. It is -1 until the first call, which
    /// HideModel3D ignores.
    /// </summary>
    int currentCenterIndex = -1;


    [Header("Shop")]

    public TransitionalObject transitWatchAdsButton;
    public TransitionGroup transitPopupDiamondBoxes;
    public TextStepper GoldCountText;
    public TextStepper DiamondCountText;
    [Header("DataMap")]
    public RawImage TextureMap;
    public Text MapNameText;
    public Text MapInfoText;

    DataController dataController;
    [Header("Data")]
    public MapDataBlock thisdata;
    [Header("Popup Info")]
    public TransitionGroup transitInfo;
    public Text infoText;
    public Text UnlockButtonText;
    public Text GoldPrice;
    public Text DiamondPrice;
    public TransitionalObject HardTutObject;
    public Text HardTutText;

    bool isInit;
    bool isInitShop;
    RectTransform scrollerRect;
    string unselectText = "UNSELECT";
    string selectText = "SELECT";
    /// <summary>
    /// Caches one spawned model per creep data block, so each creep model is instantiated at most
    /// once for this controller.
    /// </summary>
    Dictionary<CreepMapDataBlock, GameObject> ListCreep = new Dictionary<CreepMapDataBlock, GameObject>();
    GameObject CurrentGameobject;
    /// <summary>
    /// Set by showDataOnIndex to whether the centred tower is unlocked. BuyUnlockButtonClick reads
    /// it to choose between upgrading and unlocking.
    /// </summary>
    bool currentUnlock;
    /// <summary>
    /// Mirrors SelectStatus: true while the centred tower is placed in a slot, so the button offers
    /// to unselect it.
    /// </summary>
    bool isSelected;
    string notEnoughGold = "Not Enough Gold to unlock this Tower";

    public GameObject Textloading;
    public TransitionalObject LoadingCine;

    private void Start()
    {
        // InitDataTowers, InitDataShop and the click handlers all read dataController, and it is
        // assigned only here, so Start has to run before the first Show.
        dataController = DataController.Instance();
        scrollerRect = towerScroller.GetComponent<RectTransform>();
    }

    public void Show(MapDataBlock data = null)
    {
        // A null argument, or the same block again, keeps the current map and leaves the creep
        // list and preview as they are.
        if (data != null && data != thisdata)
        {
            thisdata = data;
            InitDataCreeps(thisdata);
            InitDataMap(thisdata);
        }
        transitConfirm.TriggerTransition();
        transitBorder.TriggerGroupTransition();

        // The slot row and the shop are built once. Later opens call OnSnapDone, which recomputes
        // the centred tower so its unlock state and slot highlight match any changes made
        // elsewhere.
        if (!isInit)
        {
            isInit = true;
            InitDataTowers();
            InitDataShop();
            JumpToEmptySlot();
        }
        else
        {
            OnSnapDone();
        }
        EventManager.GetViewHandler(ViewType.GameMenu).ConfirmMap();
    }

    /// <summary>
    /// Fills every slot view from user data. Slots below SlotTowerCount are unlocked, and the rest
    /// are shown locked. Example: with 6 views, SlotTowerCount 4 and one tower whose SlotNumber is
    /// 2, slot 2 shows that tower's icon, slots 0, 1 and 3 are empty but usable, and slots 4 and 5
    /// are locked.
    /// </summary>
    void InitDataTowers()
    {
        for (int i = 0; i < ListSlotCell.Count; i++)
        {
            if (i<dataController._UserData.SlotTowerCount)
            {
                bool isHolder=false;
                for (int j = 0; j < dataController._UserData.TowerUnlocked.Count; j++)
                {
                    // The first unlocked tower whose SlotNumber equals this slot wins. An empty or
                    // locked slot carries prefab id -1, which the rest of the class treats as
                    // empty.
                    if (i == dataController._UserData.TowerUnlocked[j].SlotNumber)
                    {
                        int IDPrefab = dataController._UserData.TowerUnlocked[j].IDPrefab;
                        ListSlotCell[i].SetData(new TowerSlotData(getImage(IDPrefab), true, IDPrefab), this);
                        isHolder=true;
                        break;
                    }
                }
                if(!isHolder)
                {
                    ListSlotCell[i].SetData(new TowerSlotData(null, true, -1), this);
                }
            }
            else
            {
                 ListSlotCell[i].SetData(new TowerSlotData(null, false, -1), this);
            }
        }
    }

    /// <summary>
    /// Starts on the first usable empty slot, or on slot 0 when every usable slot is filled.
    /// Passing no prefab id makes TowerSlotClick centre the scroller on an unlocked tower that is
    /// not yet placed.
    /// </summary>
    void JumpToEmptySlot()
    {
        int emptySlot = getEmptySlot();
        if (emptySlot != -1)
        {
            TowerSlotClick(emptySlot);
        }
        else
        {
            TowerSlotClick(0);
        }
    }

    void ShowHardTut(string tut)
    {
        HardTutObject.TriggerTransition();
        HardTutText.text = tut;
    }

    void HideHardTut()
    {
        if (HardTutObject.gameObject.activeSelf)
        {
            HardTutObject.TriggerFadeOut();
        }
    }

    /// <summary>
    /// Linear search of TowersData by prefab id for the shop icon. It returns null when no entry
    /// matches.
    /// </summary>
    Texture getImage(int IDPrefab)
    {
        for (int i = 0; i < dataController.MapsFixedDataBlock.TowersData.Count; i++)
        {
            if (dataController.MapsFixedDataBlock.TowersData[i]._UnitTower.prefabID == IDPrefab)
            {
                return dataController.MapsFixedDataBlock.TowersData[i].IconShop;
            }
        }
        return null;
    }

    void InitDataCreeps(MapDataBlock data)
    {
        // Clears the creep rows left by the previous map before building the new ones.
        foreach (Transform child in ListItemsCreeps.transform)
        {
            Destroy(child.gameObject);
        }
        // At least 14 rows are always built, so the list keeps its size. Example: 3 creep types
        // give 3 filled rows and 11 empty placeholder rows, and 20 types give 20 filled rows.
        int numberRow = 14;
        if (numberRow < data.CreepsPrefabTypes.Count)
        {
            numberRow = data.CreepsPrefabTypes.Count;
        }

       
        for (int i = 0; i < numberRow; i++)
        {
            GameObject creepSlot = Instantiate(creepSlotViewPrefab.gameObject);
            if (i < data.CreepsPrefabTypes.Count)
            {
                CreepSlotData _data = new CreepSlotData(data.CreepsPrefabTypes[i], true);
                creepSlot.GetComponent<CreepSlotCellView>().SetData(_data, this);
            }
            else
            {
                creepSlot.GetComponent<CreepSlotCellView>().SetData(new CreepSlotData(null, false), this);
            }
            creepSlot.transform.SetParent(ListItemsCreeps.transform);
            creepSlot.transform.localScale = Vector3.one;
        }
    }
    void InitDataMap(MapDataBlock data)
    {
        TextureMap.texture = data.MapPreview;
        MapNameText.text = data.Name;
        // The map text stores line breaks as "<br>", and the UI Text needs real newlines.
        MapInfoText.text = data.InfoText.Replace("<br>", "\n");
    }
    void InitDataShop()
    {
        Debug.Log("InitDataShop");
        // Both lists are rebuilt from scratch, so calling this again does not duplicate shop
        // entries or keep stale cell views.
        listCellView.Clear();
        _dataTowerCell.Clear();

        for (int i = 0; i < dataController.MapsFixedDataBlock.TowersData.Count; i++)
        {           
            if (dataController.MapsFixedDataBlock.TowersData[i].isSpeacial == false)
            {
                _dataTowerCell.Add(new TowerCellData(dataController.MapsFixedDataBlock.TowersData[i]));
            }
        }
        UpdateGoldAndDiamond();
        shopScrollerRect = towerScroller.GetComponent<RectTransform>();
        
        // The delegate and the snap callback are set before ReloadData, because reloading asks
        // this class for the cell count and cell views.
        towerScroller.Delegate = this;
        towerScroller.onSnapDone = OnSnapDone;
        towerScroller.ReloadData();
        towerScroller.JumpToDataIndex(0);

        // The counter reads "1/N" to match JumpToDataIndex(0) just above. OnSnapDone updates it
        // after each snap.
        textIndex.text = "1/" + _dataTowerCell.Count;

        SetupReward();
        transitPopupDiamondBoxes.gameObject.SetActive(false);
    }

    void SetupReward()
    {
        bool isShowReward = true;
        if (isShowReward)
        {
            transitWatchAdsButton.gameObject.SetActive(true);
            transitWatchAdsButton.TriggerTransition();
        }
    }

    /// <summary>
    /// Finds the shop index of the cell under the centre of the scroller by adding half the
    /// viewport width to the scroll position. Example: with cells of sizeCellView 100, a 300-wide
    /// viewport and ScrollPosition 200, position 350 falls in cell 3, and the counter shows "4/N".
    /// </summary>
    void OnSnapDone()
    {
        int counter = towerScroller.GetCellViewIndexAtPosition(towerScroller.ScrollPosition + shopScrollerRect.rect.width / 2f);

        textIndex.text = (counter + 1) + slash + _dataTowerCell.Count;

        showDataOnIndex(counter);

    }
    /// <summary>
    /// Rebuilds the whole tower panel for one shop index. It swaps the hologram, works out the
    /// unlock level, moves the slot highlight and selection state, then fills the price, name and
    /// per-type stats, with column 0 at the current level and column 1 at the next level.
    /// </summary>
    void showDataOnIndex(int index)
    {
        // The old hologram fades out over 0.3 s, and the new one starts after 0.35 s, so they do
        // not overlap.
        if (currentCenterIndex != index)
        {
            HideModel3D(currentCenterIndex,0, 0.3f);
            ShowModel3D(index,0.35f, 0.3f);
        }
        currentUnlock = false;
        // A value of -1 means the tower is locked. It stays -1 through the price lookup so that
        // PriceList[0] is shown as the unlock price.
        int currentLevel = -1;
        for (int i = 0; i < dataController._UserData.TowerUnlocked.Count; i++)
        {
            if (dataController._UserData.TowerUnlocked[i].IDPrefab == _dataTowerCell[index].data._UnitTower.prefabID)
            {
                currentLevel = dataController._UserData.TowerUnlocked[i].UnlockLevel;
                currentUnlock = true;
                break;
            }
        }

        currentChoosePrefabID = _dataTowerCell[index].data._UnitTower.prefabID;
        currentCenterIndex = index;
       
        // For an unlocked tower, the highlight goes to the slot already holding it, which marks it
        // selected. Otherwise it goes to the first usable empty slot, which marks it unselected.
        // If no slot is free, the tower is unselected and the highlight stays where it was.
        if (currentUnlock)
        {
            bool isHolder = false;
            for (int i = 0; i < ListSlotCell.Count; i++)
            {
                if (ListSlotCell[i].prefabID == _dataTowerCell[index].data._UnitTower.prefabID)
                {
                    if (currentSlotIndex != -1)
                    {
                        ListSlotCell[currentSlotIndex].HideHightlight();
                    }
                    currentSlotIndex = i;
                    ListSlotCell[currentSlotIndex].ShowHighlight();
                    SelectTower();
                    EventManager.GetViewHandler(ViewType.GameMenu).ShopTowerSelected(index + 1);

                    isHolder = true;
                    break;
                }
            }
            if (!isHolder)
            {
                bool hasEmptySlot = false;
                for (int i = 0; i < ListSlotCell.Count; i++)
                {
                    if (ListSlotCell[i].prefabID == -1 && ListSlotCell[i]._isUnlock == true)
                    {
                        if (currentSlotIndex != -1)
                        {
                            ListSlotCell[currentSlotIndex].HideHightlight();
                        }
                        currentSlotIndex = i;
                        ListSlotCell[currentSlotIndex].ShowHighlight();
                        UnSelectTower();
                        EventManager.GetViewHandler(ViewType.GameMenu).ShopTowerUnselect(index + 1);
                        hasEmptySlot = true;
                        break;
                    }
                }
           
                if (!hasEmptySlot)
                {
                    UnSelectTower();
                    EventManager.GetViewHandler(ViewType.GameMenu).ShopTowerUnselect(index + 1);
                }
            }
            SelectButton.gameObject.SetActive(true);
            UnlockButtonText.text = unlockLevelText;
        }
        else
        {
            SelectButton.gameObject.SetActive(false);
            UnlockButtonText.text = unlockTowerText;
            EventManager.GetViewHandler(ViewType.GameMenu).ShopTowerLock(index + 1);
        }

        // PriceList[currentLevel + 1] is the price of the next step. Example: a locked tower reads
        // entry 0 (the unlock price), and a tower at level 2 reads entry 3.
        GoldPrice.text = _dataTowerCell[index].data.PriceList[currentLevel + 1].ToString();

        if(_dataTowerCell[index].data.PriceList[currentLevel + 1] == 0)
        {
            GoldPrice.text = "FREE";
        }

        // A locked tower is displayed as level 1, with level-0 stats against level-1 stats.
        if (currentLevel == -1)
        {
            currentLevel = 0;
        }
        NameTower.text = _dataTowerCell[index].data.NameInGame + " lv" + (currentLevel + 1).ToString();

        InfoText.text = _dataTowerCell[index].data.TextInfo;

        
        setColorAttribute(InfoTypeTower, _dataTowerCell[index].data.Type);
        
        InfoEffectTower.text = _dataTowerCell[index].data.Effect.Replace("<br>", "\n");
      
 // Arrow towers show damage and area radius by default. The tower's map type then replaces the
 // area column: Plasma shows N/A, RailGun shows range, Stun shows stun time in seconds, and Tesla
 // shows fixed text.
 if (_dataTowerCell[index].data._UnitTower.type == _TowerType.Arrow)
        {
            // set Damage
            int currentDamageArrowTower = (int)_dataTowerCell[index].data._UnitTower.GetDamageMaxWithLevel(currentLevel);
            int targetDamageArrowTower = (int)_dataTowerCell[index].data._UnitTower.GetDamageMaxWithLevel(currentLevel + 1);
            int currentAreaArrowTower = (int)_dataTowerCell[index].data._UnitTower.GetAOERadius(currentLevel);
            int targetAreaArrowTower = (int)_dataTowerCell[index].data._UnitTower.GetAOERadius(currentLevel + 1);
            Damages[0].text = currentDamageArrowTower.ToString();
            Damages[1].text = "<color=#00ff00ff>" + targetDamageArrowTower.ToString() + "</color>";
            AreaEffectText.text = "Area Of Effect";
            Areas[0].text = currentAreaArrowTower.ToString();
            Areas[1].text = "<color=#00ff00ff>" + targetAreaArrowTower.ToString() + "</color>";
            if (_dataTowerCell[index].data._TowerType == TowerMapData.TowerType.Plasma)
            {
                Areas[0].text = "N/A";
                Areas[1].text = "N/A";
            }
            else if (_dataTowerCell[index].data._TowerType == TowerMapData.TowerType.RailGun)
            {
                currentAreaArrowTower = (int)_dataTowerCell[index].data._UnitTower.GetRange(currentLevel);
                targetAreaArrowTower = (int)_dataTowerCell[index].data._UnitTower.GetRange(currentLevel + 1);
                Areas[0].text = currentAreaArrowTower.ToString();
                Areas[1].text = "<color=#00ff00ff>" + targetAreaArrowTower.ToString() + "</color>";
            }
            else if (_dataTowerCell[index].data._TowerType == TowerMapData.TowerType.Stun)
            {
                AreaEffectText.text = "Stun Effect";
                float currentAreaInfo = _dataTowerCell[index].data._UnitTower.GetStunTime(currentLevel);
                float nextAreaInfo = _dataTowerCell[index].data._UnitTower.GetStunTime(currentLevel + 1);
                Areas[0].text = currentAreaInfo.ToString() + " s";
                Areas[1].text = "<color=#00ff00ff>" + nextAreaInfo.ToString() + " s</color>";
            }
            else if (_dataTowerCell[index].data._TowerType == TowerMapData.TowerType.Tesla)
            {
                Areas[0].text = "4 unit";
                Areas[1].text = "<color=#00ff00ff>4 unit</color>";
            }
        }
        if (_dataTowerCell[index].data._UnitTower.type == _TowerType.SlowTower)
        {
            Damages[0].text = "N/A";
            Damages[1].text = "N/A";
            AreaEffectText.text = "Slowing Effect";
            // The slow value is a fraction, scaled to a whole percentage with the remainder cut
            // off. Example: 0.25 becomes "25%".
            int currentAreaSlow = (int)(_dataTowerCell[index].data._UnitTower.GetSlowEffect(currentLevel) * 100);
            int targetAreaSlow = (int)(_dataTowerCell[index].data._UnitTower.GetSlowEffect(currentLevel + 1) * 100);
            Areas[0].text = currentAreaSlow.ToString() + "%";
            Areas[1].text = "<color=#00ff00ff>" + targetAreaSlow.ToString() + "%" + "</color>";
        }
        if (_dataTowerCell[index].data._UnitTower.type == _TowerType.Support)
        {
            Damages[0].text = "N/A";
            Damages[1].text = "N/A";
            AreaEffectText.text = "Boost";
            // The buff is scaled to a percentage in the same way as the slow value.
            int currentAreaBoostAttributePercent = (int)(_dataTowerCell[index].data._UnitTower.GetBuffDamge(currentLevel) * 100);
            int targeBoostAttributePercent = (int)(_dataTowerCell[index].data._UnitTower.GetBuffDamge(currentLevel + 1) * 100);
            Areas[0].text = currentAreaBoostAttributePercent.ToString() + "%";
            Areas[1].text = "<color=#00ff00ff>" + targeBoostAttributePercent.ToString() + "%" + "</color>";
        }
        // Shop cost and range are shown for every tower type, after the type-specific rows.
        int currentCost = (int)_dataTowerCell[index].data._UnitTower.GetCostShop(currentLevel);
        int targetCost = (int)_dataTowerCell[index].data._UnitTower.GetCostShop(currentLevel + 1);
        int currentRange = (int)_dataTowerCell[index].data._UnitTower.GetRange(currentLevel);
        int targetRange = (int)_dataTowerCell[index].data._UnitTower.GetRange(currentLevel + 1);
        Costs[0].text = currentCost.ToString();
        Costs[1].text = "<color=#00ff00ff>" + targetCost.ToString() + "</color>";
        Ranges[0].text = currentRange.ToString();
        Ranges[1].text = "<color=#00ff00ff>" + targetRange.ToString() + "</color>";

    }

    /// <summary>
    /// Creates any missing holograms from listModel.Count up to index, so listModel keeps lining up
    /// with _dataTowerCell. Example: with 2 models and index 5, models 2 to 5 are created. Each one
    /// sits at PosModel with zero offset and rotation, is scaled by scaleHoloObject, and stays
    /// inactive until ShowHolo.
    /// </summary>
    void ShowModel3D(int index, float delay, float time)
    {

        if (index > listModel.Count - 1)
        {
            for (int i = listModel.Count; i <= index; i++)
            {
                GameObject holo = Instantiate(_dataTowerCell[i].data.PrefabHologram);
                holo.transform.SetParent(PosModel);
                holo.transform.localPosition = Vector3.zero;
                holo.transform.localEulerAngles = Vector3.zero;
                holo.transform.localScale = scaleHoloObject;
                holo.gameObject.SetActive(false);
                listModel.Add(holo.GetComponent<HoloController>());
                listModel[i].gameObject.SetActive(false);

            }
        }
        listModel[index].ShowHolo(delay, time);
        Invoke("setCanClickNext", delay + time);
    }
    void HideModel3D(int index, float delay, float time)
    {
        // Guards against -1, the "nothing centred yet" value, and indices past the models created
        // so far.
        if (index > listModel.Count - 1 || index < 0)
        {
            return;
        }
        listModel[index].HideHolo(delay, time);
    }

    void setCanClickNext()
    {

    }

    #region IEnhancedScrollerDelegate Implementation
    /// <summary>
    /// Gets the cell view for the given data index, filled with the tower's unlock state.
    /// </summary>
    /// <param name="scroller">The scroller that is requesting the cell view</param>
    /// <returns>The cell view</returns>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // A tower counts as new while it is unlocked but its TimeSelected is still 0.
        // ButtonSelectClick increments that count, which drops the new mark on the next reload.
        TowerCellView cellView = scroller.GetCellView(towerCellViewPrefab) as TowerCellView;
        bool isUnlock = false;
        bool isNew = false;
        for (int i = 0; i < dataController._UserData.TowerUnlocked.Count; i++)
        {
            if (_dataTowerCell[dataIndex].data._UnitTower.prefabID == dataController._UserData.TowerUnlocked[i].IDPrefab)
            {
                isUnlock = true;
                if (dataController._UserData.TowerUnlocked[i].TimeSelected == 0)
                {
                    isNew = true;
                }
                else
                {
                    isNew = false;
                }
                break;
            }
        }
        cellView.SetData(_dataTowerCell[dataIndex],isUnlock,isNew, this);
        // Each returned view is recorded in listCellView, which InitDataShop clears.
        listCellView.Add(cellView);
        return cellView;
    }

    /// <summary>
    /// This tells the scroller what the size of a given cell will be. Cells can be any size and do not have
    /// to be uniform. For vertical scrollers the cell size will be the height. For horizontal scrollers the
    /// cell size will be the width.
    /// </summary>
    /// <param name="scroller">The scroller requesting the cell size</param>
    /// <param name="dataIndex">The index of the data that the scroller is requesting</param>
    /// <returns>The size of the cell</returns>
    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {

        // Every cell has the same size, which is what lets a scroll position map directly to a
        // shop index.
        return sizeCellView;
    }

    /// <summary>
    /// Gets the number of cells to show in the scroller
    /// </summary>
    /// <param name="scroller">The scroller requesting the number of cells</param>
    /// <returns>The number of cells</returns>
    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return _dataTowerCell.Count;
    }


    #endregion
    #region Call the update of the scroll view when a value changes.

    public void ClickLeft()
    {
        SoundManager.Instance.PlayNormalClick();
        // Uses the same centre-of-viewport lookup as OnSnapDone. At index 0 the click does
        // nothing.
        int counter = towerScroller.GetCellViewIndexAtPosition(towerScroller.ScrollPosition + shopScrollerRect.rect.width / 2f);

        if (counter > 0)
        {
            // scroll to the previous spot
            towerScroller.JumpToDataIndex(counter - 1);
        }
    }

    public void ClickRight()
    {
        SoundManager.Instance.PlayNormalClick();
        int counter = towerScroller.GetCellViewIndexAtPosition(towerScroller.ScrollPosition + shopScrollerRect.rect.width / 2f);

        // At the last shop index the click does nothing.
        if (counter < _dataTowerCell.Count - 1)
        {
            // scroll to the next spot
            towerScroller.JumpToDataIndex(counter + 1);
        }
    }
    #endregion

    public void ButtonDownTowers()
    {
        StartCoroutine(moveCoroutine(-1, ScrollTowers));
    }
    public void ButtonUpTowers()
    {
        StartCoroutine(moveCoroutine(1, ScrollTowers));
    }
    public void ButtonDownCreeps()
    {
        StartCoroutine(moveCoroutine(-1, ScrollCreeps));
    }
    public void ButtonUpCreeps()
    {
        StartCoroutine(moveCoroutine(1, ScrollCreeps));
    }

    /// <summary>
    /// Runs for about 0.5 s, adding deltaTime times distance to the normalized vertical position
    /// each frame, so one press moves roughly half the scroll range. A distance of +1 moves toward
    /// the top. Presses made while one is running start further coroutines whose movements add up.
    /// </summary>
    IEnumerator moveCoroutine(float distance, ScrollRect scroll)
    {
        float time = 0.5f;
        while (time > 0)
        {

            time -= Time.deltaTime;
            scroll.verticalNormalizedPosition += Time.deltaTime * distance;
            yield return null;
        }
        yield return null;
    }

    public void ShowAdReWardButtonClick()
    {
        // Hides the watch-ads button by stopping its transition and deactivating it.
        transitWatchAdsButton.Stop();
        transitWatchAdsButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Swaps the confirm screen for the diamond boxes popup. OkDiamondButtonClick reverses this.
    /// </summary>
    public void BuyDiamondButtonClick()
    {
        SoundManager.Instance.PlayNormalClick();
        transitPopupDiamondBoxes.TriggerGroupTransition();
        transitConfirm.TriggerFadeOut();
        transitBorder.TriggerGroupFadeOut();
    }

    public void OkDiamondButtonClick()
    {
        SoundManager.Instance.PlayNormalClick();
        transitPopupDiamondBoxes.TriggerGroupFadeOut();
        transitConfirm.TriggerTransition();
        transitBorder.TriggerGroupTransition();
    }

    /// <summary>
    /// Each box adds a fixed number of diamonds to the user data, then animates the diamond counter
    /// from the old total to the new one.
    /// </summary>
    public void Box1Bought()
    {
        int a1 = dataController._UserData.DiamondCount;

        dataController._UserData.DiamondCount += 350;

        int b1 = dataController._UserData.DiamondCount;

        DiamondCountText.PlayStepper(a1, b1, 2);
    }

    public void Box2Bought()
    {
        int a1 = dataController._UserData.DiamondCount;

        dataController._UserData.DiamondCount += 1000;

        int b1 = dataController._UserData.DiamondCount;

        DiamondCountText.PlayStepper(a1, b1, 2);

    }

    public void Box3Bought()
    {
        int a1 = dataController._UserData.DiamondCount;

        dataController._UserData.DiamondCount += 2200;

        int b1 = dataController._UserData.DiamondCount;

        DiamondCountText.PlayStepper(a1, b1, 2);

    }

    /// <summary>
    /// With the default prefab id of -1, the scroller centres on the first unlocked tower that has
    /// no slot and shows its data. If every unlocked tower is placed, the search id stays -1 and
    /// only a shop entry with that id would match. With a real id, the click shows or toggles the
    /// tower panel, centres the scroller on that tower and marks it selected.
    /// </summary>
    public void TowerSlotClick(int index, int prefabID = -1)
    {
        HideHardTut();
        if (prefabID == -1)
        {
            bool isEmptySlot = false;
            int unplacedPrefabID = -1;
            for (int i = 0; i < dataController._UserData.TowerUnlocked.Count; i++)
            {
                if (dataController._UserData.TowerUnlocked[i].SlotNumber == -1)
                {
                    isEmptySlot = true;
                    unplacedPrefabID = dataController._UserData.TowerUnlocked[i].IDPrefab;
                    break;
                }
            }

            for (int i = 0; i < _dataTowerCell.Count; i++)
            {
                if (_dataTowerCell[i].data._UnitTower.prefabID == unplacedPrefabID)
                {
                    towerScroller.JumpToDataIndex(i);
                    showDataOnIndex(i);
                }
            }
        }
        else
        {
            // A different tower always opens the tower panel. Clicking the same tower again opens
            // it when hidden, and otherwise toggles between the map and tower panels.
            if (currentChoosePrefabID != prefabID)
            {
                currentChoosePrefabID = prefabID;
                ShowTowerDataPanel();
            }
            else
            {
                if (!TowerDataPanel.activeSelf)
                {
                    ShowTowerDataPanel();
                }
                else
                {
                    ToogleTowerSlotClick();
                }
            }
            
            int currenIndex = -1;
            for (int i = 0; i < _dataTowerCell.Count; i++)
            {
                if (currentChoosePrefabID == _dataTowerCell[i].data._UnitTower.prefabID)
                {
                    currenIndex = i;
                    break;
                }
            }
            towerScroller.JumpToDataIndex(currenIndex);
            SelectTower();
        }
        // Runs last, so the clicked slot takes the highlight even if showDataOnIndex has just
        // highlighted another slot.
        if (currentSlotIndex != -1)
        {
            ListSlotCell[currentSlotIndex].HideHightlight();
        }
        currentSlotIndex = index;
        ListSlotCell[currentSlotIndex].ShowHighlight();
    }

    /// <summary>
    /// Clicking a different tower in the scroller opens the tower panel, and clicking the same
    /// tower again toggles between the map and tower panels.
    /// </summary>
    public void TowerScrollClick(int prefabID)
    {
        HideHardTut();
        if (currentChoosePrefabID != prefabID)
        {
            currentChoosePrefabID = prefabID;
            ShowTowerDataPanel();
        }
        else
        {
            ToogleTowerSlotClick();
        }
    }

    void SelectTower()
    {
        isSelected = true;
        // The status text names the action the Select button will take next, so a selected tower
        // reads "UNSELECT". The button's attention transition runs only while the tower is
        // unselected.
        SelectStatus.text = unselectText;
        transitSelectButton.Stop();
    }

    void UnSelectTower()
    {
        isSelected = false;
        SelectStatus.text = selectText;
        transitSelectButton.TriggerTransition();
    }

    public void CreepSlotClick(CreepMapDataBlock CreepMapDataBlockData)
    {
        // Only the creep panel stays visible while a creep's details are shown.
        CreepDataPanel.SetActive(true);
        MapDataPanel.SetActive(false);
        TowerDataPanel.SetActive(false);
        ShowCreepInfo(CreepMapDataBlockData);
        EventManager.GetViewHandler(ViewType.GameMenu).InfoMonster();
    }
    void ShowCreepInfo(CreepMapDataBlock CreepMapDataBlockData)
    {
        // MonsteInfoText needs at least five entries: rank, type, resistance, weakness and effect,
        // in that order.
        MonsteInfoNameText.text = CreepMapDataBlockData.NameInGame;
        setColorRank(MonsteInfoText[0], CreepMapDataBlockData.Rank);
        MonsteInfoText[1].text = CreepMapDataBlockData.Type.ToString();
        setColorAttribute(MonsteInfoText[2], CreepMapDataBlockData.Resistance);
        setColorAttribute(MonsteInfoText[3], CreepMapDataBlockData.Weakness);
        MonsteInfoText[4].text = CreepMapDataBlockData.Effect;
        Show3DCreepObject(CreepMapDataBlockData);
    }
    void setColorRank(Text text, CreepMapDataBlock.RankType type)
    {
        if (type == CreepMapDataBlock.RankType.Common)
        {
            text.text = "<color=#c0c0c0ff>"+type.ToString()+"</color>";
        }
        else if (type == CreepMapDataBlock.RankType.Elite)
        {
            text.text = "<color=#ffff00ff>" + type.ToString() + "</color>";
        }

    }
    /// <summary>
    /// Three attributes get a green, red or blue rich-text colour. Any other value is written as
    /// its plain name.
    /// </summary>
    void setColorAttribute(Text text, CreepMapDataBlock.AttributeType type)
    {
        if (type == CreepMapDataBlock.AttributeType.Magnetic)
        {
            text.text = "<color=#00ff00ff>" + type.ToString() + "</color>";
        }
        else if (type == CreepMapDataBlock.AttributeType.Radiant)
        {
            text.text = "<color=#ff0000ff>" + type.ToString() + "</color>";
        }
        else if (type == CreepMapDataBlock.AttributeType.Photon)
        {
            text.text = "<color=#0000ffff>" + type.ToString() + "</color>";
        }
        else
        {
            text.text = type.ToString();
        }
    }
    void Show3DCreepObject(CreepMapDataBlock CreepMapDataBlockData)
    {
        // Hides the model shown before, then either reactivates the cached model for this creep or
        // spawns one under PosModelCreep, keeping the prefab's own scale, and caches it.
        if (CurrentGameobject != null)
        {
            CurrentGameobject.SetActive(false);
        }
        GameObject creepObject;
        if (ListCreep.TryGetValue(CreepMapDataBlockData, out creepObject))
        {
            creepObject.SetActive(true);
            CurrentGameobject = creepObject;
        }
        else
        {
            GameObject newSpawn = Instantiate(CreepMapDataBlockData.CreepMapRendererPrefab);
            newSpawn.transform.SetParent(PosModelCreep);
            newSpawn.transform.localPosition = Vector3.zero;
            newSpawn.transform.localEulerAngles = Vector3.zero;
            newSpawn.transform.localScale = CreepMapDataBlockData.CreepMapRendererPrefab.transform.localScale;
            ListCreep.Add(CreepMapDataBlockData, newSpawn);
            CurrentGameobject = newSpawn;
        }

    }

    /// <summary>
    /// If the map panel is hidden, whether the tower or creep panel was showing, the map panel is
    /// shown. Otherwise the tower panel replaces it.
    /// </summary>
    public void ToogleTowerSlotClick()
    {
        if (!MapDataPanel.activeSelf)
        {
            MapDataPanel.SetActive(true);
            TowerDataPanel.SetActive(false);
            CreepDataPanel.SetActive(false);
        }
        else
        {
            MapDataPanel.SetActive(false);
            TowerDataPanel.SetActive(true);
            CreepDataPanel.SetActive(false);
        }
    }

    public void ShowMapDataPanel()
    {
        if (!MapDataPanel.activeSelf)
        {
            MapDataPanel.SetActive(true);
            TowerDataPanel.SetActive(false);
            CreepDataPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Does nothing when the tower panel is already visible, so the InfoTower event fires only on
    /// an actual switch.
    /// </summary>
    public void ShowTowerDataPanel()
    {
        if (!TowerDataPanel.activeSelf)
        {
            MapDataPanel.SetActive(false);
            TowerDataPanel.SetActive(true);
            CreepDataPanel.SetActive(false);
            EventManager.GetViewHandler(ViewType.GameMenu).InfoTower();
        }
    }

    public void ButtonSelectClick()
    {
        HideHardTut();
        // Unselecting sets the centred tower's SlotNumber to -1 in user data and empties every
        // slot view that showed it.
        if (isSelected)
        {
            Debug.Log("UnSelectTower");
            UnSelectTower();
            EventManager.GetViewHandler(ViewType.GameMenu).ShopTowerUnselect(currentCenterIndex + 1);

            for (int i = 0; i < dataController._UserData.TowerUnlocked.Count; i++)
            {
                if (dataController._UserData.TowerUnlocked[i].IDPrefab == currentChoosePrefabID)
                {
                    dataController._UserData.TowerUnlocked[i].SlotNumber = -1;
                }
            }
            for (int i = 0; i < ListSlotCell.Count; i++)
            {
                if (ListSlotCell[i].prefabID == currentChoosePrefabID)
                {
                    ListSlotCell[i].SetData(new TowerSlotData(null, true, -1),this);
                }
            }
        }
        else
        {
            Debug.Log("SelectTower");
            SelectTower();
            EventManager.GetViewHandler(ViewType.GameMenu).ShopTowerSelected(currentCenterIndex + 1);

            // Selecting stores the highlighted slot as the tower's SlotNumber and increments
            // TimeSelected, which clears its new mark in the scroller.
            for (int i = 0; i < dataController._UserData.TowerUnlocked.Count; i++)
            {
                if (dataController._UserData.TowerUnlocked[i].IDPrefab == currentChoosePrefabID)
                {
                    dataController._UserData.TowerUnlocked[i].SlotNumber = currentSlotIndex;
                    dataController._UserData.TowerUnlocked[i].TimeSelected++;
                }
            }

            // Empties any slot already showing this tower, so a tower appears in one slot at most.
            // This runs before oldPrefabID is read: if the tower was already in the highlighted
            // slot, that slot now reads -1 and the tower's new SlotNumber is not reset.
            for (int i = 0; i < ListSlotCell.Count; i++)
            {
                if (ListSlotCell[i].prefabID == currentChoosePrefabID)
                {
                    ListSlotCell[i].SetData(new TowerSlotData(null, true, -1), this);
                }
            }

            // A tower displaced from the highlighted slot loses its slot in user data. Example:
            // slot 1 holds tower 7 and tower 9 is selected for it, so tower 9 gets SlotNumber 1,
            // tower 7 gets -1, and slot 1 shows tower 9's icon.
            int oldPrefabID = ListSlotCell[currentSlotIndex].prefabID;
            if (oldPrefabID != -1)
            {
                for (int i = 0; i < dataController._UserData.TowerUnlocked.Count; i++)
                {
                    if (dataController._UserData.TowerUnlocked[i].IDPrefab == oldPrefabID)
                    {
                        dataController._UserData.TowerUnlocked[i].SlotNumber = -1;
                    }
                }
            }
            ListSlotCell[currentSlotIndex].SetData(new TowerSlotData(getImage(currentChoosePrefabID), true, currentChoosePrefabID), this);
        }
    }

    public void ButtonPlayClick()
    {
        MenuController.instance.PlayClickButtonSound();

        // The PlayMap event is triggered before the check, so it fires even when the popup then
        // blocks the start.
        EventManager.TriggerEvent(EventName.PlayMap);
        if (isEmptyTowerSelect())
        {
            transitInfo.TriggerGroupTransition();
            infoText.text = "Please select at lease one Tower to defense your Base";
        }
        else
        {
            transitConfirm.TriggerFadeOut();
            transitBorder.TriggerGroupFadeOut();
            LoadingCine.TriggerTransition();
            Textloading.SetActive(true);
            int mapIndex = dataController.CurrentIndexMap;
            FbTracking.Instance().LogPlayMapEvent(mapIndex, dataController.CurrentMapName, dataController._ListMapDataUnlocked[mapIndex].TimePlayed);
            // The scene loads 6 s later through Invoke by method name, so renaming LoadNewScene
            // would leave this call with nothing to run.
            Invoke("LoadNewScene", 6f);
        }
    }

    /// <summary>
    /// Starts the map the same way as ButtonPlayClick, but without the click sound, the PlayMap
    /// event or the empty-slot check.
    /// </summary>
    public void PlayDirectly()
    {
        transitConfirm.TriggerFadeOut();
        transitBorder.TriggerGroupFadeOut();
        LoadingCine.TriggerTransition();
        Textloading.SetActive(true);
        int mapIndex = dataController.CurrentIndexMap;
        FbTracking.Instance().LogPlayMapEvent(mapIndex, dataController.CurrentMapName, dataController._ListMapDataUnlocked[mapIndex].TimePlayed);
        Invoke("LoadNewScene", 6f);
    }

    /// <summary>
    /// Returns the first slot that is both unlocked and empty, or -1. JumpToEmptySlot falls back to
    /// slot 0 when it gets -1.
    /// </summary>
    int getEmptySlot()
    {
        for (int i = 0; i < ListSlotCell.Count; i++)
        {
            if (ListSlotCell[i].prefabID==-1 && ListSlotCell[i]._isUnlock==true)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// True when no slot holds a tower. Locked slots carry -1, so they count as empty.
    /// </summary>
    bool isEmptyTowerSelect()
    {
        for (int i = 0; i < ListSlotCell.Count; i++)
        {
            if (ListSlotCell[i].prefabID != -1)
            {
                return false;
            }
        }
        return true;
    }

    void LoadNewScene()
    {
        // Loads the scene named by the map passed to Show, so thisdata must have been set before
        // play is pressed.
        newLoading.instance.LoadNewScene(thisdata.NameScene);
    }

    public void ButtonHomeClick()
    {
        EventManager.TriggerEvent(EventName.Home);
        MenuController.instance.PlayClickButtonSound();
        transitConfirm.TriggerFadeOut();
        transitBorder.TriggerGroupFadeOut();

        // Returns to the map list by finding its controller in the loaded scenes and showing it.
        FindObjectOfType<MapScrollController>().Show();
    }
    public void BuyUnlockButtonClick()
    {
        if (currentUnlock)
        {
            int currentIndex = -1;
            for (int i = 0; i < dataController._UserData.TowerUnlocked.Count; i++)
            {
                if (dataController._UserData.TowerUnlocked[i].IDPrefab == currentChoosePrefabID)
                {
                    currentIndex = i;
                    break;
                }
            }

            int indexprefab = -1;
            for (int i = 0; i < dataController.MapsFixedDataBlock.TowersData.Count; i++)
            {
                if (dataController.MapsFixedDataBlock.TowersData[i]._UnitTower.prefabID == currentChoosePrefabID)
                {
                    indexprefab = i;
                    break;
                }
            }

            // Levels run from 0 to stats.Count - 1. Example: with 4 stat entries, a tower at level
            // 3 gets the "Full Level" popup, and at level 2 it pays PriceList[3].
            if (dataController._UserData.TowerUnlocked[currentIndex].UnlockLevel < dataController.MapsFixedDataBlock.TowersData[indexprefab]._UnitTower.stats.Count - 1)
            {
                int priceUnlock = dataController.MapsFixedDataBlock.TowersData[indexprefab].PriceList[dataController._UserData.TowerUnlocked[currentIndex].UnlockLevel +1];
                if (dataController._UserData.GoldCount >= priceUnlock)
                {
                    dataController._UserData.GoldCount -= priceUnlock;
                    dataController._UserData.TowerUnlocked[currentIndex].UnlockLevel += 1;
                    // The panel is refreshed right after the level changes, so the name, the next
                    // price and the stat columns move up one level.
                    showDataOnIndex(currentCenterIndex);
                    UpdateGoldAndDiamond();
                    UnlockEffect();

                    FbTracking.Instance().LogUnlockTowerEvent(dataController.MapsFixedDataBlock.TowersData[indexprefab].NameInGame, dataController._UserData.TowerUnlocked[currentIndex].UnlockLevel, dataController.CurrentMapName, dataController._UserData.GoldCount);
                    UnityAnalyticController.LogTowerUnlock(dataController.MapsFixedDataBlock.TowersData[indexprefab].NameInGame, dataController._UserData.TowerUnlocked[currentIndex].UnlockLevel, dataController.CurrentMapName, dataController._UserData.GoldCount);

                }
                else
                {
                    Debug.Log("Ko Du tien");
                    transitInfo.TriggerGroupTransition();
                    infoText.text = notEnoughGold;
                }
            }
            else
            {
                Debug.Log("MAX cmnr");
                transitInfo.TriggerGroupTransition();
                infoText.text = "Full Level";
            }
        }
        else
        {
            // A locked tower costs the first entry of its price list.
            int priceUnlock = _dataTowerCell[currentCenterIndex].data.PriceList[0];
            Debug.Log(priceUnlock);
            if (dataController._UserData.GoldCount >= priceUnlock)
            {
                dataController._UserData.GoldCount -= priceUnlock;
                dataController.UnlockNewTower(currentChoosePrefabID);
                showDataOnIndex(currentCenterIndex);
                UpdateGoldAndDiamond();
                // The cells are reloaded so the scroller redraws this tower as unlocked, then the
                // scroller jumps back to the same index, because reloading rebuilds the views.
                towerScroller.ReloadData();
                towerScroller.JumpToDataIndex(currentCenterIndex);
                UnlockEffect();

                FbTracking.Instance().LogUnlockTowerEvent(_dataTowerCell[currentCenterIndex].data.NameInGame, 0, dataController.CurrentMapName, dataController._UserData.GoldCount);
                UnityAnalyticController.LogTowerUnlock(_dataTowerCell[currentCenterIndex].data.NameInGame, 0, dataController.CurrentMapName, dataController._UserData.GoldCount);
            }
            else
            {
                Debug.Log("Ko Du tien");
                transitInfo.TriggerGroupTransition();
                infoText.text = notEnoughGold;
            }
        }
    }
    /// <summary>
    /// Replays the hologram: it hides over 0.5 s, and the show starts after 0.55 s, just after the
    /// hide ends.
    /// </summary>
    void UnlockEffect()
    {
        HideModel3D(currentCenterIndex, 0, 0.5f);
        ShowModel3D(currentCenterIndex, 0.55f, 0.5f);
    }

    public void BuyUnlockAllButtonClick()
    {
        Debug.Log(currentChoosePrefabID);
        int currentIndex = -1;
        for (int i = 0; i < dataController._UserData.TowerUnlocked.Count; i++)
        {
            if (dataController._UserData.TowerUnlocked[i].IDPrefab == currentChoosePrefabID)
            {
                currentIndex = i;
                break;
            }
        }

        int indexprefab = -1;
        for (int i = 0; i < dataController.MapsFixedDataBlock.TowersData.Count; i++)
        {
            if (dataController.MapsFixedDataBlock.TowersData[i]._UnitTower.prefabID == currentChoosePrefabID)
            {
                indexprefab = i;
                break;
            }
        }

        int diamondUnlock = 9999;
        // The purchase needs strictly more diamonds than the price.
        if (dataController._UserData.DiamondCount > diamondUnlock)
        {
            dataController._UserData.DiamondCount -= diamondUnlock;
            // A locked tower is unlocked by this purchase.
            if (currentIndex == -1)
            {
                // For a tower that was locked, the last entry of TowerUnlocked is taken as the one
                // just added by UnlockNewTower.
                dataController.UnlockNewTower(currentChoosePrefabID);
                currentIndex = dataController._UserData.TowerUnlocked.Count - 1;
            }
            dataController._UserData.TowerUnlocked[currentIndex].isBoughtFullLevel = true;
        }
        else
        {
            transitInfo.TriggerGroupTransition();
            infoText.text = "Not Enough Diamonds";
        }
    }

    public void OkButtonInfoPopup()
    {
        transitInfo.TriggerGroupFadeOut();
    }

    void UpdateGoldAndDiamond()
    {
        // Each counter animates from its current display to the stored total, which is set as
        // FinalValue first.
        GoldCountText.FinalValue = dataController._UserData.GoldCount;
        GoldCountText.PlayStepper(1);

        DiamondCountText.FinalValue = dataController._UserData.DiamondCount;
        DiamondCountText.PlayStepper(1);
    }
}
