/*
 * Runs a step-by-step menu tutorial as an event-driven state machine. Start seeds a TutorialData
 * with the inspector's start step, registers one EventManager listener per UI or tap message, and
 * lets ResumeTutorial pick the message that opens the saved step. All incoming messages pass
 * through OnGetEventMessage. It calls onTrueEvent when the message matches
 * currentWaitingMessageType and onFalseEvent otherwise, so these three fields together are the
 * current step. Each step coroutine shows one hand object on tutHands, then replaces all three
 * fields so its handlers chain to the next step. Checkpoint steps write data.CurTutStep, and
 * StopCheckingEvents ends everything by clearing the fields and the run flag.
 */
using UnityEngine;
using System.Collections;
using System;

public class TutorialMenu : MonoBehaviour {
	/// <summary>
	/// Handler for the awaited message; steps replace it while it is running, which is harmless
	/// because the delegate being invoked is already loaded.
	/// </summary>
	protected Action onTrueEvent;
	/// <summary>
	/// Handler for any other listened message, given that message's type so a step can react to
	/// specific detours such as returning to map selection.
	/// </summary>
	protected Action<int> onFalseEvent;
	/// <summary>
	/// The one message type that currently counts as progress; set together with both handlers by
	/// every step.
	/// </summary>
	protected int currentWaitingMessageType = TDMessageType.NULL_TYPE;
	/// <summary>
	/// Gate checked before any dispatch; true only between StartListeners and StopCheckingEvents.
	/// </summary>
	private bool isRunTutorial;
	/// <summary>
	/// Inspector-chosen step to start from, stored as an int in data.CurTutStep by Start.
	/// </summary>
	public TutorialStep startTutStep = TutorialStep.Map1;
	private TutorialData data;

	public TutHands tutHands;

	void Start(){
		// StartListeners must run before ResumeTutorial: it sets isRunTutorial to true, and for
		// NoTut ResumeTutorial clears it again through OnTutorialEnd; reversed, a finished
		// tutorial would be switched back on.
		data = new TutorialData ();
		data.CurTutStep = (int) startTutStep;
		StartListeners ();
		ResumeTutorial ();
	}

	private void SaveTutorialDataProgress(){
		Debug.Log ("need: save tutorial progress data");
	}

	private void ResumeTutorial(){
		// Maps a checkpoint step to the message that should reopen it, e.g. ShopTower1 waits for
		// UI_PRE_GAME and only then starts IEShowTutShopTower1. Steps without a case leave both
		// handlers null, so no message does anything.
		switch ((TutorialStep) data.CurTutStep) {
		case TutorialStep.NoTut:
			OnTutorialEnd ();
			break;

		case TutorialStep.Map1:
			currentWaitingMessageType = TDMessageType.UI_CHOOSE_MAP;
			onTrueEvent = () => {
				StartCoroutine(IEShowTutTapMap());
			};
			break;

		case TutorialStep.ShopTower1:
			currentWaitingMessageType = TDMessageType.UI_PRE_GAME;
			onTrueEvent = () => {
				StartCoroutine(IEShowTutShopTower1());
			};
			onFalseEvent = null;
			break;

		case TutorialStep.NewTowerSlot:
			currentWaitingMessageType = TDMessageType.UI_PRE_GAME;
			onTrueEvent = () => {
				StartCoroutine(IEShowTutTowerSlot());
			};
			onFalseEvent = null;
			break;

		case TutorialStep.Map2:
			break;

		case TutorialStep.ShopTower2:
			currentWaitingMessageType = TDMessageType.UI_PRE_GAME;
			onTrueEvent = () => {
				StartCoroutine(IEShowTutShopTower2());
			};
			onFalseEvent = null;
			break;

		case TutorialStep.ShopWatchAds:
			currentWaitingMessageType = TDMessageType.UI_TOWER_SHOP;
			onTrueEvent = () => {
				StartCoroutine(IEShowTutShopWatchAds());
			};
			onFalseEvent = null;
			break;

		default:
			break;
		}
	}

	#region Listeners
	protected void StartListeners(){
		// Each lambda captures its own constant, so OnGetEventMessage learns which message arrived
		// even though listeners take no arguments.
		EventManager.ListenEvent (TDMessageType.UI_CHOOSE_MAP, () => {OnGetEventMessage(TDMessageType.UI_CHOOSE_MAP);}, 0);
		EventManager.ListenEvent (TDMessageType.UI_MONSTER_INFO, () => {OnGetEventMessage(TDMessageType.UI_MONSTER_INFO);}, 0);
		EventManager.ListenEvent (TDMessageType.UI_PRE_GAME, () => {OnGetEventMessage(TDMessageType.UI_PRE_GAME);}, 0);
		EventManager.ListenEvent (TDMessageType.UI_IN_GAME, () => {OnGetEventMessage(TDMessageType.UI_IN_GAME);}, 0);
		EventManager.ListenEvent (TDMessageType.UI_GAME_OVER, () => {OnGetEventMessage(TDMessageType.UI_GAME_OVER);}, 0);
		EventManager.ListenEvent (TDMessageType.UI_TOWER_SHOP, () => {OnGetEventMessage(TDMessageType.UI_TOWER_SHOP);}, 0);
		EventManager.ListenEvent (TDMessageType.UI_TOWER_SLOT, () => {OnGetEventMessage(TDMessageType.UI_TOWER_SLOT);}, 0);
		EventManager.ListenEvent (TDMessageType.TAP_BUY, () => {OnGetEventMessage(TDMessageType.TAP_BUY);}, 0);
		EventManager.ListenEvent (TDMessageType.TAP_TOWER, () => {OnGetEventMessage(TDMessageType.TAP_TOWER);}, 0);
		EventManager.ListenEvent (TDMessageType.TAP_OK, () => {OnGetEventMessage(TDMessageType.TAP_OK);}, 0);
		EventManager.ListenEvent (TDMessageType.TAP_WATCH_ADS, () => {OnGetEventMessage(TDMessageType.TAP_WATCH_ADS);}, 0);
		EventManager.ListenEvent (TDMessageType.TAP_PLAY_START, () => {OnGetEventMessage(TDMessageType.TAP_PLAY_START);}, 0);
		EventManager.ListenEvent (TDMessageType.VIEW_MAP_1, () => {OnGetEventMessage(TDMessageType.VIEW_MAP_1);}, 0);
		EventManager.ListenEvent (TDMessageType.VIEW_TOWER_1, () => {OnGetEventMessage(TDMessageType.VIEW_TOWER_1);}, 0);
		EventManager.ListenEvent (TDMessageType.CHANGE_VIEW_TOWER, () => {OnGetEventMessage(TDMessageType.CHANGE_VIEW_TOWER);}, 0);

		isRunTutorial = true;
	}

	/// <summary>
	/// Example: while waiting for UI_TOWER_SHOP, an arriving TAP_BUY goes to onFalseEvent(TAP_BUY);
	/// with a null handler the message is simply dropped.
	/// </summary>
	private void OnGetEventMessage(int messageType){
		if (!isRunTutorial)
			return;

		if (messageType == currentWaitingMessageType) {
			if (onTrueEvent != null)
				onTrueEvent ();
		} else {
			if (onFalseEvent != null)
				onFalseEvent (messageType);
		}
	}

	protected void StopCheckingEvents(){
		// Resets all three step fields so no old handler can fire, then closes the gate.
		currentWaitingMessageType = TDMessageType.NULL_TYPE;

		onTrueEvent = null;
		onFalseEvent = null;

		isRunTutorial = false;
	}
	#endregion

	#region Tutorial Functions
	private void LockButtonPlay(){
	}

	private void UnlockButtonPlay(){
	}

	/// <summary>
	/// Each Show/Hide pair toggles one hand object; a step shows its hand on entry and its handlers
	/// hide it before leaving.
	/// </summary>
	private void ShowTutTapMonster(){
		tutHands.MonsterInfo.SetActive (true);
	}

	private void HideTutTapMonster(){
		tutHands.MonsterInfo.SetActive (false);
	}

	private void ShowTutTapPlayStartGame(){
		tutHands.PlayStartGame.SetActive (true);
	}

	private void HideTutTapPlayStartGame(){
		tutHands.PlayStartGame.SetActive (false);
	}

	private void ShowTutShopTower(){
		tutHands.Shop.SetActive (true);
	}

	private void HideTutShopTower(){
		tutHands.Shop.SetActive (false);
	}

	private void ShowTutShopBack(){
		tutHands.ShopBack.SetActive (true);
	}

	private void HideTutShopBack(){
		tutHands.ShopBack.SetActive (false);
	}

	private void ShowTutUnlockTowerPlasma(){
		tutHands.ShopUnlockTower.SetActive (true);
	}

	private void HideTutUnlockTowerPlasma(){
		tutHands.ShopUnlockTower.SetActive (false);
	}

	private void ShowTutTowerSlot(){
		tutHands.TowerSlot.SetActive (true);
	}

	private void HideTutTowerSlot(){
		tutHands.TowerSlot.SetActive (false);
	}

	private void ShowTutTowerSlotChoose(){
		tutHands.TowerChoose.SetActive (true);
	}

	private void HideTutTowerSlotChoose(){
		tutHands.TowerChoose.SetActive (false);
	}

	private void ShowTutTowerSlotAccept(){
		tutHands.TowerSlotAccept.SetActive (true);
	}

	private void HideTutTowerSlotAccept(){
		tutHands.TowerSlotAccept.SetActive (false);
	}

	/// <summary>
	/// Uses the same ShopUnlockTower object as the first unlock step.
	/// </summary>
	private void ShowTutUnlockTowerPlasma2(){
		tutHands.ShopUnlockTower.SetActive (true);
	}

	private void HideTutUnlockTowerPlasma2(){
		tutHands.ShopUnlockTower.SetActive (false);
	}

	private void ShowTutShopWatchAds(){
		tutHands.ShopWatchAds.SetActive (true);
	}

	private void HideTutShopWatchAds(){
		tutHands.ShopWatchAds.SetActive (false);
	}

	#endregion


	#region Tutorial Steps
	// ------------------------------------ tutorial step ------------------------------------
	IEnumerator IEShowTutTapMap(){
		Debug.Log("Tap on map or click button PLAY");
		tutHands.ChooseMap.SetActive (true);
		// Waiting for UI_PRE_GAME means the map was picked; the hand is hidden and the
		// monster-info step follows.
		currentWaitingMessageType = TDMessageType.UI_PRE_GAME;
		onTrueEvent = () => {
			tutHands.ChooseMap.SetActive(false);
			StartCoroutine(IEShowTutTapMonster());
		};
		onFalseEvent = (messageType) => {
			if(messageType == TDMessageType.CHANGE_VIEW_MAP){
				tutHands.ChooseMap.SetActive(false);
				currentWaitingMessageType = TDMessageType.VIEW_MAP_1; // need reset because on true has changed this value
				StartCoroutine(IEShowTutTapMap());
			}
		};
		// StartCoroutine runs everything above this yield at once, so the new handlers are in
		// place before the handler that started the coroutine returns.
		yield return null;
	}

	IEnumerator IEShowTutUnlockTower1(){
		// cost gold to unlock tower 1
		Debug.Log ("Unlock tower 1");
		tutHands.UnlockTower.SetActive (true);
		// Detours: CHANGE_VIEW_TOWER or UI_CHOOSE_MAP go back to the map step, and UI_IN_GAME ends
		// checking through RunInGameTutorial.
		currentWaitingMessageType = TDMessageType.UNLOCK_TOWER;
		onTrueEvent = () => {
			tutHands.UnlockTower.SetActive(false);
			StartCoroutine(IEShowTutTapMonster());
		};
		onFalseEvent = (messageType) => {
			if(messageType == TDMessageType.CHANGE_VIEW_TOWER){
				tutHands.UnlockTower.SetActive(false);
				currentWaitingMessageType = TDMessageType.VIEW_TOWER_1; // need reset because on true has changed this value
				StartCoroutine(IEShowTutTapMap());
			}else if(messageType == TDMessageType.UI_IN_GAME){
				tutHands.UnlockTower.SetActive(false);
				RunInGameTutorial();
			}else if(messageType == TDMessageType.UI_CHOOSE_MAP){
				tutHands.UnlockTower.SetActive(false);
				StartCoroutine(IEShowTutTapMap());
			}
		};
		yield return null;
	}
	#endregion
	IEnumerator IEShowTutTapMonster(){
		Debug.Log ("Tap an alien demon to learn about it");
		ShowTutTapMonster();

		// Reaching the game (UI_IN_GAME) skips the rest and stops checking; returning to map
		// selection restarts the map step.
		currentWaitingMessageType = TDMessageType.UI_MONSTER_INFO;
		onTrueEvent = delegate {
			HideTutTapMonster();
			StartCoroutine(IEShowTutTapPlayStartGame());
		};
		onFalseEvent = delegate(int messageType) {
			if(messageType == TDMessageType.UI_IN_GAME){
				HideTutTapMonster();
				RunInGameTutorial();
			}else if(messageType == TDMessageType.UI_CHOOSE_MAP){
				HideTutTapMonster();
				StartCoroutine(IEShowTutTapMap());
			}
		};
		yield return null;
	}

	IEnumerator IEShowTutTapPlayStartGame(){
		Debug.Log ("Tap button PLAY to start");
		ShowTutTapPlayStartGame ();

		// Tapping PLAY is the last menu step of this branch; RunInGameTutorial then stops all
		// checking.
		currentWaitingMessageType = TDMessageType.TAP_PLAY_START;
		onTrueEvent = () => {
			HideTutTapPlayStartGame();
			RunInGameTutorial();
		};
		onFalseEvent = (messageType) => {
			if(messageType == TDMessageType.UI_CHOOSE_MAP){
				HideTutTapPlayStartGame();
				StartCoroutine(IEShowTutTapMap());
			}
		};
		yield return null;
	}

	#region Tutorial Step - Shop tower 1
	IEnumerator IEShowTutShopTower1(){
		Debug.Log ("Click shop button to unlock new tower");
		ShowTutShopTower ();

		currentWaitingMessageType = TDMessageType.UI_TOWER_SHOP;
		onTrueEvent = () => {
			HideTutShopTower();
			StartCoroutine(IEShowTutUnlockTowerPlasma());
		};

		// Leaving to map selection parks the step: the hand is hidden and nothing happens until
		// UI_PRE_GAME re-enters this same step. The tower-slot and second-shop steps repeat this
		// pattern.
		onFalseEvent = (messageType) => {
			if(messageType == TDMessageType.UI_CHOOSE_MAP){
				HideTutShopTower();
				currentWaitingMessageType = TDMessageType.UI_PRE_GAME;
				onTrueEvent = () => {
					StartCoroutine(IEShowTutShopTower1());
				};
				onFalseEvent = null;
			}
		};
		yield return null;
	}

	IEnumerator IEShowTutUnlockTowerPlasma(){
		Debug.Log ("Welcome to the Shop. This’s the place where you can unlock or upgrade towers. To get started, we have a small gift for you.");
		ShowTutUnlockTowerPlasma ();

		// With onFalseEvent null, only TAP_BUY moves on; other messages are ignored while the hand
		// stays shown.
		currentWaitingMessageType = TDMessageType.TAP_BUY;
		onTrueEvent = () => {
			HideTutUnlockTowerPlasma();
			// Checkpoint written before moving on, so a resume from this data starts at the tower
			// slot step, which ResumeTutorial opens on UI_PRE_GAME.
			data.CurTutStep = (int) TutorialStep.NewTowerSlot;
			SaveTutorialDataProgress();
			StartCoroutine(IEShowTutShopBack());
		};
		onFalseEvent = null;
		yield return null;
	}

	IEnumerator IEShowTutShopBack(){
		ShowTutShopBack ();

		// UI_PRE_GAME here marks leaving the shop; only then does the tower slot hint appear.
		currentWaitingMessageType = TDMessageType.UI_PRE_GAME;
		onTrueEvent = () => {
			HideTutShopBack();
			StartCoroutine(IEShowTutTowerSlot());
		};
		onFalseEvent = null;
		yield return null;
	}
	#endregion Tutorial Step - shop 1


	#region Tutorial Step - New tower slot
	IEnumerator IEShowTutTowerSlot(){ // tutorial tower slot
		Debug.Log ("A new tower slot granted.");
		ShowTutTowerSlot ();
		LockButtonPlay ();

		// Opening the slot UI advances; returning to map selection parks the step until
		// UI_PRE_GAME.
		currentWaitingMessageType = TDMessageType.UI_TOWER_SLOT;
		onTrueEvent = () => {
			HideTutTowerSlot();
			StartCoroutine(IEShowTutTowerSlotChoose());
		};
		onFalseEvent = (messageType) => {
			if(messageType == TDMessageType.UI_CHOOSE_MAP){
				HideTutTowerSlot();
				currentWaitingMessageType = TDMessageType.UI_PRE_GAME;
				onTrueEvent = () => {
					StartCoroutine(IEShowTutTowerSlot());
				};
				onFalseEvent = null;
			}
		};
		yield return null;
	}

	IEnumerator IEShowTutTowerSlotChoose(){ // step 2 ~ choose tower
		Debug.Log ("Tap vao tower di, dkmm !!!");
		// Order against the hand display does not matter, as no message can arrive while this code
		// runs.
		currentWaitingMessageType = TDMessageType.TAP_TOWER;

		ShowTutTowerSlotChoose ();

		onTrueEvent = () => {
			HideTutTowerSlotChoose();
			StartCoroutine(IEShowTutTowerSlotAccept());
		};
		// Any message other than TAP_TOWER undoes progress: the step waits for UI_PRE_GAME and
		// then restarts from the tower slot step.
		onFalseEvent = (messageType) => { // if not click on select tower -> back to prev step
			HideTutTowerSlotChoose();
			currentWaitingMessageType = TDMessageType.UI_PRE_GAME;
			onTrueEvent = () => {
				StartCoroutine(IEShowTutTowerSlot());
			};
			onFalseEvent = null;
		};
		yield return null;
	}


	IEnumerator IEShowTutTowerSlotAccept(){ // step 3 ~ ok
		Debug.Log ("Tap nut ok di, dkmm !!!");
		ShowTutTowerSlotAccept ();

		currentWaitingMessageType = TDMessageType.TAP_OK;
		// registe on true: tut step 3 -> button accept clicked
		onTrueEvent = () => {
			HideTutTowerSlotAccept(); // step 3
			// Checkpoint Map2 is saved, and the step then waits for UI_IN_GAME, where checking
			// stops.
			data.CurTutStep = (int) TutorialStep.Map2; // step 4 
			SaveTutorialDataProgress();

			// event: click play start -> hide UI then run tutorial in game
			currentWaitingMessageType = TDMessageType.UI_IN_GAME;
			onTrueEvent = () => {
				RunInGameTutorial();
			};
			onFalseEvent = null;

			UnlockButtonPlay();
		};
		// registe on false: tut step 3 -> click other button (not accept)
		onFalseEvent = (messageType) => {
			// A repeated TAP_TOWER is ignored so the player can re-pick a tower; any other message
			// falls back to the tower slot step on the next UI_PRE_GAME.
			if(messageType != TDMessageType.TAP_TOWER){
				currentWaitingMessageType = TDMessageType.UI_PRE_GAME;
				onTrueEvent = () => {
					StartCoroutine(IEShowTutTowerSlot());
				};
				onFalseEvent = null;
			}
		};
		yield return null;
	}

	#endregion Tutorial Step - New tower slot
	#region Tutorial Step - shop tower 2
	IEnumerator IEShowTutShopTower2(){
		Debug.Log ("Click shop button to unlock new tower");
		ShowTutShopTower ();

		// Same flow as the first shop step, but leading to the second unlock step.
		currentWaitingMessageType = TDMessageType.UI_TOWER_SHOP;
		onTrueEvent = delegate {
			HideTutShopTower();
			StartCoroutine(IEShowTutUnlockTowerPlasma2());
		};
		onFalseEvent = delegate(int messageType) {
			if(messageType == TDMessageType.UI_CHOOSE_MAP){
				HideTutShopTower();
				currentWaitingMessageType = TDMessageType.UI_PRE_GAME;
				onTrueEvent = () => {
					StartCoroutine(IEShowTutShopTower2());
				};
				onFalseEvent = null;
			}
		};
		yield return null;
	}

	IEnumerator IEShowTutUnlockTowerPlasma2(){
		Debug.Log("Use diamonds to purchase items.");
		ShowTutUnlockTowerPlasma2();

		// Buying saves ShopWatchAds, the step ResumeTutorial reopens on UI_TOWER_SHOP.
		currentWaitingMessageType = TDMessageType.TAP_BUY;
		onTrueEvent = () => {
			HideTutUnlockTowerPlasma2();
			data.CurTutStep = (int) TutorialStep.ShopWatchAds;
			SaveTutorialDataProgress();
			StartCoroutine(IEShowTutShopWatchAds());
		};
		onFalseEvent = null;
		yield return null;
	}

	IEnumerator IEShowTutShopWatchAds(){
		Debug.Log ("Free diamonds.");
		ShowTutShopWatchAds ();
		currentWaitingMessageType = TDMessageType.TAP_WATCH_ADS;
		onTrueEvent = () => {
			HideTutShopWatchAds();
			// NoTut is saved as soon as the ad button is tapped; the remaining wait for
			// UI_PRE_GAME only triggers OnTutorialEnd.
			data.CurTutStep = (int) TutorialStep.NoTut;
			SaveTutorialDataProgress();
			currentWaitingMessageType = TDMessageType.UI_PRE_GAME;
			onTrueEvent = () => {
				OnTutorialEnd();
			};
			onFalseEvent = null;
		};
		onFalseEvent = (messageType) => {
			// Any other message hides the hand and waits for the shop to reopen, then shows this
			// step again.
			HideTutShopWatchAds();
			currentWaitingMessageType = TDMessageType.UI_TOWER_SHOP;
			onTrueEvent = () => {
				StartCoroutine(IEShowTutShopWatchAds());
			};
			onFalseEvent = null;
		};
		yield return null;
	}
	#endregion Tutorial Step - shop tower 2
	#region Tutorial - in game
	// ------------------------------------ end tutorial step ------------------------------------
	private void RunInGameTutorial(){
		// Stops all checking; every in-game hand-off ends the menu tutorial this way.
		StopCheckingEvents ();
	}

	private void PauseTutorial(){
		StopCheckingEvents ();
	}

	/// <summary>
	/// Also reached from ResumeTutorial when the saved step is NoTut, so listeners stay registered
	/// but never dispatch.
	/// </summary>
	private void OnTutorialEnd(){
		StopCheckingEvents ();
	}
	#endregion
}
