/*
 * Loads, applies and saves the music and sound-effect volumes through two sliders and PlayerPrefs.
 * Start reads the stored values, falling back to each slider's maximum, passes them to
 * SoundManager, registers Instance and deactivates the panel. The slider callbacks apply changes
 * immediately. Close saves both values and returns to the main-menu map list or the pause menu,
 * whichever exists.
 */
using TDTK;

using UnityEngine;
using UnityEngine.UI;
using EVROVIA.TD;

public class OptionScript : MonoBehaviour
{
	public TransitionalObject mainTransition;

	public Slider musicVolumeSlider;
	public Slider soundEffectsVolumeSlider;

	/// <summary>
	/// Stored volumes are read and written under these keys; changing them leaves earlier saved
	/// values unread.
	/// </summary>
	private const string PPKeyOptionMusicVol = "Option.MusicVolumn";
	private const string PPKeyOptionSoundVol = "Option.SoundVolumn";

	private string percent = "%";

	public static OptionScript Instance;

	void Start()
	{
		musicVolumeSlider.value = PlayerPrefs.GetFloat(PPKeyOptionMusicVol, musicVolumeSlider.maxValue);
		soundEffectsVolumeSlider.value = PlayerPrefs.GetFloat(PPKeyOptionSoundVol, soundEffectsVolumeSlider.maxValue);

		SoundManager.Instance.SetMusicVolume(musicVolumeSlider.value);
		SoundManager.Instance.SetSfxVolume(soundEffectsVolumeSlider.value);

		Instance = this;
		gameObject.SetActive(false);
	}

	public void Show()
	{
		// Reloads the saved values so the sliders show what was last stored.
		musicVolumeSlider.value = PlayerPrefs.GetFloat(PPKeyOptionMusicVol, musicVolumeSlider.maxValue);
		soundEffectsVolumeSlider.value = PlayerPrefs.GetFloat(PPKeyOptionSoundVol, soundEffectsVolumeSlider.maxValue);
		transform.localPosition = Vector3.zero;
		mainTransition.TriggerTransition();
		EventManager.GetViewHandler(ViewType.GameMenu).Setting();
	}

	public void Close()
	{
		PlayerPrefs.SetFloat(PPKeyOptionMusicVol, musicVolumeSlider.value);
		PlayerPrefs.SetFloat(PPKeyOptionSoundVol, soundEffectsVolumeSlider.value);
		PlayerPrefs.Save();
		SoundManager.Instance.PlayNormalClick();
		mainTransition.TriggerFadeOut();
		// Each of the two controllers is null-checked because a scene may have either of them.
		if(MenuController.instance != null)
		{
			MenuController.instance.ShowMaps();
		}
		if(UIPauseMenu.instance != null)
		{
			UIPauseMenu.Show();
		}
	}

	public void EnableButtonPresses()
    {
    }

	public void SetMusicVolume()
	{
        SoundManager.Instance.SetMusicVolume(musicVolumeSlider.value);
	}

	public void SetSoundEffectsVolume()
	{
		SoundManager.Instance.SetSfxVolume(soundEffectsVolumeSlider.value);
	}
}
