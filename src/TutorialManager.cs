using UnityEngine;

/// <summary>
/// Menu tutorial for a new player: open the upgrade screen, unlock a tower, choose map 1, play it
/// from its info and from the confirm screen. The menu screens report through the static calls;
/// the step is kept in PlayerPrefs.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    const string KeySaveTutorialStep = "MenuTutorialStep";

    /// <summary>
    /// One hand per step, indexed by eTutorialStep; Complete has none.
    /// </summary>
    public GameObject[] Hands;

    /// <summary>
    /// The menu screen each step's button is on, indexed by eTutorialStep.
    /// </summary>
    static readonly DataController.MenuScene[] stepScenes = {
        DataController.MenuScene.mapSelect, DataController.MenuScene.upgrade, DataController.MenuScene.mapSelect,
        DataController.MenuScene.mapSelect, DataController.MenuScene.confirm
    };

    static TutorialManager instance;
    eTutorialStep curStep;
    bool isRunTutorial;

    protected void Awake()
    {
        instance = this;
    }

    public static eTutorialStep GetCurrentTutStep()
    {
        return (eTutorialStep)PlayerPrefs.GetInt(KeySaveTutorialStep, (int)eTutorialStep.TapUpgrade);
    }

    /// <summary>
    /// Called when the first loading is done. Nothing is reported to the tutorial before this.
    /// </summary>
    public void Init()
    {
        curStep = GetCurrentTutStep();
        if (curStep == eTutorialStep.Complete)
        {
            ShowHand(false);
            newFirstLoading.instance.Hide();
            return;
        }
        isRunTutorial = true;
        OnViewMapSelect();
    }

    /// <summary>
    /// Back on the map screen the tutorial starts again from the upgrade step until a tower is
    /// owned, and from choosing map 1 after.
    /// </summary>
    public static void OnViewMapSelect()
    {
        if (instance == null || !instance.isRunTutorial) return;
        if (DataController.Instance()._UserData.TowerUnlocked.Count == 0)
        {
            instance.SetStep(eTutorialStep.TapUpgrade, true);
        }
        else
        {
            instance.SetStep(eTutorialStep.ChooseMap, true);
        }
    }

    /// <summary>
    /// A tutorial button was pressed on the step's screen: the step moves on. The hands of
    /// ChooseMap and PlayConfirm wait for their screen to show.
    /// </summary>
    public static void OnButtonClick()
    {
        if (instance == null || !instance.isRunTutorial) return;
        if (DataController.Instance().CurrentMenuScene != stepScenes[(int)instance.curStep]) return;
        switch (instance.curStep)
        {
            case eTutorialStep.TapUpgrade:
                instance.SetStep(eTutorialStep.BuyTower, true);
                break;
            case eTutorialStep.BuyTower:
                instance.SetStep(eTutorialStep.ChooseMap, false);
                break;
            case eTutorialStep.ChooseMap:
                instance.SetStep(eTutorialStep.PlayMap, true);
                break;
            case eTutorialStep.PlayMap:
                instance.SetStep(eTutorialStep.PlayConfirm, false);
                break;
            case eTutorialStep.PlayConfirm:
                instance.SetStep(eTutorialStep.Complete, false);
                break;
        }
    }

    /// <summary>
    /// The Play hand shows only on the confirm screen of map 1.
    /// </summary>
    public static void OnMapConfirm(int index)
    {
        if (instance == null || !instance.isRunTutorial) return;
        if (instance.curStep == eTutorialStep.PlayConfirm)
        {
            instance.ShowHand(index == 0);
        }
    }

    void SetStep(eTutorialStep step, bool isShowHand)
    {
        curStep = step;
        PlayerPrefs.SetInt(KeySaveTutorialStep, (int)curStep);
        PlayerPrefs.Save();
        if (curStep == eTutorialStep.Complete)
        {
            isRunTutorial = false;
        }
        ShowHand(isShowHand);
    }

    void ShowHand(bool isShow)
    {
        for (int i = 0; i < Hands.Length; i++)
        {
            Hands[i].SetActive(isShow && i == (int)curStep);
        }
    }
}
