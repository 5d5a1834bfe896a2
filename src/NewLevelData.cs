using UnityEngine;

/// <summary>
/// Level icon on the world map: locked or open, the stars earned and a marker on the next map.
/// Tapping an open icon opens its map through MapSelectController.
/// </summary>
public class NewLevelData : MonoBehaviour
{
    public GameObject LockObject;
    public GameObject NextObject;
    public GameObject[] Stars;
    /// <summary>
    /// Set in the scene on icons of maps not out yet; the main line is drawn on to such an icon.
    /// </summary>
    public bool isComingSoon;

    private int typeMode;
    private int index;
    private bool isLock;

    /// <summary>
    /// typeMode 0 is a main map and 1 a bonus map; index is the map's place in its list.
    /// </summary>
    public void Init(int _typeMode, int _index, bool _isLock, int stars, bool isNext)
    {
        typeMode = _typeMode;
        index = _index;
        isLock = _isLock;
        LockObject.SetActive(isLock);
        NextObject.SetActive(isNext);
        for (int i = 0; i < Stars.Length; i++)
        {
            Stars[i].SetActive(i < stars);
        }
    }

    /// <summary>
    /// A locked icon ignores the tap.
    /// </summary>
    public void OnClick()
    {
        if (!isLock)
        {
            MapSelectController.instance.ClickMap(typeMode, index);
        }
    }
}
