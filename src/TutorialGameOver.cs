/*
 * Runs the post-game tutorial as a small state machine keyed on message types. Start creates fresh
 * TutorialData, registers six EventManager listeners that all forward to OnGetEventMessage, and
 * then sets the awaited type and callbacks from the stored step. When the awaited type arrives,
 * onTrueEvent runs, usually showing a hint hand and starting a coroutine that installs the next
 * awaited type and callbacks. Any other listened type runs onFalseEvent if one is set.
 * StopCheckingEvents ends the tutorial by clearing the callbacks and the run flag.
 */
using System.Collections;
using UnityEngine;
using System;

public class TutorialGameOver : MonoBehaviour
{
    public TutHands tutHands;

    /// <summary>
    /// The single message type that advances the current step; NULL_TYPE means nothing is awaited.
    /// </summary>
    protected int currentWaitingMessageType = TDMessageType.NULL_TYPE;
    protected System.Action onTrueEvent;
    /// <summary>
    /// Receives the type of any listened message other than the awaited one; several steps use it
    /// to pause or re-arm.
    /// </summary>
    protected System.Action<int> onFalseEvent;
    /// <summary>
    /// Gate checked by OnGetEventMessage. StartListeners sets it and StopCheckingEvents clears it,
    /// while the listeners themselves stay registered.
    /// </summary>
    private bool isRunTutorial;
    /// <summary>
    /// Progress exists only in memory: Start creates a new instance, and SaveTutorialDataProgress
    /// only logs.
    /// </summary>
    private TutorialData data;

    private void Start()
    {
        data = new TutorialData();

        // Listeners must start before ResumeTutorial, because StartListeners sets isRunTutorial to
        // true and the NoTut case has to be able to clear it afterwards.
        StartListeners();

        ResumeTutorial();
    }

    private void SaveTutorialDataProgress()
    {
        Debug.Log("need: save tutorial progress data");
    }


    private void ResumeTutorial()
    {
        // A step not listed here keeps the defaults, so nothing is awaited even though the run
        // flag stays set.
        switch ((TutorialStep)data.CurTutStep)
        {
            case TutorialStep.NoTut:
                OnTutorialEnd();
                break;
            case TutorialStep.Map1:
            // Map1 and ShopTower1 share the first shop sequence, which starts after a win.
            case TutorialStep.ShopTower1:
                // The shop hint appears only after a won game.
                currentWaitingMessageType = TDMessageType.WIN;
                onTrueEvent = () =>
                {
                    StartCoroutine(IEShowTutShopTower1());
                };
                onFalseEvent = null;
                break;
            case TutorialStep.Map2:
            // Map2 and ShopTower2 also wait for a win, then run the second shop sequence, which
            // leads on to the watch-ads hint.
            case TutorialStep.ShopTower2:
                currentWaitingMessageType = TDMessageType.WIN;
                onTrueEvent = () =>
                {
                    StartCoroutine(IEShowTutShopTower2());
                };
                onFalseEvent = null;
                break;
            case TutorialStep.ShopWatchAds:
                // This step waits for the shop screen.
                currentWaitingMessageType = TDMessageType.UI_TOWER_SHOP;
                onTrueEvent = () =>
                {
                    StartCoroutine(IEShowTutShopWatchAds());
                };
                onFalseEvent = null;
                break;
        }
    }

    protected void StartListeners()
    {
        // Each of the six listeners, registered with id 0, forwards its own constant, so one
        // dispatcher handles them all.
        EventManager.ListenEvent(TDMessageType.WIN, () =>
        {
            OnGetEventMessage(TDMessageType.WIN);
        }, 0);

        EventManager.ListenEvent(TDMessageType.UI_TOWER_SHOP, () =>
        {
            OnGetEventMessage(TDMessageType.UI_TOWER_SHOP);
        }, 0);

        EventManager.ListenEvent(TDMessageType.TAP_BUY, () =>
        {
            OnGetEventMessage(TDMessageType.TAP_BUY);
        }, 0);

        EventManager.ListenEvent(TDMessageType.UI_GAME_OVER, () =>
        {
            OnGetEventMessage(TDMessageType.UI_GAME_OVER);
        }, 0);

        EventManager.ListenEvent(TDMessageType.TAP_WATCH_ADS, () =>
        {
            OnGetEventMessage(TDMessageType.TAP_WATCH_ADS);
        }, 0);

        EventManager.ListenEvent(TDMessageType.TAP_PLAY_NEXT, () =>
        {
            OnGetEventMessage(TDMessageType.TAP_PLAY_NEXT);
        }, 0);

        isRunTutorial = true;
    }

    /// <summary>
    /// Callbacks often replace currentWaitingMessageType and both callbacks while they run, so the
    /// next message is judged against the new step.
    /// </summary>
    private void OnGetEventMessage(int messageType)
    {
        // should not call this function when tutorial is done
        if (!isRunTutorial) return;

        // the tutorial message
        if (messageType == currentWaitingMessageType)
        {
            if (onTrueEvent != null) onTrueEvent();
        }
        else
        {
            // Only the six listened types can reach this branch; without an onFalseEvent they are
            // ignored.
            if (onFalseEvent != null) onFalseEvent(messageType);
        }
    }

    protected void StopCheckingEvents()
    {
        // stop receiving event
        currentWaitingMessageType = TDMessageType.NULL_TYPE;
        onTrueEvent = null;
        onFalseEvent = null;
        // Clearing the flag makes OnGetEventMessage return early for every later message.
        isRunTutorial = false;
    }

    private void LockShopBackButton()
    {
    }

    private void UnlockShopBackButton()
    {
    }

    /// <summary>
    /// Each Show/Hide pair toggles one TutHands object. Both the Plasma and Plasma2 pairs drive the
    /// same ShopUnlockTower object.
    /// </summary>
    void ShowTutShopTower()
    {
        tutHands.Shop.SetActive(true);
    }

    void HideTutShopTower()
    {
        tutHands.Shop.SetActive(false);
    }

    void ShowTutShopBack()
    {
        tutHands.ShopBack.SetActive(true);
    }

    void HideTutShopBack()
    {
        tutHands.ShopBack.SetActive(false);
    }

    void ShowTutUnlockTowerPlasma()
    {
        tutHands.ShopUnlockTower.SetActive(true);
    }

    void HideTutUnlockTowerPlasma()
    {
        tutHands.ShopUnlockTower.SetActive(false);
    }

    void ShowTutPlayNext()
    {
        tutHands.Next.SetActive(true);
    }

    void HideTutPlayNext()
    {
        tutHands.Next.SetActive(false);
    }

    void ShowTutUnlockTowerPlasma2()
    {
        tutHands.ShopUnlockTower.SetActive(true);
    }

    void HideTutUnlockTowerPlasma2()
    {
        tutHands.ShopUnlockTower.SetActive(false);
    }


    void ShowTutShopWatchAds()
    {
        tutHands.ShopWatchAds.SetActive(true);
    }

    void HideTutShopWatchAds()
    {
        tutHands.ShopWatchAds.SetActive(false);
    }

    #region Sequence tutorial
    /// <summary>
    /// First shop sequence: it shows the shop hand and waits for the shop screen; any other
    /// listened message hides the hand and pauses, which stops all checking.
    /// </summary>
    private IEnumerator IEShowTutShopTower1()
    {
        Debug.Log("Click shop button to unlock new tower");
        ShowTutShopTower();

        currentWaitingMessageType = TDMessageType.UI_TOWER_SHOP;
        onTrueEvent = () =>
        {
            HideTutShopTower();
            StartCoroutine(IEShowTutUnlockTowerPlasma());
        };

        onFalseEvent = (messageType) =>
        {
            HideTutShopTower();
            PauseTutorial();
        };

        // All of the setup runs before this yield, so the new awaited type is already in place
        // when StartCoroutine returns.
        yield return null;
    }

    private IEnumerator IEShowTutUnlockTowerPlasma()
    {
        Debug.Log("Welcome to the Shop. This’s the place where you can unlock or upgrade towers. To get started, we have a small gift for you.");
        ShowTutUnlockTowerPlasma();
        LockShopBackButton();

        currentWaitingMessageType = TDMessageType.TAP_BUY;
        onTrueEvent = () =>
        {
            HideTutUnlockTowerPlasma();
            UnlockShopBackButton();
            // Saving Map2 after the first buy means a resumed run waits for a win and then goes
            // through the second shop sequence.
            data.CurTutStep = (int)TutorialStep.Map2;
            SaveTutorialDataProgress();
            StartCoroutine(IEShowTutShopBack());
        };

        onFalseEvent = null;

        yield return null;
    }

    private IEnumerator IEShowTutShopBack()
    {
        ShowTutShopBack();


        // After the buy, the tutorial waits for the game-over screen before showing the play-next
        // hand.
        currentWaitingMessageType = TDMessageType.UI_GAME_OVER;
        onTrueEvent = () =>
        {
            HideTutShopBack();
            StartCoroutine(IEShowTutPlayNext());
        };

        onFalseEvent = null;

        yield return null;
    }

    private IEnumerator IEShowTutPlayNext()
    {
        ShowTutPlayNext();

        currentWaitingMessageType = TDMessageType.TAP_PLAY_NEXT;
        onTrueEvent = () =>
        {
            HideTutPlayNext();

            // The first sequence ends by pausing, not ending, so CurTutStep stays Map2.
            PauseTutorial();
        };

        onFalseEvent = null;

        yield return null;
    }

    private IEnumerator IEShowTutShopTower2()
    {
        Debug.Log("Click shop button to unlock new tower");
        ShowTutShopTower();

        currentWaitingMessageType = TDMessageType.UI_TOWER_SHOP;
        onTrueEvent = () =>
        {
            HideTutShopTower();
            StartCoroutine(IEShowTutUnlockTowerPlasma2());
        };

        // As in the first sequence, any other listened message before the shop opens hides the
        // hand and pauses.
        onFalseEvent = (messageType) =>
        {
            HideTutShopTower();
            PauseTutorial();
        };

        yield return null;
    }

    private IEnumerator IEShowTutUnlockTowerPlasma2()
    {
        Debug.Log("Use diamonds to purchase items.");

        ShowTutUnlockTowerPlasma2();
        LockShopBackButton();

        currentWaitingMessageType = TDMessageType.TAP_BUY;
        onTrueEvent = () =>
        {
            HideTutUnlockTowerPlasma2();
            UnlockShopBackButton();
            // Saving ShopWatchAds means a resumed run waits for UI_TOWER_SHOP and goes straight to
            // the ads hint.
            data.CurTutStep = (int)TutorialStep.ShopWatchAds;
            SaveTutorialDataProgress();
            StartCoroutine(IEShowTutShopWatchAds());
        };

        onFalseEvent = null;

        yield return null;
    }

    // Watch Ads
    private IEnumerator IEShowTutShopWatchAds()
    {
        // Watch-ads step: tapping watch-ads marks the tutorial done, and the next game-over screen
        // then ends it.
        Debug.Log("Free diamonds.");
        ShowTutShopWatchAds();

        currentWaitingMessageType = TDMessageType.TAP_WATCH_ADS;
        onTrueEvent = () =>
        {
            HideTutShopWatchAds();
            data.CurTutStep = (int)TutorialStep.NoTut;
            SaveTutorialDataProgress();
            // The callback replaces itself, so the following UI_GAME_OVER calls OnTutorialEnd.
            currentWaitingMessageType = TDMessageType.UI_GAME_OVER;
            onTrueEvent = () =>
            {
                OnTutorialEnd();
            };
            onFalseEvent = null;
        };

        // Unlike the shop-tower steps, this does not pause: for example, a TAP_BUY hides the hand
        // and re-arms this step for the next time the shop screen opens.
        onFalseEvent = (messageType) =>
        {
            HideTutShopWatchAds();
            currentWaitingMessageType = TDMessageType.UI_TOWER_SHOP;
            onTrueEvent = () =>
            {
                StartCoroutine(IEShowTutShopWatchAds());
            };
            onFalseEvent = null;
        };

        yield return null;
    }
    #endregion

    /// <summary>
    /// Both PauseTutorial and OnTutorialEnd only call StopCheckingEvents; the paths differ only in
    /// the step saved before they are reached.
    /// </summary>
    private void PauseTutorial()
    {
        StopCheckingEvents();
    }

    private void OnTutorialEnd()
    {
        StopCheckingEvents();
    }
}

/// <summary>
/// Serializable so each hint-hand object can be assigned in the inspector on TutorialGameOver.
/// </summary>
[Serializable]
public class TutHands
{
    public GameObject ChooseMap;

    public GameObject UnlockTower;

    public GameObject SelectTowerToSlot;

    public GameObject TowerInfo;

    public GameObject MonsterInfo;

    public GameObject PlayStartGame;

    // 5 hands in game over
    public GameObject Shop;
    public GameObject ShopUnlockTower;
    public GameObject ShopBack;
    public GameObject Next;
    public GameObject TowerSlot;

    public GameObject TowerChoose;
    // accept tower slot
    public GameObject TowerSlotAccept;


    public GameObject ShopWatchAds;
}
