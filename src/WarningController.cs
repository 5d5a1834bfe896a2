using System;
using UnityEngine;
using TMPro;
using EVROVIA.TD;

/// <summary>
/// Popup with a title and a text: notices with an OK button, and the reset question with Yes and
/// No whose Yes runs the reset.
/// </summary>
public class WarningController : MonoBehaviour
{
    public GameObject WarningPanel;
    public TextMeshProUGUI TitleText;
    public TextMeshProUGUI InfoText;
    public GameObject ComingSoonObject;
    public GameObject OkButton;
    public GameObject YesButton;
    public GameObject NoButton;

    public static WarningController instance;
    private Action onYes;

    protected void Awake()
    {
        instance = this;
    }

    protected void Start()
    {
        WarningPanel.SetActive(false);
    }

    public void ShowWarning(string title, string text, bool isComingSoon)
    {
        Show(title, text, isComingSoon, null);
    }

    public void ShowWarningGold(int lack)
    {
        Show("Not Enough Gold", "You need " + lack + "<sprite=4> more.", false, null);
    }

    public void ShowWarningDiamond(int lack)
    {
        Show("Not Enough Diamonds", "You need " + lack + " more diamonds.", false, null);
    }

    public void ShowThankDialog()
    {
        Show("Thank You", "Thank you for your purchase!", false, null);
    }

    public void ConfirmResetGame()
    {
        Show("Reset Game", "All your progress will be lost.<br>Are you sure?", false, newSetting.instance.ResetData);
    }

    /// <summary>
    /// Without a Yes action only OK is shown; with one, Yes and No replace it.
    /// </summary>
    private void Show(string title, string text, bool isComingSoon, Action yesAction)
    {
        TitleText.text = title;
        InfoText.text = text;
        ComingSoonObject.SetActive(isComingSoon);
        onYes = yesAction;
        OkButton.SetActive(onYes == null);
        YesButton.SetActive(onYes != null);
        NoButton.SetActive(onYes != null);
        WarningPanel.transform.localPosition = Vector3.zero;
        WarningPanel.SetActive(true);
    }

    public void Hide()
    {
        WarningPanel.SetActive(false);
    }

    /// <summary>
    /// Target of OK and No.
    /// </summary>
    public void CloseButtonClick()
    {
        SoundManager.Instance.PlayCancelClick();
        onYes = null;
        Hide();
    }

    /// <summary>
    /// The popup closes before the action runs.
    /// </summary>
    public void YesButtonClick()
    {
        Action action = onYes;
        onYes = null;
        Hide();
        if (action != null)
        {
            action();
        }
    }
}
