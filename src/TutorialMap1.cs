/*
 * Guides the first level through a fixed chain of steps driven by event messages. Each step
 * coroutine hides the previous hint, shows a hard message and a hand pointer, sets _curStep and
 * the message to wait for, and sets onTrueEvent to start the next step. onFalseEvent steps back on
 * cancel or reselect. The base class's OnGetEventMessage picks between the two. The game view
 * callbacks place the hands, break in with a skill tip at wave 4 and, on a win, save DoneMap1.
 * After the skill tip, the flow resumes from the step recorded before it.
 */
using System.Collections;
using System.Collections.Generic;
using TDTK;
using UnityEngine;

[System.Serializable]
public class TutMap1Hands
{
    public GameObject Ground1;
    public GameObject Tower1;
    public GameObject Confirm1;
    public GameObject StartWave;
    public GameObject Ground2;
    public GameObject Tower2;
    public GameObject Skill;
}

public class TutorialMap1 : TutorialMapBase, IGameView
{
    /// <summary>
    /// Cost list passed to ResourceManager.HasSufficientResource. Start gives it the single entry
    /// 10.
    /// </summary>
    List<int> minTowerCost;
    public TutMap1Hands hands;

    System.Action _hideLastTut;
    
    TutorialIngameStep _curStep;
    /// <summary>
    /// Set once the skill tip is answered. OnTutorialEnd stops all event checking only after that.
    /// </summary>
    private bool isDoneTutUseSkill = false;
    
    /// <summary>
    /// The step that was active when the skill tip broke in, so the flow can go back to it.
    /// </summary>
    private TutorialIngameStep _stepBeforeUseSkill = TutorialIngameStep.PlayWin;
    
    #region UNITY
    void Awake()
    {
        EventManager.SetGameViewHandler(this, (int)GameMap.Ingame);
    }

    void Start()
    {
        minTowerCost = new List<int>();
        minTowerCost.Add(10);
        StartListeners();
        LoadData();
    }
    #endregion
    #region TUTORIAL METHODS
    void LoadData()
    {
        ResumeTutorial(PlayerPrefs.GetInt("TutorialProgressSavedTC", (int)TutorialMenuStep.PlayMap1));
    }
    
    void SaveData()
    {
        Debug.Log("Save data : done tutorial map 1");
        PlayerPrefs.SetInt("TutorialProgressSavedTC", (int)TutorialMenuStep.DoneMap1);
        PlayerPrefs.Save();
    }

    void ResumeTutorial(int intCurTutStep)
    {
        // Only PlayMap1 starts this flow. Any other saved value leaves it idle.
        if ((TutorialMenuStep) (intCurTutStep) == TutorialMenuStep.PlayMap1)
        {
            isRunTutorial = true;
            StartCoroutine(IEShowTutTapGround1());
        }
    }

    void HideLastTut()
    {
        // This does not clear the callbacks. Each step sets its own.
        UIMessage.HideHardMessage();
        if (_hideLastTut != null) { _hideLastTut(); _hideLastTut = null; }
    }

    IEnumerator IEShowTutTapGround1()
    {
        HideLastTut();
        UIMessage.DisplayHardMessage("Tap on the ground to select a location for your first tower.");
        // The spawn button stays blocked until IEShowTutTapUfo.
        UIHUD.GetInstance().isBlockButtonSpawn = true;
        hands.Ground1.SetActive(true);

        _hideLastTut = () => { hands.Ground1.SetActive(false); };
        // Cho tapground
        _curStep = TutorialIngameStep.TapGround1;
        currentWaitingMessageType = (int)TutorialMessageType.OnSelectGround;

        onTrueEvent = () =>
        {
            StartCoroutine(IEShowTutTapTower1());
        };
        onFalseEvent = null;
        
        // Each step coroutine does its work at once, yields once and ends. Only IEWaitEnoughGold
        // keeps running.
        yield return null;
    }

    IEnumerator IEShowTutTapTower1()
    {
        HideLastTut();
        UIMessage.DisplayHardMessage("Tap on the tower button to build it.");
        _curStep = TutorialIngameStep.SelectTower1;
        // Waits for OnViewConfirm. A cancel goes back to the ground tap. Other messages are
        // ignored.
        currentWaitingMessageType = (int)TutorialMessageType.OnViewConfirm;

        onTrueEvent = () =>
        {
            StartCoroutine(IEShowTutConfirmTower1());
        };
        onFalseEvent = (int messageType) =>
        { 
            if (messageType == (int)TutorialMessageType.OnViewCancel)
            {
                StartCoroutine(IEShowTutTapGround1());
            }
        };
        yield return null;
    }
    
    IEnumerator IEShowTutConfirmTower1()
    {
        HideLastTut();
        UIMessage.DisplayHardMessage("Tap on confirm button to build it.");
        hands.Confirm1.SetActive(true);
        // The confirm pointer goes where SelectTower placed the Tower1 pointer.
        Vector3 pos = hands.Tower1.transform.position;
        hands.Confirm1.transform.position = new Vector3(pos.x, pos.y, pos.z); 

        _hideLastTut = () => { hands.Confirm1.SetActive(false); };
        // cho confirm
        _curStep = TutorialIngameStep.ConfirmTower1;
        currentWaitingMessageType = (int)TutorialMessageType.OnConfirmTower;
        onTrueEvent = () =>
        {
            StartCoroutine(IEShowTutTapUfo());
        };
        
        onFalseEvent = (int messageType) =>
        {
            // Picking other ground or cancelling both go back to the tower selection step.
            if (messageType == (int) TutorialMessageType.OnSelectGround)
            {
                StartCoroutine(IEShowTutTapTower1());
            }
            else if (messageType == (int) TutorialMessageType.OnViewCancel)
            {
                StartCoroutine(IEShowTutTapTower1());
            }
        };
        yield return null;
    }
    
    IEnumerator IEShowTutTapUfo()
    {
        HideLastTut();
        UIMessage.DisplayHardMessage("Tap the UFO to start the game and let the aliens come.");
        UIHUD.GetInstance().isBlockButtonSpawn = false;
        hands.StartWave.SetActive(true);
        
        _hideLastTut = () => { hands.StartWave.SetActive(false); };
        // cho start wave
        _curStep = TutorialIngameStep.StartSpawn;
        currentWaitingMessageType = (int)TutorialMessageType.OnStartWave;
        onTrueEvent = () =>
        {
            StartCoroutine(IEWaitEnoughGold());
        };
        onFalseEvent = null;
        yield return null;
    }
    
    IEnumerator IEWaitEnoughGold()
    {
        HideLastTut();
        // cho đủ money xây tower tiếp 
        currentWaitingMessageType = (int)TutorialMessageType.OnEnoughGold;
        _curStep = TutorialIngameStep.WaitGold;
        onTrueEvent = () =>
        {
            StartCoroutine(IEShowTutTapGround2());
        };
        onFalseEvent = null;

        UIMessage.HideHardMessage();

        // Checks once per frame. A result of -1 is taken as enough coins: the step becomes
        // TapGround2 and OnEnoughGold is sent, which matches the awaited message and starts
        // IEShowTutTapGround2. The loop also stops if another step, such as the skill tip, changes
        // _curStep.
        while (_curStep == TutorialIngameStep.WaitGold)
        {
            yield return null;
            // The yield comes first, so the first check runs one frame after the step starts.
            if (ResourceManager.HasSufficientResource(minTowerCost) == -1)
            {
                _curStep = TutorialIngameStep.TapGround2;
                EventManager.TriggerEvent((int)TutorialMessageType.OnEnoughGold);
                break;
            }
        }
    }
    
    IEnumerator IEShowTutTapGround2()
    {
        HideLastTut();
        UIMessage.DisplayHardMessage("You have enough coins to build another tower.");
        hands.Ground2.SetActive(true);
        
        _hideLastTut = () => { hands.Ground2.SetActive(false); };
        _curStep = TutorialIngameStep.TapGround2;
        currentWaitingMessageType = (int)TutorialMessageType.OnSelectGround;
        onTrueEvent = () =>
        {
            StartCoroutine(IEShowTutTapTower2());
        };
        onFalseEvent = (int messageType) =>
        {
            // Confirming a tower while the ground tap is awaited skips straight to waiting for
            // victory.
            if (messageType == (int)TutorialMessageType.OnConfirmTower)
            {
                WaitForGameVictory();
            }
        };
        yield return null;
    }

    void WaitForGameVictory()
    {
        HideLastTut();
        _curStep = TutorialIngameStep.PlayWin;
        onTrueEvent = null;
        onFalseEvent = null;
    }

    IEnumerator IEShowTutTapTower2()
    {
        HideLastTut();
        UIMessage.DisplayHardMessage("Keep building towers with the coins you earn from defending against the aliens.");
        _curStep = TutorialIngameStep.BuildTower2;
        currentWaitingMessageType = (int)TutorialMessageType.OnConfirmTower;
        // Confirming the second tower ends the guided steps.
        onTrueEvent = WaitForGameVictory;
        onFalseEvent = (int messageType) =>
        {
            if (messageType == (int)TutorialMessageType.OnViewCancel)
            {
                StartCoroutine(IEShowTutTapGround2());
            }
        };
        yield return null;
    }
    
    #endregion

    void OnTutorialEnd()
    {
        HideLastTut();
        _curStep = TutorialIngameStep.PlayWin;
        onTrueEvent = null;
        onFalseEvent = null;

        SaveData();
        
        // Until the skill tip is answered, event checking stays on so the wave 4 tip can still
        // run.
        if (!isDoneTutUseSkill) return;
        
        StopCheckingEvents();
    }

    public void SelectTower(float x, float y, float z)
    {
        if (!isRunTutorial) return;
        
        if (_curStep == TutorialIngameStep.SelectTower1)
        {
            hands.Tower1.transform.position= new Vector3(x, y, z);
            // The pointer is moved to the tapped point, then 90 units down in anchored space. For
            // example, anchored y 200 becomes 110 and MoveLoop.current gets 130.
            Vector2 saveAchor = hands.Tower1.GetComponent<RectTransform>().anchoredPosition;
            hands.Tower1.GetComponent<RectTransform>().anchoredPosition = new Vector2(saveAchor.x, saveAchor.y - 90f);
            hands.Tower1.GetComponent<MoveLoop>().current = saveAchor.y - 70;
            hands.Tower1.SetActive(true);
            _hideLastTut = () => { hands.Tower1.SetActive(false); }; 
        }
        else if(_curStep == TutorialIngameStep.BuildTower2)
        {
            hands.Tower2.SetActive(true);
            // The Tower2 pointer sits 70 units below the tapped point in anchored space.
            hands.Tower2.transform.position= new Vector3(x, y, z);
            Vector2 saveAchor2 = hands.Tower2.GetComponent<RectTransform>().anchoredPosition;
            hands.Tower2.GetComponent<RectTransform>().anchoredPosition = new Vector2(saveAchor2.x, saveAchor2.y - 70f);
            _hideLastTut = () => { hands.Tower2.SetActive(false); }; 
        }
    }

    public void NewWave(int wave)
    {
        if (!isRunTutorial) return;
        
        // Only wave 4 brings the skill tip, after a 2-second delay.
        if (wave == 4)
        {
            StartCoroutine(IEDelayNewWave(wave, 2f));
        }
    }
    
    IEnumerator IEDelayNewWave(int wave, float delay)
    {
        // WaitForSeconds counts scaled time, and dividing by timeScale shortens the wait. With
        // delay 2 and timeScale 2 it waits 1 scaled second.
        yield return new WaitForSeconds(delay / Time.timeScale);
        HideLastTut();
        hands.Skill.SetActive(true);
        _hideLastTut = () => { hands.Skill.SetActive(false); }; 
        // Saved so onTrueEvent can return to this step once the skill is used.
        _stepBeforeUseSkill = _curStep;
        _curStep = TutorialIngameStep.Skill;
        UIMessage.DisplayHardMessage("Use Special-Ability to defeat strong aliens.");
        currentWaitingMessageType = (int)TutorialMessageType.OnUseSkill;
        onTrueEvent = () =>
        {
            isDoneTutUseSkill = true;
            // TapGround2 resumes at the tower tap, not the ground tap. BuildTower2 and any other
            // step fall through to OnTutorialEnd, which saves DoneMap1.
            switch (_stepBeforeUseSkill)
            {
                case TutorialIngameStep.TapGround1:
                    StartCoroutine(IEShowTutTapGround1());
                    break;
                case TutorialIngameStep.SelectTower1:
                    StartCoroutine(IEShowTutTapTower1());
                    break;
                case TutorialIngameStep.ConfirmTower1:
                    StartCoroutine(IEShowTutConfirmTower1());
                    break;
                case TutorialIngameStep.StartSpawn:
                    StartCoroutine(IEShowTutTapUfo());
                    break;
                case TutorialIngameStep.WaitGold:
                    StartCoroutine(IEWaitEnoughGold());
                    break;
                case TutorialIngameStep.TapGround2:
                    StartCoroutine(IEShowTutTapTower2());
                    break;
                case TutorialIngameStep.PlayWin:
                    WaitForGameVictory();
                    break;
                default:
                    OnTutorialEnd();
                    break;
            }
        };
        onFalseEvent = null;
    }

    public void GameOver(bool isWin)
    {
        if (!isRunTutorial) return;
        
        // Only a win ends the flow. After a loss the saved value stays, so the next load starts
        // over.
        if (isWin)
        {
            OnTutorialEnd();    
        }
    }
}
