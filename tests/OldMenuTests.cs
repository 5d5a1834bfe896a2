/*
 * Covers the old menu scene. It includes the loading fade and the what's-new dialog, options, the
 * second menu and info dialog, the map carousel and its confirm screen for buying, unlocking and
 * slotting towers, and a 3D confirm that places towers on tiles. NewRun resets the menu's static
 * once-a-run flags by reflection. It then resets the engine, points UNITY_DATA_PATH at a new
 * unique temp folder, marks the menu tutorial done and starts the scene. Taps are strings passed
 * in order to Scenes.Tap: "Type.Method", "click:Name", "swipe:path,amount" and "wait:n".
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using AlienDemons.Data;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The old menu scene: menu, map carousel and the two confirm screens.</summary>
public class OldMenuTests
{
	// A new run of the app (the menu's once-a-run flags cleared) on a new save whose menu tutorial is done.
	static DataController NewRun()
	{
		// These private static flags outlast a scene load. A later load in the same run skips the
		// loading and what's-new screens, as the second half of the options test shows, so they
		// are cleared here.
		foreach (var flag in new[] { "isLoading", "isShowUpdate" })
			typeof(MenuController).GetField(flag, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		EngineHost.Reset();
		// A new GUID folder per call keeps each run's save apart from earlier ones.
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(Path.GetTempPath(), "td-tests", Guid.NewGuid().ToString("N")));
		PlayerPrefs.SetInt(TutorialMenuController.KeySaveTutorialProgress, (int)TutorialMenuStep.NoTut);
		Scenes.Start(Scenes.OldMenu);
		return DataController.Instance();
	}

	static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
	/// <summary>
	/// Uses activeInHierarchy, so an object under a hidden parent counts as hidden.
	/// </summary>
	static bool Shown(Component c) { return c.gameObject.activeInHierarchy; }
	static void Taps(params string[] taps) { foreach (var tap in taps) Scenes.Tap(tap); }

	static MapConfirmControllerNew OpenConfirm()
	{
		// The what's-new dialog must be dismissed before the carousel's play button opens the
		// confirm.
		Taps("UpdatedDialogController.OkButtonClick", "MapScrollController.ClickPlay");
		return Find<MapConfirmControllerNew>();
	}

	[Fact]
	public void FirstLoadFadesToWhatsNewThenMaps()
	{
		NewRun();
		var menu = Find<MenuController>();
		Assert.False(menu.transitLoading.gameObject.activeSelf);
		Assert.True(Shown(menu.UpdatedDialog.mainTransition));
		Assert.False(Shown(menu.Maps.transitMapsList));
		Scenes.Tap("UpdatedDialogController.OkButtonClick");
		Assert.False(Shown(menu.UpdatedDialog.mainTransition));
		Assert.True(Shown(menu.Maps.transitMapsList));
	}

	[Fact]
	public void WhatsNewOnceARunOptionsSaveOnCloseAndClearAllData()
	{
		var data = NewRun();
		Taps("UpdatedDialogController.OkButtonClick", "MenuController.ShowOptions");
		var menu = Find<MenuController>();
		Assert.False(Shown(menu.Maps.transitMapsList));
		menu.Options.musicVolumeSlider.value = 0.25f;
		Scenes.Tap("OptionScript.Close");
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("Option.MusicVolumn"));
		// Closing options saves the music volume under "Option.MusicVolumn" and brings the map
		// list back.
		Assert.True(Shown(menu.Maps.transitMapsList));

		SceneManager.LoadScene(Scenes.OldMenu);
		EngineHost.Advance(1f);
		menu = Find<MenuController>();
		Assert.True(menu.transitLoading.gameObject.activeSelf);
		Assert.False(Shown(menu.UpdatedDialog.mainTransition));
		// Within the same run, the reload shows the loading transition and goes straight to the
		// maps, without what's-new.
		Assert.True(Shown(menu.Maps.transitMapsList));

		menu.ClearAllData();
		EngineHost.Advance(1f);
		Assert.Equal(-1f, PlayerPrefs.GetFloat("Option.MusicVolumn", -1f));
		// Unity's == reports the destroyed DataController as null, and Instance() then builds a
		// new one.
		Assert.True(data == null);
		Assert.NotNull(DataController.Instance());
	}

	[Fact]
	public void SecondMenuSwitchesPanelsAndInfoDialogShowsWithOrWithoutImage()
	{
		NewRun();
		var menu2 = Find<Menu2Controller>();
		menu2.MapButtonClick();
		EngineHost.Advance(1f);
		Assert.False(menu2.PanelMenu1.activeSelf);
		Assert.True(menu2.PanelMenu2.activeSelf);
		menu2.BackButton();
		EngineHost.Advance(1f);
		Assert.True(menu2.PanelMenu1.activeSelf);
		Assert.False(menu2.PanelMenu2.activeSelf);

		var info = Find<DialogInformation>();
		info.Show();
		// Show before any SetData leaves the dialog hidden.
		Assert.False(Shown(info.thisDialogTransit));
		info.SetData("Line 1<br>Line 2", new Texture2D(1, 1));
		info.Show();
		// SetData turns "<br>" into a newline and picks the image or no-image layout by whether a
		// texture is passed.
		Assert.Equal("Line 1\nLine 2", info.TextInfo.text);
		Assert.True(info.DialogImage.activeSelf && !info.DialogNoImage.activeSelf);
		info.SetData("Plain");
		info.Show();
		Assert.True(info.DialogNoImage.activeSelf && !info.DialogImage.activeSelf);
		info.OkButtonClick();
		Assert.False(Shown(info.thisDialogTransit));
	}

	[Fact]
	public void CarouselHasACellPerMapPaddedAndPlayOpensConfirmForCentredMap()
	{
		var data = NewRun();
		Scenes.Tap("UpdatedDialogController.OkButtonClick");
		var cells = Find<MapScrollController>().mapScroller.GetComponentsInChildren<MapCellView>().OrderBy(c => c.dataIndex).ToList();
		// One cell per map plus three padding cells. The first and last are transparent, and
		// cells[1] is the first map.
		Assert.Equal(data.MapsFixedDataBlock.MapsData.Count + 3, cells.Count);
		Assert.True(cells.First().canvasGroup.alpha == 0 && cells.Last().canvasGroup.alpha == 0);
		Assert.Equal("Sirius 1", cells[1].textName.text);
		Scenes.Tap("MapScrollController.ClickPlay");
		var confirm = Find<MapConfirmControllerNew>();
		Assert.Same(data.MapsFixedDataBlock.MapsData[0], confirm.thisdata);
		Assert.True(Shown(confirm.transitConfirm));
		Assert.False(Shown(Find<MapScrollController>().transitMapsList));
	}

	[Fact]
	public void SnapChoosesCentredMapLockedOpensPopupNewTowersShowFirst()
	{
		var data = NewRun();
		// Swiping -120 centres a locked map, so play opens the lock popup over a dark background
		// and sets no confirm data.
		Taps("UpdatedDialogController.OkButtonClick", "swipe:MapScrollController/Panel/Scroller,-120", "MapScrollController.ClickPlay");
		var maps = Find<MapScrollController>();
		Assert.True(Shown(maps.transitPopupMapLock) && Shown(maps.darkBG));
		Assert.Null(Find<MapConfirmControllerNew>().thisdata);
		Scenes.Tap("MapScrollController.ClosePopupMapLock");
		Assert.False(Shown(maps.transitPopupMapLock));

		// Back from map 1 with map 2 unlocked and the RailGun won: the new tower shows before the maps,
		// which open on the first map never played.
		data._ListMapDataUnlocked[0].TimePlayed = 1;
		data._ListMapDataUnlocked.Add(new MapData());
		data.CurrentUnlockTowerID.AddRange(new[] { 1, 2 });
		SceneManager.LoadScene(Scenes.OldMenu);
		EngineHost.Advance(1f);
		maps = Find<MapScrollController>();
		var unlock = maps.UnlockItemController;
		Assert.False(Shown(maps.transitMapsList));
		Assert.EndsWith("RailGun</color></b></size>", unlock.textInfo.text);
		Assert.Single(unlock.ItemPos.GetComponentsInChildren<HoloController>());
		// Two unlocked ids show a single hologram, and the id list is emptied once shown.
		Assert.Empty(data.CurrentUnlockTowerID);
		Scenes.Tap("UnlockNewItemController.OkButtonClick");
		Assert.Empty(unlock.ItemPos.GetComponentsInChildren<HoloController>());
		Assert.True(Shown(maps.transitMapsList));
		Scenes.Tap("MapScrollController.ClickPlay");
		// The maps open on MapsData[1], the first map with no time played.
		Assert.Same(data.MapsFixedDataBlock.MapsData[1], Find<MapConfirmControllerNew>().thisdata);
	}

	[Fact]
	public void PlayRefusedWithEmptySlotsThenFreeTowerPlacedAndMapLoads()
	{
		var data = NewRun();
		var confirm = OpenConfirm();
		Assert.Equal("FREE", confirm.GoldPrice.text);
		confirm.ButtonPlayClick();
		Assert.Equal("Please select at lease one Tower to defense your Base", confirm.infoText.text);
		Assert.True(Shown(confirm.transitConfirm));
		confirm.BuyUnlockButtonClick();
		confirm.ButtonSelectClick();
		Assert.Equal(0, confirm.ListSlotCell[0].prefabID);
		// Buying the free tower and selecting it puts it in slot 0, after which play loads Map1.
		Assert.Equal(0, data._UserData.TowerUnlocked.Single().SlotNumber);
		confirm.ButtonPlayClick();
		EngineHost.Advance(9f);
		Assert.Equal("Map1", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void GoldMustCoverPriceSlotsGiveBackCreepInfoAndHome()
	{
		var data = NewRun();
		var confirm = OpenConfirm();
		Assert.All(confirm.towerScroller.GetComponentsInChildren<TowerCellView>(), cell => Assert.NotNull(cell.image.sprite));
		confirm.ClickRight();
		Assert.Equal("100", confirm.GoldPrice.text);
		data._UserData.GoldCount = 99;
		confirm.BuyUnlockButtonClick();
		Assert.Equal("Not Enough Gold to unlock this Tower", confirm.infoText.text);
		Assert.Empty(data._UserData.TowerUnlocked);
		data._UserData.GoldCount = 400;
		confirm.BuyUnlockButtonClick();
		Assert.Equal("250", confirm.GoldPrice.text);
		confirm.BuyUnlockButtonClick();
		// Unlocking costs 100 and the next level 250, so gold goes 400 → 300 → 50.
		Assert.Equal(50, data._UserData.GoldCount);
		Assert.Equal(1, data._UserData.TowerUnlocked.Single().UnlockLevel);
		Assert.Equal("Plasma lv2", confirm.NameTower.text);
		Assert.Equal("40", confirm.Damages[0].text);

		confirm.ButtonSelectClick();
		Assert.Equal(1, confirm.ListSlotCell[0].prefabID);
		confirm.ButtonSelectClick();
		// Selecting the same tower again takes it out of the slot and resets its slot number to
		// -1.
		Assert.Equal(-1, confirm.ListSlotCell[0].prefabID);
		Assert.Equal(-1, data._UserData.TowerUnlocked.Single().SlotNumber);

		// Buying every level of the next, locked tower with diamonds unlocks it.
		confirm.ClickRight();
		data._UserData.DiamondCount = 10000;
		confirm.BuyUnlockAllButtonClick();
		// Buying every level spends 9999 of the 10000 diamonds.
		Assert.Equal(1, data._UserData.DiamondCount);
		Assert.True(data._UserData.TowerUnlocked.Single(t => t.IDPrefab == 2).isBoughtFullLevel);

		var rows = confirm.ListItemsCreeps.GetComponentsInChildren<CreepSlotCellView>();
		Assert.Equal(14, rows.Length);
		rows[1].OnClick();
		// Creep row 1 shows an empty name, while row 0 opens the data panel as "Grey".
		Assert.Equal("", confirm.MonsteInfoNameText.text);
		rows[0].OnClick();
		Assert.True(confirm.CreepDataPanel.activeSelf);
		Assert.Equal("Grey", confirm.MonsteInfoNameText.text);

		confirm.ButtonHomeClick();
		Assert.False(Shown(confirm.transitConfirm));
		Assert.True(Shown(Find<MapScrollController>().transitMapsList));
	}

	static MapConfirmController Confirm3D()
	{
		// Unlocks all data before the 3D confirm is shown.
		NewRun().UnlockAllData();
		Scenes.Tap("MapConfirmController.Show");
		return Find<MapConfirmController>();
	}

	/// <summary>
	/// Clicks a tile, chooses a tower button, confirms, and then waits 2 for the build to finish.
	/// </summary>
	static void Pick(int tile, int button) { Taps("click:Tile" + tile, "SelectTowerButton[" + button + "].OnClick", "SelectTowerController.ClickOK", "wait:2"); }

	/// <summary>
	/// -1 means the tile has no tower.
	/// </summary>
	static int TowerOn(MapConfirmController c, int tile) { var t = c.ListIndicatorTower[tile].CurrentTowerScript; return t == null ? -1 : t.PrefabID; }

	[Fact]
	public void TowersPlacedMovedAndSwappedOnTilesThenMapLoads()
	{
		var confirm = Confirm3D();
		Pick(0, 1);
		Assert.Equal(1, TowerOn(confirm, 0));
		Pick(1, 1);
		// Placing tower 1, already on tile 0, onto tile 1 moves it and leaves tile 0 empty.
		Assert.Equal(new[] { -1, 1 }, new[] { TowerOn(confirm, 0), TowerOn(confirm, 1) });
		Pick(0, 2);
		Pick(1, 2);
		// Tower 2 goes to tile 0. Then tower 2 on tile 1, which holds tower 1, swaps them: tile 0
		// has 1 and tile 1 has 2.
		Assert.Equal(new[] { 1, 2 }, new[] { TowerOn(confirm, 0), TowerOn(confirm, 1) });
		var slots = DataController.Instance()._UserData.TowerUnlocked;
		Assert.Equal(new[] { 0, 1 }, new[] { 1, 2 }.Select(id => slots.Single(t => t.IDPrefab == id).SlotNumber));
		Scenes.Tap("MapConfirmController.ClickPlay");
		EngineHost.Advance(3f);
		Assert.Equal("Map1", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void TilesWaitForBuildsLockedTowersRefusedDoubleClickPicksCreepPopup()
	{
		var data = NewRun();
		data._UserData.SlotTowerCount = 2;
		data.UnlockNewTower(0);
		Scenes.Tap("MapConfirmController.Show");
		var confirm = Find<MapConfirmController>();
		Assert.Equal(0, TowerOn(confirm, 0));
		Assert.False(Shown(confirm.ListIndicatorTower[2]));
		Scenes.Tap("click:Tile1");
		// A click while the first builds are still running opens no chooser. After wait:1 it does.
		Assert.False(Shown(confirm.transitTowerChoose));
		Taps("wait:1", "click:Tile1");
		var buttons = Find<SelectTowerController>().towers;
		buttons[1].OnClick();
		// Tower 1 is locked in this save, so clicking its button gives no highlight.
		Assert.False(buttons[1].HighlightObject.activeSelf);
		buttons[0].OnClick();
		buttons[0].OnClick();
		Scenes.Tap("wait:3");
		Assert.False(Shown(confirm.transitTowerChoose));
		// A double click on button 0 picks without OK, moving tower 0 from tile 0 to tile 1.
		Assert.Equal(new[] { -1, 0 }, new[] { TowerOn(confirm, 0), TowerOn(confirm, 1) });

		Assert.True(Shown(confirm.ListPrefab[0]) && !Shown(confirm.ListPrefab[1]));
		Scenes.Tap("click:Grey");
		Assert.Equal("Grey", confirm.MonsteInfoNameText.text);
		Assert.False(Shown(confirm.ListPrefab[0]));
		// The creep shown in the info spot is a copy without a Collider, and the back tap removes
		// it.
		Assert.True(confirm.MonsterPrefabInfoPos.GetChild(0).GetComponent<Collider>() == null);
		Scenes.Tap("MapConfirmController.BackShowMonsterInfo");
		Assert.True(Shown(confirm.ListPrefab[0]));
		Assert.Equal(0, confirm.MonsterPrefabInfoPos.childCount);
	}
}
