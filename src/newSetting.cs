/*
 * Runs the settings panel. Volume sliders load from PlayerPrefs, or from the slider maximum when
 * nothing is saved, and are applied to the sound manager on Start and on each Show. Slider changes
 * apply immediately, and Hide saves them. The vibration button toggles a user-data flag and swaps
 * its sprite. Reset deletes all prefs, destroys the data controller object and reloads the current
 * scene, while unlock-all and restore purchase hand off to the data and services managers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class newSetting : MonoBehaviour
{
	public GameObject SettingPanel;
	public Button VibrateButton;
	public Sprite[] VibrateSprites;

	public Slider musicVolumeSlider;
	public Slider soundEffectsVolumeSlider;

	public static newSetting instance;

	/// <summary>
	/// Saved volumes are stored under these exact key strings, so changing them loses existing
	/// settings.
	/// </summary>
	const string PPKeyOptionMusicVol = "Option.MusicVolumn";
	const string PPKeyOptionSoundVol = "Option.SoundVolumn";

	protected void Awake()
	{
		instance = this;
	}

	protected void Start()
	{
		InitSound();
		SettingPanel.SetActive(false);
	}

	public void Show()
	{
		SettingPanel.SetActive(true);
		SettingPanel.transform.localPosition = Vector3.zero;


		InitData();
		InitSound();
	}

	void InitSound()
	{
		// On a first run nothing is saved, so each slider starts at its maximum; for a 0–1 slider
		// that is 1.
		musicVolumeSlider.value = PlayerPrefs.GetFloat(PPKeyOptionMusicVol, musicVolumeSlider.maxValue);
		soundEffectsVolumeSlider.value = PlayerPrefs.GetFloat(PPKeyOptionSoundVol, soundEffectsVolumeSlider.maxValue);

		EVROVIA.TD.SoundManager.Instance.SetMusicVolume(musicVolumeSlider.value);
		EVROVIA.TD.SoundManager.Instance.SetSfxVolume(soundEffectsVolumeSlider.value);
	}

	public void SetMusicVolume()
	{
		EVROVIA.TD.SoundManager.Instance.SetMusicVolume(musicVolumeSlider.value);
	}

	public void SetSoundEffectsVolume()
	{
		EVROVIA.TD.SoundManager.Instance.SetSfxVolume(soundEffectsVolumeSlider.value);
	}

	void InitData()
	{
		SetSpriteVibrateButton();
	}

	public void Hide()
	{
		// Volumes are written to PlayerPrefs only here, so changes are lost if the app quits
		// without closing the panel.
		PlayerPrefs.SetFloat(PPKeyOptionMusicVol, musicVolumeSlider.value);
		PlayerPrefs.SetFloat(PPKeyOptionSoundVol, soundEffectsVolumeSlider.value);
		PlayerPrefs.Save();
		SettingPanel.SetActive(false);
	}


	public void ResetData()
	{
		PlayerPrefs.DeleteAll();
		// The data controller's GameObject is destroyed before the reload, so the reloaded scene
		// does not keep that object.
		Destroy(DataController.Instance().gameObject);
		
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void UnlockAll()
	{
		EVROVIA.TD.SoundManager.Instance.PlayNormalClick();
		DataController.Instance().UnlockAllData();
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void VibrationButton()
	{
		EVROVIA.TD.SoundManager.Instance.PlayNormalClick();

		if (DataController.Instance()._UserData.isVibrate == true)
			DataController.Instance()._UserData.isVibrate = false;
		else
			DataController.Instance()._UserData.isVibrate = true;

		SetSpriteVibrateButton();
	}

	void SetSpriteVibrateButton()
	{
		if (DataController.Instance()._UserData.isVibrate == false)
		{
			// Index 1 is the vibration-off sprite and index 0 the vibration-on sprite.
			VibrateButton.image.sprite = VibrateSprites[1];
		}
		else
		{
			VibrateButton.image.sprite = VibrateSprites[0];
		}
	}

	public void BackGroundButtonClick()
	{
		EVROVIA.TD.SoundManager.Instance.PlayCancelClick();
		Hide();
	}

	public void TutorialButton()
	{
		EVROVIA.TD.SoundManager.Instance.PlayNormalClick();
		WarningController.instance.ShowWarning("Coming Soon", "Coming Soon", true);
	}

	public void RestorePurchaseButton()
	{
		EVROVIA.TD.SoundManager.Instance.PlayNormalClick();
		Singleton<ServicesManager>.Instance.RestorePurchase();
	}

	public void ResetDataButton()
	{
		EVROVIA.TD.SoundManager.Instance.PlayNormalClick();
		// The reset is not done here; the warning controller is asked to show a confirmation
		// instead.
		WarningController.instance.ConfirmResetGame();
	}
}
