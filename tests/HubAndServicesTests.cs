/*
 * Checks EventManager's static registry of handlers, keyed by event id and owner id, and the
 * ServicesManager component. It covers sound on a posted event, replacement and removal of
 * handlers, fallback view handlers for unknown ids, and the services set-up, restore and clear
 * paths. Because EventManager is static, handlers registered in one test stay until cleared. The
 * ids used here are 90001, 90002 and 9001.
 */
using System.Collections.Generic;
using System.Linq;
using EVROVIA.TD;
using UnityEngine;
using Xunit;

public class HubAndServicesTests
{
	[Fact]
	public void PostedMessageReachesTheSoundManagerUntilListenersAreCleared()
	{
		Play.Fresh();
		int before = AudioSource.Played.Count;
		// One upgrade-button event adds exactly one played sound.
		EventManager.TriggerEvent(EventID.Event.Upgrade_Button_Click);
		Assert.Equal(before + 1, AudioSource.Played.Count);

		EventManager.ClearListeners();
		EventManager.TriggerEvent(EventID.Event.Upgrade_Button_Click);
		Assert.Equal(before + 1, AudioSource.Played.Count);
	}

	[Fact]
	public void OneHandlerPerOwnerAndClearingByOwnerOrType()
	{
		const int a = 90001, b = 90002;
		var heard = new List<string>();
		EventManager.ListenEvent(a, () => heard.Add("first of 1"), 1);
		EventManager.ListenEvent(a, () => heard.Add("2"), 2);
		// A second handler for the same event and owner replaces the first. So triggering a runs
		// only "1" and "2", sorted because their call order is not checked.
		EventManager.ListenEvent(a, () => heard.Add("1"), 1);
		EventManager.ListenEvent(b, () => heard.Add("b of 1"), 1);
		EventManager.TriggerEvent(a);
		Assert.Equal(new[] { "1", "2" }, heard.OrderBy(h => h));

		heard.Clear();
		// Clearing owner 1 removes its handlers from every event, b included.
		EventManager.ClearListenerByObjID(1);
		EventManager.TriggerEvent(a);
		EventManager.TriggerEvent(b);
		Assert.Equal(new[] { "2" }, heard);

		heard.Clear();
		EventManager.ClearListener(a);
		EventManager.TriggerEvent(a);
		Assert.Empty(heard);
	}

	[Fact]
	public void UnknownViewIdsGiveTheEmptyHandlers()
	{
		Assert.IsType<EmptyMenuViewHandler>(EventManager.GetViewHandler(9001));
		Assert.IsType<EmptyGameViewHandler>(EventManager.GetGViewHandler(9001));
		Assert.IsType<EmptyGameViewHandlerNew>(EventManager.GetGViewHandlerNew(9001));
		// An unknown id returns the same empty handler instance on each call.
		Assert.Same(EventManager.GetViewHandler(9001), EventManager.GetViewHandler(9001));
	}

	[Fact]
	public void ShopStartBuildsServicesOnceAndRestoreAnswersNotPurchased()
	{
		Play.Fresh();
		var services = Object.FindObjectOfType<ServicesManager>();
		var data = services.dataNormalService;
		Assert.NotNull(services.dataSecureService);
		Assert.NotNull(services.iapService);
		services.Init();
		// A second Init keeps the existing data service instead of building another.
		Assert.Same(data, services.dataNormalService);

		var answers = new List<string>();
		services.SetRestorePurchaseActions(new Dictionary<string, System.Action<bool>>
		{
			{ "double_gold", ok => answers.Add("double_gold " + ok) },
			{ "starter_pack", ok => answers.Add("starter_pack " + ok) },
		});
		services.RestorePurchase();
		// Each registered product gets false, in the dictionary's insertion order.
		Assert.Equal(new[] { "double_gold False", "starter_pack False" }, answers);
	}

	[Fact]
	public void ClearDataEmptiesThePrefs()
	{
		Play.Fresh();
		var services = new GameObject("services").AddComponent<ServicesManager>();
		PlayerPrefs.SetInt("SomeKey", 5);
		services.ClearData();
		// After ClearData the key is gone, so GetInt returns the default -1.
		Assert.Equal(-1, PlayerPrefs.GetInt("SomeKey", -1));
	}
}
