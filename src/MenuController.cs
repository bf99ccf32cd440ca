/*
 * Keeps a store of UI display values keyed by UIPropertyType and a list of open views, and reports
 * both to widgets through static events. Awake registers the singleton and subscribes to game,
 * purchase, player-data and settings events. Start then seeds every property from GameController,
 * PlayerData and other singletons and announces the Title view. Handlers turn incoming events into
 * property values, such as padded strings, clamped healths and star flags, and pass them to
 * changeProperty, which raises OnPropertyChanged. Views are added and removed through AddView,
 * RemoveView and PopView, and game-state changes are mapped to view types for OnViewChanged.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keys for the property store. The prefix names the intended value type, and listeners such as
/// UIEnable (bool) and UIPropertySilder (float) test for that type before casting.
/// </summary>
public enum UIPropertyType
{
	/// <summary>
	/// Sentinel that c_prop and c_val use for "no property selected". Start does not seed it.
	/// </summary>
	invalid,
	float_CoinComboBonusRequirement,
	float_CoinsToNextStarSegment,
	string_Coins,
	string_Score,
	int_Score,
	string_TopScore,
	int_TopScore,
	string_Multiplier,
	int_Distance,
	string_HealthHelm,
	string_HealthShield,
	string_HealthBoots,
	bool_StarTop,
	bool_StarCentre,
	bool_StarBottom,
	bool_Boost1000Button,
	bool_Boost2500Button,
	bool_ResurrectButton,
	string_ContinuePrice,
	int_OwnedCoins,
	int_OwnedGems,
	bool_HasContinues,
	bool_HasGameCentre,
	bool_HasMunerisOffers,
	bool_RestartingGame,
	int_UtilsAhead1000,
	int_UtilsAhead2500,
	int_UtilsResurrect,
	bool_ContinueUseGems,
	int_ContinuePrice,
	bool_hasGooglePlay,
	bool_hasFacebook,
	bool_hasGameCircle,
	int_energy,
	float_CurrentStamina,
	float_TotalStamina,
}

/// <summary>
/// Views that can be held in ownedViews or reported through OnViewChanged. Many of them match a
/// GameController state through getViewTypeFromState.
/// </summary>
public enum UIViewType
{
	None,
	Title,
	Facebook,
	Options,
	Pause,
	Store,
	IAP,
	CharacterStore,
	DailyBonus,
	Continue,
	NotEnoughCoins,
	NotEnoughGems,
	GameOver,
	Leaderboard,
	MissionReport,
	Mission,
	Stats,
	InGame,
	BlackOut,
	StoreLoading,
	Update,
	Resume,
	MissionClear,
	Platform
}

public class MenuController : MonoBehaviour
{
	/// <summary>
	/// Raised with the key and the new value on every add and change. Subscribers receive every key
	/// and filter for the ones they show.
	/// </summary>
	public static System.Action<UIPropertyType, object> OnPropertyChanged;
	/// <summary>
	/// Arguments are (previous view, new view). They come from game-state changes, and once from
	/// Start as None to Title.
	/// </summary>
	public static System.Action<UIViewType,UIViewType> OnViewChanged;
	public static System.Action<UIViewType> OnViewAdded;
	public static System.Action<UIViewType> OnViewRemoved;
	
	public static System.Action<UIViewType, bool> OnEnableView;
	public static System.Action<UIViewType, bool> OnViewTweeningFinish;
	
	/// <summary>
	/// Inspector mirror of the store as name/value strings. addProperty always creates an entry,
	/// but changeProperty refreshes it only while watchProperties is true.
	/// </summary>
	public List<UIPropertyWatch> list_watch_properties = new List<UIPropertyWatch>();
	
	public bool watchProperties;
	public GameObject ui_POPUP;
	public bool _isPopUp;
	public UILabel uiLable_PopUp;
	public GameObject ui_UPDATE;
	public UIYesCancel ui_YESCANCEL;
	public string gemSpriteName = "UI_coin_l2";
	public string coinSpriteName = "UI_coin_l";
	/// <summary>
	/// Updated from every game-state change and starts as Title.
	/// </summary>
	public UIViewType currentView = UIViewType.Title;
	public UISlicedSprite uiss_continueBtn;
	public Color color_avaliable;
	public Color color_unavaliable;
	public IAPBtn iapBtn;
	
	private static MenuController _instance;
	/// <summary>
	/// Holds the current value for each key as a boxed object, so readers must cast to the type
	/// that was stored.
	/// </summary>
	private Dictionary<UIPropertyType, object> _dict_properties = new Dictionary<UIPropertyType, object>();
	/// <summary>
	/// Open views in the order they were added. AddView refuses duplicates, and GetTopView and
	/// PopView treat the last entry as the top.
	/// </summary>
	public List<UIViewType> ownedViews = new List<UIViewType>();

	/// <summary>
	/// Returns the instance set in Awake. Before Awake has run it logs a warning and returns null.
	/// </summary>
	public static MenuController GetInstance()
	{
		if (_instance == null)
		{
			Debug.LogWarning("MenuController uninitialized");
		}
		return _instance;
	}
	
	/// <summary>
	/// A missing key logs an error and returns null. Widgets that read properties in their own
	/// Start therefore need Start here to have seeded those keys first.
	/// </summary>
	public object GetProperty(UIPropertyType type)
	{
		if (!_dict_properties.ContainsKey(type))
		{
			Debug.LogError("MenuController does not contain property: " + type.ToString());
			return null;
		}
		
		return _dict_properties[type];
	}
	
	/// <summary>
	/// Because subscribing happens here rather than in Start, events raised before Start still
	/// reach the store: changeProperty adds the missing key. Start's addProperty then logs a
	/// warning and keeps that value.
	/// </summary>
	void Awake()
	{
		_instance = this;
		
		init();
	}
	
	/// <summary>
	/// Static events keep a reference to every subscribed handler, so a destroyed controller would
	/// keep being called unless it unsubscribes here.
	/// </summary>
	void OnDestroy()
	{
		removeListeners();
	}
	
	public void init()
	{
		addListeners();
	}

	void Start()
	{
		addProperty(UIPropertyType.float_CoinComboBonusRequirement, (float)GameController.GetInstance().comboBonusRequirement[1]);
		addProperty(UIPropertyType.float_CoinsToNextStarSegment, 0f);
		// D4 and D8 pad with leading zeros, as the coin and score handlers do later, so 37 coins
		// shows as "0037".
		addProperty(UIPropertyType.string_Coins, GameController.GetInstance().currentCoins.ToString("D4"));
		addProperty(UIPropertyType.string_Score, GameController.GetInstance().currentScore.ToString("D8"));
		addProperty(UIPropertyType.int_Score, GameController.GetInstance().currentScore);
		addProperty(UIPropertyType.string_TopScore, PlayerData.highestScore.ToString());
		addProperty(UIPropertyType.int_TopScore, PlayerData.highestScore);
		addProperty(UIPropertyType.string_Multiplier, "x" + GameController.GetInstance().currentMultiplier);
		addProperty(UIPropertyType.int_Distance, 0);
		addProperty(UIPropertyType.string_HealthHelm, "0");
		addProperty(UIPropertyType.string_HealthShield, "0");
		addProperty(UIPropertyType.string_HealthBoots, "0");
		addProperty(UIPropertyType.bool_StarTop, false);
		addProperty(UIPropertyType.bool_StarCentre, false);
		addProperty(UIPropertyType.bool_StarBottom, false);
		addProperty(UIPropertyType.bool_Boost1000Button, false);
		addProperty(UIPropertyType.bool_Boost2500Button, false);
		addProperty(UIPropertyType.bool_ResurrectButton, false);
		addProperty(UIPropertyType.string_ContinuePrice, string.Empty);
		addProperty(UIPropertyType.int_OwnedCoins, PlayerData.currency);
		addProperty(UIPropertyType.bool_HasContinues,false);
		addProperty(UIPropertyType.bool_HasGameCentre,false);
		addProperty(UIPropertyType.bool_HasMunerisOffers, MunerisController.GetInstance().HasOffers());
		addProperty(UIPropertyType.bool_RestartingGame,false);
		addProperty(UIPropertyType.int_OwnedGems,PlayerData.gems);
		addProperty(UIPropertyType.int_UtilsAhead1000, PlayerData.utilsAhead1000);
		addProperty(UIPropertyType.int_UtilsAhead2500, PlayerData.utilsAhead2500);
		addProperty(UIPropertyType.int_UtilsResurrect, PlayerData.utilsResurrect);
		addProperty(UIPropertyType.bool_ContinueUseGems, GameController.GetInstance().continueCurrencyType!=CurrencyType.Coin);
		addProperty(UIPropertyType.int_ContinuePrice, GameController.GetInstance().getContinuePrice());
		
		addProperty(UIPropertyType.bool_hasGooglePlay, GameCharSceneSetting.GetGameCharSceneSetting().getGameCharSceneInfo().canGooglePlayServices);
		addProperty(UIPropertyType.bool_hasFacebook, GameCharSceneSetting.GetGameCharSceneSetting().getGameCharSceneInfo().hasFacebook);
		addProperty(UIPropertyType.bool_hasGameCircle, GameCharSceneSetting.GetGameCharSceneSetting().getGameCharSceneInfo().hasAmazonGameCircle);
		addProperty(UIPropertyType.int_energy, PlayerData.energy);
		addProperty(UIPropertyType.float_CurrentStamina, 0f);
		addProperty(UIPropertyType.float_TotalStamina, GlobalSettings.GetInstance().staminaPerGame);
		
		// Tells subscribers the first view. currentView already defaults to Title.
		if (OnViewChanged != null)
		{
			OnViewChanged(UIViewType.None,UIViewType.Title);
		}
		
		//if app is update critical the user shouldn't be able to play
		
		if(InitController.GetInstance().newAppVersion!=null && InitController.GetInstance().newAppVersion.IsCriticalUpdate)
		{
			// Update is added after Title is announced, so it sits above any view already in
			// ownedViews.
			MenuController.GetInstance().AddView(UIViewType.Update);
		}		
		
	}
	
	// The lambdas added in addListeners, kept so that removeListeners can take them off again.
	System.Action<int> onCurrencyChanged, onGemChanged, onUtilsAhead1000Changed, onUtilsAhead2500Changed, onUtilsResurrectChanged, onEnergyChanged;
	System.Action<float> onStaminaChanged, onStaminaPerGameChanged;

	/// <summary>
	/// Method-group handlers can be removed by name. Each lambda is stored in its field within the
	/// same expression, so removeListeners can pass back the exact delegate that was added.
	/// </summary>
	private void addListeners()
	{
		GameController.OnComboBonusRequirementChanged += HandleGameControllerOnComboBonusRequirementChanged;
		GameController.OnCoinsToNextStarSegmentChanged += HandleGameControllerOnCoinsToNextStarSegmentChanged;
		GameController.OnCoinsChanged += HandleGameControllerOnCoinsChanged;
		GameController.OnScoreChanged += HandleGameControllerOnScoreChanged;
		GameController.OnNewHighscore += HandleGameControllerOnNewHighscore;
		GameController.OnAchievedMissionsChanged += HandleGameControllerOnAchievedMissionsChanged;
		GameController.OnDistanceChanged += HandleGameControllerOnDistanceChanged;
		GameController.OnHealthHelmChanged += HandleGameControllerOnHealthHelmChanged;
		GameController.OnHealthShieldChanged += HandleGameControllerOnHealthShieldChanged;
		GameController.OnHealthBootsChanged += HandleGameControllerOnHealthBootsChanged;
		GameController.OnAhead1000Visible += HandleGameControllerOnAhead1000Visible;
		GameController.OnAhead2500Visible += HandleGameControllerOnAhead2500Visible;
		GameController.OnResurrectVisible += HandleGameControllerOnResurrectVisible;
		GameController.OnStarSegmentLevelChanged += HandleGameControllerOnStarSegmentLevelChanged;
		GameController.OnGameStateChanged += HandleGameControllerOnGameStateChanged;
		PurchaseController.OnPurchaseLoading += onPurchaseLoading; 
		PurchaseController.OnPurchaseFinished += onPurchaseFinished;
		PurchaseController.OnPurchaseCancelled += onPurchaseCancelled;
		PurchaseController.OnPurchaseFailed += onPurchaseFailed;
		// While the game is asking to continue, a change in coins or gems also recomputes the
		// continue price, availability and button colour.
		PlayerData.OnCurrencyChanged += onCurrencyChanged = (int obj) => {
			changeProperty(UIPropertyType.int_OwnedCoins, obj);
			if(GameController.GetInstance().currentGameState == GameController.gameState.askForContinue)
			{
				updateContinueInfo();
			}
		};
		PlayerData.OnGemChanged += onGemChanged = (int obj) => {
			changeProperty(UIPropertyType.int_OwnedGems, obj);
			if(GameController.GetInstance().currentGameState == GameController.gameState.askForContinue)
			{
				updateContinueInfo();
			}
		};
		PlayerData.OnUtilsAhead1000Changed += onUtilsAhead1000Changed = (int obj) => {changeProperty(UIPropertyType.int_UtilsAhead1000, obj);};
		PlayerData.OnUtilsAhead2500Changed += onUtilsAhead2500Changed = (int obj) => {changeProperty(UIPropertyType.int_UtilsAhead2500, obj);};
		PlayerData.OnUtilsResurrectChanged += onUtilsResurrectChanged = (int obj) => {changeProperty(UIPropertyType.int_UtilsResurrect, obj);};
		
		PlayerData.OnEnergyChanged += onEnergyChanged = (int obj) => {changeProperty(UIPropertyType.int_energy,obj);};
		
		GameController.OnStaminaChanged += onStaminaChanged = (float obj) => {changeProperty(UIPropertyType.float_CurrentStamina, obj);};
		
		GlobalSettings.StaminaPerGameChanged += onStaminaPerGameChanged = (float obj) => {changeProperty(UIPropertyType.float_TotalStamina, obj);};
	}

	/// <summary>
	/// Order matters: Pause is added before OnViewChanged so listeners see it, and it is removed
	/// after the change. GameController raises no pause-to-pause change, which would drop it.
	/// </summary>
	void HandleGameControllerOnGameStateChanged (GameController.gameState oldState, GameController.gameState currentState)
	{
		// States that getViewTypeFromState does not list, and opening, set currentView to None.
		currentView = getViewTypeFromState(currentState);
		
		if (currentState == GameController.gameState.pauseMenu)
			AddView(UIViewType.Pause);
		
		if(OnViewChanged != null)
			OnViewChanged(getViewTypeFromState(oldState),getViewTypeFromState(currentState));
		
		if(oldState==GameController.gameState.pauseMenu)
			RemoveView(UIViewType.Pause);
		
		// Entering askForContinue refreshes the price, the availability flag and the continue
		// button tint.
		if(currentState==GameController.gameState.askForContinue)
		{
			updateContinueInfo();
		}
		
		// Offer availability is read again only when one of these four menu states is entered.
		if(currentState == GameController.gameState.IAP ||
			currentState == GameController.gameState.store ||
			currentState == GameController.gameState.startMenu ||
			currentState == GameController.gameState.characterStore)
		{
			changeProperty(UIPropertyType.bool_HasMunerisOffers, MunerisController.GetInstance().HasOffers());
		}
			
		
		// The restart flag is pushed on every state change, whatever the state.
		changeProperty(UIPropertyType.bool_RestartingGame, GameController.GetInstance().isRestartingGame);
	}
	
	/// <summary>
	/// Maps each game state to the view it shows. opening and any state not listed fall to None.
	/// </summary>
	UIViewType getViewTypeFromState(GameController.gameState state)
	{
		switch(state)
		{
			case GameController.gameState.askForContinue:
				return UIViewType.Continue;
			case GameController.gameState.characterStore:
				return UIViewType.CharacterStore;
			case GameController.gameState.dailyBonus:
				return UIViewType.DailyBonus;
			case GameController.gameState.facebookList:
				return UIViewType.Facebook;
			case GameController.gameState.gameOver:
				return UIViewType.GameOver;
			case GameController.gameState.IAP:
				return UIViewType.IAP;
			case GameController.gameState.leaderboard:
				return UIViewType.Leaderboard;
			case GameController.gameState.missionReport:
				return UIViewType.MissionReport;
			case GameController.gameState.missions:
				return UIViewType.Mission;
			case GameController.gameState.notEnoughCoins:
				return UIViewType.NotEnoughCoins;
			case GameController.gameState.opening:
				return UIViewType.None;
			case GameController.gameState.options:
				return UIViewType.Options;
			case GameController.gameState.pauseMenu:
				return UIViewType.Pause;
			case GameController.gameState.playing:
				return UIViewType.InGame;
			case GameController.gameState.startMenu:
				return UIViewType.Title;
			case GameController.gameState.stats:
				return UIViewType.Stats;
			case GameController.gameState.store:
				return UIViewType.Store;
			case GameController.gameState.resumeCountDown:
				return UIViewType.Resume;
			case GameController.gameState.notEnoughGems:
				return UIViewType.NotEnoughGems;
			default:
				return UIViewType.None;
		}
	}
	
	/// <summary>
	/// The label shows currentMultiplier, as it was seeded in Start.
	/// </summary>
	void HandleGameControllerOnAchievedMissionsChanged (int obj)
	{
		changeProperty(UIPropertyType.string_Multiplier, "x" + GameController.GetInstance().currentMultiplier);
	}

	void HandleGameControllerOnResurrectVisible (bool obj)
	{
		changeProperty(UIPropertyType.bool_ResurrectButton, obj);
	}

	void HandleGameControllerOnAhead2500Visible (bool obj)
	{
		changeProperty(UIPropertyType.bool_Boost2500Button, obj);
	}

	void HandleGameControllerOnAhead1000Visible (bool obj)
	{
		changeProperty(UIPropertyType.bool_Boost1000Button, obj);
	}

	/// <summary>
	/// Negative health is clamped to 0 before it is turned into text, so -5 shows "0" and 12 shows
	/// "12".
	/// </summary>
	void HandleGameControllerOnHealthBootsChanged (float obj)
	{
		changeProperty(UIPropertyType.string_HealthBoots, (obj >= 0f ? obj : 0f).ToString());
	}

	void HandleGameControllerOnHealthShieldChanged (float obj)
	{
		changeProperty(UIPropertyType.string_HealthShield, (obj >= 0f ? obj : 0f).ToString());

	}

	void HandleGameControllerOnHealthHelmChanged (float obj)
	{
		changeProperty(UIPropertyType.string_HealthHelm, (obj >= 0f ? obj : 0f).ToString());

	}

	void HandleGameControllerOnDistanceChanged (int obj)
	{
		changeProperty(UIPropertyType.int_Distance, obj);

	}

	/// <summary>
	/// The level counts filled stars. For example, 2 sets top and centre true and bottom false; 0
	/// or less clears all three, and 3 or more sets all three.
	/// </summary>
	void HandleGameControllerOnStarSegmentLevelChanged (int obj)
	{
		changeProperty(UIPropertyType.bool_StarTop, obj>0);
		changeProperty(UIPropertyType.bool_StarCentre, obj>1);
		changeProperty(UIPropertyType.bool_StarBottom, obj>2);
	}

	/// <summary>
	/// D4 pads to at least four digits, so 42 becomes "0042", while larger values keep all their
	/// digits.
	/// </summary>
	void HandleGameControllerOnNewHighscore (int obj)
	{
		changeProperty(UIPropertyType.string_TopScore, obj.ToString("D4"));
		changeProperty(UIPropertyType.int_TopScore, obj);
	}

	/// <summary>
	/// Sends both the padded text (1234 becomes "00001234") and the raw int, for widgets that
	/// format the value themselves.
	/// </summary>
	void HandleGameControllerOnScoreChanged (int obj)
	{
		changeProperty(UIPropertyType.string_Score, obj.ToString("D8"));
		changeProperty(UIPropertyType.int_Score, obj);
	}

	/// <summary>
	/// Only the run's coin text changes here. Owned coins come from PlayerData.OnCurrencyChanged.
	/// </summary>
	void HandleGameControllerOnCoinsChanged (int obj)
	{
		changeProperty(UIPropertyType.string_Coins, obj.ToString("D4"));
	}

	/// <summary>
	/// Cast to float because UIPropertySilder ignores any value that is not a float.
	/// </summary>
	void HandleGameControllerOnCoinsToNextStarSegmentChanged (int obj)
	{
		changeProperty(UIPropertyType.float_CoinsToNextStarSegment, (float)obj);
	}

	void HandleGameControllerOnComboBonusRequirementChanged (float obj)
	{
		changeProperty(UIPropertyType.float_CoinComboBonusRequirement, obj);
	}
	
	/// <summary>
	/// Each -= pairs with a += in addListeners. The lambda fields supply the same delegate
	/// instances that were added, which is what removal needs.
	/// </summary>
	private void removeListeners()
	{
		GameController.OnComboBonusRequirementChanged -= HandleGameControllerOnComboBonusRequirementChanged;
		GameController.OnCoinsToNextStarSegmentChanged -= HandleGameControllerOnCoinsToNextStarSegmentChanged;
		GameController.OnCoinsChanged -= HandleGameControllerOnCoinsChanged;
		GameController.OnScoreChanged -= HandleGameControllerOnScoreChanged;
		GameController.OnNewHighscore -= HandleGameControllerOnNewHighscore;
		GameController.OnAchievedMissionsChanged -= HandleGameControllerOnAchievedMissionsChanged;
		GameController.OnDistanceChanged -= HandleGameControllerOnDistanceChanged;
		GameController.OnHealthHelmChanged -= HandleGameControllerOnHealthHelmChanged;
		GameController.OnHealthShieldChanged -= HandleGameControllerOnHealthShieldChanged;
		GameController.OnHealthBootsChanged -= HandleGameControllerOnHealthBootsChanged;
		GameController.OnAhead1000Visible -= HandleGameControllerOnAhead1000Visible;
		GameController.OnAhead2500Visible -= HandleGameControllerOnAhead2500Visible;
		GameController.OnResurrectVisible -= HandleGameControllerOnResurrectVisible;
		GameController.OnStarSegmentLevelChanged -= HandleGameControllerOnStarSegmentLevelChanged;
		GameController.OnGameStateChanged -= HandleGameControllerOnGameStateChanged;
		PurchaseController.OnPurchaseLoading -= onPurchaseLoading; 
		PurchaseController.OnPurchaseFinished -= onPurchaseFinished;
		PurchaseController.OnPurchaseCancelled -= onPurchaseCancelled;
		PurchaseController.OnPurchaseFailed -= onPurchaseFailed;
		PlayerData.OnCurrencyChanged -= onCurrencyChanged;
		PlayerData.OnGemChanged -= onGemChanged;
		PlayerData.OnUtilsAhead1000Changed -= onUtilsAhead1000Changed;
		PlayerData.OnUtilsAhead2500Changed -= onUtilsAhead2500Changed;
		PlayerData.OnUtilsResurrectChanged -= onUtilsResurrectChanged;
		PlayerData.OnEnergyChanged -= onEnergyChanged;
		GameController.OnStaminaChanged -= onStaminaChanged;
		GlobalSettings.StaminaPerGameChanged -= onStaminaPerGameChanged;
	}
	
	/// <summary>
	/// Adds a key only once: a duplicate logs a warning and keeps the old value. A new key raises
	/// OnPropertyChanged and always gets a watch entry.
	/// </summary>
	private void addProperty(UIPropertyType property, object obj)
	{
		if (_dict_properties.ContainsKey(property))
		{
			Debug.LogWarning("MenuController already has property: " + property.ToString());
			return;
		}
		
		_dict_properties.Add(property, obj);
		
		if(OnPropertyChanged != null)
			OnPropertyChanged(property, obj);
		
		UIPropertyWatch watch = new UIPropertyWatch();
		watch.name = property.ToString();
		watch.value = obj.ToString();
		list_watch_properties.Add(watch);
	}
	
	/// <summary>
	/// Unknown keys go through addProperty first so they also get a watch entry. The value is then
	/// stored and broadcast, and the watch entry is found by enum name.
	/// </summary>
	private void changeProperty(UIPropertyType property, object obj)
	{
		if (!_dict_properties.ContainsKey(property))
		{
			addProperty(property, obj);
		}
		
		_dict_properties[property] = obj;
		
		if(OnPropertyChanged != null)
			OnPropertyChanged(property, obj);
		
		if(watchProperties)
		{
			foreach(UIPropertyWatch uipw in list_watch_properties)
			{
				if (uipw.name == property.ToString())
				{
					uipw.value = obj.ToString();
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Returns false and raises nothing if the view is already owned. This lets callers such as
	/// onPurchaseLoading act only on the first add.
	/// </summary>
	public bool AddView(UIViewType type)
	{
		if (ownedViews.Contains(type))
		{
			return false;
		}
		else
		{
			ownedViews.Add(type);
			
			if(OnViewAdded != null)
				OnViewAdded(type);
			
			return true;
		}
	}
	
	/// <summary>
	/// Returns false and raises nothing if the view is not owned, so the callers' clean-up runs
	/// only once.
	/// </summary>
	public bool RemoveView(UIViewType type)
	{
		if (!ownedViews.Contains(type))
		{
			return false;
		}
		else
		{
			ownedViews.Remove(type);
			
			if(OnViewRemoved != null)
				OnViewRemoved(type);
			
			return true;
		}
	}
	
	public bool ContainsView(UIViewType type)
	{
		return ownedViews.Contains(type);
	}
	
	/// <summary>
	/// The top is the view added most recently that is still owned. An empty list gives None.
	/// </summary>
	public UIViewType GetTopView()
	{
		if(ownedViews.Count > 0)
		{
			return ownedViews[ownedViews.Count - 1];
		}
		else
		{
			return UIViewType.None;
		}
	}
	
	/// <summary>
	/// Removes the last entry and raises OnViewRemoved for it. With no views, it does nothing and
	/// raises nothing.
	/// </summary>
	public void PopView()
	{
		if (ownedViews.Count > 0)
		{
			UIViewType topView = ownedViews[ownedViews.Count - 1];
			ownedViews.RemoveAt(ownedViews.Count - 1);
			
			if(OnViewRemoved != null)
				OnViewRemoved(topView);
		}
	}
	
	void enablePopUP(bool b)
	{
		ui_POPUP.SetActive(b);
	}
	
	/// <summary>
	/// Shows a native alert with an empty title and an OK button. It does not touch ui_POPUP or
	/// _isPopUp.
	/// </summary>
	public static void ShowPopUP(string str)
	{
		EtceteraAndroid.showAlert2(string.Empty, str,"OK");
	}
	
	/// <summary>
	/// Static helper that acts on the singleton: it clears the flag and hides ui_POPUP.
	/// </summary>
	public static void ClosePopUp()
	{
		_instance._isPopUp = false;
		_instance.enablePopUP(false);
	}
	
	public static void ShowUpdatePopUp(){
		_instance.ui_UPDATE.SetActive(true);
	}
	
	/// <summary>
	/// Reads the price twice, as text and as the raw value. When no continue is available and
	/// iapBtn is assigned, the button is handed to GameController. The continue sprite is tinted
	/// with the available or unavailable colour.
	/// </summary>
	public void updateContinueInfo()
	{
		changeProperty(UIPropertyType.string_ContinuePrice, GameController.GetInstance().getContinuePrice().ToString());
		changeProperty(UIPropertyType.int_ContinuePrice, GameController.GetInstance().getContinuePrice());

		bool hasContinues = GameController.GetInstance().canContinue();
		changeProperty(UIPropertyType.bool_HasContinues, hasContinues);
		if(!hasContinues && iapBtn!=null)
		{
			GameController.GetInstance().setContinueIAPBtn(iapBtn);
		}
		uiss_continueBtn.color = hasContinues ? color_avaliable : color_unavaliable;
	}
	
	/// <summary>
	/// Routes the yes button's callback, by method name, to caller. Cancel goes to this object's
	/// onYesNoDialogCancel, which only hides the dialog. Nothing here hides it after yes.
	/// </summary>
	public static void showYesCancelDialog(GameObject caller, string callback, string desc, string yes, string cancel)
	{
		_instance.ui_YESCANCEL.uiLabel_YesCancel_desc.text = desc;
		_instance.ui_YESCANCEL.uiLabel_Yes.text = yes;
		_instance.ui_YESCANCEL.uiLabel_No.text = cancel;
		
		_instance.ui_YESCANCEL.yesButton.eventReceiver = caller;
		_instance.ui_YESCANCEL.yesButton.callWhenFinished = callback;
		_instance.ui_YESCANCEL.cancelButton.eventReceiver = _instance.gameObject;
		_instance.ui_YESCANCEL.cancelButton.callWhenFinished = "onYesNoDialogCancel";
		
		_instance.ui_YESCANCEL.gameObject.SetActive(true);
	}
	
	void onYesNoDialogCancel()
	{
		ui_YESCANCEL.gameObject.SetActive(false);
	}


	/// <summary>
	/// blockBackBtn is set only when StoreLoading is newly added and cleared only when it is
	/// actually removed, so repeated events do not toggle it twice.
	/// </summary>
	private void onPurchaseLoading()
	{
		if (AddView( UIViewType.StoreLoading))
		{
			GameController.GetInstance().blockBackBtn = true;
		}
	}
	
	/// <summary>
	/// A finished purchase also closes both not-enough-currency prompts. Failure and cancel leave
	/// them open.
	/// </summary>
	private void onPurchaseFinished()
	{
		if (RemoveView( UIViewType.StoreLoading))
		{
			GameController.GetInstance().blockBackBtn = false;
		}
		RemoveView( UIViewType.NotEnoughCoins);
		RemoveView( UIViewType.NotEnoughGems);
	}
	
	private void onPurchaseFailed()
	{
		if (RemoveView( UIViewType.StoreLoading))
		{
			GameController.GetInstance().blockBackBtn = false;
		}
	}


	private void onPurchaseCancelled()
	{
		if (RemoveView( UIViewType.StoreLoading))
		{
			GameController.GetInstance().blockBackBtn = false;
		}
	}
	
	/// <summary>
	/// Property chosen for c_val. It stays invalid until c_prop succeeds.
	/// </summary>
	UIPropertyType c_type = UIPropertyType.invalid;
	
	/// <summary>
	/// Expects the exact member name. Enum.IsDefined on a string is case-sensitive, so "int_score"
	/// is rejected and the selection resets to invalid.
	/// </summary>
	public void c_prop(string type)
	{
		if (System.Enum.IsDefined(typeof(UIPropertyType),type))
		{
			c_type = (UIPropertyType)System.Enum.Parse(typeof(UIPropertyType),type);
			LogController.Log("set c_type to " + c_type);
		}
		else
		{
			c_type = UIPropertyType.invalid;
			LogController.Log("name not defined for UIPropertyType");
		}
	}

	/// <summary>
	/// Stores obj as given, so its runtime type must match what listeners expect, for example a
	/// bool for a bool_ key.
	/// </summary>
	public void c_val(object obj)
	{
		if (c_type != UIPropertyType.invalid)
		{
			LogController.Log("change property " + c_type + " to " + obj.ToString());
			changeProperty(c_type, obj);
		}
		else 
		{
			LogController.Log("property invalid, set using c_prop");
		}
	}
	
	/// <summary>
	/// Checks the name as c_prop does, then reports whether AddView actually added the view.
	/// </summary>
	public void c_addView(string view)
	{
		if (System.Enum.IsDefined(typeof(UIViewType),view))
		{
			if (AddView((UIViewType)System.Enum.Parse(typeof(UIViewType),view)))
			{
				LogController.Log("adding view: " + view);
			}
			else
			{			
				LogController.Log("view already owned");
			}
		}
		else
		{
			LogController.Log("name not defined for UIViewType");
		}
	}
	
	public void c_removeView(string view)
	{
		if (System.Enum.IsDefined(typeof(UIViewType),view))
		{
			if (RemoveView((UIViewType)System.Enum.Parse(typeof(UIViewType),view)))
			{
				LogController.Log("removing view: " + view);
			}
			else
			{			
				LogController.Log("view not owned");
			}
		}
		else
		{
			LogController.Log("name not defined for UIViewType");
		}
	}
	


}
