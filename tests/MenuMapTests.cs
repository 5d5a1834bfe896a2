/*
 * Drives the newer menu scene. It covers first loading and the tutorial hand-off, the loading
 * screen, world-map icons and the resource bar, the confirm screen with loadout slots, and map
 * info with creep rows. Each test starts from Play.Fresh() and edits DataController's data
 * directly. It then calls controllers' public methods or Scenes.Tap strings such as
 * "drag:Source,Target" and "swipe:Name,amount".
 */
using System.Linq;
using AlienDemons.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The newer menu from the world map: opening and loading, world map, confirm and loadout, map info.</summary>
public class MenuMapTests
{
	/// <summary>
	/// Fetched on every read, so a replaced DataController instance is always the one used.
	/// </summary>
	static DataController Data { get { return DataController.Instance(); } }

	/// <summary>
	/// ClickMap sets the type mode and index first. MapInfoClickButton then opens the confirm for
	/// that map in the given hard mode, so the order matters.
	/// </summary>
	static void OpenConfirm(int typeMode, int index, int hardMode)
	{
		MapSelectController.instance.ClickMap(typeMode, index);
		MapSelectController.instance.MapInfoClickButton(hardMode);
	}

	[Fact]
	public void FirstLoadingHandsOverToTutorialThenLoadingShowsTipAndLoadsAfterTwoSeconds()
	{
		Play.Fresh();
		var hands = Object.FindObjectOfType<TutorialManager>().Hands;
		// Only the TapUpgrade hand shows, and the first-loading panel is already hidden.
		Assert.True(hands[(int)eTutorialStep.TapUpgrade].activeSelf);
		Assert.False(hands[(int)eTutorialStep.BuyTower].activeSelf);
		Assert.False(newFirstLoading.instance.LoadingPanel.activeSelf);

		newLoading.instance.LoadNewScene("Map2");
		Assert.Contains(newLoading.instance.TipText.text, Data.MapsFixedDataBlock.Tips);
		EngineHost.Advance(1f);
		Assert.InRange(newLoading.instance.LoadingBar.fillAmount, 0.01f, 0.1f);
		// At 1 s the bar is only 1–10% filled and the menu is still active. Map2 is active by 2.1
		// s.
		Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);
		EngineHost.Advance(1.1f);
		Assert.Equal("Map2", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void WorldMapShowsUnlockedIconsStarsSummaryAndResourceBar()
	{
		Play.Fresh();
		var map = MapSelectController.instance;
		// The world map's drag layer starts at local x 2000.
		Assert.Equal(2000, map.DragObject.transform.localPosition.x);
		Data._ListMapDataUnlocked = new System.Collections.Generic.List<MapData> { new MapData { StarPass = 3 }, new MapData { StarPass = 1 } };
		Data._ListMapBonusUnlocked.Add(new MapData { StarPass = 2 });
		Data._UserData.GoldCount = 1500;
		map.Show();

		Assert.False(map.levelIcons[0].LockObject.activeSelf);
		Assert.Equal(3, map.levelIcons[0].Stars.Count(s => s.activeSelf));
		Assert.True(map.levelIcons[2].LockObject.activeSelf);
		// With two maps unlocked, icon 2 is the first locked one and carries the next marker. Icon
		// 3 does not.
		Assert.True(map.levelIcons[2].NextObject.activeSelf);
		Assert.False(map.levelIcons[3].NextObject.activeSelf);
		Assert.False(map.levelBonusIcons[0].LockObject.activeSelf);
		// 3 + 1 + 2 stars gives "6/20".
		Assert.Equal("6/20", GoldTabController.instance.StarsText.text);
		Assert.Equal("1500", GoldTabController.instance.GoldText.text);

		map.GetComponentInChildren<planetController>().Click();
		// Three locations are revealed: two maps and one bonus map.
		Assert.Equal("Stars Collected: 6/40<sprite=0>\nLocations Revealed: 3/10", map.PlanetInfoText.text);
	}

	[Fact]
	public void WorldMapRefusesHardModeLockedIconsAndOtherPlanets()
	{
		Play.Fresh();
		var map = MapSelectController.instance;
		map.ClickMap(0, 0);
		Assert.False(map.HardButton.interactable);
		Data._UserData.isUnlockHard = true;
		map.ClickMap(0, 0);
		// Whether the hard button works is read on each ClickMap, so the map is clicked again
		// after the flag is set.
		Assert.True(map.HardButton.interactable);

		map.BackGroundClick();
		map.levelIcons[1].OnClick();
		Assert.False(map.MapInfo.activeSelf);

		map.PlanetClickButton(1);
		Assert.False(map.PlanetInfo.activeSelf);
		// A locked planet opens no info panel and shows this warning instead.
		Assert.Equal("You must pass all maps in hard mode first", WarningController.instance.InfoText.text);
	}

	[Fact]
	public void LoadoutDragThenPlayLoadsTheMapThroughLoading()
	{
		Play.Fresh();
		Data.UnlockNewTower(1);
		Data._UserData.TowerUnlocked[0].SlotNumber = -1;
		OpenConfirm(0, 0, 0);
		Scenes.Tap("drag:HomeMortar,DropBar");
		var mortar = GameObject.Find("Mortar(Clone)").GetComponent<NewDragMe>();
		// The mortar drag leaves it on its base drop, while the plasma drag takes slot 0 and is
		// parented under TurretSlot0.
		Assert.Same(mortar.BaseDrop, mortar.CurrentDrop);
		Scenes.Tap("drag:HomePlasma,DropBar");
		Assert.Equal(0, Data._UserData.TowerUnlocked[0].SlotNumber);
		Assert.Equal("TurretSlot0", GameObject.Find("Plasma(Clone)").transform.parent.name);

		newConfirm.instance.PlayButtonClick();
		Assert.True(newLoading.instance.LoadingPanel.activeSelf);
		EngineHost.Advance(2.1f);
		// Play opens the loading panel, and Map1 is active after 2.1 s.
		Assert.Equal("Map1", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ConfirmRecordsMapAndModes()
	{
		Play.Fresh();
		OpenConfirm(1, 0, 1);
		Assert.Equal(1, Data.CurrentTypeMode);
		Assert.Equal(1, Data.CurrentHardMode);
		// Type mode 1 with hard mode 1 picks the first hard bonus map, named "Bonus 1".
		Assert.Same(Data.MapsFixedDataBlock.HardMapsBonusData[0], Data.CurrentMapDataBlock);
		Assert.Equal("Bonus 1", Data.CurrentMapName);
	}

	[Fact]
	public void LockedSlotRefusesAndTakenSlotSwaps()
	{
		Play.Fresh();
		Data._UserData.SlotTowerCount = 2;
		Data.UnlockNewTower(0);
		Data.UnlockNewTower(1);
		Data.UnlockNewTower(2);
		var towers = Data._UserData.TowerUnlocked;
		OpenConfirm(0, 0, 0);

		Scenes.Tap("drag:TurretSlot0,TurretSlot2");
		// With SlotTowerCount 2, slot 2 is locked. The drag leaves towers[0] unslotted, and the
		// name text reads "Turret Slot".
		Assert.Equal(-1, towers[0].SlotNumber);
		Assert.Equal("Turret Slot", newConfirm.instance.TowerNameText.text);

		Scenes.Tap("drag:HomeRailGun,TurretSlot1");
		Assert.Equal(1, towers[2].SlotNumber);
		Assert.Equal(-1, towers[1].SlotNumber);
		Scenes.Tap("drag:HomeMortar,TurretSlot0");
		Scenes.Tap("drag:TurretSlot1,TurretSlot0");
		Assert.Equal(0, towers[2].SlotNumber);
		// Dragging slot 1's tower onto occupied slot 0 swaps them: the RailGun ends in 0 and the
		// mortar in 1.
		Assert.Equal(1, towers[0].SlotNumber);
		Assert.Equal("TurretSlot1", GameObject.Find("Mortar(Clone)").transform.parent.name);

		// The same tower tapped again after another info tap shows its details again.
		var mortar = GameObject.Find("Mortar(Clone)").GetComponent<NewDragMe>();
		mortar.ButtonClick();
		newConfirm.instance.SkillsButtonClick();
		mortar.ButtonClick();
		Assert.Equal("Mortar", newConfirm.instance.TowerNameText.text);
		Assert.True(newConfirm.instance.TowerDetailText.gameObject.activeSelf);
	}

	[Fact]
	public void PlayWithNoTurretInASlotIsRefusedWithWarning()
	{
		Play.Fresh();
		OpenConfirm(0, 0, 0);
		newConfirm.instance.PlayButtonClick();
		Assert.Equal("You must select at least 1 turret.", WarningController.instance.InfoText.text);
		EngineHost.Advance(3f);
		// With no turret slotted, play shows the warning and the menu is still active three
		// seconds later.
		Assert.Equal(Scenes.Menu, SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void MapInfoShowsTextsGoldAndCreepsWhoseNewBadgeClearsOnFirstView()
	{
		Play.Fresh();
		OpenConfirm(0, 1, 0);
		Assert.True(newConfirm.instance.SignMapInfo.activeSelf);
		newConfirm.instance.MapInfoButtonClick();
		var info = newMapInfo.instance;
		Assert.Equal("Sirius 2", info.MapNameText.text);
		Assert.Equal("Hold the line on Sirius 2.", info.InfoText.text);
		Assert.Equal("Starting Energy: 400 <sprite=8>", info.GoldStartText.text);

		var rows = info.ParentCreepDataTrans.GetComponentsInChildren<newCreepData>();
		Assert.Equal(new[] { "Grey", "Spider" }, rows.Select(r => r.data.NameInGame));
		Assert.All(rows, r => Assert.True(r.NewText.activeSelf));
		rows[0].ButtonInfoClick();
		Assert.False(rows[0].NewText.activeSelf);
		// Viewing one creep clears only its own badge. The map-info sign stays until every row has
		// been viewed.
		Assert.True(newConfirm.instance.SignMapInfo.activeSelf);
		rows[1].ButtonInfoClick();
		Assert.False(newConfirm.instance.SignMapInfo.activeSelf);
		rows[1].ButtonInfoClick();
		// Clicking the second row again adds no duplicate id.
		Assert.Equal(new[] { 0, 1 }, Data._UserData.CreepIDUnlocked);
		Assert.Equal("Spider", info.MonsteInfoNameText.text);

		Scenes.Tap("swipe:CreepViewer,30");
		// A swipe of 30 turns the shown model to yaw 330, that is -30.
		Assert.Equal(330, info.PosModelCreep.GetChild(1).localEulerAngles.y, 1);
	}
}
