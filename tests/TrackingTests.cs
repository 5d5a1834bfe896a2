/*
 * Checks the tracking calls. The Facebook SDK starts with the game and logs events with their
 * parameters, and Unity Analytics gets a map_begin event that names the map's type and hard mode.
 * A new daily gift reminder replaces the earlier notification.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;

public class TrackingTests
{
	[Fact]
	public void FacebookStartsWithTheGameAndLogsEventsWithParameters()
	{
		int before = FB.LoggedEvents.Count;
		Play.Fresh();
		Assert.True(FB.IsInitialized);
		// The start logs exactly one event, the app activation.
		Assert.Equal("fb_mobile_activate_app", FB.LoggedEvents.Skip(before).Single().name);

		FbTracking.Instance().PushEventFbTracking("shop_open", "from", "menu");
		Assert.Equal("menu", FB.LoggedEvents.Last().parameters["from"]);
		// The game's own events are sent on phones only; this machine is not one.
		FbTracking.Instance().LogPlayMapEvent(0, "Map1", 1);
		// Only the activation and shop_open were added since the start.
		Assert.Equal(before + 2, FB.LoggedEvents.Count);
	}

	[Fact]
	public void PlayingAHardBonusMapLogsItsBegin()
	{
		Play.Fresh();
		DataController.Instance().UnlockNewTower(0);
		MapSelectController.instance.ClickMap(1, 0);
		MapSelectController.instance.MapInfoClickButton(1);
		newConfirm.instance.PlayButtonClick();

		var sent = Analytics.SentEvents.Last();
		Assert.Equal("map_begin", sent.Key);
		// The hard bonus map is logged as index map_id_0 with the name Bonus1.
		Assert.Equal(("map_id_0", "Bonus1", "Bonus", "Hard"), (sent.Value["map_index"], sent.Value["map_name"], sent.Value["type_mode"], sent.Value["hard_mode"]));
	}

	[Fact]
	public void MapBeginNamesEveryMode()
	{
		// Type 0 names Normal, hard mode 0 names Easy and 2 names Heroic, and values outside the
		// known ones name Unknown.
		foreach (var (type, hard, names) in new[] { (0, 0, "Normal Easy"), (0, 2, "Normal Heroic"), (5, -1, "Unknown Unknown") })
		{
			UnityAnalyticController.LogMapBegin(3, "Map4", type, hard);
			var sent = Analytics.SentEvents.Last().Value;
			Assert.Equal(names, sent["type_mode"] + " " + sent["hard_mode"]);
		}
	}

	[Fact]
	public void NewDailyGiftReminderCancelsTheEarlierOne()
	{
		Play.Fresh();
		dailyGiftController.instance.TakeGift();
		EngineHost.Frame();
		var first = Assert.Single(UM_NotificationController.Instance.Scheduled);
		Assert.Equal("Daily gift available!", first.title);

		// A restart during the countdown schedules the reminder again.
		EngineHost.ApplicationPause(true);
		Scenes.Start();
		// The restart leaves a single reminder with a newer id, so the first one was cancelled.
		Assert.True(Assert.Single(UM_NotificationController.Instance.Scheduled).id > first.id);
	}
}
