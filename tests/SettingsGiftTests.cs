/*
 * Opens the settings panel and the daily gift from the world map and checks what they save.
 * Settings keep the music volume and vibration across restarts, and a reset waits for the
 * warning's Yes. The gift pays gold, then counts down four hours and schedules one reminder
 * notification.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The settings panel and the daily gift, opened from the world map.</summary>
public class SettingsGiftTests
{
	/// <summary>
	/// Looked up on each use, because a restart or a reset replaces the DataController and its user
	/// data.
	/// </summary>
	static AlienDemons.Data.UserData User { get { return DataController.Instance()._UserData; } }

	[Fact]
	public void SettingsKeepVolumesAndVibrationAcrossRestarts()
	{
		Play.Fresh();
		MapSelectController.instance.SettingClickButton();
		var setting = newSetting.instance;
		Assert.True(setting.SettingPanel.activeSelf);
		Assert.Equal(1f, setting.musicVolumeSlider.value);
		setting.musicVolumeSlider.value = 0.3f;
		setting.SetMusicVolume();
		setting.VibrationButton();
		Assert.False(User.isVibrate);
		// VibrateSprites[1] is the sprite shown once vibration is off.
		Assert.Same(setting.VibrateSprites[1], setting.VibrateButton.image.sprite);
		setting.BackGroundButtonClick();
		Assert.False(setting.SettingPanel.activeSelf);
		EngineHost.ApplicationPause(true);

		// The menu applies the saved volumes as it starts, before Settings opens.
		Scenes.Start();
		Assert.Equal(0.3f, EVROVIA.TD.SoundManager.Instance.sources.backgroundMusic.volume);
		MapSelectController.instance.SettingClickButton();
		Assert.Equal(0.3f, newSetting.instance.musicVolumeSlider.value);
		Assert.Same(newSetting.instance.VibrateSprites[1], newSetting.instance.VibrateButton.image.sprite);

		// The old menu's options apply the saved volumes as the scene starts.
		Scenes.Start(Scenes.OldMenu);
		Assert.Equal(0.3f, EVROVIA.TD.SoundManager.Instance.sources.backgroundMusic.volume);
	}

	[Fact]
	public void ResetWaitsForYesAndUnlockAllGrantsEverything()
	{
		Play.Fresh();
		var data = DataController.Instance();
		User.GoldCount = 500;
		EngineHost.ApplicationPause(true);
		newSetting.instance.ResetDataButton();
		Assert.Equal("Reset Game", WarningController.instance.TitleText.text);
		// Closing the warning declines the reset: the same DataController and its 500 gold remain.
		WarningController.instance.CloseButtonClick();
		Assert.Same(data, DataController.Instance());
		Assert.Equal(500, User.GoldCount);

		newSetting.instance.ResetDataButton();
		WarningController.instance.YesButtonClick();
		// The reset takes effect at the frame's end and brings back the new player's 0 gold and 20
		// diamonds.
		EngineHost.Frame();
		Assert.NotSame(data, DataController.Instance());
		Assert.Equal((0, 20), (User.GoldCount, User.DiamondCount));

		newSetting.instance.UnlockAll();
		// Unlock all sets 999999 gold, six tower slots and the content unlock, and leaves four
		// maps unlocked.
		Assert.Equal((999999, 6, true), (User.GoldCount, User.SlotTowerCount, User.isBoughtUnlockContent));
		Assert.Equal(4, DataController.Instance()._ListMapDataUnlocked.Count);
	}

	[Fact]
	public void GiftGivesFiftyGoldThenCountsDownFourHoursWithOneReminder()
	{
		Play.Fresh();
		var gift = dailyGiftController.instance;
		Assert.True(gift.SignObject.activeSelf);
		MapSelectController.instance.GiftClickButton();
		Assert.True(gift.GiftPanel.activeSelf);
		EngineHost.Advance(5f);
		Assert.Equal(50, User.GoldCount);
		Assert.Equal("50<sprite=4>", gift.GoldText.text);
		// About 5 seconds of the 4 hour countdown have run, so the clock reads 03:59:5x and the
		// single reminder is due within 10 seconds of 4 hours.
		Assert.Matches("^03:59:5[0-9]$", gift.textPro.text);
		Assert.InRange(Assert.Single(UM_NotificationController.Instance.Scheduled).seconds, 4 * 3600 - 10, 4 * 3600);

		gift.OkayButtonClick();
		// During the countdown the gift button opens no panel and pays nothing.
		MapSelectController.instance.GiftClickButton();
		EngineHost.Advance(5f);
		Assert.False(gift.GiftPanel.activeSelf);
		Assert.Equal(50, User.GoldCount);
	}

	[Fact]
	public void ChestIsBackAfterFourHoursAndPaysHundredWithTheContentUnlock()
	{
		Play.Fresh();
		User.TimeStartGift = DateTime.Now.AddHours(-3).ToString();
		EngineHost.ApplicationPause(true);
		Scenes.Start();
		Assert.False(dailyGiftController.instance.SignObject.activeSelf);
		// A gift started 3 hours ago has 59 minutes and some seconds left, and the sign stays
		// hidden.
		Assert.StartsWith("00:59:", dailyGiftController.instance.textPro.text);

		User.TimeStartGift = DateTime.Now.AddHours(-4).AddSeconds(-1).ToString();
		User.isBoughtUnlockContent = true;
		EngineHost.ApplicationPause(true);
		Scenes.Start();
		var gift = dailyGiftController.instance;
		Assert.True(gift.SignObject.activeSelf);
		// After more than 4 hours the start time is cleared and the sign returns; with the content
		// unlock, the next gift pays 100 gold instead of 50.
		Assert.Equal(string.Empty, User.TimeStartGift);
		gift.TakeGift();
		EngineHost.Advance(5f);
		Assert.Equal(100, User.GoldCount);
	}
}
