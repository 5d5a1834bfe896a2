/*
 * Draggable shop icon for one tower. InitData fills in its picture, price, button sprite and font
 * material from a TowerMapData, and SetLock decides whether it can be dragged. During a drag the
 * icon moves onto the enclosing Canvas and follows the pointer, while an empty placeholder marks
 * its old sibling position. A drop target sets parentToReturnTo and CurrentDrop in its OnDrop,
 * which Unity calls before this icon's OnEndDrag, so a drag that lands nowhere falls back to
 * BaseDrop. When index is set, the icon's slot number in the user's TowerUnlocked list follows
 * each move: -1 while at base or being dragged, otherwise the slot's number.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using EVROVIA.TD;
using TMPro;

using System.Collections.Generic;

public class NewDragMe : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public TowerMapData towerData;

    public RawImage towerImage;

    public TextMeshProUGUI PriceText;

    public GameObject LockObject;

    public Image ButtonImage;

    public Sprite[] Sprites;

    public Material[] Materials;

    /// <summary>
    /// Created in OnBeginDrag and destroyed in OnEndDrag; it only supplies the sibling index to
    /// restore.
    /// </summary>
    private GameObject placeHolder;
    public Transform parentToReturnTo;

    /// <summary>
    /// Keyed by pointerId; each entry is this icon's own GameObject.
    /// </summary>
    private Dictionary<int, GameObject> m_DraggingIcons = new Dictionary<int, GameObject>();
    /// <summary>
    /// The RectTransform the pointer is projected onto. It starts as the icon itself and is
    /// replaced by whatever RectTransform the pointer is over.
    /// </summary>
    private Dictionary<int, RectTransform> m_DraggingPlanes = new Dictionary<int, RectTransform>();

    public NewDropMeBase BaseDrop;
    public NewDropMe CurrentDrop;

    /// <summary>
    /// Starts true, so a new icon cannot be dragged until SetLock(false) is called.
    /// </summary>
    private bool isLock = true;

    /// <summary>
    /// -1 means no TowerUnlocked entry, and every SlotNumber write checks for it.
    /// </summary>
    public int index = -1;

    public void SetIndexInTowerUnlockData(int _index)
    {
        index = _index;
    }

    public void InitData(TowerMapData _towerData)
    {

        towerData = _towerData;

        towerImage.texture = towerData.IconShop;
        towerImage.SetNativeSize();
        // SetNativeSize runs first, so the 0.4 scale applies to the texture's pixel size.
        towerImage.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

        PriceText.text = towerData._UnitTower.GetCostShop(0).ToString();
        // Radiant, Magnetic and Photon use Sprites and Materials at indexes 0, 1 and 2. Any other
        // type keeps the prefab's current look.
        if (towerData.Type == CreepMapDataBlock.AttributeType.Radiant)
        {
            ButtonImage.sprite = Sprites[0];
            PriceText.fontMaterial = Materials[0];
        }
        else if (towerData.Type == CreepMapDataBlock.AttributeType.Magnetic)
        {
            ButtonImage.sprite = Sprites[1];
            PriceText.fontMaterial = Materials[1];
        }
        else if (towerData.Type == CreepMapDataBlock.AttributeType.Photon)
        {
            ButtonImage.sprite = Sprites[2];
            PriceText.fontMaterial = Materials[2];
        }
    }

    public void SetLock(bool _isLock)
    {
        isLock = _isLock;
        if (isLock)
        {
            LockObject.SetActive(true);
        }
        else
        {
            LockObject.SetActive(false);
        }
    }

    public bool IsLock()
    {
        return isLock;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The click sound plays even when the icon is locked, because it comes before the lock
        // check.
        EVROVIA.TD.SoundManager.Instance.PlayNormalClick();
        if (isLock)
        {
            return;
        }

        var canvas = FindInParents<Canvas>(gameObject);
        if (canvas == null)
        {
            return;
        }
        placeHolder = new GameObject();
        placeHolder.transform.SetParent(this.transform.parent);

        // The placeholder copies the icon's sibling index and local position in the old parent
        // before the icon leaves it.
        placeHolder.transform.SetSiblingIndex(transform.GetSiblingIndex());
        placeHolder.transform.localPosition = transform.localPosition;

        // This is the default destination. A successful drop on a NewDropMe overwrites it before
        // OnEndDrag reads it.
        parentToReturnTo = BaseDrop.transform;

        m_DraggingPlanes[eventData.pointerId] = transform as RectTransform;

        m_DraggingIcons[eventData.pointerId] = gameObject;

        // Moving to the canvas and making it the last sibling draws the icon above the other UI
        // while it is dragged.
        m_DraggingIcons[eventData.pointerId].transform.SetParent(canvas.transform, false);
        m_DraggingIcons[eventData.pointerId].transform.SetAsLastSibling();

        // With raycasts off, the pointer hits the slots underneath, so their enter, exit and drop
        // handlers can fire.
        GetComponent<CanvasGroup>().blocksRaycasts = false;

        // Leaving a user slot clears that slot's reference and marks the tower as unslotted in the
        // user data.
        var User = CurrentDrop.GetComponent<NewDropMeUser>();
        if (User != null)
        {
            User.CurrentDragTower = null;
        }
        if (index != -1)
        {
            DataController.Instance()._UserData.TowerUnlocked[index].SlotNumber = -1;
        }

        SetDraggedPosition(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isLock)
        {
            return;
        }
        SetDraggedPosition(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (isLock)
        {
            return;
        }
        this.transform.SetParent(parentToReturnTo);
        this.transform.localPosition = Vector3.zero;
        // The icon takes the placeholder's sibling index even when it lands in a different parent.
        this.transform.SetSiblingIndex(placeHolder.transform.GetSiblingIndex());
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        Destroy(placeHolder);

        // Drop targets already set CurrentDrop themselves, so only the fallback to BaseDrop needs
        // it here.
        if (parentToReturnTo == BaseDrop.transform)
        {
            CurrentDrop = BaseDrop;
        }
    }

    private void SetDraggedPosition(PointerEventData eventData)
    {
        if (eventData.pointerEnter != null && eventData.pointerEnter.transform as RectTransform != null)
            m_DraggingPlanes[eventData.pointerId] = eventData.pointerEnter.transform as RectTransform;

        var rt = m_DraggingIcons[eventData.pointerId].GetComponent<RectTransform>();
        Vector3 globalMousePos;
        // When the projection fails, the icon keeps its last position.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlanes[eventData.pointerId], eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            rt.position = globalMousePos;
            rt.rotation = m_DraggingPlanes[eventData.pointerId].rotation;
        }
    }

    /// <summary>
    /// Checks the object itself and then each ancestor in turn. Returns null when none has a T.
    /// </summary>
    static public T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        var comp = go.GetComponent<T>();

        if (comp != null)
            return comp;

        var t = go.transform.parent;
        while (t != null && comp == null)
        {
            comp = t.gameObject.GetComponent<T>();
            t = t.parent;
        }
        return comp;
    }

    public void BackToBaseDrop()
    {
        Debug.Log("Back to Base Drop");
        // Unlike a drag, this does not clear CurrentDragTower on the slot the icon leaves.
        parentToReturnTo = BaseDrop.transform;
        this.transform.SetParent(parentToReturnTo);
        this.transform.localPosition = Vector3.zero;
        CurrentDrop = BaseDrop;
        if (index != -1)
        {
            DataController.Instance()._UserData.TowerUnlocked[index].SlotNumber = -1;
        }
    }

    public void MoveToNewSlotUser(NewDropMeUser DropObject)
    {
        this.transform.SetParent(DropObject.transform);
        this.transform.localPosition = Vector3.zero;
        CurrentDrop = DropObject;
        // The link is recorded both ways, so the slot can find its tower and OnBeginDrag can clear
        // the slot later.
        DropObject.CurrentDragTower = this;
        if (index != -1)
        {
            DataController.Instance()._UserData.TowerUnlocked[index].SlotNumber = DropObject.slotNumber;
        }
    }

    public void ButtonClick()
    {
        EVROVIA.TD.SoundManager.Instance.PlayNormalClick();
        newConfirm.instance.ShowInfoTower(towerData);
    }
}
