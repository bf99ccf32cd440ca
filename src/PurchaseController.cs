/*
 * Handles purchases on two paths. The in-app path goes from PurchaseInAppProduct through
 * MunerisController.RequestPurchase to the Muneris virtual store. The store answers on this
 * object's callbacks, which raise the shared static events and grant items through
 * interpretIAPSucceed. That method announces coin and gem amounts through OnMoneyReceived and
 * OnGemReceived and unlocks characters in PlayerData directly. The in-game path
 * (purchaseCharacter, tryBuyUtil, tryBuyPowerup, tryBuyUpgrade, tryBuyEnergy) checks PlayerData
 * balances, deducts the cost, raises the level or count, and raises a not-enough or upgraded
 * event. Store callbacks arrive only after onGameInit has registered this object with Muneris.
 */
using UnityEngine;
using System.Collections;
using Muneris.VirtualStore;
using Muneris;
using System.Collections.Generic;
using System;

public class PurchaseController : MonoBehaviour, IMunerisCallback, Muneris.VirtualStore.IProductMessageCallback, Muneris.VirtualStore.IPurchaseStatusCallback {

	// Shared ///////////////////////////////////////
	public static event Action OnPurchaseLoading;
	public static event Action OnPurchaseFinished;
	public static event Action OnPurchaseFailed;
	public static event Action OnPurchaseCancelled;
	
	/// <summary>
	/// Carries the granted amount and message text. The text is non-null only when the grant came
	/// through OnProductMessageReceive; restores pass null. This class never adds to PlayerData
	/// itself, so crediting is left to the subscribers.
	/// </summary>
	public static event Action<int,string> OnMoneyReceived; //int = amount
	public static event Action<int,string> OnGemReceived; //int = amount

	////////////////////////////////////////
	public static event Action OnPurchasedCharNotEnoughCoins;
	public static event Action OnReadyPurchaseChar; // we hide pause menu before trying to buy
	public static event Action OnPurchasedCharNotEnoughGems;	
	
	///////////////////////////////////////
	
	public static event Action OnPurchaseStoreNotEnoughCoins;
	public static event Action OnPurchasePowerUpNotEnoughCoins;
	public static event Action OnPurchaseUpgradeNotEnoughCoins;
	
	

	public static event Action OnPurchaseStoreNotEnoughGems;
	public static event Action OnPurchasePowerUpNotEnoughGems;
	public static event Action OnPurchaseUpgradeNotEnoughGems;
	
	
	public static event Action<StoreUtil.UtilityType> OnUtilUpgraded;
	public static event Action<PowerupsController.PowerupType> OnPowerupUpgraded;
	public static event Action<UpgradeBtnController.UtilityType> OnCharUpgraded;

	/// <summary>
	/// A public delegate field rather than an event, so any class can replace or invoke it. It
	/// fires for coin, gem and in-app character unlocks alike.
	/// </summary>
	public static Action<string> OnFinishPurchaseChar;

	private static PurchaseController _Instance;
	
	/// <summary>
	/// Indexed directly by getPackage; an index outside the array throws IndexOutOfRangeException.
	/// </summary>
	public int[] purchaseAmount;
		
	/// <summary>
	/// A duplicate destroys itself before _Instance is set, so the first PurchaseController stays
	/// the one reached through GetInstance.
	/// </summary>
	void Awake() {
		
		if (FindObjectsOfType(typeof(PurchaseController)).Length > 1) {
			Debug.LogWarning("More than 1 PurchaseController?");
			DestroyImmediate(this.gameObject);
			return;
		}
		
		_Instance = this;
		
		DontDestroyOnLoad(this.gameObject);
		
		addListeners();
	}	
	
	void OnDestroy() {
		removeListeners();
	}
	
	void addListeners() {
		GameController.OnGameInit += onGameInit;
	}
	
	void removeListeners() {
		GameController.OnGameInit -= onGameInit;
	}	
	
	void onGameInit() {
		Muneris.Muneris.AddCallback(this);
		
		if (MunerisController.GetInstance().enabled) {
		}
	}
	
	/// <summary>
	/// Returns null until Awake has run, and unlike MunerisController.GetInstance it logs nothing.
	/// </summary>
	public static PurchaseController GetInstance() {
		
		return _Instance;	
	}

	public int getPackage(int packNum){
		return purchaseAmount[packNum];
	}

	/// <summary>
	/// OnPurchaseLoading fires before the request, even if MunerisController.enabled then stops the
	/// purchase. The analytics text closes the quote opened by the suffix. For example, on iPhone
	/// with SKU prefix "com.x." and index "pack1" it reads: itunesiap: package "com.x.pack1"
	/// selected.
	/// </summary>
	public static void PurchaseInAppProduct(string productIndex) {
		if (OnPurchaseLoading != null) OnPurchaseLoading();

		Debug.Log("WBERBARGSF " + productIndex);
		MunerisController.GetInstance().RequestPurchase(productIndex);
		FlurryController.LogEvent(GetPurchaseFlurryEventSuffix(productIndex) + "\" selected");
	}
		
	// start for OnProductPurchaseComplete
	public void OnProductMessageReceive (Muneris.VirtualStore.ProductMessage productMessage) {
		// Each bundle in the message is granted here, together with the message text.
		interpretIAPSucceed(productMessage);
		
		LogController.Log ("OnProductMessageReceive: " + productMessage.ToString());
	}
	
	/// <summary>
	/// A null exception means success and a VirtualStorePurchaseCancelledException means
	/// cancellation; any other exception is a failure. The order of the checks matters, because the
	/// cancel type would otherwise fall into the failure branch. Success only raises
	/// OnPurchaseFinished and logs. In this class, items are granted only from product messages and
	/// restores.
	/// </summary>
	public void OnProductPackagePurchase (Muneris.VirtualStore.ProductPackage productPackage, Muneris.VirtualStore.VirtualStoreException exception) {		
		if (exception == null){
			
			if (OnPurchaseFinished != null) OnPurchaseFinished();
			
			LogController.Log ("OnProductPurchaseComplete: " + productPackage.ToString());
			
			FlurryController.LogEvent("@ Purchase success, Package " + productPackage.PackageId + " from " + GameController.GetInstance().currentGameState);
		}
		else if (exception is Muneris.VirtualStore.VirtualStorePurchaseCancelledException) {
			if (OnPurchaseCancelled != null) OnPurchaseCancelled();
			
			LogController.Log ("OnProductPurchaseCancel: " + productPackage.ToString());
		}
		else {
			if (OnPurchaseFailed != null) OnPurchaseFailed();
			
			interpretIAPFailed(productPackage);
			
			LogController.Log (exception.ToString());
			LogController.Log ("OnProductPurchaseFail: " + productPackage.ToString());
			
			Localization loc = Localization.instance;
			
		}
	}
	
	/// <summary>
	/// A deferred purchase is reported to listeners the same way as a cancellation.
	/// </summary>
	public void OnProductPackageDefer(ProductPackage productPackage, VirtualStoreException exception){
		if (OnPurchaseCancelled != null) OnPurchaseCancelled();
		
		LogController.Log ("OnProductPackageDefer: " + productPackage.ToString());
	}
	
	/// <summary>
	/// Each bundle of each restored package is granted again with a null message, so restored coin
	/// or gem products also raise OnMoneyReceived or OnGemReceived. On an exception, nothing is
	/// granted and the error is only logged.
	/// </summary>
	public void OnProductPackageRestore(List<ProductPackage> productPackages, VirtualStoreException exception){
		if(exception == null){
			foreach(ProductPackage package in productPackages){
				LogController.Log (package.ToString());
				foreach(ProductPackageBundle packBundle in package.ProductPackageBundles){
					interpretIAPSucceed(packBundle.Product.ProductId,packBundle.Quantity,null);
				}
			}
			
			LogController.Log ("OnProductRestoreComplete: ");
		}
		else{
			LogController.Log ("OnProductRestoreFail: " + exception);
		}
	}
	
	public void OnProductPurchaseComplete(Muneris.VirtualStore.ProductPackage productPackage) {
		// Same effects as the success branch of OnProductPackagePurchase.
		if (OnPurchaseFinished != null) OnPurchaseFinished();
		
		LogController.Log ("OnProductPurchaseComplete: " + productPackage.ToString());
		
		FlurryController.LogEvent("@ Purchase success, Package " + productPackage.PackageId + " from " + GameController.GetInstance().currentGameState);
	}
	// end for OnProductPurchaseComplete
	

	// start for OnProductPurchaseFail
	public void OnProductPurchaseFail(Muneris.VirtualStore.ProductPackage productPackage, Muneris.VirtualStore.VirtualStoreException e) {
		// Same effects as the failure branch of OnProductPackagePurchase.
		if (OnPurchaseFailed != null) OnPurchaseFailed();
		
		interpretIAPFailed(productPackage);
		
		LogController.Log (e.ToString());
		LogController.Log ("OnProductPurchaseFail: " + productPackage.ToString());
		
		Localization loc = Localization.instance;
	}
	// end for OnProductPurchaseFail
	
	
	// start for OnProductPackagePurchaceCancel
	public void OnProductPurchaseCancel(Muneris.VirtualStore.ProductPackage productPackage) {
		if (OnPurchaseCancelled != null) OnPurchaseCancelled();
		
		LogController.Log ("OnProductPurchaseCancel: " + productPackage.ToString());
	}
	// end for OnProductPackagePurchaceCancel
	
	
	// start for OnProductRestoreComplete
	public void OnProductRestoreComplete(ArrayList productPackages) {
		// foreach casts each ArrayList element to ProductPackage, so any other element type throws
		// InvalidCastException.
		foreach (ProductPackage package in productPackages) {
			LogController.Log (package.ToString());
			
			foreach (ProductPackageBundle packBundle in package.ProductPackageBundles) {
				interpretIAPSucceed(packBundle.Product.ProductId,packBundle.Quantity,null);
			}						
		}
		LogController.Log ("OnProductRestoreComplete: ");
	}
	// end for OnProductRestoreComplete
	
	
	// start for OnProductRestoreFail
	public void OnProductRestoreFail(Muneris.VirtualStore.VirtualStoreException e) {
		LogController.Log ("OnProductRestoreFail: " + e);
	}
	// end for OnProductRestoreFail
	
	///////////////////////////////////////////

	void interpretIAPSucceed (string productId,int? quantity,string msg) {
		// Product ids are matched exactly and case-sensitively: "coins", "Coins" and "Money" mean
		// money, while "Gem" and "GamePoint" mean gems. quantity.Value throws
		// InvalidOperationException when the bundle carries no quantity. For example, "Coins" with
		// quantity 500 calls OnMoneyReceived(500, msg).
		if (productId == "coins" || productId == "Coins" || productId == "Money" || productId == "Gem" || productId == "GamePoint") {
			int q = quantity.Value;
			
			if (productId == "coins" || productId == "Coins" || productId == "Money") {
				if (OnMoneyReceived != null)
				{
					OnMoneyReceived(q, msg);
				}
			}			
			else if(productId == "Gem" || productId == "GamePoint") {
				if(OnGemReceived != null)
				{
					OnGemReceived(q, msg);
				}
			}
		}
		else {
			
			// Any other id is looked up as a character. An id that maps to no character is logged
			// and ignored, so nothing is unlocked and OnFinishPurchaseChar does not fire.
			string character = GameCharSceneSetting.GetGameCharSceneSetting().productIdToChar(productId);
			if(character == null) 
			{
				LogController.Log("unknown productID");
				return;
			}
			LogController.Log("finish purchase character: " + character);
			PlayerData.setCharacterUnlocked(character,true);
			
			if (OnFinishPurchaseChar != null) OnFinishPurchaseChar(character);
		}
	}
	
	void interpretIAPSucceed (Muneris.VirtualStore.ProductMessage p) {
		foreach (ProductPackageBundle packBundle in p.ProductPackageBundles) {
			// Every bundle in the message shares the same message text.
			interpretIAPSucceed(packBundle.Product.ProductId,packBundle.Quantity,p.GetText(string.Empty));
		}
	}
	
	void interpretIAPSucceed (Muneris.VirtualStore.ProductPackage p) {
		foreach (ProductPackageBundle packBundle in p.ProductPackageBundles) {
			interpretIAPSucceed(packBundle.Product.ProductId,packBundle.Quantity,null);
		}
	}
	
	void interpretIAPFailed (Muneris.VirtualStore.ProductPackage p) {
		// The pop-up appears only when a menu exists; the analytics event and debug log are
		// written either way.
		if (MenuController.GetInstance() != null) {
			Localization loc = Localization.instance;
			MenuController.ShowPopUP(loc.Get("Purchase Failed"));
		}

		FlurryController.LogEvent(GetPurchaseFlurryEventSuffix(p.PackageId) + "\" failed");
		Debug.Log ("Purchase Failed: " + p.PackageId);
	}
	
	
	/// <summary>
	/// Builds a store-specific prefix ending in an opening quote, then appends the app's SKU prefix
	/// and the product index. Android picks Amazon or Google from the app config, and platforms not
	/// listed fall back to a generic prefix.
	/// </summary>
	public static string GetPurchaseFlurryEventSuffix(string productIndex) {
		string platformName = string.Empty;
		
		if (Application.platform == RuntimePlatform.Android) {
			if (AppConfigController.GetCurrentAppConfig().platform == Platform.Amazon) {
				platformName = "amazoniap: package \"";
			} else {
				platformName = "googleiap: package \"";
			}
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			platformName = "itunesiap: package \"";
		} else if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
			platformName = "editoriap: package \"";
		} else {
			platformName = "iap: package \"";
		}
		
		return platformName + AppConfigController.GetCurrentAppConfig().productSKUPrefix + productIndex;
	}
	
	
	
	/// <summary>
	/// The character's currency type decides the path. Coin and gem purchases deduct the price and
	/// unlock at once. The in-app path only starts a store request, and the unlock comes later from
	/// interpretIAPSucceed.
	/// </summary>
	public void purchaseCharacter(string character) {
		if(GameCharSceneSetting.GetGameCharSceneSetting().getBuyCharCurrencyType(character) == CurrencyType.Coin)
		{
			int currency = PlayerData.currency;
			// The price is 0 for an already unlocked character, so buying it again passes the
			// check, deducts nothing and fires OnFinishPurchaseChar again.
			int requiredPrice = getRequiredPriceForPurchase(character);
			if (requiredPrice > currency) {
				Debug.Log("Not enough money");		
				if (OnPurchasedCharNotEnoughCoins != null) OnPurchasedCharNotEnoughCoins();
				
				FlurryController.LogEvent("Not Enough Coins", "From Character Store Buy Char", character);
				return;
			}
			PlayerData.currency -= requiredPrice;
			PlayerData.setCharacterUnlocked(character,true);
			
			if (OnFinishPurchaseChar != null) OnFinishPurchaseChar(character);
		}
		else if(GameCharSceneSetting.GetGameCharSceneSetting().getBuyCharCurrencyType(character) == CurrencyType.IAP)
		{
			string tmpPurchaseCharIAPIndex = GameCharSceneSetting.GetGameCharSceneSetting().getPurchaseCharIAPIndex(character);
			if(!string.IsNullOrEmpty(tmpPurchaseCharIAPIndex)) {
				// OnReadyPurchaseChar fires once an in-app index exists, before the package id is
				// checked. If that id is empty, listeners get the signal but no request follows.
				if (OnReadyPurchaseChar != null) OnReadyPurchaseChar();
				
				string productId = GameCharSceneSetting.GetGameCharSceneSetting().charToPackageId(character);
				if(!string.IsNullOrEmpty(productId)){
					PurchaseInAppProduct( productId );
				}
			}
		}
		else if(GameCharSceneSetting.GetGameCharSceneSetting().getBuyCharCurrencyType(character) == CurrencyType.Gem)
		{
			int currency = PlayerData.gems;
			int requiredPrice = getRequiredPriceForPurchase(character);
			if (requiredPrice > currency) {
				Debug.Log("Not enough gems");		
				if (OnPurchasedCharNotEnoughGems != null) OnPurchasedCharNotEnoughGems();
				
				FlurryController.LogEvent("Not Enough Gems", "From Character Store Buy Char", character);
				return;
			}
			PlayerData.gems -= requiredPrice;
			PlayerData.setCharacterUnlocked(character,true);
			
			if (OnFinishPurchaseChar != null) OnFinishPurchaseChar(character);
		}
		// Caution !!! Should put all OnFinishPurchaseChar codes from these purchase methods to its own purchase method as well, as OnFinishPurchaseChar means purchase succeeded, for both coins and iap
		// Actually the best way is to remove all OnFinishPurchaseChar from those methods, and only invoke OnFinishPurchaseChar at this method
		// For compatibility reason, we do not do that for now
	}
	
	public int getRequiredPriceForPurchase(string character) {
		// An unlocked character costs 0 here, which purchaseCharacter relies on to make owned
		// characters free.
		if( PlayerData.getCharacterUnlocked(character) ){
			return 0;
		}
		return GameCharSceneSetting.GetGameCharSceneSetting().getCharPricing(character);
	}

	public string getRequiredIAPForPurchase(string character) {
		if( PlayerData.getCharacterUnlocked(character) ){
			return null;
		}
		return GameCharSceneSetting.GetGameCharSceneSetting().getCharIAPPricing(character);
	}
	
	public void tryBuyUtil(UtilMapping map) {
		// Coin costs are compared with PlayerData.currency, and every other currency type with
		// PlayerData.gems. For example, a 200-coin cost against 150 coins raises
		// OnPurchaseStoreNotEnoughCoins, and nothing changes.
		if (map.cost > ((map.currency == CurrencyType.Coin) ? PlayerData.currency : PlayerData.gems )) {
			switch (map.currency) {
			case CurrencyType.Coin:
				if (OnPurchaseStoreNotEnoughCoins != null) OnPurchaseStoreNotEnoughCoins();
				
				FlurryController.LogEvent("Not Enough Coins", "From Store Utility", map.type.ToString());
				break;
			case CurrencyType.Gem:
				if (OnPurchaseStoreNotEnoughGems != null) OnPurchaseStoreNotEnoughGems();
				
				FlurryController.LogEvent("Not Enough Gems", "From Store Utility", map.type.ToString());
				break;
			}
		} else {
			// Only coin and gem costs are deducted. A utility type outside the three listed cases
			// is still charged and still raises OnUtilUpgraded, but no count rises.
			if (map.currency == CurrencyType.Coin) {
				PlayerData.currency -= map.cost;
			} else if (map.currency == CurrencyType.Gem) {
				PlayerData.gems -= map.cost;
			}
			
			switch (map.type) {
			case StoreUtil.UtilityType.Ahead1000:
				PlayerData.utilsAhead1000++;
				break;
			case StoreUtil.UtilityType.Ahead2500:
				PlayerData.utilsAhead2500++;
				break;
			case StoreUtil.UtilityType.Resurrect:
				PlayerData.utilsResurrect++;
				break;
			}
			
			FlurryController.LogEvent("Utility Upgrade", "Type", map.type.ToString());
			
			if (OnUtilUpgraded != null) OnUtilUpgraded(map.type);
			
		}
	}
	
	public void tryBuyPowerup(PowerupMapping map) {
		// The current level is read per type. An unknown type logs an error and returns before any
		// charge.
		int currentPowerupLvl = 0;
		switch (map.type) {
		case PowerupsController.PowerupType.Boost:
			currentPowerupLvl = PlayerData.powerupBoost; break;
		case PowerupsController.PowerupType.CoinValue:
			currentPowerupLvl = PlayerData.powerupCoinValues; break;
		case PowerupsController.PowerupType.Invisible:
			currentPowerupLvl = PlayerData.powerupInvisibility; break;
		case PowerupsController.PowerupType.Magnet:
			currentPowerupLvl = PlayerData.powerupMagnet; break;
		case PowerupsController.PowerupType.MegaCoin:
			currentPowerupLvl = PlayerData.powerupMegaCoin; break;
		default:
			Debug.LogError("unsupported powerup type"); return;
		}
		
		// map.level is the level being bought, so it must be above the current level.
		if (currentPowerupLvl >= map.level) {
			Debug.LogError("currentPowerupLvl >= map.level");
			return;
		}
		
		if (map.cost > ((map.currency == CurrencyType.Coin) ? PlayerData.currency : PlayerData.gems )) {
			switch (map.currency) {
			case CurrencyType.Coin:
				if (OnPurchasePowerUpNotEnoughCoins != null) OnPurchasePowerUpNotEnoughCoins();
				
				FlurryController.LogEvent("Not Enough Coins", "From Store PowerUp upgrade", map.type.ToString());
				break;
			case CurrencyType.Gem:
				if (OnPurchasePowerUpNotEnoughGems != null) OnPurchasePowerUpNotEnoughGems();
				
				FlurryController.LogEvent("Not Enough Gems", "From Store PowerUp upgrade", map.type.ToString());
				break;
			}
		} else {
			if (map.currency == CurrencyType.Coin) {
				PlayerData.currency -= map.cost;
			} else if (map.currency == CurrencyType.Gem) {
				PlayerData.gems -= map.cost;
			}
			
			// The level rises by exactly one whatever map.level is. For example, at level 1 a map
			// with level 3 passes the check and leaves the level at 2.
			switch (map.type) {
			case PowerupsController.PowerupType.Boost:
				PlayerData.powerupBoost++; break;
			case PowerupsController.PowerupType.CoinValue:
				PlayerData.powerupCoinValues++; break;
			case PowerupsController.PowerupType.Invisible:
				PlayerData.powerupInvisibility++; break;
			case PowerupsController.PowerupType.Magnet:
				PlayerData.powerupMagnet++; break;
			case PowerupsController.PowerupType.MegaCoin:
				PlayerData.powerupMegaCoin++; break;
			}
			
			// The analytics event records map.level - 1.
			FlurryController.LogEvent("Powerup Upgrade - " + map.type.ToString() + " (since v1.1.1)", "level", (map.level - 1).ToString());
			
			if (OnPowerupUpgraded != null) OnPowerupUpgraded(map.type);
			
		}
	}
	
	/// <summary>
	/// Returns true only when the cost was paid. An unknown type keeps a current level of 0, so any
	/// positive map.level passes the check, is charged, and raises no level. Analytics record
	/// map.level - 1 on a shortfall but map.level on success.
	/// </summary>
	public bool tryBuyUpgrade(UpgradeMapping map) {
		int currentUpgradeLvl = 0;
		bool isAvailable = false;
		switch (map.type) {
		case UpgradeBtnController.UtilityType.Boots:
			currentUpgradeLvl = PlayerData.utilsBoots; break;
		case UpgradeBtnController.UtilityType.Helmet:
			currentUpgradeLvl = PlayerData.utilsHelmet; break;
		case UpgradeBtnController.UtilityType.Shield:
			currentUpgradeLvl = PlayerData.utilsShield; break;
		default: break;
		}
		
		
		if (currentUpgradeLvl >= map.level) {
			Debug.LogError("currentPowerupLvl >= map.level");
			return false;
		}
		
		if (map.cost > ((map.currency == CurrencyType.Coin) ? PlayerData.currency : PlayerData.gems )) {
			switch (map.currency) {
			case CurrencyType.Coin:
				if (OnPurchaseUpgradeNotEnoughCoins != null) OnPurchaseUpgradeNotEnoughCoins();
				
				FlurryController.LogEvent("Not Enough Coins", "From Character Store Upgrade " + PlayerData.currentCharacter, map.type.ToString() + "_" + (map.level - 1).ToString());
				isAvailable = false;
				break;
			case CurrencyType.Gem:
				if (OnPurchaseUpgradeNotEnoughGems != null) OnPurchaseUpgradeNotEnoughGems();
				
				FlurryController.LogEvent("Not Enough Gems", "From Character Store Upgrade " + PlayerData.currentCharacter, map.type.ToString() + "_" + (map.level - 1).ToString());
				isAvailable = false;
				break;
			}
		} else {
			isAvailable = true;
			if (map.currency == CurrencyType.Coin) {
				PlayerData.currency -= map.cost;
			} else if (map.currency == CurrencyType.Gem) {
				PlayerData.gems -= map.cost;
			}
			
			switch (map.type) {
			case UpgradeBtnController.UtilityType.Boots:
				PlayerData.utilsBoots++; break;
			case UpgradeBtnController.UtilityType.Helmet:
				PlayerData.utilsHelmet++; break;
			case UpgradeBtnController.UtilityType.Shield:
				PlayerData.utilsShield++; break;
			default: break;
			}
			
			FlurryController.LogEvent("Character Upgrade - " + map.type.ToString() + " (since v1.1.1)", "level", map.level.ToString());
			
			if (OnCharUpgraded != null) OnCharUpgraded(map.type);
			
		}
		
		return isAvailable;
	}
	
	public bool tryBuyEnergy() {
		// One gem buys five energy. A shortfall raises the store's not-enough-gems event and
		// returns false without changing anything.
		if (PlayerData.gems < 1) 
		{
			if(OnPurchaseStoreNotEnoughGems != null) OnPurchaseStoreNotEnoughGems();
			return false;
		}
		PlayerData.gems -= 1;
		PlayerData.energy += 5;
		return true;
	}
	
	
	// Backdoor ///////////////////////////////////////////////////////////////////////////////////
	public void c_buy(string package) {
		PurchaseInAppProduct(package);
	}
	
}
