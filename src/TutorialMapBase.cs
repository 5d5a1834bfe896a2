/*
 * Base class for in-level tutorials. It registers one listener for each tutorial message. While
 * isRunTutorial is set, it sends a message to onTrueEvent if it matches currentWaitingMessageType,
 * or to onFalseEvent with its type otherwise. Subclasses set these three fields for each step.
 */
using System;
using UnityEngine;

public class TutorialMapBase : MonoBehaviour
{
    protected Action onTrueEvent;
    protected Action<int> onFalseEvent;
    protected bool isRunTutorial;

    /// <summary>
    /// -1 means no message is awaited. StopCheckingEvents sets it back to -1.
    /// </summary>
    protected int currentWaitingMessageType = -1;

    #region TUTORIAL METHODS

    protected void StartListeners()
    {
        // The GameObject's instance id tags every listener, so OnDestroy can remove them all
        // together.
        int id = this.gameObject.GetInstanceID();

        EventManager.ListenEvent((int)TutorialMessageType.OnSelectGround, () => { OnGetEventMessage((int)TutorialMessageType.OnSelectGround); }, id);
        EventManager.ListenEvent((int)TutorialMessageType.OnViewCancel, () => { OnGetEventMessage((int)TutorialMessageType.OnViewCancel); }, id);
        EventManager.ListenEvent((int)TutorialMessageType.OnViewConfirm, () => { OnGetEventMessage((int)TutorialMessageType.OnViewConfirm); }, id);

        EventManager.ListenEvent((int)TutorialMessageType.OnConfirmTower, () => { OnGetEventMessage((int)TutorialMessageType.OnConfirmTower); }, id);
        EventManager.ListenEvent((int)TutorialMessageType.OnStartWave, () => { OnGetEventMessage((int)TutorialMessageType.OnStartWave); }, id);
        EventManager.ListenEvent((int)TutorialMessageType.OnEnoughGold, () => { OnGetEventMessage((int)TutorialMessageType.OnEnoughGold); }, id);

        EventManager.ListenEvent((int)TutorialMessageType.OnUseSkill, () => { OnGetEventMessage((int)TutorialMessageType.OnUseSkill); }, id);
    }

    void OnDestroy()
    {
        int id = this.gameObject.GetInstanceID();
        EventManager.ClearListenerByObjID(id);

        // This swaps in empty handlers so later view calls do not reach the destroyed object.
        EventManager.SetGameViewHandler(new EmptyGameViewHandler(), (int)GameMap.Ingame);
        EventManager.SetGameViewHandlerNew(new EmptyGameViewHandlerNew(), (int)GameMap.Ingame);
    }

    void OnGetEventMessage(int messageType)
    {
        // While no tutorial is running, all messages are dropped.
        if (!isRunTutorial) return;

        if (messageType == currentWaitingMessageType)
        {
            if (onTrueEvent != null)
            {
                onTrueEvent();
            }
        }
        else 
        {
            if (onFalseEvent != null)
                onFalseEvent(messageType);
        }
    }

    protected void StopCheckingEvents()
    {
        currentWaitingMessageType = -1;
        onTrueEvent = null;
        onFalseEvent = null;
        // Clearing this flag stops all dispatch as well as the callbacks.
        isRunTutorial = false;
    }

    #endregion
}
