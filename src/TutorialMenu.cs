using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Drives the menu tutorial as a chain of steps. Each step sets one awaited message id plus a true
/// handler and optional false handler; any other id goes to the false handler, which may roll back
/// to an earlier step.
/// </summary>
public class TutorialMenu : MonoBehaviour {
	protected Action onTrueEvent;
	protected Action<int> onFalseEvent;
	/// <summary>
	/// -1 matches no listened id, so while it holds no true handler fires.
	/// </summary>
	protected int currentWaitingMessageType = -1;
	private bool isRunTutorial;
	public TutorialStep startTutStep = TutorialStep.Map1;
	private TutorialData data;

	public TutHands tutHands;

	void Start(){
		// Progress always starts from the Inspector value; nothing is loaded back here, so the
		// saved step is not used on start.
		data = new TutorialData ();
		data.CurTutStep = (int) startTutStep;
		StartListeners ();
		// Resume only arms the first wait; nothing shows until the awaited message arrives.
		ResumeTutorial ();
	}

	private void SaveTutorialDataProgress(){
		// Only logs; data.CurTutStep is kept in memory and lost when this object goes away.
		Debug.Log ("need: save tutorial progress data");
	}

	private void ResumeTutorial(){
		// Each case waits for a message before showing its hint, so a resumed step appears only
		// after that screen's event is raised.
		switch ((TutorialStep) data.CurTutStep) {
		case TutorialStep.NoTut:
			OnTutorialEnd ();
			break;

		case TutorialStep.Map1:
			currentWaitingMessageType = 20;
			onTrueEvent = () => {
				StartCoroutine(IEShowTutTapMap());
			};
			break;

		case TutorialStep.ShopTower1:
			currentWaitingMessageType = 21;
			onTrueEvent = () => {
				StartCoroutine(IEShowTutShopTower1());
			};
			onFalseEvent = null;
			break;

		case TutorialStep.NewTowerSlot:
			currentWaitingMessageType = 21;
			onTrueEvent = () => {
				StartCoroutine(IEShowTutTowerSlot());
			};
			onFalseEvent = null;
			break;

		// Map2 arms nothing, so a resumed tutorial at this step waits forever.
		case TutorialStep.Map2:
			break;

		case TutorialStep.ShopTower2:
			currentWaitingMessageType = 21;
			onTrueEvent = () => {
				StartCoroutine(IEShowTutShopTower2());
			};
			onFalseEvent = null;
			break;

		case TutorialStep.ShopWatchAds:
			currentWaitingMessageType = 24;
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
		// Every listener is registered with object id 0, so these cannot be cleared per object by
		// id.
		EventManager.ListenEvent (20, () => {OnGetEventMessage(20);}, 0);
		EventManager.ListenEvent (22, () => {OnGetEventMessage(22);}, 0);
		EventManager.ListenEvent (21, () => {OnGetEventMessage(21);}, 0);
		EventManager.ListenEvent (25, () => {OnGetEventMessage(25);}, 0);
		EventManager.ListenEvent (26, () => {OnGetEventMessage(26);}, 0);
		EventManager.ListenEvent (24, () => {OnGetEventMessage(24);}, 0);
		EventManager.ListenEvent (23, () => {OnGetEventMessage(23);}, 0);
		EventManager.ListenEvent (12, () => {OnGetEventMessage(12);}, 0);
		EventManager.ListenEvent (2, () => {OnGetEventMessage(2);}, 0);
		EventManager.ListenEvent (10, () => {OnGetEventMessage(10);}, 0);
		EventManager.ListenEvent (13, () => {OnGetEventMessage(13);}, 0);
		EventManager.ListenEvent (15, () => {OnGetEventMessage(15);}, 0);
		EventManager.ListenEvent (400, () => {OnGetEventMessage(400);}, 0);
		EventManager.ListenEvent (410, () => {OnGetEventMessage(410);}, 0);
		EventManager.ListenEvent (411, () => {OnGetEventMessage(411);}, 0);

		// Set after the listeners so no message is handled before the first wait is armed in
		// Start.
		isRunTutorial = true;
	}

	private void OnGetEventMessage(int messageType){
		if (!isRunTutorial)
			return;

		// A handler may replace currentWaitingMessageType, onTrueEvent and onFalseEvent while
		// running; the new values apply from the next message.
		if (messageType == currentWaitingMessageType) {
			if (onTrueEvent != null)
				onTrueEvent ();
		} else {
			if (onFalseEvent != null)
				onFalseEvent (messageType);
		}
	}

	protected void StopCheckingEvents(){
		// Resetting to -1 and nulling both handlers makes later messages no-ops even if
		// isRunTutorial were set again.
		currentWaitingMessageType = -1;

		onTrueEvent = null;
		onFalseEvent = null;

		isRunTutorial = false;
	}
	#endregion

	#region Tutorial Functions
	/// <summary>
	/// Empty; calls to it and UnlockButtonPlay have no effect.
	/// </summary>
	private void LockButtonPlay(){
	}

	private void UnlockButtonPlay(){
	}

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
	/// Uses the same hand object as ShowTutUnlockTowerPlasma.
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
		// Step waits for 21; the id 401 in the false branch is never registered in StartListeners,
		// so that branch is reached only if something else calls OnGetEventMessage.
		currentWaitingMessageType = 21;
		onTrueEvent = () => {
			tutHands.ChooseMap.SetActive(false);
			StartCoroutine(IEShowTutTapMonster());
		};
		onFalseEvent = (messageType) => {
			if(messageType == 401){
				tutHands.ChooseMap.SetActive(false);
				// Overrides the wait set by the just-started coroutine only until that coroutine
				// runs; StartCoroutine runs the body up to its first yield at once, so the
				// coroutine's own 21 is then replaced by 400.
				currentWaitingMessageType = 400; // need reset because on true has changed this value
				StartCoroutine(IEShowTutTapMap());
			}
		};
		yield return null;
	}

	IEnumerator IEShowTutUnlockTower1(){
		// cost gold to unlock tower 1
		Debug.Log ("Unlock tower 1");
		tutHands.UnlockTower.SetActive (true);
		// 50 is not registered in StartListeners, so the true handler here never runs from an
		// event.
		currentWaitingMessageType = 50;
		onTrueEvent = () => {
			tutHands.UnlockTower.SetActive(false);
			StartCoroutine(IEShowTutTapMonster());
		};
		onFalseEvent = (messageType) => {
			if(messageType == 411){
				tutHands.UnlockTower.SetActive(false);
				currentWaitingMessageType = 410; // need reset because on true has changed this value
				StartCoroutine(IEShowTutTapMap());
			}else if(messageType == 25){
				tutHands.UnlockTower.SetActive(false);
				RunInGameTutorial();
			}else if(messageType == 20){
				tutHands.UnlockTower.SetActive(false);
				StartCoroutine(IEShowTutTapMap());
			}
		};
		yield return null;
	}
	#endregion
	/// <summary>
	/// Pressing 25 skips straight to the in-game tutorial, and 20 rewinds to the map step.
	/// </summary>
	IEnumerator IEShowTutTapMonster(){
		Debug.Log ("Tap an alien demon to learn about it");
		ShowTutTapMonster();

		currentWaitingMessageType = 22;
		onTrueEvent = delegate {
			HideTutTapMonster();
			StartCoroutine(IEShowTutTapPlayStartGame());
		};
		onFalseEvent = delegate(int messageType) {
			if(messageType == 25){
				HideTutTapMonster();
				RunInGameTutorial();
			}else if(messageType == 20){
				HideTutTapMonster();
				StartCoroutine(IEShowTutTapMap());
			}
		};
		yield return null;
	}

	IEnumerator IEShowTutTapPlayStartGame(){
		Debug.Log ("Tap button PLAY to start");
		ShowTutTapPlayStartGame ();

		currentWaitingMessageType = 15;
		onTrueEvent = () => {
			HideTutTapPlayStartGame();
			RunInGameTutorial();
		};
		onFalseEvent = (messageType) => {
			if(messageType == 20){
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

		// From here a 20 does not restart the step at once: it waits for 21 and then reshows the
		// shop hand.
		currentWaitingMessageType = 24;
		onTrueEvent = () => {
			HideTutShopTower();
			StartCoroutine(IEShowTutUnlockTowerPlasma());
		};

		onFalseEvent = (messageType) => {
			if(messageType == 20){
				HideTutShopTower();
				currentWaitingMessageType = 21;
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

		currentWaitingMessageType = 12;
		onTrueEvent = () => {
			HideTutUnlockTowerPlasma();
			// Progress is marked before moving on, so a resume lands on the tower-slot step and
			// skips the back-button hint.
			data.CurTutStep = (int) TutorialStep.NewTowerSlot;
			SaveTutorialDataProgress();
			StartCoroutine(IEShowTutShopBack());
		};
		onFalseEvent = null;
		yield return null;
	}

	IEnumerator IEShowTutShopBack(){
		ShowTutShopBack ();

		currentWaitingMessageType = 21;
		onTrueEvent = () => {
			HideTutShopBack();
			StartCoroutine(IEShowTutTowerSlot());
		};
		onFalseEvent = null;
		yield return null;
	}
	#endregion Tutorial Step - shop 1


	#region Tutorial Step - New tower slot
	/// <summary>
	/// Also reached from ResumeTutorial at NewTowerSlot after a 21.
	/// </summary>
	IEnumerator IEShowTutTowerSlot(){ // tutorial tower slot
		Debug.Log ("A new tower slot granted.");
		ShowTutTowerSlot ();
		LockButtonPlay ();

		currentWaitingMessageType = 23;
		onTrueEvent = () => {
			HideTutTowerSlot();
			StartCoroutine(IEShowTutTowerSlotChoose());
		};
		onFalseEvent = (messageType) => {
			if(messageType == 20){
				HideTutTowerSlot();
				currentWaitingMessageType = 21;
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
		// The wait is set before the hand is shown; the order has no effect because
		// ShowTutTowerSlotChoose raises no message.
		currentWaitingMessageType = 2;

		ShowTutTowerSlotChoose ();

		onTrueEvent = () => {
			HideTutTowerSlotChoose();
			StartCoroutine(IEShowTutTowerSlotAccept());
		};
		// Any message other than 2 rolls back: the hand hides and the slot step restarts after the
		// next 21.
		onFalseEvent = (messageType) => { // if not click on select tower -> back to prev step
			HideTutTowerSlotChoose();
			currentWaitingMessageType = 21;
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

		currentWaitingMessageType = 10;
		// registe on true: tut step 3 -> button accept clicked
		onTrueEvent = () => {
			HideTutTowerSlotAccept(); // step 3
			// Saved as Map2, whose resume case arms nothing.
			data.CurTutStep = (int) TutorialStep.Map2; // step 4 
			SaveTutorialDataProgress();

			// event: click play start -> hide UI then run tutorial in game
			currentWaitingMessageType = 25;
			onTrueEvent = () => {
				RunInGameTutorial();
			};
			onFalseEvent = null;

			UnlockButtonPlay();
		};
		// registe on false: tut step 3 -> click other button (not accept)
		onFalseEvent = (messageType) => {
			// A repeat 2 (choosing another tower) keeps this step; any other message rolls back to
			// the slot step via 21.
			if(messageType != 2){
				currentWaitingMessageType = 21;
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

		currentWaitingMessageType = 24;
		onTrueEvent = delegate {
			HideTutShopTower();
			StartCoroutine(IEShowTutUnlockTowerPlasma2());
		};
		onFalseEvent = delegate(int messageType) {
			if(messageType == 20){
				HideTutShopTower();
				currentWaitingMessageType = 21;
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

		currentWaitingMessageType = 12;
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
		currentWaitingMessageType = 13;
		onTrueEvent = () => {
			HideTutShopWatchAds();
			// Marked done before the final 21, so a resume ends the tutorial at once through the
			// NoTut case.
			data.CurTutStep = (int) TutorialStep.NoTut;
			SaveTutorialDataProgress();
			currentWaitingMessageType = 21;
			onTrueEvent = () => {
				OnTutorialEnd();
			};
			onFalseEvent = null;
		};
		// Any other message hides the hand and reshows this step after the next 24.
		onFalseEvent = (messageType) => {
			HideTutShopWatchAds();
			currentWaitingMessageType = 24;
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
		// All three end states just stop event handling; the tutorial is not resumed by this class
		// afterwards.
		StopCheckingEvents ();
	}

	private void PauseTutorial(){
		StopCheckingEvents ();
	}

	private void OnTutorialEnd(){
		StopCheckingEvents ();
	}
	#endregion
}
