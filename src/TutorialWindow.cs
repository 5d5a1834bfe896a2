/*
 * Tip window that shows the text and image set by the tutorial. It plays its transition after a
 * delay and can pause the game. On Close it reports its id to the ingame view handler and resumes
 * only if it paused. TipsInGame and TipsContent hold the objects and content for it, set in the
 * inspector.
 */
using System.Collections;
using EVROVIA.TD;
using TDTK;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TipsInGame
{
    public TutorialWindow Window;
    public GameObject Tower1;
    public GameObject StartWave;
    public GameObject Tower2;
    public GameObject Skill;
}

[System.Serializable]
public class TipsContent
{
    public string text;
    public Texture2D image;
}

public class TutorialWindow : MonoBehaviour
{
    public Text textContent;
    public RawImage imageContent;
    public TransitionalObject transit;

    /// <summary>
    /// Set by SetType and reported by Close, so TipWindowClosed can choose the next step.
    /// </summary>
    [System.NonSerialized] public int id;
    
    void Start()
    {
    }

    bool isPauseGame;
    
    public void Show(bool isPauseGame = true, float delay = 0f)
    {
        StartCoroutine(IEShow(isPauseGame, delay));
    }
    
    IEnumerator IEShow(bool isPauseGame = true, float delay = 0f)
    {
        // The delay counts scaled time and passes before the transition plays.
        yield return new WaitForSeconds(delay);
        transit.TriggerTransition();
        // Stored so that Close resumes only a game this window paused.
        this.isPauseGame = isPauseGame;
        if (isPauseGame)
        {
            GameControl.PauseGame();
        }
    }
    
    public void Close()
    {
        SoundManager.Instance.PlayNormalClick();
        transit.TriggerFadeOut();
        // The handler runs before the game resumes.
        EventManager.GetGViewHandlerNew((int)GameMap.Ingame).TipWindowClosed(id);
        if (isPauseGame)
        {
            GameControl.ResumeGame();
        }
    }
    
    public void SetText(string text)
    {
        textContent.text = text;
    }

    public void SetImage(Texture2D texture)
    {
        imageContent.texture = texture;
    }

    public void SetType(int id)
    {
        this.id = id;
    }
}
