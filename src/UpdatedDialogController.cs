/*
 * Controls a dialog's transition and text. OkButtonClick plays the click sound, fades the dialog
 * out and, 0.3 seconds later, asks MenuController to show the map list.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdatedDialogController : MonoBehaviour
{
    public TransitionalObject mainTransition;
    public Text UpdatedText;

    // Use this for initialization
    void Start()
    {
    }

    public void SetUpdatedText(string text)
    {
        UpdatedText.text = text;
    }

    public void Show()
    {
        mainTransition.TriggerTransition();
    }

    public void Hide()
    {
        mainTransition.TriggerFadeOut();
    }

    public void OkButtonClick()
    {
        Debug.Log("OkButtonClick");
        MenuController.instance.PlayClickButtonSound();
        Hide();
        // Invoke finds showMaps by name, so renaming that method stops this call.
        Invoke("showMaps", 0.3f);
    }

    void showMaps()
    {
        MenuController.instance.ShowMaps();
    }


}
