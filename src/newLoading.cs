/*
 * Runs the scene-loading screen. LoadNewScene shows the panel with a tip, tweens the bar fill from
 * 0 to 1 over two seconds, and loads the named scene when the tween completes. Start starts the
 * sound manager and hides the panel.
 */
using DG.Tweening;
using EVROVIA.TD;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class newLoading : MonoBehaviour {
    public GameObject LoadingPanel;
    public Image LoadingBar;
    public TextMeshProUGUI TipText;

    public static newLoading instance;
    Coroutine routine;

    protected void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start ()
    {
        SoundManager.Instance.StartSound();
        Hide();
    }
	
    
    public void LoadNewScene(string newScene)
    {
	    LoadingPanel.transform.localPosition = Vector3.zero;
        LoadingPanel.SetActive(true);
        showTip();

        if (routine != null)
        {
            StopCoroutine(routine);
            routine = null;
        }
        LoadingBar.fillAmount = 0;
        // InQuint easing fills slowly at first and fast at the end: at 1 s the fill is about
        // 0.5^5, or 0.03.
        Tweener tweener = DOTween.To(() => LoadingBar.fillAmount, x => LoadingBar.fillAmount = x, 1f, 2f)
                                  .SetEase(Ease.InQuint);
        tweener.OnComplete(() =>
        {
            Debug.Log("Done");
            
            SceneManager.LoadScene(newScene);
        });
    }

    void showTip()
    {
        // The tip is only set when a DataController exists; otherwise the previous tip text stays.
        if (DataController.Instance() != null)
        {
            TipText.text = DataController.Instance().GetTip();
        }
    }

    public void Hide()
    {
        LoadingPanel.SetActive(false);
    }
}
