/*
 * Controls the first loading screen. Start marks loading as done and calls DoneLoading at once.
 * StartBackup shows the panel only on the first call in an app run and enables tap-to-continue
 * after five seconds; later calls finish immediately. DoneLoading hides the screen when the
 * tutorial is not complete or when no TutorialManager is found; otherwise it initializes the
 * tutorial.
 */
using EVROVIA.TD;
using TDTK;
using TMPro;
using UnityEngine;

public class newFirstLoading : MonoBehaviour
{

    public GameObject CanvasH;
	public GameObject LoadingPanel;
	public TextMeshProUGUI LoadingText;

	public static newFirstLoading instance = null;

	/// <summary>
	/// Because this is static, the flag survives scene reloads within the same run.
	/// </summary>
	static bool isFirstLoading;
	bool isDone;

	protected void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	protected void Start ()
	{
		isDone = true;
		DoneLoading();
	}


    protected void StartBackup()
    {
		if (!isFirstLoading)
        {
			isFirstLoading = true;
			Show();
			// Invoke looks up the method by its name string, so renaming showDoneLoading stops
			// this call without a compile error.
			Invoke("showDoneLoading", 5);
		}
        else
        {
			isDone = true;
			DoneLoading();
		}
	}

	public void Show()
	{
        CanvasH.SetActive(true);
        LoadingPanel.transform.localPosition = Vector3.zero;
		LoadingPanel.SetActive(true);
	}

	public void Hide()
	{
        CanvasH.SetActive(false);
        LoadingPanel.SetActive(false);
	}
	void showDoneLoading()
	{
		isDone = true;
		LoadingText.text = "Tap to Continue";
	}


	public void BGClick()
	{
		// Taps are ignored until loading is marked done.
		if (!isDone) return;

		SoundManager.Instance.PlayNormalClick();
		DoneLoading();
		ValvirelPurchase.instance.checkOrders();
    }

	public void DoneLoading()
    {
        if(TutorialManager.GetCurrentTutStep() != eTutorialStep.Complete)
        {
            Hide();
        }      
		TutorialManager menuTuto = FindObjectOfType<TutorialManager>();
		if (menuTuto != null)
		{
			menuTuto.Init();
		}
		else
		{
			Hide();
		}
	}
}
