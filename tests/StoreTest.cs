/*
 * Buys characters, powerups, utilities and upgrades through the purchase controller and records
 * the events it raises, with each handler subscribed before the scene starts. Console add commands
 * seed the balances. The checks cover the order of events, the remaining coins and gems, the owned
 * counts and the logged analytics.
 */
using System.Collections.Generic;
using Xunit;

public class StoreTest : GameTest {

	[Fact]
	public void CharactersAreBoughtWithCoinsGemsOrAnInAppPurchase() {
		List<string> bought = new List<string>();
		bool ready = false;
		PurchaseController.OnFinishPurchaseChar += c => bought.Add(c);
		PurchaseController.OnReadyPurchaseChar += () => ready = true;
		Start();
		PurchaseController shop = PurchaseController.GetInstance();
		Do("add coins 500", "add gems 20");
		// 500 coins and 20 gems cover Ninja at 500 coins and Robot with the 20 gems, leaving both
		// labels at 0.
		Assert.Equal(500, shop.getRequiredPriceForPurchase("Ninja"));
		shop.purchaseCharacter("Ninja");
		shop.purchaseCharacter("Robot");
		Assert.Equal(new[] { "Ninja", "Robot" }, bought);
		Assert.Equal("0", Text("CoinsLabel"));
		Assert.Equal("0", Text("GemsLabel"));
		// An owned character costs nothing more.
		Assert.Equal(0, shop.getRequiredPriceForPurchase("Ninja"));
		Assert.Equal("$0.99", shop.getRequiredIAPForPurchase("Knight"));
		shop.purchaseCharacter("Knight");
		// Knight needs an in-app purchase, so buying it raises the ready event and logs the
		// package selection instead of spending a balance.
		Assert.True(ready);
		Assert.Contains("[Flurry] iap: package \"runner.char_knight\" selected", Out);
	}

	[Fact]
	public void ShortOfCoinsOrGemsBuysNoCharacter() {
		int coins = 0, gems = 0;
		PurchaseController.OnPurchasedCharNotEnoughCoins += () => coins++;
		PurchaseController.OnPurchasedCharNotEnoughGems += () => gems++;
		Start();
		// One coin and one gem short: each shortage fires its event once and neither balance
		// changes.
		Do("add coins 499", "add gems 19");
		PurchaseController.GetInstance().purchaseCharacter("Ninja");
		PurchaseController.GetInstance().purchaseCharacter("Robot");
		Assert.Equal((1, 1), (coins, gems));
		Assert.Equal((499, 19), (PlayerData.currency, PlayerData.gems));
		Assert.False(PlayerData.getCharacterUnlocked("Ninja") || PlayerData.getCharacterUnlocked("Robot"));
		Assert.Contains("[Flurry] Not Enough Coins {From Character Store Buy Char=Ninja}", Out);
		Assert.Contains("[Flurry] Not Enough Gems {From Character Store Buy Char=Robot}", Out);
	}

	[Fact]
	public void StoreItemsAreBoughtWithinTheBalanceAndBelowTheLevel() {
		List<string> events = new List<string>();
		PurchaseController.OnPurchaseStoreNotEnoughCoins += () => events.Add("util coins");
		PurchaseController.OnPurchasePowerUpNotEnoughCoins += () => events.Add("powerup coins");
		PurchaseController.OnPurchaseUpgradeNotEnoughGems += () => events.Add("upgrade gems");
		PurchaseController.OnUtilUpgraded += t => events.Add(t.ToString());
		PurchaseController.OnPowerupUpgraded += t => events.Add(t.ToString());
		PurchaseController.OnCharUpgraded += t => events.Add(t.ToString());
		Start();
		PurchaseController shop = PurchaseController.GetInstance();
		Do("add coins 100", "add gems 5");
		PowerupMapping magnet = new PowerupMapping { type = PowerupsController.PowerupType.Magnet, level = 1, cost = 100, currency = CurrencyType.Coin };
		// Trace: the player starts with 100 coins and 5 gems. The first magnet costs all 100
		// coins, and the two later calls raise one coins shortage between them. Resurrect takes 2
		// gems, leaving 3, and Ahead1000 at 101 coins fails. The helmet takes the last 3 gems, and
		// both later helmet calls fail with a single gems shortage event between them.
		shop.tryBuyPowerup(magnet);
		shop.tryBuyPowerup(magnet);
		magnet.level = 2;
		shop.tryBuyPowerup(magnet);
		shop.tryBuyUtil(new UtilMapping { type = StoreUtil.UtilityType.Resurrect, cost = 2, currency = CurrencyType.Gem });
		shop.tryBuyUtil(new UtilMapping { type = StoreUtil.UtilityType.Ahead1000, cost = 101, currency = CurrencyType.Coin });
		UpgradeMapping helmet = new UpgradeMapping { type = UpgradeBtnController.UtilityType.Helmet, level = 1, cost = 3, currency = CurrencyType.Gem };
		Assert.True(shop.tryBuyUpgrade(helmet));
		Assert.False(shop.tryBuyUpgrade(helmet));
		helmet.level = 2;
		Assert.False(shop.tryBuyUpgrade(helmet));
		Assert.Equal(new[] { "Magnet", "powerup coins", "Resurrect", "util coins", "Helmet", "upgrade gems" }, events);
		Assert.Equal((0, 0), (PlayerData.currency, PlayerData.gems));
		// Each count stands at 1 except Ahead1000, which was never bought.
		Assert.Equal((1, 0, 1, 1), (PlayerData.utilsResurrect, PlayerData.utilsAhead1000, PlayerData.powerupMagnet, PlayerData.utilsHelmet));
		Assert.Contains("[Flurry] Utility Upgrade {Type=Resurrect}", Out);
		Assert.Contains("[Flurry] Not Enough Coins {From Store Utility=Ahead1000}", Out);
		Assert.Contains("[Flurry] Powerup Upgrade - Magnet (since v1.1.1) {level=0}", Out);
		Assert.Contains("[Flurry] Not Enough Coins {From Store PowerUp upgrade=Magnet}", Out);
		Assert.Contains("[Flurry] Character Upgrade - Helmet (since v1.1.1) {level=1}", Out);
		Assert.Contains("[Flurry] Not Enough Gems {From Character Store Upgrade =Helmet_1}", Out);
	}
}
