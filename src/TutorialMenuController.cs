using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Second tutorial driver that keeps its step in PlayerPrefs under KeySaveTutorialProgress and
/// reacts to direct calls from menu screens plus messages 500 to 502.
/// </summary>
public class TutorialMenuController : MonoBehaviour, IView {
	public const string KeySaveTutorialProgress = "TutorialProgressSavedTC";
	// index saved in PlayerPrefs
	public TutorialMenuStep firstStep;
	private TutorialMenuStep _curStep = TutorialMenuStep.NoTut;
	private TutorialMenuStep _lastStep = TutorialMenuStep.NoTut;

	[Header("Elements")]
	public GameObject ObjNoteTut;
	public Text textNoteTut;
	public TutMenuHands hands;
	public TutMenuNote notes;
	public GameObject[] canvasObjs; // all canvas will be closed when tut finished

	Action _hideLastTut; // action that be removed after show tut
	private int currentWaitingMessageType = TDMessageType.NULL_TYPE;
	private Action onTrueEvent;
	private bool isRunTutorial;

	/// <summary>
	/// Must register as the GameMenu view before children and other objects use it in their Start.
	/// </summary>
	void Awake(){ // remember that: in the children objects such as: image, slider, ..., it must AWAKE before this parent
		EventManager.SetViewHandler (this, ViewType.GameMenu);
	}

	void Start () { // this too :(
		LoadData (); // load options
		StartListeners(); // add Listeners for sound effect
	}

	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus)
			SaveData();
	}

	void OnApplicationQuit() {
		SaveData();
	}

	void OnDestroy(){
		SaveData (); // save options
		StopListeners();
		// Swaps in an empty handler so later calls through EventManager do not reach this
		// destroyed object.
		EventManager.SetViewHandler (new EmptyMenuViewHandler (), ViewType.GameMenu); // if you dont do this :'(
	}

	/*called when done tutorial*/
	private void ShutDownAllCanvas (){
		for (int i = 0; i < canvasObjs.Length; i++)
			canvasObjs [i].SetActive (false);
	}

	/*load saved tutorial progress*/
	private void LoadData(){
		// With no saved value, 0 is read and cast straight to the enum.
		_curStep = (TutorialMenuStep)PlayerPrefs.GetInt (KeySaveTutorialProgress, 0);
		// _lastStep is set but not read anywhere in this class.
		_lastStep = TutorialMenuStep.UnlockTower1;

		// Steps ordered before NoTut keep the tutorial running; a saved NoTut
		// turns it off and closes all canvases.
		if (_curStep < TutorialMenuStep.NoTut)
			isRunTutorial = true;
		else{
			isRunTutorial = false;
			StopListeners();
			ShutDownAllCanvas();
		}
	}

	/*save current tutorial progress*/
	private void SaveData(){
		PlayerPrefs.SetInt (KeySaveTutorialProgress, (int)_curStep);
		PlayerPrefs.Save ();
	}
		

	#region Listeners
	protected void StartListeners(){
		// Listeners use this object's instance id so StopListeners can remove just these.
		int instanceID = gameObject.GetInstanceID ();
		EventManager.ListenEvent (TDMessageType.CHOOSE_MAP, () => {OnGetEventMessage(TDMessageType.CHOOSE_MAP);}, instanceID);
		EventManager.ListenEvent (TDMessageType.START_PLAY, () => {OnGetEventMessage(TDMessageType.START_PLAY);}, instanceID);
		EventManager.ListenEvent (TDMessageType.BACK, () => {OnGetEventMessage(TDMessageType.BACK);}, instanceID);

	}

	protected void StopListeners(){
		EventManager.ClearListenerByObjID (gameObject.GetInstanceID());
	}

	private void OnGetEventMessage(int messageType){
		if (!isRunTutorial)
			return;
		
		if (messageType == currentWaitingMessageType) {
			if (onTrueEvent != null)
				onTrueEvent ();
		}
		// BACK always hides the current hint, also after a true handler for BACK has run.
		if (messageType == TDMessageType.BACK)
			HideLastTut ();
	}

	protected void StopCheckingEvents(){
		currentWaitingMessageType = TDMessageType.NULL_TYPE;

		onTrueEvent = null;

		isRunTutorial = false;
	}
	#endregion

	#region Functions
	private void ShowNoteTut (string content){
		ObjNoteTut.SetActive (true);
		textNoteTut.text = content;
	}

	/*hide last tut in upper frame*/
	private void HideLastTut(){
		// Cleared after calling so each hide action runs once.
		if (_hideLastTut != null) {
			_hideLastTut ();
			_hideLastTut = null;
		}

		if (ObjNoteTut != null && ObjNoteTut.activeSelf)
			ObjNoteTut.SetActive (false);
	}
	#endregion

	#region Interacts between game and tutorial
	public void ChooseMap(int map){
		// in progress: tap map -> play but playing for the first time, play times >= 2 so skip this tut
		HideLastTut ();
		// Going back and choosing map 2 again turns PlayMap2 back into DoneMap1 so the map 2 step
		// can run again.
		if (_curStep == TutorialMenuStep.PlayMap2)
			_curStep = TutorialMenuStep.DoneMap1; // in case go back -> click map 2 again

		// Uses the enum order: every step up to PlayMap1 counts as not yet played map 1.
		if (_curStep <= TutorialMenuStep.PlayMap1 && map == 1) {
			hands.ChooseMap.SetActive (true);
			currentWaitingMessageType = TDMessageType.CHOOSE_MAP;
			_hideLastTut = () => { hands.ChooseMap.SetActive (false); };
			onTrueEvent = () => {
				HideLastTut ();
				_curStep = TutorialMenuStep.PlayMap1; // if play success this tut will be call auto
				FindObjectOfType<MapConfirmControllerNew>().PlayDirectly();
			};
		} else if (_curStep == TutorialMenuStep.DoneMap1 && map == 2) {
			// choose map 2
			currentWaitingMessageType = TDMessageType.CHOOSE_MAP;
			onTrueEvent = () => {
				HideLastTut ();
				_curStep = TutorialMenuStep.PlayMap2;// if play success this step will be call auto
			};
		}
		else {// not to show tut -> reset two these things
			// Clears a stale wait so a CHOOSE_MAP raised for another map cannot fire the previous
			// handler.
			currentWaitingMessageType = TDMessageType.NULL_TYPE;
			onTrueEvent = null;
		}
	}

	public void InfoMonster(){
		if (_curStep == TutorialMenuStep.ViewMonsterInfo) { // done monster info start wating start map 1
			HideLastTut ();
			_curStep = TutorialMenuStep.Play;
			hands.PlayStartGame.SetActive (true);
			_hideLastTut = () => { hands.PlayStartGame.SetActive (false); };

			currentWaitingMessageType = TDMessageType.START_PLAY;
			ShowNoteTut(notes.PlayButtonInfo);
			onTrueEvent = () => {
				HideLastTut ();
				currentWaitingMessageType = TDMessageType.NULL_TYPE;
				_curStep = TutorialMenuStep.PlayMap1;
				// Saves at once, unlike ConfirmMap's Play branch, which only changes _curStep in
				// memory.
				SaveData();
			};
		}
	}

	public void InfoTower(){
		// in progress: choose tower -> view tower info
		if (_curStep == TutorialMenuStep.ViewTowerInfo) {
			HideLastTut ();
			_curStep = TutorialMenuStep.ViewMonsterInfo;
			hands.MonsterInfo.SetActive (true);
			_hideLastTut = () => { hands.MonsterInfo.SetActive (false); };
			ShowNoteTut(notes.MonsterInfo);
		}
	}

	public void Setting(){
		if (!isRunTutorial)
			return;
		
		HideLastTut ();
	}

	public void ShopTowerLock(int tower){
		// progress: -> enter shop -> show tower 1 and note this
		if (!isRunTutorial)
			return;
		
		// Leaving the shop on these steps hides the hint before a new one may be shown.
		switch (_curStep) {
		case TutorialMenuStep.UnlockTower1:
		case TutorialMenuStep.SelectTowerToSlot1:
			HideLastTut ();
			break;
		}

		if (_curStep == TutorialMenuStep.UnlockTower1 && tower == 1) {
			hands.UnlockTower.SetActive (true);
			_hideLastTut = () => { hands.UnlockTower.SetActive (false); };
			ShowNoteTut(notes.UnlockTower);
		}
	}

	public void ShopTowerSelected(int tower){
		// in progress: choose tower 1 applyed -> view tower info
		if (!isRunTutorial)
			return;
		
		if (_curStep == TutorialMenuStep.SelectTowerToSlot1 && tower == 1) {
			HideLastTut ();
			_curStep = TutorialMenuStep.ViewTowerInfo;
			hands.TowerInfo.SetActive (true);
			_hideLastTut = () => { hands.TowerInfo.SetActive (false); };
			ShowNoteTut(notes.TowerInfo);
		} 
		// select tower 2 -> rest
		else if (_curStep == TutorialMenuStep.SelectTowerToSlot2 && tower == 2) {
			HideLastTut ();
			// Finishing tower 2 saves NoTut and stops all waits; LoadData then keeps the tutorial
			// off.
			_curStep = TutorialMenuStep.NoTut;
			SaveData ();
			isRunTutorial = false;
			StopCheckingEvents ();
		}
	}

	public void ShopTowerUnselect(int tower){
		// in progress: choose tower 1 unselect -> tut select tower
		if (!isRunTutorial)
			return;
		
		if (_curStep == TutorialMenuStep.UnlockTower1 && tower == 1) {
			// done show unlock tower 1 -> go to steps that shop can be open freely = select tower step
			_curStep = TutorialMenuStep.SelectTowerToSlot1;
			HideLastTut ();
			hands.SelectTowerToSlot.SetActive (true);
			_hideLastTut = () => { hands.SelectTowerToSlot.SetActive (false); };
			ShowNoteTut(notes.SelectTowerToSlot);
		}
		else if (_curStep == TutorialMenuStep.DoneMap1 && tower == 2) {
			// done show unlock tower 2 -> go to steps that shop can be open freely = select tower step
			_curStep = TutorialMenuStep.SelectTowerToSlot2;
			HideLastTut ();
			hands.SelectTowerToSlot.SetActive (true);
			_hideLastTut = () => { hands.SelectTowerToSlot.SetActive (false); };
			ShowNoteTut(notes.SelectTowerToSlot);
		}
	}

	public void ConfirmMap(){
		if (!isRunTutorial) // done tut
			return;
		
		if (_curStep == TutorialMenuStep.ViewTowerInfo){
			HideLastTut();
			// Reassigns the same step; this branch only reshows the tower info hint after a map
			// confirm.
			_curStep = TutorialMenuStep.ViewTowerInfo;
			hands.TowerInfo.SetActive (true);
			_hideLastTut = () => { hands.TowerInfo.SetActive (false); };
			ShowNoteTut(notes.TowerInfo);
		}else if (_curStep == TutorialMenuStep.ViewMonsterInfo){
			HideLastTut();
			_curStep = TutorialMenuStep.ViewMonsterInfo;
			hands.MonsterInfo.SetActive (true);
			_hideLastTut = () => { hands.MonsterInfo.SetActive (false); };
			ShowNoteTut(notes.MonsterInfo);
		}else if (_curStep == TutorialMenuStep.Play){
			HideLastTut ();
			hands.PlayStartGame.SetActive (true);
			_hideLastTut = () => { hands.PlayStartGame.SetActive (false); };

			currentWaitingMessageType = TDMessageType.START_PLAY;
			ShowNoteTut(notes.PlayButtonInfo);
			onTrueEvent = () => {
				HideLastTut ();
				currentWaitingMessageType = TDMessageType.NULL_TYPE;
				_curStep = TutorialMenuStep.PlayMap1;
			};
		}
	}

	public void MapDrag(){
		HideLastTut ();
	}
	#endregion
}


[System.Serializable]
public class TutMenuHands{
	public GameObject ChooseMap;
	public GameObject UnlockTower;
	public GameObject SelectTowerToSlot;
	public GameObject TowerInfo;
	public GameObject MonsterInfo;
	public GameObject PlayStartGame; 
	public GameObject ShopWatchAds;
}

[System.Serializable]
public class TutMenuNote{
	public string UnlockTower = "Unlock 1st Tower Free";
	public string SelectTowerToSlot = "Select Tower for Battle";
	public string TowerInfo = "Check Tower's Info";
	public string MonsterInfo = "Check Alien Demons's Info";
	public string PlayButtonInfo = "Now Prepare for the Battle";
}
