/*
 * Plays Map1 through TDTK's static events and the puzzle, betting, timeline, path, camera and
 * parallax managers, checking tower positions and UI state. Each test begins with
 * Play.Fresh("Map1"). Wave groups are children named "Wave" plus the index under a manager.
 * PuzzleGameManager and PuzzleGameManager2 both hold per-wave settings, so changes to wave rules
 * are made on both together.
 */
using System.Linq;
using TDTK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InGameTests
{
	/// <summary>
	/// Vector3 == allows only a tiny float difference, so towers must stand on the exact grid point
	/// at y 0.
	/// </summary>
	static int TowersAt(float x, float z) { return Object.FindObjectsOfType<UnitTower>().Count(t => t.transform.position == new Vector3(x, 0, z)); }
	static bool TowerAt(float x, float z) { return TowersAt(x, z) > 0; }
	/// <summary>
	/// A missing group makes Find return null and the .gameObject read throw.
	/// </summary>
	static GameObject Group(Component manager, int wave) { return manager.transform.Find("Wave" + wave).gameObject; }

	[Fact]
	public void PuzzleWavesBuildEachWavesTowersAndClearTheLast()
	{
		Play.Fresh("Map1");
		EngineHost.Advance(0.2f);
		Assert.True(TowerAt(2, 2) && TowerAt(2, -2));
		// After 0.2 s only wave 0's towers, at (2, ±2), stand. Wave 1's, at (4, ±2), do not yet.
		Assert.False(TowerAt(4, 2) || TowerAt(4, -2));

		TDTK.TDTK.OnNewWave(1);
		TDTK.TDTK.OnWaveCleared(1);
		EngineHost.Frame();
		Assert.Empty(Object.FindObjectsOfType<UnitTower>());
		// A cleared wave with its clear flag set removes every tower and deactivates group Wave0
		// in both managers.
		Assert.False(Group(Object.FindObjectOfType<PuzzleGameManager>(), 0).activeSelf);
		Assert.False(Group(PuzzleGameManager2.instance, 0).activeSelf);
		TDTK.TDTK.OnNewWave(2);
		// 1.6 s covers the build delays of wave 2's towers.
		EngineHost.Advance(1.6f);
		Assert.True(TowerAt(4, 2));
		Assert.True(TowerAt(4, -2));
	}

	[Fact]
	public void WavesWithoutClearFlagQueueUntilAClearingWave()
	{
		Play.Fresh("Map1");
		var puzzle = Object.FindObjectOfType<PuzzleGameManager>();
		puzzle.staticTowerWavesList[1].isClearLastWave = PuzzleGameManager2.instance.waves[1].isClearLastWave = false;
		ResourceManager.SetRscGold(300);
		TDTK.TDTK.OnNewWave(1);
		TDTK.TDTK.OnWaveCleared(1);
		Assert.True(Group(puzzle, 0).activeSelf && Group(PuzzleGameManager2.instance, 0).activeSelf);
		// With the flag off, clearing wave 1 keeps the group active and leaves gold at 300.
		Assert.Equal(300, ResourceManager.rscList[0]);
		TDTK.TDTK.OnNewWave(2);
		EngineHost.Advance(1.6f);
		Assert.True(TowerAt(2, 2) && TowerAt(4, 2));
		TDTK.TDTK.OnWaveCleared(2);
		EngineHost.Frame();
		foreach (var manager in new Component[] { puzzle, PuzzleGameManager2.instance })
			Assert.False(Group(manager, 0).activeSelf || Group(manager, 1).activeSelf);
		Assert.Empty(Object.FindObjectsOfType<UnitTower>());
		// The next clearing wave removes both queued groups and all towers, and gold reads 0.
		Assert.Equal(0, ResourceManager.rscList[0]);
	}

	[Fact]
	public void StaticTowerBuildsAfterItsDelayOnceAndUnbuilds()
	{
		Play.Fresh("Map1");
		var tower = Group(PuzzleGameManager2.instance, 0).GetComponentInChildren<staticTower>();
		EngineHost.Advance(0.2f);
		tower.UnBuildTower();
		Assert.False(TowerAt(2, -2));
		tower.delayTime = 2f;
		tower.BuildTower();
		EngineHost.Advance(1.8f);
		Assert.False(TowerAt(2, -2));
		EngineHost.Advance(0.3f);
		// With a 2 s delay the tower is absent at 1.8 s and present at 2.1 s.
		Assert.True(TowerAt(2, -2));
		tower.BuildTower();
		EngineHost.Advance(2.1f);
		// A second build on a tile already built leaves one tower, not two.
		Assert.Equal(1, TowersAt(2, -2));
		tower.UnBuildTower();
		Assert.False(TowerAt(2, -2));
	}

	[Fact]
	public void FenceShakesThenDamagesEachCreepOnce()
	{
		Play.Fresh("Map1");
		// Passing true finds the fence inside its still-inactive group, which the next line
		// activates.
		var fence = Group(PuzzleGameManager2.instance, 1).GetComponentInChildren<ObstaclesPuzzle>(true);
		fence.transform.parent.gameObject.SetActive(true);
		var creep = new GameObject("Creep", typeof(UnitCreep), typeof(Collider)).GetComponent<UnitCreep>();
		fence.SendMessage("OnTriggerEnter", creep.GetComponent<Collider>());
		EngineHost.Frame();
		// One frame after the trigger the creep is lifted off the ground and still has 10 HP.
		Assert.NotEqual(0f, creep.transform.position.y);
		Assert.Equal(10f, creep.HP);
		EngineHost.Advance(1f);
		// After one second it has taken 4 damage (10 to 6) and is back at y 0.
		Assert.Equal(6f, creep.HP);
		Assert.Equal(0f, creep.transform.position.y);
		fence.SendMessage("OnTriggerEnter", creep.GetComponent<Collider>());
		EngineHost.Advance(1f);
		// A second trigger by the same creep deals no more damage.
		Assert.Equal(6f, creep.HP);
	}

	[Fact]
	public void BetOnLiveIsPlacedResumesAndListsItsResult()
	{
		Play.Fresh("Map1");
		var bet = BettingGameManager.instance;
		bet.InitBettingGame();
		GameControl.PauseGame();
		bet.ShowPanelBetting();
		// The live button shows the stake, 1, in brackets.
		Assert.Equal("LIVE (1)", bet.txtBtnLive.text);
		bet.OnBetLive();
		Assert.False(bet.panelBetting.activeSelf);
		// Placing a bet hides the panel and resumes play.
		Assert.True(GameControl.IsGamePlaying());
		bet.OnBetResultLive();
		Assert.Same(bet.imgLive, bet.panelResult.transform.GetChild(0).GetComponent<RawImage>().texture);
	}

	[Fact]
	public void BetsNeedThePurseRightResultsPayTwiceWrongOnesKeepTheStake()
	{
		Play.Fresh("Map1");
		var bet = BettingGameManager.instance;
		DataController.Instance()._UserData.DiamondCount = 2;
		bet.InitBettingGame();
		bet.ShowPanelBetting();
		bet.OnBetDie();                 // stake 1 of 2
		bet.OnBetResultLive();          // wrong: purse 1
		GameControl.PauseGame();
		bet.ShowPanelBetting();
		// The stake label reads 2 while the purse holds 1, so the live bet that follows is
		// refused.
		Assert.Equal("DIE (2)", bet.txtBtnDie.text);
		bet.OnBetLive();                // 1 < 2: refused, still paused
		Assert.True(bet.panelBetting.activeSelf);
		Assert.False(GameControl.IsGamePlaying());
		bet.OnBetSkip();
		Assert.True(GameControl.IsGamePlaying());
		bet.OnBetResultLive();          // no bet: purse 1

		DataController.Instance()._UserData.DiamondCount = 3;
		bet.InitBettingGame();
		bet.ShowPanelBetting();
		bet.OnBetLive();                // stake 3 of 3
		bet.OnBetResultLive();          // right: 3 + 3 back
		bet.ShowPanelBetting();
		// The right result paid 3 + 3, giving a purse of 6, from which 4 is staked.
		bet.OnBetDie();                 // stake 4 of 6
		Assert.False(bet.panelBetting.activeSelf);
		bet.OnBetResultDie();

		var results = bet.panelResult.transform;
		// Four results were recorded: three live and one die. The newest is first, so the die
		// image is at index 0.
		Assert.Equal(4, results.childCount);
		Assert.Same(bet.imgDead, results.GetChild(0).GetComponent<RawImage>().texture);
		Assert.Same(bet.imgLive, results.GetChild(1).GetComponent<RawImage>().texture);
		GameControl.GameOver(false);
		// Game over hides the result panel.
		Assert.False(bet.panelResult.activeSelf);
	}

	[Fact]
	public void TimelineHasAnIconPerSubWaveSlidOutAsItsWaveStarts()
	{
		Play.Fresh("Map1");
		var line = TimeLineManager.instance.TimeLine.transform;
		float[] Xs() { return line.Cast<Transform>().Select(t => t.localPosition.x).ToArray(); }
		// Nine sub-wave icons, spaced 30 within a wave and 50 between waves.
		Assert.Equal(new float[] { 0, -30, -80, -110, -160, -210, -260, -310, -360 }, Xs());
		TDTK.TDTK.OnNewWave(1);
		EngineHost.Advance(1.5f);
		Assert.Equal(50f, Xs()[0], 0);
		// By 1.5 s the first icon has slid to x 50 and is about half faded.
		Assert.InRange(line.GetChild(0).GetComponent<Image>().color.a, 0.4f, 0.6f);
		EngineHost.Advance(1.6f);
		// Two icons are gone and the rest shifted 80 to the right: -80 becomes 0, -110 becomes
		// -30, and -360 becomes -280.
		Assert.Equal(new float[] { 0, -30, -80, -130, -180, -230, -280 }, Xs());
		TimeLineManager.instance.OnRestartLevel();
		EngineHost.Frame();
		// Restarting the level empties the timeline after one frame.
		Assert.Equal(0, line.childCount);
	}

	static bool Near(Transform t, float x, float y, float z) { return Vector3.Distance(t.position, new Vector3(x, y, z)) < 0.05f; }

	[Fact]
	public void PathMarkersEndTogetherThenRunAgain()
	{
		Play.Fresh("Map1");
		var markers = PathIndicatorManager.instance.indicators;
		// The markers report times of 3 and 1, yet both complete between 2.5 s and 3.3 s.
		Assert.Equal(new[] { 3f, 1f }, markers.Select(m => m.GetTime()));
		EngineHost.Advance(2.5f);
		Assert.All(markers, m => Assert.False(m.isCompletePath));
		EngineHost.Advance(0.8f);
		Assert.All(markers, m => Assert.True(m.isCompletePath));
		Assert.True(Near(markers[0].indicatorT, 30, 0.1f, 10) && Near(markers[1].indicatorT, 15, 0.1f, -5));
		EngineHost.Advance(1f);
		Assert.False(markers[0].isCompletePath);
		// A second later the first marker has started over, near the path start with x below 5.
		Assert.True(markers[0].indicatorT.position.x < 5);
	}

	[Fact]
	public void MenuTrailLoopsItsPointsAndStarLineRunsItsTrail()
	{
		Play.Fresh("Map1");
		var trail = Object.FindObjectOfType<PathEffMenu>().indicatorT;
		EngineHost.Advance(10.2f);
		// At 10.2 s the menu trail is at its last point (100, 100, 0). A second later it is back
		// near the origin at y 0.
		Assert.True(Near(trail, 100, 100, 0));
		EngineHost.Advance(1f);
		Assert.True(trail.position.y == 0 && trail.position.x < 10);

		var line = Object.FindObjectOfType<LineController>();
		line.SendMessage("DrawLine");
		line.SendMessage("SetMoveEffect");
		// After DrawLine and SetMoveEffect, the line's second point is (50, 80, 1).
		Assert.Equal(new Vector3(50, 80, 1), line.GetComponent<LineRenderer>().GetPosition(1));
		EngineHost.Advance(5.1f);
		Assert.True(Near(line.trail.transform, 120, 40, 1));
		EngineHost.Advance(2.2f);
		// The star-line trail reaches (120, 40, 1) by 5.1 s, and 2.2 s later isCompletePath is
		// false.
		Assert.False(line.isCompletePath);
	}

	[Fact]
	public void CameraZoomsOnceFieldOfViewByAspectPlanetMovesAgainstCamera()
	{
		Play.Fresh("Map1");
		GameController.instance.ZoomCameraWhenPlay(new Vector3(1, 0, 1));
		GameController.instance.ZoomCameraWhenPlay(new Vector3(5, 0, 5));
		// The second zoom is ignored, and the first target stays.
		Assert.Equal(new Vector3(1, 0, 1), CameraControl.zoomTarget);
		Assert.Equal(60f, Camera.main.fieldOfView);
		foreach (var (aspect, fov) in new[] { (4f / 3, 70f), (3f / 2, 65f), (16f / 9, 60f) })
		{
			Camera.main.aspect = aspect;
			// Each new cinematic camera takes its field of view from the main camera's aspect: 4:3
			// gives 70, 3:2 gives 65 and 16:9 gives 60.
			Assert.Equal(fov, new GameObject("Cinematic", typeof(Camera), typeof(CameraCinematic)).GetComponent<Camera>().fieldOfView);
		}
		Camera.main.transform.position += new Vector3(1, 0, 0);
		EngineHost.Frame();
		// Moving the camera 1 along x moves the planet -2 in local x, twice the distance and the
		// other way.
		Assert.Equal(new Vector3(-2, 0, 0), Object.FindObjectOfType<PlanetParalax>().transform.localPosition);
	}
}
