/*
 * Shows one tower entry in an upgrade list. Init sets the ready marker and the label, SetLock
 * switches the button's sprite and text, and ButtonClick either warns that the tower is locked or
 * opens the tower's detail view.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using TDTK;
using EVROVIA.TD;

public class NewUpgradeData : MonoBehaviour
{
    public TowerMapData TowerData;
    public GameObject ReadyObject;
    public TextMeshProUGUI InfoText;
    public TextMeshProUGUI LevelDetailText;

    /// <summary>
    /// This is false until SetLock is called, so by default a click opens the detail view.
    /// </summary>
    bool isLock;

    public Sprite[] Sprites;
    public Button ButtonView;
    public TextMeshProUGUI ButtonText;

    public void Init(bool isReady, int currentLevel)
    {
        if(isReady)
        {
            ReadyObject.SetActive(true);
        }
        else
        {
            ReadyObject.SetActive(false);
        }

        // A level of -1 shows the tower's menu label instead of a level number.
        if(currentLevel == -1)
        {
            InfoText.text = TowerData.MenuLabel;
        }
        else
        {
            // currentLevel is zero-based: a value of 0 displays "Level 1".
            InfoText.text = "Level " + (currentLevel + 1);
        }

        LevelDetailText.text = TowerData.NameInGame;
    }

    public void SetLock(bool _isLock)
    {
        isLock = _isLock;
        if(!isLock)
        {
            // Sprites needs at least two entries: index 0 is the unlocked look and index 1 the
            // locked look.
            ButtonView.image.sprite = Sprites[0];
            ButtonText.text = "View";
        }
        else
        {
            ButtonView.image.sprite = Sprites[1];
            ButtonText.text = "Locked";
        }
    }
    public void ButtonClick()
    {
        SoundManager.Instance.PlayNormalClick();
        if (isLock)
        {
            WarningController.instance.ShowWarning("Locked", "This tower is temporarily locked.", false);
        }
        else {
            newUpgrade.instance.GotoScrollDetail(TowerData);
        }
        
    }

}
