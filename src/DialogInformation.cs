/*
 * Singleton dialog that shows a text message with or without an image: a SetData overload stores
 * the content and picks the layout, Show activates the matching panel and runs the enter
 * transition, and Hide fades it out.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogInformation : MonoBehaviour
{
    public static DialogInformation instance;

    public TransitionalObject thisDialogTransit;
    public Text TextInfo;
    public Text TextInfoNoImage;
    public RawImage ImageMap;
    public GameObject DialogImage;
    public GameObject DialogNoImage;

    private bool hasData = false;
    private bool hasImage = false;

    protected void Awake()
    {
        instance = this;
    }

    private void Start()
    {
    }

    /// <summary>
    /// Image layout; text goes to TextInfo, and HTML-style &lt;br&gt; tags become newlines.
    /// </summary>
    public void SetData(string text, Texture texture)
    {
        hasData = true;
        ImageMap.texture = texture;
        TextInfo.text = text.Replace("<br>", "\n");
        hasImage = true;
    }

    public void SetData(string text)
    {
        hasData = true;
        TextInfoNoImage.text = text.Replace("<br>", "\n");
        hasImage = false;
    }

    public void Show()
    {
        // Show does nothing until some SetData call has run, so call SetData first.
        if (hasData)
        {
            thisDialogTransit.gameObject.SetActive(true);
            if (hasImage)
            {
                DialogNoImage.SetActive(false);
                DialogImage.SetActive(true);
            }
            else
            {
                DialogNoImage.SetActive(true);
                DialogImage.SetActive(false);
            }
            // Panels are switched before the transition starts, so it animates the chosen layout.
            thisDialogTransit.TriggerTransition();
        }
    }

    public void Hide()
    {
        thisDialogTransit.TriggerFadeOut();
    }

    public void OkButtonClick()
    {
        Hide();
    }
}
