/*
 * Shows a panel for the chosen map with its info text, name, preview, starting energy, highlighted
 * play mode and one row per creep type, plus a 3D viewer for one creep that can be spun by
 * dragging. Show sets mapInfo as the current menu scene, fills the panel and hides the gold bar
 * and confirm dialog, and Hide brings both back. The panel content is rebuilt only when the
 * current map changes. Each creep model is created once per creep data, kept in a dictionary and
 * reused, and only the last one shown stays active.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
public class newMapInfo : MonoBehaviour
{
    public GameObject MapInfoPanel;
    public TextMeshProUGUI InfoText;
    public TextMeshProUGUI MapNameText;
    public TextMeshProUGUI GoldStartText;
    public RawImage PreviewMap;
    public Sprite[] PlayModeSprites;
    public Image[] PlayModeImages;
    public TextMeshProUGUI[] PlayModeTexts;
    public GameObject CreepDataPrefab;
    public ScrollRect ScrollRectCreeps;
    public Transform ParentCreepDataTrans;
    public static newMapInfo instance;
    /// <summary>
    /// Map shown last. InitData compares it by reference to skip rebuilding when the same map is
    /// opened again.
    /// </summary>
    MapDataBlock currentMapdata;

    #region "Monster Info Modie"
    public TextMeshProUGUI MonsteInfoNameText;
    public TextMeshProUGUI[] MonsteInfoText;
    public GameObject Camera3D;
    public Transform PosModelCreep;
    public GameObject PanelCreepInfo;
    /// <summary>
    /// Holds the 3D model made for each creep data, so showing that creep again reactivates the
    /// same object instead of instantiating another.
    /// </summary>
    Dictionary<CreepMapDataBlock, GameObject> ListCreep = new Dictionary<CreepMapDataBlock, GameObject>();

    #endregion
    protected void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        // The panel, creep info and 3D camera start hidden; Show and ShowCreepInfo turn them on.
        Camera3D.SetActive(false);
        MapInfoPanel.SetActive(false);
        PanelCreepInfo.SetActive(false);
    }
    public void BackButtonClick()
    {
        Hide();
        EVROVIA.TD.SoundManager.Instance.PlayCancelClick();
    }

    public void Show()
    {
        DataController.Instance().CurrentMenuScene = DataController.MenuScene.mapInfo;
        MapInfoPanel.transform.localPosition = Vector3.zero;
        MapInfoPanel.SetActive(true);
        InitData();
        GoldTabController.instance.Hide();
        newConfirm.instance.Hide();
    }

    public void Hide()
    {
        MapInfoPanel.SetActive(false);
        GoldTabController.instance.Show();
        newConfirm.instance.Show(-1, -1, -1);
    }
    void InitData()
    {
        // If the map is the same, texts, rows and mode highlights stay as they were built. A
        // change of CurrentHardMode alone does not re-run the highlighting below.
        if (currentMapdata == DataController.GetCurrentMapData()) return;
        currentMapdata = DataController.GetCurrentMapData();
        InfoText.text = currentMapdata.InfoText;
        MapNameText.text = currentMapdata.Name;
        PreviewMap.texture = currentMapdata.MapPreview;

        // Mode 0 gives the first slot sprite 0 and font material 3, and mode 1 moves those to the
        // second slot. Only the slot given sprite 0 is set to native size. Any other mode value
        // leaves both slots unchanged.
        if (DataController.Instance().CurrentHardMode == 0)
        {
            PlayModeImages[0].sprite = PlayModeSprites[0];
            PlayModeImages[0].SetNativeSize();
            PlayModeImages[1].sprite = PlayModeSprites[1];
            PlayModeTexts[0].material = newFontManager.instance.LightsFonts[3];
            PlayModeTexts[1].material = newFontManager.instance.LightsFonts[4];
        }
        else if (DataController.Instance().CurrentHardMode == 1)
        {
            PlayModeImages[0].sprite = PlayModeSprites[1];
            PlayModeImages[1].sprite = PlayModeSprites[0];
            PlayModeImages[1].SetNativeSize();
            PlayModeTexts[0].material = newFontManager.instance.LightsFonts[4];
            PlayModeTexts[1].material = newFontManager.instance.LightsFonts[3];
        }
        


        GoldStartText.text = "Starting Energy: " + currentMapdata.GoldStart + " <sprite=8>";
        // Destroy takes effect at the end of the frame, so the children stay in place while this
        // loop walks them and the new rows are added alongside them.
        foreach (Transform trans in ParentCreepDataTrans)
        {
            Destroy(trans.gameObject);
        }

        for (int i = 0; i < currentMapdata.CreepsPrefabTypes.Count; i++)
        {
            GameObject creepRow = Instantiate(CreepDataPrefab);
            // SetParent keeps world position by default, so local position and scale are reset
            // afterwards to fit the row into the layout parent.
            creepRow.transform.SetParent(ParentCreepDataTrans);
            creepRow.transform.localPosition = Vector3.zero;
            creepRow.transform.localScale = Vector3.one;
            // A creep shows as new unless its PrefabID is in the user's unlocked list.
            var isNew = true;
            if (DataController.Instance()._UserData.CreepIDUnlocked.Contains(currentMapdata.CreepsPrefabTypes[i].PrefabID))
            {
                isNew = false;
            }
            creepRow.GetComponent<newCreepData>().SetCreepData(currentMapdata.CreepsPrefabTypes[i], isNew);
        }


    }


    #region " Modle3d Monster Info"

    public void BackGroundClick()
    {
        EVROVIA.TD.SoundManager.Instance.PlayCancelClick();
        // Closes the info panel and the 3D camera. The current model stays active under
        // PosModelCreep until another creep is shown.
        if (PanelCreepInfo.activeSelf)
        {
            PanelCreepInfo.SetActive(false);
        }
        Camera3D.SetActive(false);

    }
    public void ShowCreepInfo(CreepMapDataBlock CreepMapDataBlockData)
    {
        Camera3D.SetActive(true);
        PanelCreepInfo.SetActive(true);
        PanelCreepInfo.transform.localPosition = Vector3.zero;
        MonsteInfoNameText.text = CreepMapDataBlockData.NameInGame;
        // Slot 2 gets the colored resistance, and slots 4 and 5 get the effect name and text. No
        // other slot is written here.
        setColorAttribute(MonsteInfoText[2], CreepMapDataBlockData.Resistance);
        MonsteInfoText[4].text = CreepMapDataBlockData.EffectName;
        MonsteInfoText[5].text = CreepMapDataBlockData.Effect;
        Show3DCreepObject(CreepMapDataBlockData);
    }
    void setColorRank(TextMeshProUGUI text, CreepMapDataBlock.RankType type)
    {
        // Wraps the rank name in a TextMeshPro color tag, grey for Common and yellow for Elite.
        // Any other rank leaves the text unchanged.
        if (type == CreepMapDataBlock.RankType.Common)
        {
            text.text = "<color=#c0c0c0ff>" + type.ToString() + "</color>";
        }
        else if (type == CreepMapDataBlock.RankType.Elite)
        {
            text.text = "<color=#ffff00ff>" + type.ToString() + "</color>";
        }
    }

    void setColorAttribute(TextMeshProUGUI text, CreepMapDataBlock.AttributeType type)
    {
        // Magnetic is shown green, Radiant red and Photon blue; any other attribute shows its
        // plain name.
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
    GameObject CurrentGameobject;
    void Show3DCreepObject(CreepMapDataBlock CreepMapDataBlockData)
    {
        // Hides the previous model first so only one creep is visible in the viewer.
        if (CurrentGameobject != null)
        {
            CurrentGameobject.SetActive(false);
        }
        if (ListCreep.TryGetValue(CreepMapDataBlockData, out GameObject CreepObject))
        {
            CreepObject.SetActive(true);
            CurrentGameobject = CreepObject;
        }
        else
        {
            // On a cache miss the prefab is instantiated under PosModelCreep with zero position
            // and rotation. Because SetParent keeps world values, the prefab's own local scale is
            // copied back onto it.
            GameObject model = Instantiate(CreepMapDataBlockData.CreepMapRendererPrefab);
            model.transform.SetParent(PosModelCreep);
            model.transform.localPosition = Vector3.zero;
            model.transform.localEulerAngles = Vector3.zero;
            model.transform.localScale = CreepMapDataBlockData.CreepMapRendererPrefab.transform.localScale;
            ListCreep.Add(CreepMapDataBlockData, model);
            CurrentGameobject = model;
        }
    }

    /// <summary>
    /// Reused for each drag. Only y is set, so drags spin the model about its y axis.
    /// </summary>
    Vector3 _rotation = Vector3.zero;

    public void OnDrag(UnityEngine.EventSystems.PointerEventData data)
    {
        // A drag of 10 pixels to the right gives delta.x 10, which rotates the model by -10
        // degrees. Rotate adds to the current rotation, so successive drags add up.
        _rotation.y = -data.delta.x;

        CurrentGameobject.transform.Rotate(_rotation);
    }

    #endregion

    public void RightButtonClick()
    {
        EVROVIA.TD.SoundManager.Instance.PlayNormalClick();
        // The position is kept just inside 0 to 1 before the fling. A velocity of -1000 moves the
        // content left, toward the right end of the row.
        ScrollRectCreeps.horizontalNormalizedPosition = Mathf.Clamp(ScrollRectCreeps.horizontalNormalizedPosition, 0.0001f, 0.9999f);
        ScrollRectCreeps.velocity = new Vector2(-1000, 0);
    }

    public void LeftButtonClick()
    {
        EVROVIA.TD.SoundManager.Instance.PlayNormalClick();
        // This mirrors RightButtonClick: a positive velocity moves the content right, toward the
        // start of the row.
        ScrollRectCreeps.horizontalNormalizedPosition = Mathf.Clamp(ScrollRectCreeps.horizontalNormalizedPosition, 0.0001f, 0.9999f);
        ScrollRectCreeps.velocity = new Vector2(1000, 0);
    }
}
