/*
 * Drives the tutorials of the menu, the old menu, the old map 1 and the in-game maps by clicking
 * their buttons and posting their messages. Each test then checks which hand or tip is shown and
 * which step is saved in PlayerPrefs. Steps move forward only on the expected message, some steps
 * roll back on any other message, and a finished tutorial stays off after a restart.
 */
using System.Reflection;
using TDTK;
using UnityEngine;
using Xunit;
using static TDMessageType;
using static TutorialMessageType;
using static eTutorialStep;
using Object = UnityEngine.Object;

public class TutorialTests
{
	static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }
	/// <summary>
	/// Posts each message in order, as separate events.
	/// </summary>
	static void Post(params int[] types) { foreach (int t in types) EventManager.TriggerEvent(t); }
	static void Post(params TutorialMessageType[] types) { foreach (var t in types) EventManager.TriggerEvent((int)t); }
	/// <summary>
	/// -1 means that no step has been saved.
	/// </summary>
	static int Saved() { return PlayerPrefs.GetInt(TutorialMenuController.KeySaveTutorialProgress, -1); }
	static void Save(TutorialMenuStep step) { PlayerPrefs.SetInt(TutorialMenuController.KeySaveTutorialProgress, (int)step); PlayerPrefs.Save(); }
	/// <summary>
	/// Calls a non-public instance method that takes no arguments; it is used to rerun Start after
	/// a step field changes.
	/// </summary>
	static void Call(object o, string method) { o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null); }

	[Fact]
	public void MenuTutorialLeadsANewPlayerToPlayMapOne()
	{
		Play.Fresh();
		var hands = Find<TutorialManager>().Hands;
		var map = MapSelectController.instance;
		// Exactly one hand is active: the one whose index is the step.
		void Shown(eTutorialStep s) { for (int i = 0; i < hands.Length; i++) Assert.Equal(i == (int)s, hands[i].activeSelf); }
		newFirstLoading.instance.DoneLoading();
		Shown(TapUpgrade);
		map.UpgradeClickButton();
		Shown(BuyTower);
		var up = newUpgrade.instance;
		up.ParentCards.GetChild(0).GetComponent<NewUpgradeData>().ButtonClick();
		up.ParentLevelButtons.GetChild(0).GetComponent<newLevelButtonDetail>().ButtonBuyClick();
		// The first Back leaves the detail panel and the second leaves the upgrade screen.
		up.BackButtonClick();
		up.BackButtonClick();
		Shown(ChooseMap);
		map.ClickMap(0, 0);
		Shown(PlayMap);
		map.MapInfoClickButton(0);
		Shown(PlayConfirm);
		newConfirm.instance.PlayButtonClick();
		Assert.All(hands, h => Assert.False(h.activeSelf));
		// Playing map one hides every hand and marks the tutorial Complete.
		Assert.Equal(Complete, TutorialManager.GetCurrentTutStep());
	}

	[Fact]
	public void MenuTutorialRestartsOnTheMapScreenAndShowsThePlayHandOnlyForMapOne()
	{
		Play.Fresh();
		var hands = Find<TutorialManager>().Hands;
		var map = MapSelectController.instance;
		newFirstLoading.instance.DoneLoading();
		map.UpgradeClickButton();
		newUpgrade.instance.BackButtonClick();
		// Leaving the upgrade screen without buying sends the tutorial back to TapUpgrade.
		Assert.Equal(TapUpgrade, TutorialManager.GetCurrentTutStep());
		DataController.Instance().UnlockNewTower(0);
		map.Show();
		// With a tower owned, showing the map screen moves the tutorial to the ChooseMap hand.
		Assert.True(hands[(int)ChooseMap].activeSelf);
		map.ClickMap(0, 1);
		map.MapInfoClickButton(0);
		Assert.Equal(PlayConfirm, TutorialManager.GetCurrentTutStep());
		// The step reaches PlayConfirm after map (0, 1), but its hand shows only on the confirm
		// screen for map 0.
		Assert.False(hands[(int)PlayConfirm].activeSelf);
		newConfirm.instance.Show(0, 0, 0);
		Assert.True(hands[(int)PlayConfirm].activeSelf);
	}

	[Fact]
	public void OldMenuTutorialChoosesMapOneAndPlaysIt()
	{
		Play.Fresh(Scenes.OldMenu);
		// The waits give the update dialog and then the hand time to appear.
		EngineHost.Advance(2f);
		Find<UpdatedDialogController>().OkButtonClick();
		EngineHost.Advance(0.5f);
		var hands = Find<TutorialMenuController>().hands;
		Assert.True(hands.ChooseMap.activeSelf);
		Find<MapScrollController>().ClickPlay();
		Assert.False(hands.ChooseMap.activeSelf);
		// Twelve seconds let Map1 load, and starting it saves PlayMap1.
		EngineHost.Advance(12f);
		Assert.Equal("Map1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
		Assert.Equal((int)TutorialMenuStep.PlayMap1, Saved());
	}

	[Fact]
	public void OldMenuTutorialStepsThroughTowerAndMonsterInfoFromTheSavedStep()
	{
		Play.Fresh();
		Save(TutorialMenuStep.UnlockTower1);
		// The saved UnlockTower1 step decides where the old menu tutorial resumes.
		Scenes.Start(Scenes.OldMenu);
		var tut = Find<TutorialMenuController>();
		var view = EventManager.GetViewHandler(0);
		view.ShopTowerLock(1);
		Assert.True(tut.hands.UnlockTower.activeSelf);
		Assert.Equal(tut.notes.UnlockTower, tut.textNoteTut.text);
		// Deselecting and reselecting tower 1, then opening its info, lead to the MonsterInfo
		// hand.
		view.ShopTowerUnselect(1);
		view.ShopTowerSelected(1);
		view.InfoTower();
		Assert.True(tut.hands.MonsterInfo.activeSelf);
		view.InfoMonster();
		Assert.True(tut.hands.PlayStartGame.activeSelf);
		// BACK hides the start hand, and START_PLAY still saves PlayMap1 afterwards.
		Post(BACK);
		Assert.False(tut.hands.PlayStartGame.activeSelf);
		Post(START_PLAY);
		Assert.Equal((int)TutorialMenuStep.PlayMap1, Saved());
	}

	[Fact]
	public void OldMenuTutorialEndsWithTowerTwoAndStaysOff()
	{
		Play.Fresh();
		Save(TutorialMenuStep.DoneMap1);
		Scenes.Start(Scenes.OldMenu);
		var view = EventManager.GetViewHandler(0);
		view.ShopTowerUnselect(2);
		Assert.True(Find<TutorialMenuController>().hands.SelectTowerToSlot.activeSelf);
		view.ShopTowerSelected(2);
		// Selecting tower 2 finishes the tutorial by saving NoTut, so the next start keeps every
		// canvas object off.
		Assert.Equal((int)TutorialMenuStep.NoTut, Saved());
		Scenes.Start(Scenes.OldMenu);
		Assert.All(Find<TutorialMenuController>().canvasObjs, c => Assert.False(c.activeSelf));
	}

	[Fact]
	public void FirstTutorialFollowsTheConfirmScreenAndRollsBack()
	{
		Play.Fresh(Scenes.OldMenu);
		var hands = Find<TutorialMenu>().tutHands;
		Post(UI_CHOOSE_MAP);
		Assert.True(hands.ChooseMap.activeSelf);
		Find<MapConfirmController>().Show();
		Assert.True(hands.MonsterInfo.activeSelf);
		// The creep click arrives as an OnMouseUp message.
		Object.FindObjectOfType<CreepUIClick>().SendMessage("OnMouseUp");
		Assert.True(hands.PlayStartGame.activeSelf);
		Post(UI_CHOOSE_MAP);
		// UI_CHOOSE_MAP returns the hand to the first step from a later one.
		Assert.True(hands.ChooseMap.activeSelf);
	}

	[Fact]
	public void FirstTutorialTowerSlotStepRollsBackOnAnyOtherMessage()
	{
		Play.Fresh(Scenes.OldMenu);
		var tut = Find<TutorialMenu>();
		tut.startTutStep = TutorialStep.NewTowerSlot;
		// Start reads startTutStep, so it is called again after the change.
		Call(tut, "Start");
		var hands = tut.tutHands;
		Post(UI_PRE_GAME, UI_TOWER_SLOT);
		Assert.True(hands.TowerChoose.activeSelf);
		// Any other message leaves the tower slot step; UI_TOWER_SLOT alone then shows nothing
		// until UI_PRE_GAME comes first again.
		Post(UI_MONSTER_INFO);
		Assert.False(hands.TowerChoose.activeSelf);
		Post(UI_TOWER_SLOT);
		Assert.False(hands.TowerChoose.activeSelf);
		// Two taps on a tower bring the accept hand, and TAP_OK closes it.
		Post(UI_PRE_GAME, UI_TOWER_SLOT, TAP_TOWER, TAP_TOWER);
		Assert.True(hands.TowerSlotAccept.activeSelf);
		Post(TAP_OK);
		Assert.False(hands.TowerSlotAccept.activeSelf);
	}

	[Fact]
	public void GameOverTutorialStartsFromFreshDataAndEndsAtOnce()
	{
		Play.Fresh("Map1");
		var hands = Find<TutorialGameOver>().tutHands;
		Post(WIN, UI_TOWER_SHOP, UI_GAME_OVER, TAP_BUY, UI_TOWER_SHOP);
		// With fresh data, none of these messages leaves any TutHands field active.
		Assert.All(typeof(TutHands).GetFields(), f => Assert.False(((GameObject)f.GetValue(hands)).activeSelf));
	}

	[Fact]
	public void MapOneTutorialGuidesTwoTowersToTheWin()
	{
		// Setting gold to 0 before the scene starts keeps the second ground hand hidden until gold
		// arrives.
		ResourceManager.SetRscGold(0);
		Play.Fresh(Scenes.OldMap1);
		var hands = Find<TutorialMap1>().hands;
		var view = EventManager.GetGViewHandler(0);
		Assert.True(hands.Ground1.activeSelf);
		// The spawn button stays blocked until the first tower is confirmed.
		Assert.True(UIHUD.GetInstance().isBlockButtonSpawn);
		Post(OnSelectGround);
		view.SelectTower(100, 200, 0);
		Assert.True(hands.Tower1.activeSelf);
		Post(OnViewConfirm);
		Assert.True(hands.Confirm1.activeSelf);
		// The confirm hand takes the first tower hand's position.
		Assert.Equal(hands.Tower1.transform.position, hands.Confirm1.transform.position);
		Post(OnConfirmTower);
		Assert.True(hands.StartWave.activeSelf);
		Assert.False(UIHUD.GetInstance().isBlockButtonSpawn);
		Post(OnStartWave);
		EngineHost.Advance(1f);
		Assert.False(hands.Ground2.activeSelf);
		// Gold of 10 and one frame bring the second ground hand.
		ResourceManager.SetRscGold(10);
		EngineHost.Frame();
		Assert.True(hands.Ground2.activeSelf);
		Post(OnSelectGround);
		view.SelectTower(50, 50, 0);
		Assert.True(hands.Tower2.activeSelf);
		Post(OnConfirmTower);
		Assert.False(hands.Tower2.activeSelf);
		// The win saves DoneMap1.
		view.GameOver(true);
		Assert.Equal((int)TutorialMenuStep.DoneMap1, Saved());
	}

	[Fact]
	public void MapOneTutorialStepsBackOnCancelAndResumesAfterTheSkillTip()
	{
		Play.Fresh(Scenes.OldMap1);
		var hands = Find<TutorialMap1>().hands;
		var view = EventManager.GetGViewHandler(0);
		// Cancelling returns to the first ground step.
		Post(OnSelectGround, OnViewCancel);
		Assert.True(hands.Ground1.activeSelf);
		// Selecting ground again after OnViewConfirm hides the confirm hand.
		Post(OnSelectGround, OnViewConfirm, OnSelectGround);
		Assert.False(hands.Confirm1.activeSelf);
		string towerStep = UIMessage.hardMessage;
		// Wave 4 and 2.5 s bring the skill hand; using the skill hides it and restores the message
		// shown before it.
		view.NewWave(4);
		EngineHost.Advance(2.5f);
		Assert.True(hands.Skill.activeSelf);
		Post(OnUseSkill);
		Assert.False(hands.Skill.activeSelf);
		Assert.Equal(towerStep, UIMessage.hardMessage);
		// A loss saves no step, so -1 is read.
		view.GameOver(false);
		Assert.Equal(-1, Saved());
	}

	static UnitTower Tower(int prefabID) { var t = new GameObject("tower").AddComponent<UnitTower>(); t.prefabID = prefabID; return t; }

	[Fact]
	public void InGameTipWindowsFollowTheToolkitsEventsToTheSecondTower()
	{
		Play.Fresh("Map1");
		EngineHost.Advance(0.5f);
		var tut = Find<TutorialInGame>();
		var window = tut.tips.Window;
		// The first tip window opens without pausing the game.
		Assert.True(window.transit.gameObject.activeSelf);
		Assert.Equal(1, Time.timeScale);
		window.Close();
		Assert.True(tut.tips.Tower1.activeSelf);
		// Building tower 0 leads to the start wave tip and unblocks the spawn button.
		TDTK.TDTK.OnTowerConstructing(Tower(0));
		Assert.True(tut.tips.StartWave.activeSelf);
		Assert.False(UIHUD.GetInstance().isBlockButtonSpawn);
		Post(OnStartWave);
		TDTK.TDTK.OnNewWave(1);
		// Spending gold (-5) does not pause the game, but gaining gold (+5) pauses it with the
		// tooltip window; closing the window resumes at timeScale 1.
		TDTK.TDTK.OnRscChanged(new System.Collections.Generic.List<int> { -5 });
		EngineHost.Frame();
		Assert.Equal(1, Time.timeScale);
		TDTK.TDTK.OnRscChanged(new System.Collections.Generic.List<int> { 5 });
		EngineHost.Frame();
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(tut.tooltipImage.text, window.textContent.text);
		window.Close();
		Assert.Equal(1, Time.timeScale);
		// Reaching wave 6 opens the boss window.
		for (int wave = 2; wave <= 6; wave++) TDTK.TDTK.OnNewWave(wave);
		EngineHost.Frame();
		Assert.Equal(tut.windowBoss.text, window.textContent.text);
		window.Close();
		// Killing a creep with prefabID 23 opens the red window, and closing it shows the second
		// tower tip.
		var creep = new GameObject("creep").AddComponent<UnitCreep>();
		creep.prefabID = 23;
		creep.ApplyDamage(creep.HP);
		EngineHost.Frame();
		Assert.Equal(tut.windowRed.text, window.textContent.text);
		window.Close();
		Assert.True(tut.tips.Tower2.activeSelf);
		// Building tower 25 clears that tip, and the win then saves DoneMap1.
		TDTK.TDTK.OnTowerConstructing(Tower(25));
		Assert.False(tut.tips.Tower2.activeSelf);
		GameControl.GameOver(true);
		Assert.Equal((int)TutorialMenuStep.DoneMap1, Saved());

		// Once the scene is left, game over no longer reaches this tutorial.
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.OldMap1);
		EngineHost.Advance(1f);
		Save(TutorialMenuStep.NoTut);
		// NoTut stays saved because the tutorial no longer hears game over.
		GameControl.GameOver(false);
		Assert.Equal((int)TutorialMenuStep.NoTut, Saved());
	}

	[Fact]
	public void MapTwoTipsEndTheTutorialForGood()
	{
		Play.Fresh();
		Save(TutorialMenuStep.PlayMap2);
		Scenes.Start("Map2");
		var tut = Find<TutorialInGame>();
		var view = EventManager.GetGViewHandlerNew(0);
		// On Map2 with PlayMap2 saved, wave 5 shows the skill tip, and using the skill hides it.
		view.NewWave(5);
		Assert.True(tut.tips.Skill.activeSelf);
		Post(OnUseSkill);
		Assert.False(tut.tips.Skill.activeSelf);
		// Wave 6 opens the spider window and saves NoTut, so a restart keeps all canvas objects
		// off.
		view.NewWave(6);
		EngineHost.Frame();
		Assert.Equal(tut.windowSpider.text, tut.tips.Window.textContent.text);
		Assert.Equal((int)TutorialMenuStep.NoTut, Saved());
		Scenes.Start("Map2");
		Assert.All(Find<TutorialInGame>().canvasObjs, c => Assert.False(c.activeSelf));
	}
}
