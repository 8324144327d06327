/*
 * Drives the inventory and shop screens through Game, checking the figures on screen and what
 * reaches the save file once a screen is left. Each test starts a fresh run; Restart edits set
 * coins, crystals, levels or owned items beforehand, and "wait 1" reaches the menu before any
 * button is pressed. Store purchases are checked in two ways. Through the buttons, the purchases
 * tried here fail and only the log shows them. Through a direct call to IAPManager.ProcessPurchase
 * with a product, the crystals are granted.
 */
using UnityEngine.Purchasing;
using Xunit;

public class InventoryShopTests
{
	[Fact]
	public void TheTabsSwitchTheListsAndEachItemShowsItsFigures()
	{
		using var game = new Game();
		// A sword at Level 0 is not owned, so it shows a price instead of a mark, while the Wooden
		// Sword starts owned and equipped.
		string swords = game.Do("wait 1", "Inventory");
		Assert.Contains("SwordPicture: [Wooden Sword]\nSword: Wooden Sword\nLevel: 1\nAttack: 1-5\nMinimum Level: 1\nDrop Rate: 8%\nMark: EQUIPPED\n", swords);
		Assert.Contains("Sword: Iron Sword\nLevel: 0\nAttack: 1-10\nMinimum Level: 1\nDrop Rate: 7.5%\nPrice: Buy 30 coins\n", swords);
		Assert.DoesNotContain("Shield:", swords);
		string shields = game.Do("Shields");
		Assert.Contains("Shield: Buckler\nLevel: 0\nDefense: 3\nDrop Rate: 7.5%\nPrice: Buy 40 coins\n", shields);
		Assert.DoesNotContain("Sword:", shields);
		// Switching back renders exactly the screen that opening the inventory did.
		Assert.Equal(swords, game.Do("Swords"));
	}

	[Fact]
	public void BuyingTakesThePriceAndRaisesTheLevelWhileCoinsSuffice()
	{
		using var game = new Game();
		string before = game.Do("wait 1", "Inventory");
		// With the starting 50 coins the second sword is not bought, and the screen comes back
		// unchanged.
		Assert.Equal(before, game.Do("BuySword 2"));
		string after = game.Do("BuySword 1");
		// The Iron Sword's price of 30 comes off 50, leaving 20; owning it swaps its buy button
		// for Equip 1.
		Assert.Contains("Coins: 20\n", after);
		Assert.Contains("Sword: Iron Sword\nLevel: 1\n", after);
		Assert.DoesNotContain("BuySword 1,", after);
		Assert.Contains("Equip 1", after);
		Assert.Contains("== 1 Menu ==", game.Do("Back"));
		// The coins and the sword's level are read from the save file after Back leaves the
		// inventory.
		Assert.Equal(new[] { "20", "1" }, new[] { game.Saved["Coins"], game.Saved["Sword1"] });
	}

	[Fact]
	public void EquipWantsTheSwordsMinimumLevelAndMovesTheMark()
	{
		using var game = new Game();
		// At level 1 the Steel Sword, owned through the edit, asks for level 6, so Equip 2 leaves
		// the screen as it was.
		game.Restart(1, "Sword2=1", "Shield5=1", "Tutorial=3");
		string inventory = game.Do("wait 1", "Inventory");
		Assert.Equal(inventory, game.Do("Equip 2"));
		// Edits are applied to the saved file, so the sword, shield and tutorial stage from the
		// first restart remain.
		game.Restart(1, "Level=6");
		string equipped = game.Do("wait 1", "Inventory", "Equip 2");
		Assert.Contains("Sword: Steel Sword\nLevel: 1\nAttack: 1-17\nMinimum Level: 6\nDrop Rate: 7%\nMark: EQUIPPED\n", equipped);
		// The equipped sword loses its Equip button, and the Wooden Sword gains one.
		Assert.Contains("Swords, Shields, Equip 0, BuySword 1", equipped);
		equipped = game.Do("Shields", "EquipShield 5");
		Assert.Contains("Shield: Tower Shield\nLevel: 1\nDefense: 11\nDrop Rate: 5.5%\nMark: EQUIPPED\n", equipped);
		Assert.Contains("EquipShield 0", equipped);
		game.Do("Back");
		Assert.Equal(new[] { "2", "5" }, new[] { game.Saved["CurSword"], game.Saved["CurShield"] });
	}

	[Fact]
	public void PotionsCostCoinsAndTheTenPackMovesTheTutorialOn()
	{
		using var game = new Game();
		// BuyPotion 1 spends 10 of the 50 coins on one Potion2, and the tutorial still asks for
		// the ten-pack.
		string shop = game.Do("wait 1", "Shop", "BuyPotion 1");
		Assert.Contains("Coins: 40\nCrystals: 0\nPotion1: x0\nPotion2: x1\n", shop);
		Assert.Contains("Hint: TUTORIAL: buy 10 small potions", shop);
		// At 40 coins, BuyPotion 5 changes nothing.
		Assert.Equal(shop, game.Do("BuyPotion 5"));
		shop = game.Do("BuyPotion 3");
		// The ten-pack costs 20, taking 40 down to 20 and giving ten Potion1.
		Assert.Contains("Coins: 20\nCrystals: 0\nPotion1: x10\n", shop);
		Assert.Contains("Hint: TUTORIAL: go Back and Play\n", shop);
		Assert.Contains("Hint: TUTORIAL: press Play", game.Do("Back"));
	}

	[Fact]
	public void AttributePointsForCoinsOrCrystalsOpenTheLevelUpPanel()
	{
		using var game = new Game();
		game.Restart(1, "Coins=1000", "Crystals=10");
		// One attribute point for 100 coins opens the level-up panel. Spending it and pressing
		// Exit closes the panel.
		string panel = game.Do("wait 1", "Shop", "BuyAtributesCoins 0");
		Assert.Contains("Coins: 900\n", panel);
		Assert.Contains("Points: Atributes: 1\n", panel);
		Assert.DoesNotContain("Points", game.Do("+ 0", "Exit"));
		// Index 1 turns 9 of the 10 crystals into 10 points.
		panel = game.Do("BuyAtributesCrystals 1");
		Assert.Contains("Crystals: 1\n", panel);
		Assert.Contains("Points: Atributes: 10\n", panel);
		for (int i = 0; i < 10; i++)
		{
			game.Do("+ 1");
		}
		// With 1 crystal left, the second crystal purchase does nothing, so no panel opens.
		game.Do("Exit", "BuyAtributesCrystals 1");
		Assert.DoesNotContain("Points", game.Screen);
		// Back shows the spent points: one on strength and ten on vitality.
		Assert.Contains("Strength: 2\nVitality: 11\n", game.Do("Back"));
	}

	[Fact]
	public void CrystalsBuyCoins()
	{
		using var game = new Game();
		game.Restart(1, "Crystals=5");
		string shop = game.Do("wait 1", "Shop", "BuyCoins 0");
		// One crystal buys 1000 coins, taking 50 to 1050; with 4 crystals left, BuyCoins 1 changes
		// nothing.
		Assert.Contains("Coins: 1050\nCrystals: 4\n", shop);
		Assert.Equal(shop, game.Do("BuyCoins 1"));
	}

	[Fact]
	public void TheStoreNeverChargesSoNothingIsGranted()
	{
		using var game = new Game();
		string shop = game.Do("wait 1", "Shop");
		Assert.Contains("OnInitialized: PASS", game.Log);
		// All three presses leave the shop as it was, and only the log records the declined
		// payments.
		Assert.Equal(shop, game.Do("BuyCrystal 0", "BuyCrystal 2", "RemoveAd"));
		Assert.Contains("OnPurchaseFailed: FAIL. Product: '1_crystal', PurchaseFailureReason: PaymentDeclined", game.Log);
		Assert.Contains("OnPurchaseFailed: FAIL. Product: '3_crystal'", game.Log);
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'remove_ad'", game.Log);
	}

	// The only place where a purchase is paid: the test hands IAPManager what a paying store would.
	[Fact]
	public void APaidPurchaseGrantsItsCrystals()
	{
		using var game = new Game();
		game.Do("wait 1", "Shop");
		foreach (string id in new[] { "1_crystal", "2_crystal", "3_crystal", "remove_ad" })
		{
			// Each product is handed straight to ProcessPurchase and is reported Complete.
			Assert.Equal(PurchaseProcessingResult.Complete, IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(new Product(id))));
		}
		Assert.Contains("No more ads", game.Log);
		// The three crystal packs together add 160 crystals and the coins stay at 50; the short
		// wait returns a screen showing the new count.
		Assert.Contains("Coins: 50\nCrystals: 160\n", game.Do("wait 0.05"));
	}
}
