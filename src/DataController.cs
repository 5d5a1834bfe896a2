/*
 * Holds the player's progress and the menu's current map choice in one object kept across scene
 * loads. Awake makes the first instance the shared one and calls Init. Init either builds a fully
 * unlocked test player or copies the saved Data from DataManager into the public lists and
 * _UserData. Other screens read and change those fields directly, and SaveData copies them back
 * into a fresh Data on quit and on pause. GetCurrentMapData picks a map block from
 * CurrentTypeMode, CurrentHardMode and CurrentIndexMap, which the confirm screen sets.
 */
using AlienDemons.Data;
using EVROVIA.TD;
using System.Collections.Generic;
using UnityEngine;
using TDTK;

public class DataController : MonoBehaviour
{
    #region ----------Variable----------

    /// <summary>
    /// Checked once in Init: when set in the Inspector, saved progress is not loaded and
    /// UnlockAllData builds a fully unlocked player instead.
    /// </summary>
    public bool UnlockAll;
    public enum MenuScene
    {
        none,
        mapSelect,
        confirm,
        shop,
        upgrade,
        mapInfo
    }
    public MenuScene CurrentMenuScene = MenuScene.mapSelect;

    public string CurrentMapName = "Sirius";

    public MapsDataBlock MapsFixedDataBlock;
    public MapsDataBlock TrailerMaps;
    public MapDataBlock CurrentMapDataBlock;
    public bool isTrailer;
    /// <summary>
    /// These three pick the map block. CurrentTypeMode 0 is the main list and 1 the bonus list,
    /// CurrentHardMode 0 is normal and 1 is hard, and CurrentIndexMap is the index in that list.
    /// </summary>
    public int CurrentIndexMap;
    public int CurrentTypeMode;
    public int CurrentHardMode;

    public List<int> CurrentUnlockTowerID = new List<int>();

    /// <summary>
    /// Position of the next tip in the shuffled ListTip; GetTip reshuffles when it reaches the end.
    /// </summary>
    private int currentTipIndex;
    private bool isInit;
    #region ----------static var----------

    private static DataController _instance;

    #endregion
    /// <summary>
    /// Progress per map, as loaded or as built by UnlockAllData; it is written to storage only by
    /// SaveData.
    /// </summary>
    public List<MapData> _ListMapDataUnlocked = new List<MapData>();
    public List<MapData> _ListMapBonusUnlocked = new List<MapData>();
    
    public UserData _UserData = new UserData();
    
    private List<string> ListTip = new List<string>();
    #endregion

    #region ----------static fucntion----------

    /// <summary>
    /// Returns null until a DataController has run Awake.
    /// </summary>
    public static DataController Instance()
    {
        return _instance;
    }

    #endregion ----------function----------
    #region ----------Unity----------
    void Awake()
    {
        // if the singleton hasn't been initialized yet

        if (_instance == null)
        {

            _instance = this;

        }

        else if (_instance != this)
        {

            Destroy(gameObject);

        }
        //do not destroy

        DontDestroyOnLoad(gameObject);

        // Runs inside Awake, so player state is loaded before Start methods in the same scene read
        // it.
        Init();
    }
    public void Init()
    {
        if (UnlockAll)
        {
            UnlockAllData();
        }
        else
        {
            LoadData();
        }
        InitListTip();
    }
    void InitListTip()
    {
        currentTipIndex = 0;
        // Tips come from the fixed map data block; building a new list keeps Shuffle from
        // reordering the block's own list.
        ListTip = new List<string>(MapsFixedDataBlock.Tips);
        ListTip.Shuffle();
    }
    void Start()
    {
        Application.targetFrameRate = 60;
    }
    #endregion
    void Update()
    {
        // Inspector test switch: setting it ends the current game as a win once, then clears
        // itself so later frames do nothing.
        if (isTestGameOverWin)
        {
            isTestGameOverWin = !isTestGameOverWin;
            GameControl.GameOver(true);
        }
    }
    #region ----------Local----------
    public void LoadData()
    {
        Debug.Log("LoadData");
        Data myData = DataManager.Instance().LoadData();
        // The lists are new, but the MapData and TowerData items inside them are the same objects
        // as in the loaded Data.
        _ListMapDataUnlocked = new List<MapData>(myData.ListMapDataUnlocked);
        _ListMapBonusUnlocked = new List<MapData>(myData.ListMapBonusUnlocked);

        _UserData.isDoubleGold = myData.ThisUserData.isDoubleGold;
        _UserData.isBoughtPack1 = myData.ThisUserData.isBoughtPack1;
        _UserData.isBoughtPack2 = myData.ThisUserData.isBoughtPack2;
        _UserData.isBoughtPack3 = myData.ThisUserData.isBoughtPack3;
        _UserData.isBoughtUnlockContent = myData.ThisUserData.isBoughtUnlockContent;
        _UserData.isVibrate = myData.ThisUserData.isVibrate;
        _UserData.isBoughtAds = myData.ThisUserData.isBoughtAds;
        _UserData.isUnlockHard = myData.ThisUserData.isUnlockHard;
        _UserData.SlotTowerCount = myData.ThisUserData.SlotTowerCount;
        _UserData.GoldCount = myData.ThisUserData.GoldCount;
        _UserData.DiamondCount = myData.ThisUserData.DiamondCount;
        // Unlike the other lists, CreepIDUnlocked is assigned rather than copied, so _UserData
        // holds the deserialized list itself.
        _UserData.CreepIDUnlocked = myData.ThisUserData.CreepIDUnlocked;
        _UserData.TowerCanBuy = new List<int>(myData.ThisUserData.TowerCanBuy);
        _UserData.TowerUnlocked = new List<TowerData>(myData.ThisUserData.TowerUnlocked);
        _UserData.TutorialPassID = new List<bool>(myData.ThisUserData.TutorialPassID);
        _UserData.TimeStartGift = myData.ThisUserData.TimeStartGift;
        _UserData.SkillCount = myData.ThisUserData.SkillCount;
        // On iPhone, paid content and double gold are switched on at every load, whatever was
        // saved; Android keeps the saved values.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                break;
            case RuntimePlatform.IPhonePlayer:
                UnlockAllContent();
                break;
        }
        Debug.Log(MapsFixedDataBlock.MapsData[0].Name);
    }
    public void UnlockAllContent()
    {
        _UserData.isBoughtUnlockContent = true;
        _UserData.isDoubleGold = true;
    }
    /// <summary>
    /// Builds a test player with six slots, every tower in TowersData bought at full level and
    /// purchasable, large gold and diamond counts, hard mode, and one unpassed MapData per main and
    /// bonus map.
    /// </summary>
    public void UnlockAllData()
    {
        UnlockAllContent();
        _UserData.SlotTowerCount = 6;

        _UserData.TowerUnlocked = new List<TowerData>();
        for (int i = 0; i < MapsFixedDataBlock.TowersData.Count; i++)
        {
            TowerData newData = new TowerData();
            newData.IDPrefab = MapsFixedDataBlock.TowersData[i]._UnitTower.prefabID;
            newData.SlotNumber = -1;
            newData.UnlockLevel = 0;
            newData.isBoughtFullLevel = true;
            _UserData.TowerUnlocked.Add(newData);
            _UserData.TowerCanBuy.Add(MapsFixedDataBlock.TowersData[i]._UnitTower.prefabID);
        }
        _UserData.GoldCount = 999999;
        _UserData.DiamondCount = 999999;
        _UserData.isUnlockHard = true;

        // Only the main list is replaced here; the bonus entries below are appended to what
        // _ListMapBonusUnlocked already holds.
        _ListMapDataUnlocked = new List<MapData>();

        for (int i = 0; i < MapsFixedDataBlock.MapsData.Count; i++)
        {
            MapData mapDataUnlock = new MapData();
            mapDataUnlock.StarPass = 0;
            mapDataUnlock.TimePass = -1;
            _ListMapDataUnlocked.Add(mapDataUnlock);
        }
        for (int i = 0; i < MapsFixedDataBlock.MapsBonusData.Count; i++)
        {
            MapData mapDataUnlock = new MapData();
            mapDataUnlock.StarPass = 0;
            mapDataUnlock.TimePass = -1;
            _ListMapBonusUnlocked.Add(mapDataUnlock);
        }
    }
    public void SaveData()
    {
        Debug.Log("SaveData");
        // A fresh Data is filled from the live fields, so the stored copy matches the state at the
        // moment of saving.
        Data thisData = new Data();
        thisData.ListMapDataUnlocked = new List<MapData>(_ListMapDataUnlocked);
        thisData.ListMapBonusUnlocked = new List<MapData>(_ListMapBonusUnlocked);
        thisData.ThisUserData = new UserData
        {
            isVibrate = _UserData.isVibrate,
            isDoubleGold = _UserData.isDoubleGold,
            isBoughtAds = _UserData.isBoughtAds,
            isBoughtPack1 = _UserData.isBoughtPack1,
            isBoughtPack2 = _UserData.isBoughtPack2,
            isBoughtPack3 = _UserData.isBoughtPack3,
            isBoughtUnlockContent = _UserData.isBoughtUnlockContent,
            isUnlockHard = _UserData.isUnlockHard,
            GoldCount = _UserData.GoldCount,
            DiamondCount = _UserData.DiamondCount,
            SlotTowerCount = _UserData.SlotTowerCount,
            CreepIDUnlocked = _UserData.CreepIDUnlocked,
            TowerCanBuy = new List<int>(_UserData.TowerCanBuy),
            TowerUnlocked = new List<TowerData>(_UserData.TowerUnlocked),
            TutorialPassID = new List<bool>(_UserData.TutorialPassID),
            TimeStartGift = _UserData.TimeStartGift,
            SkillCount = _UserData.SkillCount
        };
        DataManager.Instance().SaveData(thisData);
    }
    protected void OnApplicationQuit()
    {
        SaveData();
    }
    protected void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Debug.Log("Pause");
            // Pause is when the app goes to the background, so progress is saved here as well as
            // on quit; if a game is running, its menu is opened too.
            SaveData();
            if (GameControl.instance != null && GameControl.IsGamePlaying())
            {
                UIHUD.GetInstance().OnMenuButton();
            }
        }
    }
    /// <summary>
    /// Duplicates are ignored, so this method adds a tower ID at most once.
    /// </summary>
    public void NewTowerCanBuy(int newID)
    {
        if (!_UserData.TowerCanBuy.Contains(newID))
        {
            _UserData.TowerCanBuy.Add(newID);
        }
    }
    /// <summary>
    /// Adds a tower to the unlocked list once and puts it in the lowest free slot. For example,
    /// with SlotTowerCount 3 and slots 0 and 2 taken, the sorted list is [0,2]: i = 0 matches, and
    /// i = 1 finds 2 != 1, so slot 1 is picked. With [0,1] taken, i = 2 equals Count, so slot 2 is
    /// picked. With every slot taken, the tower stays at -1 and is not in a slot.
    /// </summary>
    public void UnlockNewTower(int newID)
    {
        bool isAlreadyUnlocked = false;
        for (int i = 0; i < _UserData.TowerUnlocked.Count; i++)
        {
            if(_UserData.TowerUnlocked[i].IDPrefab == newID)
            {
                isAlreadyUnlocked = true;
                break;
            }
        }
        if (isAlreadyUnlocked)
            return;

        // Slots already held by unlocked towers; a SlotNumber of -1 means the tower is in no slot.
        List<int> currentSlotSelect = new List<int>();
        for (int i = 0; i < _instance._UserData.TowerUnlocked.Count; i++)
        {
            if(_instance._UserData.TowerUnlocked[i].SlotNumber > -1)
            {
                currentSlotSelect.Add(_instance._UserData.TowerUnlocked[i].SlotNumber);
            }
        }
        // Sorting lets the scan compare position i with value i to find the first gap.
        currentSlotSelect.Sort();
        int currentSlotUse = -1;
        if (_instance._UserData.SlotTowerCount > currentSlotSelect.Count)
        {
            for (int i = 0; i < _instance._UserData.SlotTowerCount; i++)
            {
                if(i == currentSlotSelect.Count)
                {
                    currentSlotUse = i;
                    break;
                }
                else
                {
                    if(currentSlotSelect[i] != i)
                    {
                        currentSlotUse = i;
                        break;
                    }
                }
            }
        }
        _UserData.TowerUnlocked.Add(new TowerData
        {
            IDPrefab = newID,
            SlotNumber = currentSlotUse
        });
    }
    /// <summary>
    /// Raises the level of the first unlocked entry with this prefab ID; an ID that was never
    /// unlocked changes nothing.
    /// </summary>
    public void UnlockNewTowerLevel(int IdPrefab)
    {
        for (int i = 0; i < _UserData.TowerUnlocked.Count; i++)
        {
            if (_UserData.TowerUnlocked[i].IDPrefab == IdPrefab)
            {
                _UserData.TowerUnlocked[i].UnlockLevel ++;
                break;
            }
        }
    }
    #endregion ----------function----------
    /// <summary>
    /// Picks the main or bonus list by CurrentTypeMode and the normal or hard variant by
    /// CurrentHardMode, then indexes it by CurrentIndexMap; a mode other than 0 or 1 returns null.
    /// </summary>
    public static MapDataBlock GetCurrentMapData()
    {
        if(_instance.CurrentTypeMode == 0)
        {
            if(_instance.CurrentHardMode == 0)
            {
                return _instance.MapsFixedDataBlock.MapsData[_instance.CurrentIndexMap];
            }
            else if(_instance.CurrentHardMode == 1)
            {
                return _instance.MapsFixedDataBlock.HardMapsData[_instance.CurrentIndexMap];
            }
        }
        else if(_instance.CurrentTypeMode == 1)
        {
            if (_instance.CurrentHardMode == 0)
            {
                return _instance.MapsFixedDataBlock.MapsBonusData[_instance.CurrentIndexMap];
            }
            else if (_instance.CurrentHardMode == 1)
            {
                return _instance.MapsFixedDataBlock.HardMapsBonusData[_instance.CurrentIndexMap];
            }
        }
        return null;
    }
    /// <summary>
    /// Hands out tips one at a time in shuffled order; once every tip has been shown, the list is
    /// reshuffled and starts again. With three tips, calls four to six come from a new shuffle.
    /// </summary>
    public string GetTip()
    {
        if (currentTipIndex < ListTip.Count)
        {
            
        }
        else
        {
            InitListTip();
        }
        currentTipIndex++;
        return ListTip[currentTipIndex - 1];
    }

    public bool isTestGameOverWin;
}
