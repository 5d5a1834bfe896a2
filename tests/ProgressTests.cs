/*
 * Checks the save data held by DataController: a new player's defaults, what a pause or a quit
 * keeps across a restart, how a newly unlocked tower picks its slot, tip rotation, and which map
 * list the current type and hard mode select. Scenes.Start builds a new DataController, so every
 * value read after it comes from the save.
 */
using System.Linq;
using AlienDemons.Data;
using UnityEngine;
using Xunit;

public class ProgressTests
{
	[Fact]
	public void NewPlayerThenProgressSurvivesPauseAndRestart()
	{
		Play.Fresh();
		var data = DataController.Instance();
		Assert.Equal(0, Assert.Single(data._ListMapDataUnlocked).StarPass);
		Assert.Equal((0, 20, 1), (data._UserData.GoldCount, data._UserData.DiamondCount, data._UserData.SlotTowerCount));
		Assert.Empty(data._UserData.TowerUnlocked);

		data._UserData.GoldCount = 450;
		data._UserData.DiamondCount = 7;
		data._UserData.SlotTowerCount = 3;
		data.UnlockNewTower(2);
		data.UnlockNewTowerLevel(2);
		data._ListMapDataUnlocked[0].StarPass = 3;
		// Pausing writes the save that the restart below reads back.
		EngineHost.ApplicationPause(true);

		Scenes.Start();
		var again = DataController.Instance();
		Assert.NotSame(data, again);
		Assert.Equal((450, 7, 3), (again._UserData.GoldCount, again._UserData.DiamondCount, again._UserData.SlotTowerCount));
		var tower = again._UserData.TowerUnlocked.Single(t => t.IDPrefab == 2);
		// Tower 2 took slot 0, the lowest free one, and its level unlock raised UnlockLevel from 0
		// to 1.
		Assert.Equal((0, 1), (tower.SlotNumber, tower.UnlockLevel));
		Assert.Equal(3, again._ListMapDataUnlocked[0].StarPass);
	}

	[Fact]
	public void QuitSavesButARestartWithoutSavingForgets()
	{
		Play.Fresh();
		DataController.Instance()._UserData.GoldCount = 120;
		EngineHost.ApplicationQuit();
		// Set after the quit's save, so the restart brings back 120.
		DataController.Instance()._UserData.GoldCount = 999;

		Scenes.Start();
		Assert.Equal(120, DataController.Instance()._UserData.GoldCount);
	}

	[Fact]
	public void UnlockNewTowerTakesLowestFreeSlotOnce()
	{
		Play.Fresh();
		var data = DataController.Instance();
		data._UserData.SlotTowerCount = 5;
		data._UserData.TowerUnlocked.Clear();
		foreach (var slot in new[] { 0, 1, 3 }) data._UserData.TowerUnlocked.Add(new TowerData { IDPrefab = 10 + slot, SlotNumber = slot });

		// Slots 0, 1 and 3 of 5 are taken, so tower 7 gets slot 2, and the repeated unlock adds no
		// second entry.
		data.UnlockNewTower(7);
		data.UnlockNewTower(7);
		Assert.Equal(2, data._UserData.TowerUnlocked.Single(t => t.IDPrefab == 7).SlotNumber);

		// Tower 8 takes slot 4, the last free one; tower 9 is still added, but with slot -1.
		data.UnlockNewTower(8);
		data.UnlockNewTower(9);
		Assert.Equal(4, data._UserData.TowerUnlocked.Single(t => t.IDPrefab == 8).SlotNumber);
		Assert.Equal(-1, data._UserData.TowerUnlocked.Single(t => t.IDPrefab == 9).SlotNumber);
	}

	[Fact]
	public void TipsCycleThroughAllBeforeReshuffle()
	{
		Play.Fresh();
		var data = DataController.Instance();
		var tips = data.MapsFixedDataBlock.Tips.OrderBy(t => t).ToList();
		// Each round of Tips.Count calls must return every tip exactly once, so three rounds cross
		// two reshuffles.
		for (int round = 0; round < 3; round++)
			Assert.Equal(tips, Enumerable.Range(0, tips.Count).Select(_ => data.GetTip()).OrderBy(t => t));
	}

	[Fact]
	public void CurrentMapDataFollowsTypeAndHardMode()
	{
		Play.Fresh();
		var data = DataController.Instance();
		var maps = data.MapsFixedDataBlock;
		data.CurrentIndexMap = 0;
		foreach (var (type, hard, list) in new[] { (0, 0, maps.MapsData), (0, 1, maps.HardMapsData), (1, 0, maps.MapsBonusData), (1, 1, maps.HardMapsBonusData) })
		{
			data.CurrentTypeMode = type;
			data.CurrentHardMode = hard;
			Assert.Same(list[0], DataController.GetCurrentMapData());
		}
		// A hard mode other than 0 or 1 selects no list.
		data.CurrentHardMode = 2;
		Assert.Null(DataController.GetCurrentMapData());
	}
}
