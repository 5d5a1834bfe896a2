/*
 * Runs the main menu and exposes itself through a static instance set in Awake. Other menus use
 * that instance for click sounds and for showing the map list. The static flags outlive scene
 * reloads, so the loading fade-out runs only on the first Start, and the updated dialog appears
 * only on the first HideLoadingScreen. Later calls show the map list directly.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EVROVIA.TD;


public class MenuController : MonoBehaviour
{
	public static MenuController instance = null;

	public GameObject LoadingScreen;
	public TransitionalObject transitLoading;
	public Text LoadingText;

	public MapScrollController Maps;
	public UpdatedDialogController UpdatedDialog;
	public OptionScript Options;

	static bool isLoading;
	static bool isShowUpdate;

	protected void Awake()
	{
		instance = this;
	}

	// Use this for initialization
	protected void Start()
	{
		// Time.timeScale carries over between scene loads, so normal speed is restored here.
		Time.timeScale = 1;
		if (!isLoading)
		{
			isLoading = true;
			transitLoading.TriggerFadeOut();
		}
		else
		{
			HideLoadingScreen();
		}
	}

	/// <summary>
	/// Shows the loading screen for about two seconds of scaled time, then hides it and opens the
	/// updated dialog.
	/// </summary>
	private IEnumerator LoadingRoutine()
    {
		LoadingScreen.SetActive(true);

		float currentTime = 2;
		while (currentTime > 0)
		{
			currentTime -= Time.deltaTime;
			yield return null;
		}

		LoadingScreen.SetActive(false);
		UpdatedDialog.Show();
	}
	public void HideLoadingScreen()
	{
		LoadingScreen.SetActive(false);

		if (!isShowUpdate)
		{
			isShowUpdate = true;
			UpdatedDialog.Show();
		}
		else
		{
			ShowMaps();
		}
	}

    public void PlayCampaign(string name)
    {
        SceneManager.LoadScene(name);
    }

    public void ShowMaps()
    {
		Maps.Show();
	}
	public void ShowOptions()
	{
		SoundManager.Instance.PlayNormalClick();
		Maps.Hide();
		Options.Show();
	}

	public void PlayClickButtonSound()
	{
		SoundManager.Instance.PlayNormalClick();
	}

	public void ClearAllData()
	{
		// Deletes all saved preferences, destroys the DataController object and reloads the active
		// scene.
		PlayerPrefs.DeleteAll();
		
		Destroy(DataController.Instance().gameObject);

		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
