/*
 * Walks the shop and the upgrade screen from the world map: tabs and gold packs bought with
 * diamonds, tower slot prices up to six slots, shortfall warnings, where Back returns, and buying
 * tower levels row by row. The upgrade screen rebuilds its level rows at a frame's end, so taps go
 * through Tap and the rows are looked up again after each one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The shop and the upgrade screen, opened from the world map.</summary>
public class ShopUpgradeTests
{
	static AlienDemons.Data.UserData User { get { return DataController.Instance()._UserData; } }
	static WarningController Warning { get { return WarningController.instance; } }

	/// <summary>
	/// Rows come in the order FindObjectsOfType returns them, and the tests index them as levels 0,
	/// 1 and 2.
	/// </summary>
	static newLevelButtonDetail[] Rows() { return Object.FindObjectsOfType<newLevelButtonDetail>(); }

	// A tap on the upgrade screen; rows it replaces go at the frame's end.
	static void Tap(System.Action click)
	{
		click();
		// Without this frame, the next Rows() call would still find the replaced rows.
		EngineHost.Frame();
	}

	/// <summary>
	/// Reads the upgrade card on that child of ParentCards.
	/// </summary>
	static NewUpgradeData Card(int index) { return newUpgrade.instance.ParentCards.GetChild(index).GetComponent<NewUpgradeData>(); }

	[Fact]
	public void ShopFromWorldMapSellsGoldForDiamondsThenBackReturnsToTheMap()
	{
		Play.Fresh();
		var shop = newShop.instance;
		MapSelectController.instance.ShopClickButton();
		Assert.True(shop.ShopPanel.activeSelf);
		Assert.False(MapSelectController.instance.PanelMapSelect.activeSelf);

		shop.TabButtonClick(3);
		Assert.Same(shop.ChosenButtonSprite, shop.Tabs[3].sprite);
		Assert.Same(shop.normalButtonSprite, shop.Tabs[0].sprite);
		Assert.Equal(-4000, shop.SnapController.transform.GetChild(0).localPosition.x);
		shop.GoldButtonClick(0);
		// Gold pack 0 trades the new player's 20 diamonds for 2000 gold, and the top bar shows the
		// new total.
		Assert.Equal((2000, 0), (User.GoldCount, User.DiamondCount));
		Assert.Equal("2000", GoldTabController.instance.GoldText.text);

		shop.BackButtonClick();
		Assert.False(shop.ShopPanel.activeSelf);
		Assert.True(MapSelectController.instance.PanelMapSelect.activeSelf);
	}

	[Fact]
	public void SlotPriceFollowsTheCountUpToSixAndDiamondBuysShowTheShortfall()
	{
		Play.Fresh();
		var shop = newShop.instance;
		User.SlotTowerCount = 4;
		User.GoldCount = 2000;
		shop.Show();
		// With 4 slots the next one costs 5000 gold; holding 2000 leaves a shortfall of 3000, and
		// the count stays at 4.
		Assert.Equal("5000<sprite=4>", shop.TowerSlotButtonText.text);
		shop.TowerSlotButtonClick();
		Assert.Equal((4, "You need 3000<sprite=4> more."), (User.SlotTowerCount, Warning.InfoText.text));

		Warning.CloseButtonClick();
		User.GoldCount = 30000;
		shop.TowerSlotButtonClick();
		// The fifth slot took 5000 of the 30000; the sixth costs 25000, which leaves exactly 0.
		Assert.Equal("25000<sprite=4>", shop.TowerSlotButtonText.text);
		shop.TowerSlotButtonClick();
		Assert.Equal((6, 0, "MAXIMUM SLOT"), (User.SlotTowerCount, User.GoldCount, shop.TowerSlotButtonText.text));
		Assert.False(shop.TowerSlotButton.interactable);
		// At six slots the button is disabled, and a further click neither buys nor warns.
		shop.TowerSlotButtonClick();
		Assert.Equal(6, User.SlotTowerCount);
		Assert.False(Warning.WarningPanel.activeSelf);

		User.DiamondCount = 7;
		shop.SkillButtonClick();
		Assert.Equal((2, 3, "OWNED: 3"), (User.DiamondCount, User.SkillCount, shop.SkillOwnedText.text));
		// One skill buy cost 5 of the 7 diamonds. With 2 left, this skill buy and gold pack 2 both
		// fail, and 58 is that pack's price minus the 2 held.
		shop.SkillButtonClick();
		shop.GoldButtonClick(2);
		Assert.Equal((2, 3, 0), (User.DiamondCount, User.SkillCount, User.GoldCount));
		Assert.Equal("You need 58 more diamonds.", Warning.InfoText.text);
	}

	[Fact]
	public void BackReturnsToTheScreenThatOpenedTheShop()
	{
		Play.Fresh();
		var shop = newShop.instance;
		var upgrade = newUpgrade.instance;
		// Map 0's confirm screen opens the shop here, so Back returns to it.
		MapSelectController.instance.ClickMap(0, 0);
		MapSelectController.instance.MapInfoClickButton(0);
		newConfirm.instance.ShopButtonClick();
		shop.BackButtonClick();
		Assert.True(newConfirm.instance.MapConfirm.activeSelf);

		// The top bar's gold button opens the gold tab; Back goes to the upgrade screen.
		newConfirm.instance.UpgradeButtonClick();
		GoldTabController.instance.GoldButtonClick();
		Assert.False(upgrade.UpgradePanel.activeSelf);
		Assert.Same(shop.ChosenButtonSprite, shop.Tabs[3].sprite);
		shop.BackButtonClick();
		Assert.True(upgrade.UpgradePanel.activeSelf);

		// The legendary tower's card opens its rows; Back goes to the shop again.
		upgrade.BackButtonClick();
		shop.Show();
		// The legendary button opens the RailGun rows on the upgrade screen, whose Back then leads
		// to the shop.
		shop.TowerLegendaryButtonClick();
		Assert.Equal("RailGun", upgrade.DetailNameText.text);
		upgrade.BackButtonClick();
		Assert.True(shop.ShopPanel.activeSelf);
		Assert.False(upgrade.UpgradePanel.activeSelf);

		// Left through the gold button, the legendary card's upgrade screen no longer leads back to the shop.
		shop.TowerLegendaryButtonClick();
		GoldTabController.instance.GoldButtonClick();
		shop.BackButtonClick();
		MapSelectController.instance.UpgradeClickButton();
		upgrade.BackButtonClick();
		Assert.False(shop.ShopPanel.activeSelf);
	}

	[Fact]
	public void UpgradeScreenUnlocksTheFreeTowerFromTheWorldMapSign()
	{
		Play.Fresh();
		Assert.True(MapSelectController.instance.SignUprade.activeSelf);
		MapSelectController.instance.UpgradeClickButton();
		Tap(Card(0).ButtonClick);
		// A new player's first card shows level 0 as free and the other two levels as locked.
		Assert.Equal(new[] { "FREE", "Locked", "Locked" }, Rows().Select(r => r.ButtonStatusText.text));

		Tap(Rows()[0].ButtonBuyClick);
		Assert.Equal(0, User.TowerUnlocked.Single().UnlockLevel);
		// The free level sets UnlockLevel to 0, and the next row now shows its 250 gold price.
		Assert.Equal(new[] { "Owned", "250<sprite=4>", "Locked" }, Rows().Select(r => r.ButtonStatusText.text));
		Assert.True(newUpgrade.instance.DetailPanel.activeSelf);

		newUpgrade.instance.BackButtonClick();
		Assert.True(newUpgrade.instance.CardsPanel.activeSelf);
		newUpgrade.instance.BackButtonClick();
		// Once a tower is owned, the world map's upgrade sign goes away.
		Assert.False(MapSelectController.instance.SignUprade.activeSelf);
	}

	[Fact]
	public void LevelsCostGoldOrDiamondsInOrderAndALockedCardOnlyWarns()
	{
		Play.Fresh();
		DataController.Instance().UnlockNewTower(1);
		User.GoldCount = 300;
		MapSelectController.instance.UpgradeClickButton();
		Tap(Card(1).ButtonClick);
		// Buying level 2 before level 1 only shows the Tower Locked warning.
		Tap(Rows()[2].ButtonBuyClick);
		Assert.Equal("Tower Locked", Warning.TitleText.text);
		Tap(Rows()[1].ButtonBuyClick);
		// Level 1 costs 250 of the 300 gold.
		Assert.Equal((50, 1), (User.GoldCount, User.TowerUnlocked.Single().UnlockLevel));
		Assert.Equal("30 Diamonds", Rows()[2].ButtonStatusText.text);

		Tap(Rows()[2].ButtonBuyClick);
		// Level 2 costs 30 diamonds, so the new player's 20 leave a shortfall of 10.
		Assert.Equal("You need 10 more diamonds.", Warning.InfoText.text);
		User.DiamondCount = 40;
		Assert.True(newUpgrade.instance.IsAvailableUpgrade());
		Tap(Rows()[2].ButtonBuyClick);
		// With 40 diamonds the buy goes through, and 10 remain.
		Assert.Equal((10, 2), (User.DiamondCount, User.TowerUnlocked.Single().UnlockLevel));

		// Marking tower 3 as special and reloading turns its card into a locked card that only
		// warns and opens no detail panel.
		DataController.Instance().MapsFixedDataBlock.TowersData[3].isSpeacial = true;
		newUpgrade.instance.ReloadData(false);
		Assert.Equal("Locked", Card(3).ButtonText.text);
		Tap(Card(3).ButtonClick);
		Assert.Equal("This tower is temporarily locked.", Warning.InfoText.text);
		Assert.False(newUpgrade.instance.DetailPanel.activeSelf);
	}
}
