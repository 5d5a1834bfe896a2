/*
 * Checks SoundManager: which clips reach which audio sources for menu clicks and game events,
 * volume clamping, music and ambience fades, per-clip caps on effects, the queue of voice lines,
 * and that a single manager survives scene loads. Every play is read back from AudioSource.Played,
 * so each test clears it first and compares clip names or volumes per source.
 */
using System.Linq;
using EVROVIA.TD;
using TDTK;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SoundTests
{
	/// <summary>
	/// Lists the clip names played on one source, in order.
	/// </summary>
	static string[] Heard(AudioSource source) { return AudioSource.Played.Where(p => p.source == source).Select(p => p.clip.name).ToArray(); }
	/// <summary>
	/// Rounds to two places so that faded volumes compare exactly.
	/// </summary>
	static float[] Volumes(AudioSource source) { return AudioSource.Played.Where(p => p.source == source).Select(p => (float)System.Math.Round(p.volume, 2)).ToArray(); }

	/// <summary>
	/// Places the new object at (x, 3, 0); the volume checks below treat x = 0 as in view and x =
	/// 500 as far out of it.
	/// </summary>
	static T Unit<T>(float x) where T : Component
	{
		var unit = new GameObject(typeof(T).Name).AddComponent<T>();
		unit.transform.position = new Vector3(x, 3, 0);
		return unit;
	}

	static AudioDialogX Line(string name, int priority, float delayTime)
	{
		// 3 × 44100 samples at 44100 Hz make a three second clip.
		return new AudioDialogX { file = AudioClip.Create(name, 3 * 44100, 1, 44100, false), priority = priority, delayTime = delayTime };
	}

	[Fact]
	public void MenuClicksAndVolumesReachTheSourcesAndTheManagerOutlivesSceneLoads()
	{
		Play.Fresh();
		var sound = SoundManager.Instance;
		var ui = sound.sources.uiSFX;
		AudioSource.Played.Clear();
		var map = Object.FindObjectOfType<MapSelectController>();
		map.SettingClickButton();
		map.BackGroundClick();
		sound.PlayToggle(true);
		sound.PlayToggle(false);
		// SettingClickButton plays normalClick and BackGroundClick plays cancelClick;
		// PlayToggle(true) and PlayToggle(false) repeat that pair.
		Assert.Equal(new[] { "normalClick", "cancelClick", "normalClick", "cancelClick" }, Heard(ui));

		var setting = Object.FindObjectOfType<newSetting>();
		setting.soundEffectsVolumeSlider.value = 0.4f;
		setting.SetSoundEffectsVolume();
		var s = sound.sources;
		// One effects slider value reaches all seven effect and voice sources.
		Assert.All(new[] { s.dialogX, s.sfxBulletFire, s.sfxBulletHit, s.sfxTower, s.sfxMonster, s.uiSFX, s.sfxMusic }, a => Assert.Equal(0.4f, a.volume));
		sound.SetMusicVolume(1.7f);
		// 1.7 is clamped to 1 for both music and ambience; below, -2 is clamped to 0 for effects.
		Assert.Equal(1f, s.backgroundMusic.volume);
		Assert.Equal(1f, s.ambient.volume);
		sound.SetSfxVolume(-2f);
		sound.PlayNormalClick();
		Assert.Equal(0f, Volumes(ui).Last());

		SceneManager.LoadScene("Map1");
		// After a frame, the second SoundManager added by the new scene is destroyed and compares
		// equal to null, as destroyed Unity objects do, while the first stays Instance.
		var copy = Scenes.Add<SoundManager>();
		Scenes.Activate();
		EngineHost.Frame();
		Assert.Same(sound, SoundManager.Instance);
		Assert.True(sound != null && copy == null);
	}

	[Fact]
	public void MusicRampsInStopsAndGameOverPlaysTheJingleThenFadesTheAmbienceIn()
	{
		Play.Fresh("Map1");
		var sound = SoundManager.Instance;
		var music = sound.sources.backgroundMusic;
		var ambient = sound.sources.ambient;
		sound.SetMusicVolume(0.5f);
		sound.StartDefaultMusic();
		Assert.True(music.isPlaying);
		// Music starts silent and ramps toward the 0.5 target: about 0.25 after 1 s and exactly
		// 0.5 after 2.1 s.
		Assert.Equal(0f, music.volume);
		EngineHost.Advance(1f);
		Assert.InRange(music.volume, 0.2f, 0.3f);
		EngineHost.Advance(1.1f);
		Assert.Equal(0.5f, music.volume);
		sound.StopMusicInGame();
		Assert.False(music.isPlaying);

		sound.StartDefaultMusic();
		AudioSource.Played.Clear();
		GameControl.GameOver(false);
		// Losing stops the music, mutes the voice source, plays musicLose and fades the ambience
		// in from 0 to 0.5 over about a second.
		Assert.False(music.isPlaying);
		Assert.True(sound.sources.dialogX.mute);
		Assert.Equal(new[] { "musicLose" }, Heard(sound.sources.sfxMusic));
		Assert.Equal(0f, ambient.volume);
		EngineHost.Advance(0.5f);
		Assert.InRange(ambient.volume, 0.2f, 0.3f);
		EngineHost.Advance(0.6f);
		Assert.True(ambient.isPlaying && ambient.volume == 0.5f);
		sound.PlayDialog(sound.dialogs.newWave);
		TDTK.TDTK.OnTowerConstructing(Unit<UnitTower>(0));
		// After game over, voice lines and tower sounds stay silent until StartSound turns sound
		// back on.
		Assert.Empty(Heard(sound.sources.dialogX).Concat(Heard(sound.sources.sfxTower)));

		sound.StartSound();
		TDTK.TDTK.OnGameOver(true);
		Assert.Equal(new[] { "musicLose", "musicWin" }, Heard(sound.sources.sfxMusic));
	}

	[Fact]
	public void SfxAreCappedPerClipInAndOutOfViewAndFreedAfterTheClipLength()
	{
		Play.Fresh("Map1");
		var sound = SoundManager.Instance;
		var tower = sound.sources.sfxTower;
		var near = Unit<UnitTower>(0);
		var far = Unit<UnitTower>(500);
		var creep = Unit<UnitCreep>(0);
		creep.deadSfx = AudioClip.Create("boom", 44100, 1, 44100, false);
		// In each round of 7 calls per unit, the near tower is heard 5 times at full volume, the
		// far one twice at 0.1, and the one second boom only once; waiting 1.1 s frees them, so
		// the second round hears the same.
		for (int round = 0; round < 2; round++)
		{
			AudioSource.Played.Clear();
			for (int i = 0; i < 7; i++)
			{
				TDTK.TDTK.OnTowerConstructing(near);
				TDTK.TDTK.OnTowerConstructing(far);
				TDTK.TDTK.OnCreepDestroyed(creep);
			}
			// Loudest at the view's centre, the out-of-view floor far away.
			Assert.Equal(new[] { 1f, 0.1f, 1f, 0.1f, 1f, 1f, 1f }, Volumes(tower));
			Assert.Equal(new[] { "boom" }, Heard(sound.sources.sfxMonster));
			EngineHost.Advance(1.1f);
		}
	}

	[Fact]
	public void VoiceLinesPlayOneAtATimeThenTheBestWaitingOne()
	{
		Play.Fresh("Map1");
		var sound = SoundManager.Instance;
		var voice = sound.sources.dialogX;
		AudioSource.Played.Clear();
		// The scene's lines: gold 0, wave 1, attack 2; each 3 s long and waits up to 5 s.
		EventManager.TriggerEvent(EventID.Event.Spawn_Call_Send);
		TDTK.TDTK.OnLife(1);
		TDTK.TDTK.OnLife(-1);
		EventManager.TriggerEvent(EventID.Event.Not_Enough_Gold);
		EventManager.TriggerEvent(EventID.Event.Spawn_Call_Send);
		// The wave line plays at once. When it ends after 3 s, attack plays, because it has the
		// highest priority of the waiting lines.
		EngineHost.Advance(3.2f);
		Assert.Equal(new[] { "wave", "attack" }, Heard(voice));
		EngineHost.Advance(3.2f);
		// When attack ends at 6 s, the waiting gold and wave lines are past their 5 s, so neither
		// plays.
		Assert.Equal(2, Heard(voice).Length);

		// A waiting line past its delayTime is passed over; a priority keeps only its latest request.
		sound.PlayDialog(Line("a", 1, 5f));
		sound.PlayDialog(Line("b", 2, 1f));
		sound.PlayDialog(Line("c1", 0, 5f));
		// Line a plays at once. When it ends at 3 s, b has waited past its 1 s delayTime, and c2
		// has replaced c1 and waited only 2 s, so c2 follows a.
		EngineHost.Advance(1f);
		sound.PlayDialog(Line("c2", 0, 5f));
		EngineHost.Advance(2.2f);
		Assert.Equal(new[] { "wave", "attack", "a", "c2" }, Heard(voice));
	}

	[Fact]
	public void GameEventsReachTheirSounds()
	{
		Play.Fresh("Map1");
		var sound = SoundManager.Instance;
		var s = sound.sources;
		AudioSource.Played.Clear();
		EventManager.TriggerEvent(EventID.Event.Upgrade_Button_Click);
		EventManager.TriggerEvent(EventID.Event.Deselect_Tower);
		EventManager.TriggerEvent(EventID.Event.Speed_Slider_Change);
		TDTK.TDTK.OnNewSubWave(1);
		// Upgrade clicks and speed changes play normalClick, deselecting plays cancelClick, and a
		// new sub-wave plays newWave.
		Assert.Equal(new[] { "normalClick", "cancelClick", "normalClick", "newWave" }, Heard(s.uiSFX));

		var tower = Unit<UnitTower>(0);
		TDTK.TDTK.OnTowerStartConstruct(tower);
		TDTK.TDTK.OnTowerUpgrading(tower);
		TDTK.TDTK.OnTowerSelling(tower);
		Assert.Equal(new[] { "towerDrop", "towerUpgrade", "towerSell" }, Heard(s.sfxTower));
		TDTK.TDTK.OnCreepDestroyed(Unit<UnitCreep>(0));
		// A creep made without its own deadSfx is heard with one of randDeadSfx.
		Assert.Contains(Heard(s.sfxMonster).Single(), sound.randDeadSfx.Select(c => c.name));

		EventManager.TriggerEvent(EventID.Event.Spawn_Call_Send);
		// A wave call starts the scene's music, and the ambience stops within 1.1 s.
		Assert.Equal(new[] { "testMusics0" }, Heard(s.backgroundMusic));
		Assert.True(s.ambient.isPlaying);
		EngineHost.Advance(1.1f);
		Assert.False(s.ambient.isPlaying);
	}
}
