/*
 * Builds the list of map entries shown in an EnhancedScroller and acts as its delegate, supplying
 * the cell count, a fixed cell size and filled cell views. The list has an empty entry at each end
 * and a coming-soon entry before the trailing empty one, so map i sits at data index i + 1. Show,
 * OnSnapDone and ClickPlay find the selected map by asking the scroller which cell lies at its
 * horizontal midpoint. OnSnapDone and OnBeginDrag notify the game-menu view handler only while
 * isShow is set. An InitMapsScroll overload must run before Show, a click or a cell request,
 * because it creates _data and caches scrollerRect.
 */
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;

public class MapScrollController : MonoBehaviour, IEnhancedScrollerDelegate
{
    /// <summary>
    /// Entries in display order: index 0 and the last index are empty entries, and the one before
    /// the last is the coming-soon entry.
    /// </summary>
    private List<MapCellData> _data;

    public EnhancedScroller mapScroller;
    public MapCellView mapCellViewPrefab;

    /// <summary>
    /// Returned for every cell by GetCellViewSize, so all cells share one size.
    /// </summary>
    public float sizeCellView = 100f;

    RectTransform scrollerRect;

    /// <summary>
    /// Recomputed from the scroll position before it is read in OnCellViewClick and ClickPlay.
    /// </summary>
    public int _curCenterIndex;
    public TransitionalObject darkBG;
    public TransitionalObject transitPopupMapLock;
    public TransitionalObject transitMapsList;
    public UnlockNewItemController UnlockItemController;


    /// <summary>
    /// Set by Show and cleared by Hide.
    /// </summary>
    bool isShow;
    DataController _DataController;

    void Start()
    {
        InitDataMaps();
    }

    /// <summary>
    /// Fills the list with ten named entries, only the first of them open, and jumps to data index
    /// 0. Unlike the overload below, it does not hook the snap and drag callbacks.
    /// </summary>
    public void InitMapsScroll()
    {
        _data = new List<MapCellData>();
        _data.Add(MapCellData.CreateEmpty());

        _data.Add(MapCellData.CreateMapTemplate("Map 1", true));
        _data.Add(MapCellData.CreateMapTemplate("Map 2", false));
        _data.Add(MapCellData.CreateMapTemplate("Map 3", false));
        _data.Add(MapCellData.CreateMapTemplate("Map 4", false));
        _data.Add(MapCellData.CreateMapTemplate("Map 5", false));
        _data.Add(MapCellData.CreateMapTemplate("Map 6", false));
        _data.Add(MapCellData.CreateMapTemplate("Map 7", false));
        _data.Add(MapCellData.CreateMapTemplate("Map 8", false));
        _data.Add(MapCellData.CreateMapTemplate("Map 9", false));
        _data.Add(MapCellData.CreateMapTemplate("Map 10", false));

        _data.Add(MapCellData.CreateComingSoon());
        _data.Add(MapCellData.CreateEmpty());

        scrollerRect = mapScroller.GetComponent<RectTransform>();
        mapScroller.Delegate = this;

        mapScroller.ReloadData();


        _curCenterIndex = 1;
        mapScroller.JumpToDataIndex(0);
    }

    /// <summary>
    /// Example: with 10 maps and 3 unlocked entries whose TimePlayed values are 5, 2 and 0, entries
    /// 1 to 3 are open, the third is flagged as unplayed, and mapToPlay becomes 2.
    /// </summary>
    public void InitMapsScroll(MapsDataBlock data, List<AlienDemons.Data.MapData> listMapDataUnlocked)
    {
        _data = new List<MapCellData>();
        _data.Add(MapCellData.CreateEmpty());
        int mapToPlay = -1;
        for(int i = 0; i < data.MapsData.Count; i++)
        {
            if(i < listMapDataUnlocked.Count)
            {
                // Only the first unplayed unlocked map sets mapToPlay; later unplayed ones are
                // flagged but don't move it.
                if (listMapDataUnlocked[i].TimePlayed == 0)
                {
                    _data.Add(MapCellData.CreateMapTemplate(data.MapsData[i], true, true, listMapDataUnlocked[i].StarPass));
                    if (mapToPlay == -1)
                    {
                        mapToPlay = i;
                    }
                }
                else
                {
                    _data.Add(MapCellData.CreateMapTemplate(data.MapsData[i], true, false, listMapDataUnlocked[i].StarPass));
                }
                
            }
            else
            {
                // Maps past the unlocked count are added closed, with StarPass 0.
                _data.Add(MapCellData.CreateMapTemplate(data.MapsData[i], false, false, 0));
            }
        }
        // When every unlocked map has been played, the last unlocked index is used, for example 3
        // unlocked gives 2.
        if(mapToPlay == -1)
        {
            mapToPlay = listMapDataUnlocked.Count - 1;
        }
        _data.Add(MapCellData.CreateComingSoon());
        _data.Add(MapCellData.CreateEmpty());

        scrollerRect = mapScroller.GetComponent<RectTransform>();
        mapScroller.Delegate = this;

        mapScroller.ReloadData();
        // The snap and drag callbacks are hooked only in this overload.
        mapScroller.onSnapDone = OnSnapDone;
        mapScroller.onBeginDrag = OnBeginDrag;


        // mapToPlay is a map index; it is stored and passed to JumpToDataIndex unchanged.
        _curCenterIndex = mapToPlay;
        mapScroller.JumpToDataIndex(_curCenterIndex);
    }

    public void InitDataMaps()
    {
        _DataController = DataController.Instance();
        InitMapsScroll(_DataController.MapsFixedDataBlock, _DataController._ListMapDataUnlocked);
    }

    /// <summary>
    /// While tower unlocks are pending, the unlock popup is shown instead of the map list.
    /// Otherwise OnSnapDone runs at once, so the menu learns which map is centred without waiting
    /// for a scroll.
    /// </summary>
    public void Show()
    {
        Debug.Log("Show Maps");
        if (_DataController.CurrentUnlockTowerID.Count > 0)
        {
            ShowUnlockNewItem();
        }
        else
        {
            transitMapsList.TriggerTransition();
            isShow = true;
            OnSnapDone();
        }

    }

    void ShowUnlockNewItem()
    {
        UnlockItemController.Show();
    }

    public void Hide()
    {
        transitMapsList.TriggerFadeOut();
        isShow = false;
    }

    void OnBeginDrag()
    {
        if (isShow)
        {
            EventManager.GetViewHandler(ViewType.GameMenu).MapDrag();
        }
    }

    void OnSnapDone()
    {
        // Example: a scroll position of 300 with a rect width of 600 looks up the cell at 300 +
        // 600 / 2 = 600.
        int index = mapScroller.GetCellViewIndexAtPosition(mapScroller.ScrollPosition + scrollerRect.rect.width / 2f);
        if (isShow)
        {
            EventManager.GetViewHandler(ViewType.GameMenu).ChooseMap(index);
        }
    }

    /// <summary>
    /// A click on a cell that isn't centred jumps the scroller to the index before it and selects
    /// it. A click on the centred cell plays it.
    /// </summary>
    void OnCellViewClick(int dataIndex)
    {
        _curCenterIndex = mapScroller.GetCellViewIndexAtPosition(mapScroller.ScrollPosition + scrollerRect.rect.width / 2f);

        if (dataIndex > _curCenterIndex)
        {
            mapScroller.JumpToDataIndex(dataIndex - 1);
            EventManager.GetViewHandler(ViewType.GameMenu).ChooseMap(dataIndex);
        }
        else if (dataIndex < _curCenterIndex)
        {
            mapScroller.JumpToDataIndex(dataIndex - 1);
            EventManager.GetViewHandler(ViewType.GameMenu).ChooseMap(dataIndex);
        }
        else
        {
            ClickPlay();
        }
    }

    public void ClickPlay()
    {
        MenuController.instance.PlayClickButtonSound();
        // Recomputed here so that the map played is the one that is currently centred.
        _curCenterIndex = mapScroller.GetCellViewIndexAtPosition(mapScroller.ScrollPosition + scrollerRect.rect.width / 2f);
        // A closed entry opens the lock popup over a darkened background instead of loading.
        if (!_data[_curCenterIndex].IsOpen)
        {
            darkBG.TriggerTransition();
            transitPopupMapLock.TriggerTransition();
        }
        else
        {
            transitMapsList.TriggerFadeOut();
            // FindObjectOfType searches the scene on each call.
            GameObject.FindObjectOfType<MapConfirmControllerNew>().Show(_data[_curCenterIndex].mapdata);
            // Stores the map index, one less than the data index because of the leading empty
            // entry.
            _DataController.CurrentIndexMap = _curCenterIndex - 1;
            _DataController.CurrentMapName = _data[_curCenterIndex].mapdata.Name;
            EventManager.TriggerEvent(GameEvent.START_LOAD_LEVEL);
        }
    }

    public void ClosePopupMapLock()
    {
        MenuController.instance.PlayClickButtonSound();
        darkBG.TriggerFadeOut();
        transitPopupMapLock.TriggerFadeOut();
    }

    /// <summary>
    /// Runs for each cell the scroller shows; views come from the scroller's pool, so the data,
    /// rect and click handler are set again each time.
    /// </summary>
    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        MapCellView mapCellView = scroller.GetCellView(mapCellViewPrefab) as MapCellView;
        mapCellView.SetData(_data[dataIndex]);
        mapCellView.SetScrollRect(scrollerRect);
        
        mapCellView.OnViewClick = OnCellViewClick;
        return mapCellView;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return sizeCellView;
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // This is the map count plus three: two empty entries and the coming-soon entry.
        return _data.Count;
    }
}
