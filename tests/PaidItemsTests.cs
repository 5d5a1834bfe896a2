/*
 * Drives the shop's paid buttons and the purchase object's callbacks, then checks what reaches the
 * save data and the warning panel. A payment started from the shop comes back unpaid and changes
 * nothing. A success reported to the purchase object reaches the shop of whichever menu is loaded,
 * and results go only to the callbacks registered last.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PaidItemsTests
{
	[Fact]
	public void ShopPaymentsComeBackUnpaidAndGrantNothing()
	{
		Play.Fresh();
		var user = DataController.Instance()._UserData;
		newShop.instance.DoubleGoldButtonClick();
		newShop.instance.PackButtonClick(0);
		newShop.instance.DiamondButtonClick(0);
		// The half second lets the payment results come back before the checks.
		EngineHost.Advance(0.5f);

		Assert.False(user.isDoubleGold || user.isBoughtPack1);
		Assert.Equal((0, 20, 1), (user.GoldCount, user.DiamondCount, user.SlotTowerCount));
		Assert.False(WarningController.instance.WarningPanel.activeSelf);
	}

	[Fact]
	public void SuccessReachesTheShopOfAReloadedMenuAndGrantsDoubleGoldOnce()
	{
		Play.Fresh();
		UnityEngine.SceneManagement.SceneManager.LoadScene(Scenes.Menu);
		EngineHost.Advance(1f);
		ValvirelPurchase.instance.OnPurchaseSuccess("double_gold");
		Assert.True(DataController.Instance()._UserData.isDoubleGold);
		Assert.Equal("Thank You", WarningController.instance.TitleText.text);

		WarningController.instance.CloseButtonClick();
		// A second success for the same id opens no second Thank You warning.
		ValvirelPurchase.instance.OnPurchaseSuccess("double_gold");
		Assert.False(WarningController.instance.WarningPanel.activeSelf);
	}

	[Fact]
	public void ResultsGoToTheLastRegisteredCallbacks()
	{
		Play.Fresh();
		var purchase = ValvirelPurchase.instance;
		var results = new List<string>();
		purchase.InitDelegate3(id => results.Add("paid " + id), id => results.Add("failed " + id));
		purchase.Pay("gem_pack2");
		purchase.InitDelegate2((status, id) => results.Add(status + ":" + id));
		purchase.Pay(7);
		// The first paid/failed pair got only the gem_pack2 failure; the status callback then
		// reports 2 for the failed payment and 1 for the success.
		purchase.OnPurchaseSuccess("8");
		Assert.Equal(new[] { "failed gem_pack2", "2:7", "1:8" }, results);
	}
}
