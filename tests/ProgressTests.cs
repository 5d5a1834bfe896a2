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
		Assert.Single(data._ListMapDataUnlocked);
		Assert.Equal(20, data._UserData.DiamondCount);

		data._UserData.GoldCount = 450;
		data._UserData.SlotTowerCount = 3;
		data.UnlockNewTower(2);
		data.UnlockNewTowerLevel(2);
		data._ListMapDataUnlocked[0].StarPass = 3;
		EngineHost.ApplicationPause(true);

		Scenes.Start();
		var again = DataController.Instance();
		Assert.NotSame(data, again);
		Assert.Equal(450, again._UserData.GoldCount);
		Assert.Equal(3, again._UserData.SlotTowerCount);
		var tower = again._UserData.TowerUnlocked.Single(t => t.IDPrefab == 2);
		Assert.Equal(1, tower.UnlockLevel);
		Assert.Equal(3, again._ListMapDataUnlocked[0].StarPass);
	}

	[Fact]
	public void UnlockNewTowerTakesLowestFreeSlotOnce()
	{
		Play.Fresh();
		var data = DataController.Instance();
		data._UserData.SlotTowerCount = 5;
		data._UserData.TowerUnlocked.Clear();
		foreach (var slot in new[] { 0, 1, 3 }) data._UserData.TowerUnlocked.Add(new TowerData { IDPrefab = 10 + slot, SlotNumber = slot });

		data.UnlockNewTower(7);
		data.UnlockNewTower(7);
		Assert.Equal(2, data._UserData.TowerUnlocked.Single(t => t.IDPrefab == 7).SlotNumber);

		data.UnlockNewTower(8);
		data.UnlockNewTower(9);
		Assert.Equal(-1, data._UserData.TowerUnlocked.Single(t => t.IDPrefab == 9).SlotNumber);
	}

	[Fact]
	public void TipsCycleThroughAllBeforeReshuffle()
	{
		Play.Fresh();
		var data = DataController.Instance();
		var tips = data.MapsFixedDataBlock.Tips;
		var first = Enumerable.Range(0, tips.Count).Select(_ => data.GetTip()).ToList();
		Assert.Equal(tips.OrderBy(t => t), first.OrderBy(t => t));
		Assert.Contains(data.GetTip(), tips);
	}

	[Fact]
	public void CurrentMapDataFollowsTypeAndHardMode()
	{
		Play.Fresh();
		var data = DataController.Instance();
		data.CurrentIndexMap = 0;
		data.CurrentTypeMode = 1;
		data.CurrentHardMode = 1;
		Assert.Same(data.MapsFixedDataBlock.HardMapsBonusData[0], DataController.GetCurrentMapData());
		data.CurrentHardMode = 2;
		Assert.Null(DataController.GetCurrentMapData());
	}
}
