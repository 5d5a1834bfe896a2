/*
 * Runs a window-and-pointer tutorial inside a level. It reads saved progress from PlayerPrefs,
 * then reacts to game view callbacks (new waves, towers built, gold, creep deaths, drags and tip
 * windows closing) by moving _curStep forward and showing a tip window or a pointer object. Every
 * Show method starts with HideLastTut, which runs the stored hide action once and clears the
 * callbacks, so at most one pointer stays visible. Only the start-wave and skill steps wait on a
 * message through onTrueEvent. Progress is written back to the same PlayerPrefs key on game over
 * and once both map 2 tips have been counted.
 */
using TDTK;
using UnityEngine;
using UnityEngine.UI;

public class TutorialInGame : TutorialMapBase, IGameViewNew
{
    public TipsInGame tips;
    public GameObject[] canvasObjs;

    public TipsContent windowBuild1;
    public TipsContent windowBoss;
    public TipsContent windowRed;
    public TipsContent windowSpider;
    public TipsContent tooltipImage;
    
    /// <summary>
    /// Last wave number reported by NewWave. CreepDead uses it to react only during wave 6.
    /// </summary>
    private int curWave;
    /// <summary>
    /// Counts the map 2 tips shown, skill and spider. At 2, CheckDoneMap2 ends the tutorial and
    /// saves NoTut.
    /// </summary>
    private int countTutMap2 = 0;
    /// <summary>
    /// Coin total for map 1, starting at 15. NewGold adds to it before Map2. ShowTutBuildTower2
    /// skips to WaitEnd when the total is below 15.
    /// </summary>
    int goldMap1 = 15;
    /// <summary>
    /// Undo action for the pointer now shown. HideLastTut runs it once and then clears it.
    /// </summary>
    System.Action _hideLastTut;
    
    TutorialIngameStepNew _curStep;
    
    void Awake()
    {
        // Awake runs before Start, so game events can reach the IGameViewNew methods below by the
        // time progress is loaded.
        EventManager.SetGameViewHandlerNew(this, (int)GameMap.Ingame);
    }

    // Use this for initialization
    void Start()
    {
        StartListeners();
        // Listeners are added before loading because ResumeTutorial can set isRunTutorial at once.
        LoadData();
    }

    void CheckDoneMap2()
    {
        if (_curStep == TutorialIngameStepNew.Map2)
        {
            // Only when both map 2 tips (skill at wave 5, spider at wave 6) have been shown is
            // NoTut saved.
            if (countTutMap2 >= 2)
            {
                _curStep = TutorialIngameStepNew.End;
                SaveData(TutorialMenuStep.NoTut);
            }
        }
    }

    void ShutDownAllCanvas()
    {
        for (int i = 0; i < canvasObjs.Length; i++)
        {
            canvasObjs[i].SetActive(false);
        }
    }
    
    void LoadData()
    {
        // With nothing saved, the default PlayMap1 starts the map 1 flow.
        ResumeTutorial(PlayerPrefs.GetInt("TutorialProgressSavedTC", (int)TutorialMenuStep.PlayMap1));
    }

    void SaveData(TutorialMenuStep step)
    {
        PlayerPrefs.SetInt("TutorialProgressSavedTC", (int)step);
        PlayerPrefs.Save();
    }

    void ResumeTutorial(int intCurTutStep)
    {
        // Any saved step ordered before DoneMap1 starts map 1 from its first window. The spawn
        // button stays blocked until ShowTutStartWave.
        if ((TutorialMenuStep)(intCurTutStep) < TutorialMenuStep.DoneMap1)
        {
            isRunTutorial = true;
            UIHUD.GetInstance().isBlockButtonSpawn = true;
            ShowTutWindowBuild1();
        }
        else if (intCurTutStep == (int)TutorialMenuStep.PlayMap2)
        {
            isRunTutorial = true;
            _curStep = TutorialIngameStepNew.Map2;
        }
        else
        {
            isRunTutorial = false;
            _curStep = TutorialIngameStepNew.End;
            ShutDownAllCanvas();
        }
    }

    void HideLastTut()
    {
        UIMessage.HideHardMessage();
        // The action is cleared after it runs, so it can only run once.
        if (_hideLastTut != null) { _hideLastTut(); _hideLastTut = null; }
        // Clearing the callbacks keeps a late message from firing the previous step's reaction.
        onTrueEvent = null;
        onFalseEvent = null;
    }

    #region Build1

    void ShowTutWindowBuild1()
    {
        HideLastTut();
        tips.Window.SetType((int)TutorialIngameWindow.Build1);
        tips.Window.SetText(windowBuild1.text);
        tips.Window.SetImage(windowBuild1.image);
        // The first window opens after one second and does not pause the game. The other windows
        // use Show(true), which pauses until Close.
        tips.Window.Show(false, 1f);
    }
    void ShowTutHintBuild2()
    {
        HideLastTut();
        tips.Window.SetType((int)TutorialIngameWindow.Build2);
        tips.Window.SetText(tooltipImage.text);
        tips.Window.SetImage(tooltipImage.image);
        tips.Window.Show(true);
    }
    void ShowTutWindowBoss()
    {
        HideLastTut();
        tips.Window.SetType((int)TutorialIngameWindow.Boss);
        tips.Window.SetText(windowBoss.text);
        tips.Window.SetImage(windowBoss.image);
        tips.Window.Show(true);
    }
    void ShowTutWindowRed()
    {
        HideLastTut();
        // The step is set before the window opens, so when the window closes TipWindowClosed goes
        // on to ShowTutBuildTower2.
        _curStep = TutorialIngameStepNew.BuildTower2;
        tips.Window.SetType((int)TutorialIngameWindow.Red);
        tips.Window.SetText(windowRed.text);
        tips.Window.SetImage(windowRed.image);
        tips.Window.Show(true);
    }
    void ShowTutWindowSpider()
    {
        HideLastTut();
        // The spider tip counts toward finishing map 2 before the window opens.
        countTutMap2++;
        CheckDoneMap2();
        tips.Window.SetType((int)TutorialIngameWindow.Spider);
        tips.Window.SetText(windowSpider.text);
        tips.Window.SetImage(windowSpider.image);
        tips.Window.Show(true);
    }
    
    void ShowTutBuildTower1()
    {
        HideLastTut();
        _curStep = TutorialIngameStepNew.BuildTower1;
        tips.Tower1.SetActive(true);
        _hideLastTut = () => { tips.Tower1.SetActive(false); };
    }

    void ShowTutStartWave()
    {
        HideLastTut();
        _curStep = TutorialIngameStepNew.StartWave;
        tips.StartWave.SetActive(true);
        _hideLastTut = () => { tips.StartWave.SetActive(false); };
        // The spawn button is unblocked here so the player can start the wave.
        UIHUD.GetInstance().isBlockButtonSpawn = false;
        currentWaitingMessageType = (int)TutorialMessageType.OnStartWave;
        onTrueEvent = () =>
        {
            HideLastTut();
            // Once the wave has started, the flow waits for NewGold.
            _curStep = TutorialIngameStepNew.WaitGold;
        };
        onFalseEvent = null;
    }

    void ShowTutBuildTower2()
    {
        HideLastTut();
        // With goldMap1 below 15, the second tower pointer is skipped and the flow goes to
        // WaitEnd.
        if (goldMap1 < 15)
        {
            WaitToEnd();
            return;
        }

        _curStep = TutorialIngameStepNew.BuildTower2;
        tips.Tower2.SetActive(true);
        _hideLastTut = () => { tips.Tower2.SetActive(false); };
    }

    void ShowTutSkill()
    {
        HideLastTut();
        countTutMap2++;
        CheckDoneMap2();

        // The tip has already been counted for map 2 even when it is skipped for having fewer than
        // 5 diamonds.
        if (DataController.Instance()._UserData.DiamondCount < 5)
        {
            HideLastTut();
            return;
        }

        tips.Skill.SetActive(true);
        _hideLastTut = () => { tips.Skill.SetActive(false); };
        UIMessage.DisplayHardMessage("Use Special-Ability to defeat strong aliens.");
        currentWaitingMessageType = (int)TutorialMessageType.OnUseSkill;
        onTrueEvent = () =>
        {
            HideLastTut();
        };
    }
    
    void WaitToEnd()
    {
        HideLastTut();
        // None of the handlers below react to WaitEnd, so the guided steps stop here.
        _curStep = TutorialIngameStepNew.WaitEnd;
    }
    
    void EndTutorial()
    {
        HideLastTut();
        _curStep = TutorialIngameStepNew.End;
    }

    #endregion

    #region interface IGameViewNew

    void IGameViewNew.TipWindowClosed(int window)
    {
        // The window id comes from SetType. Build1 leads to the first tower pointer and Red to the
        // second. Boss and any other window add nothing.
        switch ((TutorialIngameWindow)window)
        {
            case TutorialIngameWindow.Build1:
                ShowTutBuildTower1();
                break;
            case TutorialIngameWindow.Boss:
                break;
            case TutorialIngameWindow.Red:
                ShowTutBuildTower2();
                break;
        }
    }

    void IGameViewNew.NewWave(int wave)
    {
        curWave = wave;
        // For example, at WaitRed wave 6 opens the boss window and wave 7 opens the red window. In
        // Map2, wave 5 gives the skill tip and wave 6 the spider tip.
        if (_curStep == TutorialIngameStepNew.WaitRed)
        {
            if (wave == 6)
                ShowTutWindowBoss();
            else if (wave == 7)
                ShowTutWindowRed();
        }
        else if (_curStep == TutorialIngameStepNew.Map2)
        {
            if (wave == 5)
                ShowTutSkill();
            else if (wave == 6)
                ShowTutWindowSpider();
        }
    }

    void IGameViewNew.NewTowerBuilt(int tower)
    {
        if (_curStep == TutorialIngameStepNew.BuildTower1)
        {
            ShowTutStartWave();
        }
        else if (_curStep == TutorialIngameStepNew.BuildTower2)
        {
            // Tower 25 finishes the build steps. Any other tower calls ShowTutBuildTower2 again,
            // which checks goldMap1 again.
            if (tower == 25)
                WaitToEnd();
            else
                ShowTutBuildTower2();
        }
    }

    void IGameViewNew.NewGold(int gold)
    {
        // Enum order matters: coins are only summed for steps before Map2.
        if (_curStep < TutorialIngameStepNew.Map2)
            goldMap1 += gold;
        // Because goldMap1 starts at 15, the first gold reported at WaitGold already meets 10,
        // unless earlier reports brought the total below it.
        if (_curStep == TutorialIngameStepNew.WaitGold && goldMap1 >= 10)
        {
            ShowTutHintBuild2();
            _curStep = TutorialIngameStepNew.WaitRed;
        }
    }

    void IGameViewNew.GameOver(bool isWin)
    {
        // Any step up to Map2 saves DoneMap1, on a win or a loss.
        if (_curStep <= TutorialIngameStepNew.Map2)
        {
            SaveData(TutorialMenuStep.DoneMap1);
        }
    }

    void IGameViewNew.CreepDead(int creep)
    {
        // Killing creep 23 during wave 6 opens the red window early, before wave 7 does.
        if (_curStep == TutorialIngameStepNew.WaitRed && curWave == 6 && creep == 23)
        {
            ShowTutWindowRed();
        }
    }

    void IGameViewNew.BeginDragBuild(int tower)
    {
        // Starting any drag hides the current pointer.
        HideLastTut();
    }

    void IGameViewNew.EndDragBuild(int tower, bool isBuiltSuccess)
    {
        if (!isBuiltSuccess)
        {
            // A failed placement shows the pointer for the current build step again.
            if (_curStep == TutorialIngameStepNew.BuildTower1)
                ShowTutBuildTower1();
            else if (_curStep == TutorialIngameStepNew.BuildTower2)
                ShowTutBuildTower2();
        }
    }

    #endregion
}
