/*
 * Plays the game's music, ambience, voice dialogs, UI clicks and positional effects from one
 * persistent instance. OnEnable subscribes to TDTK gameplay events and EventManager UI events,
 * turning each into a sound and sometimes a notice to the in-game view handler. Positional effects
 * go through PlaySfx, which limits how many copies of a clip overlap, with separate counters for
 * on-screen and off-screen positions, and scales volume by distance from the viewport centre.
 * Dialogs play one at a time; meanwhile others queue by priority and Update starts the next when
 * the current one ends. After game over, positional effects and new dialogs are dropped until
 * StartSound runs again.
 */
using EVROVIA;
using EVROVIA.TD;
using TDTK;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace EVROVIA.TD
{
    // Sound Manager ^_^
    public class SoundManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the first Awake; any later copy destroys its own GameObject.
        /// </summary>
        public static SoundManager Instance = null;
        public AudioSources sources;
        public DialogConfig dialogs;
        public SfxConfig soundsFX;
        public UISoundConfig uiSounds;

        private Camera mainCamera = null;

        public AudioClip[] testMusics;
        public float timeDelayMusicToMaxVolumn;
        public AudioClip musicWin = null;
        public AudioClip musicLose = null;
        public AudioClip[] randDeadSfx;
        public AudioClip testAmbience;

        /// <summary>
        /// Static copy of isUseSoundManager, refreshed each time StartSound runs.
        /// </summary>
        public static bool sIsUseSoundManager = false;
        public bool isUseSoundManager = true;

        private int countStunGunFiring;

        /// <summary>
        /// Last clamped levels from the setters. Music and ambience fades rise to _musicVolume, and
        /// each dialog's own volume is multiplied by _sfxVolume.
        /// </summary>
        private float _musicVolume = 1f;
        private float _sfxVolume = 1f;

        /// <summary>
        /// Per-clip overlap caps: up to 5 copies at once for positions on screen and 2 for
        /// positions off screen. The two floors below keep the distance-based volume factor from
        /// falling under 0.3 on screen or 0.1 off screen.
        /// </summary>
        public int maxInstancePerSfxPlayingInCam = 5;
        public int maxInstancePerSfxPlayingOutCam = 2;
        public float minVolumnInCam = 0.3f;
        public float minVolumnOutCam = 0.1f;

        protected void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else if (Instance != this)
            {
                Destroy(gameObject);
            }

            // This runs on the kept instance even when this copy is being destroyed. A duplicate
            // coming in with a new scene therefore rerolls the random table, clears the game-over
            // flag, unmutes dialog and restarts ambience on the surviving manager.
            Instance.StartSound();
        }

        public void StartSound()
        {
            sIsUseSoundManager = isUseSoundManager;

            // Fills the ten-slot table with values in [0, 1]. GetPreRandNum cycles through the
            // table rather than drawing new numbers on each call.
            for (int i = 0; i < randomNums.Length; i++)
            {
                randomNums[i] = Random.Range(0f, 1f);
            }

            // Cached here; IsInsideCameraView and DistanceCameraView fetch Camera.main again if it
            // has become null.
            mainCamera = Camera.main;
            isGameOver = false;

            UnMuteDialog();
            StartDefaultAmbience();
        }

        public void SetMusicVolume(float musicVolume)
        {
            musicVolume = Mathf.Clamp01(musicVolume);
            this._musicVolume = musicVolume;

            // Music and ambience share one level, though the ambience fades later set ambient
            // volume from _musicVolume themselves.
            sources.backgroundMusic.volume = musicVolume;
            sources.ambient.volume = musicVolume;
        }

        public void SetSfxVolume(float sfxVolume)
        {
            sfxVolume = Mathf.Clamp01(sfxVolume);
            this._sfxVolume = sfxVolume;

            // PlaySfx and PlayUI multiply by these source volumes, so this acts as the master
            // level for effects. The dialog source volume is overwritten by PlayDialog on each new
            // dialog.
            sources.dialogX.volume = sfxVolume;
            sources.sfxBulletFire.volume = sfxVolume;
            sources.sfxBulletHit.volume = sfxVolume;
            sources.sfxTower.volume = sfxVolume;
            sources.sfxMonster.volume = sfxVolume;
            sources.uiSFX.volume = sfxVolume;
            sources.sfxMusic.volume = sfxVolume;
        }

        /// <summary>
        /// Count of copies now playing, keyed by clip instance ID, or by a special key such as -1.
        /// On-screen and off-screen plays are counted apart, and entries are never removed, only
        /// brought back down toward 0.
        /// </summary>
        private Dictionary<int, int> sfxPlayingsOutCam = new Dictionary<int, int>();
        private Dictionary<int, int> sfxPlayingsInCam = new Dictionary<int, int>();
        /// <summary>
        /// One cached WaitForSeconds per key, so replaying a clip reuses its wait object instead of
        /// allocating a new one.
        /// </summary>
        private Dictionary<int, WaitForSeconds> sfxWaiters = new Dictionary<int, WaitForSeconds>();

        private float[] randomNums = new float[10];
        /// <summary>
        /// Starts at -1 so the first call returns slot 0.
        /// </summary>
        private int _randIndex = -1;

        private float GetPreRandNum()
        {
            _randIndex++;
            // Wraps around: after slot 9, (9 + 1) % 10 gives 0 again.
            _randIndex = _randIndex % randomNums.Length;
            return randomNums[_randIndex];
        }

        private void Update()
        {
            // Polled every frame. When the dialog source stops, the current dialog is cleared and
            // the best queued one gets a chance to play.
            if (_isPlayDialog)
            {
                if (sources.dialogX.isPlaying) { /* wait sound end */ }
                else
                {
                    _isPlayDialog = false;
                    _playingDialog = null;
                    PlayNextWaitingDialog();
                }
            }
        }

        private void OnEnable()
        {
            TDTK.TDTK.onGameOverE += OnGameOver;
            TDTK.TDTK.onLifeE += OnLostLife;
            TDTK.TDTK.onTowerStartConstructE += OnTowerStartConstruct;
            TDTK.TDTK.onTowerConstructingE += OnTowerConstructing;
            TDTK.TDTK.onTowerUpgradingE += OnTowerUpgrading;
            TDTK.TDTK.onTowerSellingE += OnTowerSelling;
            TDTK.TDTK.onCreepDestroyedE += OnCreepDestroyed;
            TDTK.TDTK.onNewSubaveE += OnNewWave;
            // The in-game view hears of new waves and of gold gained, as of game over below.
            TDTK.TDTK.onNewWaveE += waveID => EventManager.GetGViewHandlerNew(BITags.Location_Game_Screen).NewWave(waveID);
            // Only a positive change in the first resource entry is reported as gold gained;
            // spending is ignored.
            TDTK.TDTK.onRscChangedE += changes => { if (changes[0] > 0) EventManager.GetGViewHandlerNew(BITags.Location_Game_Screen).NewGold(changes[0]); };

            EventManager.ListenEvent(EventID.Event.Not_Enough_Gold, delegate ()
            {
                PlayDialog(this.dialogs.insufficientResources);
            });

            EventManager.ListenEvent(EventID.Event.Upgrade_Button_Click, delegate ()
            {
                PlayUI(this.uiSounds.normalClick, 1f);
            });

            EventManager.ListenEvent(EventID.Event.Deselect_Tower, delegate ()
            {
                PlayUI(this.uiSounds.cancelClick, 1f);
            });

            EventManager.ListenEvent(EventID.Event.Spawn_Call_Send, delegate ()
            {
                // A wave being called plays the new-wave dialog, starts the first test track
                // fading in, and fades the ambience out over one second.
                PlayDialog(this.dialogs.newWave);
                StartDefaultMusic();
                StartCoroutine(IEFadeOutAmbience(1f));
            });

            EventManager.ListenEvent(EventID.Event.Speed_Slider_Change, delegate ()
            {
                PlayUI(this.uiSounds.normalClick, 1f);
            });
        }

        private void OnNewWave(int waveID)
        {
            PlayUI(this.soundsFX.newWave, 1.2f);
        }

        private void OnTowerSelling(UnitTower tower)
        {
            PlaySfxTower(this.soundsFX.towerSell, tower.transform.position);
        }

        private void OnCreepDestroyed(UnitCreep creep)
        {
            // The creep's bonus volume is added to a base factor of 1.2. A creep with no death
            // clip falls back to one of the shared random death sounds.
            PlaySfxMonster(creep.deadSfx, creep.transform.position, creep.bonusVolumn + 1.2f);
            EventManager.GetGViewHandlerNew(BITags.Location_Game_Screen).CreepDead(creep.prefabID);
        }

        private void OnTowerUpgrading(UnitTower tower)
        {
            PlaySfxTower(this.soundsFX.towerUpgrade, tower.transform.position);
        }

        private void OnTowerStartConstruct(UnitTower tower)
        {
            PlaySfxTower(this.soundsFX.towerDrop, tower.transform.position, 0.9f);
        }

        private void OnTowerConstructing(UnitTower tower)
        {
            PlaySfxTower(this.soundsFX.towerBuild, tower.transform.position);
            EventManager.GetGViewHandlerNew(BITags.Location_Game_Screen).NewTowerBuilt(tower.prefabID);
        }

        private void OnLostLife(int value)
        {
            // Only a loss of at least one life triggers the warning; gains and zero changes are
            // ignored.
            if (value <= -1)
            {
                PlayDialog(this.dialogs.theBaseIsUnderAttack);
            }
        }

        /// <summary>
        /// While set, PlaySfx and PlayDialog return at once. Only StartSound clears it.
        /// </summary>
        private bool isGameOver = false;

        private void OnGameOver(bool playerWon)
        {
            // The flag is raised before anything else so no further effects or dialogs start, and
            // any dialog already playing is muted. The ambience restart is then taken over by the
            // fade-in coroutine, which starts the ambient loop from silence and raises it to the
            // music level over the length of the win or lose jingle. The jingle plays on the
            // music-effects source, which the game-over flag does not block.
            isGameOver = true;

            StartDefaultAmbience();
            StopMusicInGame();
            MuteDialog();

            EventManager.GetGViewHandlerNew(BITags.Location_Game_Screen).GameOver(playerWon);

            if (playerWon)
            {
                PlayMusicSfxOneShot(musicWin);
                StartCoroutine(IEFadeInAmbience(testAmbience, musicWin.length));
            }
            else
            {
                PlayMusicSfxOneShot(musicLose);
                StartCoroutine(IEFadeInAmbience(testAmbience, musicLose.length));
            }
        }

        public void OnGameRestart()
        {
            // Unlike OnGameOver and OnGameStop, this neither mutes dialog nor changes the
            // game-over flag.
            StartDefaultAmbience();
            StopMusicInGame();
        }

        public void OnGameStop()
        {
            StartDefaultAmbience();
            StopMusicInGame();
            MuteDialog();
        }

        public void PlaySfxBullet(AudioClip file, Vector3 position, float volumn = 1f)
        {
            PlaySfx(sources.sfxBulletFire, file, position, volumn);
        }

        public void PlaySfxHit(AudioClip file, Vector3 position, float volumn = 1f)
        {
            // Single-instance: at most one copy of a given hit clip plays at a time in each of the
            // on-screen and off-screen groups.
            PlaySfx(sources.sfxBulletHit, file, position, volumn, true);
        }

        public void PlaySfxTower(AudioClip file, Vector3 position, float volumn = 1f)
        {
            PlaySfx(sources.sfxTower, file, position, volumn);
        }

        public void PlaySfxMonster(AudioClip file, Vector3 position, float volumn)
        {
            // The pitch is set on the shared monster source before each monster sound.
            sources.sfxMonster.pitch = MathUtils.Range(0.9f, 1f);

            if (file == null)
            {
                PlayRandomSfxDead(position);
            }
            else
            {
                PlaySfx(sources.sfxMonster, file, position, volumn, true);
            }
        }

        public void PlaySfxStunGun(AudioClip file, Vector3 position, float volumn = 1f)
        {
            PlaySfx(sources.sfxBulletFire, file, position, volumn, true);
        }

        public void PlayRandomSfxDead(Vector3 position, float volumn = 1f)
        {
            // Picks a clip from the pre-rolled table, for example 0.62 with four clips gives
            // floor(2.48) = 2.
            int randIndex = Mathf.FloorToInt(GetPreRandNum() * randDeadSfx.Length);
            AudioClip dead = randDeadSfx[randIndex];

            // All random death clips share key -1, so they count as one sound for the overlap cap.
            // The wait uses the first clip's length whichever clip actually plays.
            if (!sfxWaiters.ContainsKey(-1))
            {
                sfxWaiters[-1] = new WaitForSeconds(randDeadSfx[0].length);
            }

            PlaySfx(sources.sfxMonster, dead, position, volumn, true, -1);
        }

        /// <summary>
        /// Plays a one-shot and counts it against a per-clip cap that depends on whether the point
        /// is on screen. The count is released by IEWaitSfxEnd after the clip's length.
        /// </summary>
        private void PlaySfx(AudioSource source, AudioClip file, Vector3 position, float volumnFactor = 1f, bool isSingleInstance = false, int specialKey = 0)
        {
            if (file == null) { return; }
            if (isGameOver) { return; }

            int fileId = file.GetInstanceID();
            // Height is dropped so the on-screen test and distance use the point on the ground
            // plane.
            position.y = 0f;

            bool isInsideCameraView = IsInsideCameraView(position);

            var sfxPlayings = isInsideCameraView ? sfxPlayingsInCam : sfxPlayingsOutCam;
            float minVolumn = isInsideCameraView ? minVolumnInCam : minVolumnOutCam;
            int maxInstancePerSfxPlaying = isInsideCameraView ? maxInstancePerSfxPlayingInCam : maxInstancePerSfxPlayingOutCam;

            if (isSingleInstance)
            {
                maxInstancePerSfxPlaying = 1;
            }

            // A nonzero special key replaces the clip ID, letting several clips share one counter
            // and one wait.
            if (specialKey != 0)
            {
                fileId = specialKey;
            }

            // The wait length is fixed by whichever clip first plays under this key.
            if (!sfxWaiters.ContainsKey(fileId))
            {
                sfxWaiters[fileId] = new WaitForSeconds(file.length);
            }

            // When the count is already at the cap, the sound is skipped without queuing. Volume
            // example: source 1, factor 1, point at viewport (0.8, 0.6) gives distance 0.4 and
            // volume 0.6. Off screen at (1.3, 0.5), the distance is 0.8, giving max(0.2, 0.1) =
            // 0.2.
            if (sfxPlayings.ContainsKey(fileId))
            {
                if (sfxPlayings[fileId] < maxInstancePerSfxPlaying)
                {
                    sfxPlayings[fileId]++;
                    // Distance is the view-space Manhattan distance from the centre: 0 at the
                    // centre and 1 at a corner. The volume falls with it down to minVolumn.
                    source.PlayOneShot(file, source.volume * volumnFactor * Mathf.Max(1f - DistanceCameraView(position), minVolumn));
                    StartCoroutine(IEWaitSfxEnd(fileId, sfxPlayings));
                }
            }
            else
            {
                // First play of this key in this group starts its count at 1.
                sfxPlayings[fileId] = 1;
                source.PlayOneShot(file, source.volume * volumnFactor * Mathf.Max(1f - DistanceCameraView(position), minVolumn));
                StartCoroutine(IEWaitSfxEnd(fileId, sfxPlayings));
            }
        }

        /// <summary>
        /// The dictionary that was incremented is passed in, so the same group is decremented even
        /// if the play was counted as on screen and the camera has since moved.
        /// </summary>
        private IEnumerator IEWaitSfxEnd(int sfxID, Dictionary<int, int> counter)
        {
            yield return sfxWaiters[sfxID];
            counter[sfxID]--;
        }

        private bool IsInsideCameraView(Vector3 position)
        {
            if (mainCamera == null) { mainCamera = Camera.main; }
            Vector3 posView = mainCamera.WorldToViewportPoint(position);

            // Bounds are strict, so a point exactly on the viewport edge counts as off screen.
            return posView.x > 0 && posView.x < 1 && posView.y > 0 && posView.y < 1;
        }

        private float DistanceCameraView(Vector3 position)
        {
            if (mainCamera == null) { mainCamera = Camera.main; }
            Vector3 posView = mainCamera.WorldToViewportPoint(position);

            // A point at the middle of a viewport edge gives 0.5, and points beyond the viewport
            // give more than 1.
            return Mathf.Abs(0.5f - posView.x) + Mathf.Abs(0.5f - posView.y);
        }

        public void PlayMusicSfxOneShot(AudioClip file)
        {
            // Plays on the music-effects source, so the volume follows SetSfxVolume and
            // StopMusicInGame does not cut it off.
            sources.sfxMusic.PlayOneShot(file);
        }

        public void StartDefaultMusic()
        {
            PlayMusicInGame(testMusics[0], timeDelayMusicToMaxVolumn);
        }

        public void StartDefaultAmbience()
        {
            // Calling Play restarts the looping ambient clip from its start even if it was already
            // playing. The source volume is left as it is.
            testAmbience.LoadAudioData();
            sources.ambient.clip = testAmbience;
            sources.ambient.loop = true;
            sources.ambient.Play();
        }

        public void PlayMusicOneShot(AudioClip file)
        {
            sources.backgroundMusic.PlayOneShot(file);
        }

        private int _curPlayingMusic = 0;

        public void OnTestSliderMusicChange(float value)
        {
            // Maps a 0..1 slider to a track index. With 3 tracks, 0.4 gives round(1.2) = 1, and 1
            // gives 3, which is past the list and means no track.
            int index = Mathf.RoundToInt(value * testMusics.Length);

            if (_curPlayingMusic != index)
            {
                // While music plays, any new index stops the current track, and a new one starts
                // only if the index is inside the list.
                if (sources.backgroundMusic.isPlaying)
                {
                    _curPlayingMusic = index;

                    StopMusicInGame();

                    if (_curPlayingMusic < testMusics.Length)
                    {
                        PlayMusicInGame(testMusics[index], timeDelayMusicToMaxVolumn);
                    }
                }
                else
                {
                    // While music is off, the slider restarts music only if it was last left past
                    // the end of the list; otherwise the move is ignored.
                    if (_curPlayingMusic >= testMusics.Length)
                    {
                        _curPlayingMusic = index;

                        if (_curPlayingMusic < testMusics.Length)
                        {
                            PlayMusicInGame(testMusics[index], timeDelayMusicToMaxVolumn);
                        }
                    }
                }
            }
        }

        private Coroutine _corStartPlayMusic = null;

        private void PlayMusicInGame(AudioClip file, float volumnIncreaseTime)
        {
            if (file != null)
            {
                // Any running fade is stopped first so two coroutines never push the same source
                // volume at once. A null clip leaves the current music alone.
                if (_corStartPlayMusic != null)
                {
                    StopCoroutine(_corStartPlayMusic);
                }

                _corStartPlayMusic = StartCoroutine(IEPlayMusicInGame(file, volumnIncreaseTime));
            }
        }

        private IEnumerator IEPlayMusicInGame(AudioClip file, float volumnIncreaseTime)
        {
            file.LoadAudioData();

            // The target volume is set before Play, then dropped to 0 in the same frame when there
            // is a fade time. The music is therefore heard rising from silence.
            sources.backgroundMusic.volume = _musicVolume;
            sources.backgroundMusic.clip = file;
            sources.backgroundMusic.loop = true;
            sources.backgroundMusic.Play();

            if (volumnIncreaseTime > 0f)
            {
                // Linear rise: for example _musicVolume 0.8 over 2 seconds adds 0.4 per second of
                // scaled time. The final assignment removes any overshoot from the last frame.
                float speed = _musicVolume / volumnIncreaseTime;

                sources.backgroundMusic.volume = 0f;

                while (sources.backgroundMusic.volume < _musicVolume)
                {
                    yield return null;
                    sources.backgroundMusic.volume += speed * Time.deltaTime;
                }

                sources.backgroundMusic.volume = _musicVolume;
            }
        }

        private IEnumerator IEFadeOutAmbience(float volumnDecreaseTime)
        {
            // The starting volume is restored after Stop, so the next ambience Play starts at its
            // normal level. If the volume is already 0, the loop is skipped.
            float firstVolumn = sources.ambient.volume;

            if (volumnDecreaseTime > 0f)
            {
                float speed = sources.ambient.volume / volumnDecreaseTime;

                while (sources.ambient.volume > 0f)
                {
                    yield return null;
                    sources.ambient.volume -= speed * Time.deltaTime;
                }
            }

            sources.ambient.volume = firstVolumn;
            sources.ambient.Stop();
            // The ambient clip's audio data is unloaded once stopped; StartDefaultAmbience and
            // IEFadeInAmbience load it again before playing.
            sources.ambient.clip.UnloadAudioData();
        }

        private IEnumerator IEFadeInAmbience(AudioClip file, float volumnIncreaseTime)
        {
            // Starts the ambient loop from silence and raises it linearly to the music level over
            // the given time, as IEPlayMusicInGame does for music.
            file.LoadAudioData();

            sources.ambient.volume = _musicVolume;
            sources.ambient.clip = file;
            sources.ambient.loop = true;
            sources.ambient.Play();

            if (volumnIncreaseTime > 0f)
            {
                float speed = _musicVolume / volumnIncreaseTime;

                sources.ambient.volume = 0f;

                while (sources.ambient.volume < _musicVolume)
                {
                    yield return null;
                    sources.ambient.volume += speed * Time.deltaTime;
                }

                sources.ambient.volume = _musicVolume;
            }
        }

        public void StopMusicInGame()
        {
            // Cancels any music fade still in progress before stopping. Stop and unload are
            // skipped when no clip has been assigned yet.
            if (_corStartPlayMusic != null)
            {
                StopCoroutine(_corStartPlayMusic);
            }

            if (sources.backgroundMusic.clip != null)
            {
                sources.backgroundMusic.Stop();
                sources.backgroundMusic.clip.UnloadAudioData();
            }
        }

        public void StopAmbience()
        {
            if (sources.ambient.clip != null)
            {
                sources.ambient.Stop();
                sources.ambient.clip.UnloadAudioData();
            }
        }

        public void PlayNormalClick()
        {
            PlayUI(this.uiSounds.normalClick);
        }

        public void PlayCancelClick()
        {
            PlayUI(this.uiSounds.cancelClick);
        }

        public void PlayToggle(bool isShow)
        {
            if (isShow)
            {
                PlayUI(this.uiSounds.normalClick);
            }
            else
            {
                PlayUI(this.uiSounds.cancelClick);
            }
        }

        public void PlayMenuSlide()
        {
            PlayUI(this.uiSounds.mapSlide);
        }

        private void PlayUI(AudioClip file, float volumn = 1f)
        {
            if (file != null)
            {
                // The clip volume is scaled by the UI source volume, so SetSfxVolume also sets UI
                // click levels. A null clip plays nothing.
                sources.uiSFX.PlayOneShot(file, sources.uiSFX.volume * volumn);
            }
        }

        private AudioDialogX _playingDialog;
        private bool _isPlayDialog = false;
        /// <summary>
        /// The queue keeps at most one dialog per priority; a newer request replaces the older one
        /// with the same priority. Times use realtimeSinceStartup so they are not affected by the
        /// time scale.
        /// </summary>
        private Dictionary<int, AudioDialogX> waitingDialogs = new Dictionary<int, AudioDialogX>();
        private Dictionary<int, float> waitingDialogsTime = new Dictionary<int, float>();

        public void PlayDialog(AudioDialogX dialog)
        {
            if (isGameOver) { return; }

            // While a dialog plays, a request with the same priority as the current one is
            // dropped; any other priority is queued.
            if (_isPlayDialog)
            {
                if (_playingDialog != null)
                {
                    if (dialog.priority != _playingDialog.priority)
                    {
                        waitingDialogs[dialog.priority] = dialog;
                        waitingDialogsTime[dialog.priority] = Time.realtimeSinceStartup;
                    }
                }
            }
            else
            {
                _playingDialog = dialog;
                _isPlayDialog = true;

                sources.dialogX.clip = _playingDialog.file;
                // The dialog's own volume is scaled by the effects level. For example 0.5 at an
                // effects level of 0.8 gives 0.4.
                sources.dialogX.volume = _playingDialog.volumn * _sfxVolume;
                sources.dialogX.Play();
            }
        }

        private void PlayNextWaitingDialog()
        {
            if (waitingDialogs.Count > 0)
            {
                // Chooses the highest priority whose wait since queuing is still under its
                // delayTime. For example, priority 2 queued 3 s ago with delayTime 2 has expired,
                // so priority 1 queued 0.5 s ago with delayTime 5 plays instead.
                int priorityPlay = int.MinValue;
                float unScaleTime = Time.realtimeSinceStartup;

                foreach (int priority in waitingDialogs.Keys)
                {
                    if (priority > priorityPlay)
                    {
                        if (unScaleTime - waitingDialogsTime[priority] < waitingDialogs[priority].delayTime)
                        {
                            priorityPlay = priority;
                        }
                    }
                }

                // Only priorities of 0 or more can be picked from the queue.
                if (priorityPlay > -1)
                {
                    PlayDialog(waitingDialogs[priorityPlay]);
                }

                // Everything left in the queue is discarded, including dialogs that were not
                // chosen.
                waitingDialogs.Clear();
            }
        }

        private void MuteDialog()
        {
            // Muting leaves the source playing, so Update still waits for the dialog to end before
            // moving on. Only StartSound unmutes.
            sources.dialogX.mute = true;
        }

        private void UnMuteDialog()
        {
            sources.dialogX.mute = false;
        }
    }
}
