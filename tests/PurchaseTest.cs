/*
 * Drives purchases through the purchase controller and answers them with store callbacks, then
 * checks the views, the back-button block, balances, unlocks and logged analytics. Answer reports
 * a package purchase as failed when given an exception and as paid when given null. Bundles builds
 * product bundles from pairs of id and quantity.
 */
using System.Collections.Generic;
using System.Linq;
using Muneris.VirtualStore;
using UnityEngine;
using Xunit;

public class PurchaseTest : GameTest {

	static void Answer(string package, VirtualStoreException e) {
		Muneris.Muneris.Answer<IPurchaseStatusCallback>(c => c.OnProductPackagePurchase(new ProductPackage { PackageId = package }, e));
	}

	static List<ProductPackageBundle> Bundles(params (string id, int n)[] items) {
		return items.Select(i => new ProductPackageBundle { Product = new Product { ProductId = i.id }, Quantity = i.n }).ToList();
	}

	[Fact]
	public void AnUnpaidPurchaseFailsWithAnAlertAndAnEvent() {
		Start();
		// With Muneris on and no answer, the buy fails at once: it shows an alert, logs a failed
		// event, leaves no loading view and unblocks back.
		Do("msg PurchaseController c_buy coins_pack");
		Assert.Contains("[Flurry] iap: package \"runner.coins_pack\" selected", Out);
		Assert.Contains("[Alert] : Purchase Failed [OK]", Out);
		Assert.Contains("[Flurry] iap: package \"runner.coins_pack\" failed", Out);
		Assert.False(MenuController.GetInstance().ContainsView(UIViewType.StoreLoading));
		Assert.False(GameController.GetInstance().blockBackBtn);
	}

	[Fact]
	public void LoadingBlocksBackUntilACancelOrAPaidAnswerThatClosesTheShortageViews() {
		Start();
		MenuController menu = MenuController.GetInstance();
		// With Muneris off the purchase waits: the loading view sits on top and back stays blocked
		// until an answer arrives.
		Do("muneris off", "msg PurchaseController c_buy gems_pack");
		Assert.Equal(UIViewType.StoreLoading, menu.GetTopView());
		Assert.True(GameController.GetInstance().blockBackBtn);
		Answer("gems_pack", new VirtualStorePurchaseCancelledException("cancelled"));
		Assert.Empty(menu.ownedViews);
		Assert.False(GameController.GetInstance().blockBackBtn);
		// A paid answer closes the loading view and both shortage views opened before the buy.
		Do("msg MenuController c_addView NotEnoughCoins", "msg MenuController c_addView NotEnoughGems", "msg PurchaseController c_buy gems_pack");
		Answer("gems_pack", null);
		Assert.Empty(menu.ownedViews);
		Assert.False(GameController.GetInstance().blockBackBtn);
		Assert.Contains("@ Purchase success, Package gems_pack from startMenu", Out);
		Assert.DoesNotContain("Purchase Failed", Out);
	}

	[Fact]
	public void ProductMessagesAndRestoresCreditCoinsGemsAndCharacters() {
		Start();
		Muneris.Muneris.Answer<IProductMessageCallback>(c => c.OnProductMessageReceive(new ProductMessage { ProductPackageBundles = Bundles(("coins", 100), ("Gem", 3), ("Knight", 1), ("bogus", 1)) }));
		Assert.Equal("100", Text("CoinsLabel"));
		Assert.Equal("3", Text("GemsLabel"));
		// A Knight bundle unlocks the character, so it no longer needs an in-app price, and
		// "bogus" is logged as unknown.
		Assert.Null(PurchaseController.GetInstance().getRequiredIAPForPurchase("Knight"));
		Assert.Contains("unknown productID", Out);
		List<ProductPackage> restored = new List<ProductPackage> { new ProductPackage { ProductPackageBundles = Bundles(("Money", 50), ("GamePoint", 2)) } };
		Muneris.Muneris.Answer<IPurchaseStatusCallback>(c => c.OnProductPackageRestore(restored, new VirtualStoreException("offline")));
		Muneris.Muneris.Answer<IPurchaseStatusCallback>(c => c.OnProductPackageRestore(restored, null));
		// Only the restore without an exception credits anything: 100 plus 50 coins gives 150 and
		// 3 plus 2 gems gives 5, so Money and GamePoint count as coins and gems.
		Assert.Equal(150, PlayerData.currency);
		Assert.Equal(5, PlayerData.gems);
	}

	[Fact]
	public void PurchaseEventsNameThePlatformsStore() {
		Start(RuntimePlatform.Android);
		Do("msg PurchaseController c_buy p");
		// The event name prefix follows the store: google on Android, amazon when the config says
		// Amazon, itunes on iPhone and editor in the editor.
		Assert.Contains("[Flurry] googleiap: package \"runner.p\" failed", Out);
		AppConfigController.GetCurrentAppConfig().platform = Platform.Amazon;
		Assert.Equal("amazoniap: package \"runner.p", PurchaseController.GetPurchaseFlurryEventSuffix("p"));
		Host.SetPlatform(RuntimePlatform.IPhonePlayer);
		Assert.Equal("itunesiap: package \"runner.p", PurchaseController.GetPurchaseFlurryEventSuffix("p"));
		Host.SetPlatform(RuntimePlatform.OSXEditor);
		Assert.Equal("editoriap: package \"runner.p", PurchaseController.GetPurchaseFlurryEventSuffix("p"));
	}
}
