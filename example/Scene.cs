/*
 * Builds the whole scene in code for the host program, adding every component and filling its
 * fields before any of it runs. Make is the shared entry point: an object with no parent is
 * switched off and appended to the static roots list, while a child is only parented, so it stays
 * inactive in the hierarchy until its root turns on. Label, Binding, Tweens, Character and Tile
 * are small factories that Build calls while wiring each controller. Build must run to its end,
 * because only its final loop activates the roots, in the order they were made, and that is when
 * Unity runs each component's Awake and the singletons store their instance.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scene, built in code as the engine would load it: each object is made inactive,
/// its inspector fields are set, and then the objects are activated in scene order.
/// </summary>
public static class Scene {

	/// <summary>
	/// Top-level objects in creation order. Build clears the list, Make appends to it, and the last
	/// loop of Build activates each entry.
	/// </summary>
	static List<GameObject> roots = new List<GameObject>();

	static GameObject Make(string name, Transform parent = null) {
		GameObject go = new GameObject(name);
		// A parentless object is a root. It is switched off before any component is added, so none
		// of its Awake methods run until Build activates it.
		if (parent == null) {
			go.SetActive(false);
			roots.Add(go);
		} else {
			// A child keeps its own active flag on but inherits inactivity from its root, and it
			// is not tracked in roots.
			go.transform.parent = parent;
		}
		return go;
	}

	/// <summary>
	/// Creates a child object with a UILabel and returns the label, so callers can store it
	/// straight into an inspector field.
	/// </summary>
	static UILabel Label(string name, Transform parent, string text = "") {
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The new label gets exactly one bound property, added to its parameters list.
	/// </summary>
	static UIPropertyLabel Binding(string name, Transform parent, UIPropertyType property) {
		UIPropertyLabel binding = Make(name, parent).AddComponent<UIPropertyLabel>();
		binding.parameters.Add(property);
		return binding;
	}

	/// <summary>
	/// Builds one child named CountTween holding a 0.5 s tween and wraps it in a one-element array,
	/// the shape the countdown fields take.
	/// </summary>
	static UITweener[] Tweens(Transform parent) {
		UITweener tween = Make("CountTween", parent).AddComponent<UITweener>();
		tween.duration = 0.5f;
		return new UITweener[] { tween };
	}

	public static void Build() {
		// Forgets the roots of any earlier call, so the final loop activates only this build's
		// objects; objects from an earlier call are not destroyed here.
		roots.Clear();

		// Config, character and settings holders are made first, so their instances are already
		// stored when the controllers made after them wake.
		AppConfigController appConfig = Make("AppConfigController").AddComponent<AppConfigController>();
		appConfig.config = new AppConfig();
		appConfig.config.platform = Platform.AGAPlay;
		appConfig.config.version = "1.2.0";
		appConfig.config.productSKUPrefix = "runner.";

		GameCharSceneSetting charSetting = Make("GameCharSceneSetting").AddComponent<GameCharSceneSetting>();
		charSetting.info = new GameCharSceneInfo();
		charSetting.info.scoreLeaderboardID = "leaderboard_score";
		charSetting.info.distanceLeaderboardID = "leaderboard_distance";
		charSetting.info.hasAmazonGameCircle = true;
		charSetting.achievementAmazonKeys = new string[] { "achievement_score", "achievement_coins", "achievement_distance" };
		// Knight is the only character given a package id, so through Character it alone gets a
		// product id, a store price and an IAP index.
		charSetting.characters.Add(Character("Runner", CurrencyType.Coin, 0, null));
		charSetting.characters.Add(Character("Ninja", CurrencyType.Coin, 500, null));
		charSetting.characters.Add(Character("Robot", CurrencyType.Gem, 20, null));
		charSetting.characters.Add(Character("Knight", CurrencyType.IAP, 0, "char_knight"));

		Make("GlobalSettings").AddComponent<GlobalSettings>();
		Make("RoadController").AddComponent<RoadController>();
		Make("InitController").AddComponent<InitController>();

		GameObject audioObject = Make("AudioController");
		AudioController audioController = audioObject.AddComponent<AudioController>();
		audioController.uiAudio = audioObject.AddComponent<AudioSource>();
		AudioContainer audioContainer = Make("AudioContainer").AddComponent<AudioContainer>();
		// One SFXSet per clip, with its ID equal to the name passed to AudioClip.
		foreach (string clip in new string[] { "ui_on_off_items", "game_hit_obstacle", "bomb_explode" }) {
			SFXSet sfx = new SFXSet();
			sfx.ID = clip;
			sfx.audioClip = new AudioClip(clip);
			audioContainer.list_sfxList.Add(sfx);
		}

		GameObject menuObject = Make("MenuController");
		MenuController menu = menuObject.AddComponent<MenuController>();
		menu.ui_POPUP = Make("PopUp", menuObject.transform);
		menu.uiLable_PopUp = Label("PopUpLabel", menu.ui_POPUP.transform);
		// A hidden child switches its own flag off, so it stays hidden after its root is
		// activated; the update popup and the yes/cancel dialog below work the same way.
		menu.ui_POPUP.SetActive(false);
		menu.ui_UPDATE = Make("UpdatePopUp", menuObject.transform);
		menu.ui_UPDATE.SetActive(false);
		menu.ui_YESCANCEL = Make("YesCancelDialog", menuObject.transform).AddComponent<UIYesCancel>();
		menu.ui_YESCANCEL.uiLabel_YesCancel_desc = Label("YesCancelDesc", menu.ui_YESCANCEL.transform);
		menu.ui_YESCANCEL.uiLabel_Yes = Label("YesLabel", menu.ui_YESCANCEL.transform);
		menu.ui_YESCANCEL.uiLabel_No = Label("NoLabel", menu.ui_YESCANCEL.transform);
		menu.ui_YESCANCEL.yesButton = Make("YesButton", menu.ui_YESCANCEL.transform).AddComponent<UIButtonTween>();
		menu.ui_YESCANCEL.cancelButton = Make("CancelButton", menu.ui_YESCANCEL.transform).AddComponent<UIButtonTween>();
		menu.ui_YESCANCEL.gameObject.SetActive(false);
		menu.uiss_continueBtn = Make("ContinueButtonSprite", menuObject.transform).AddComponent<UISlicedSprite>();
		menu.color_avaliable = new Color(1f, 1f, 1f);
		menu.color_unavaliable = new Color(0.5f, 0.5f, 0.5f);
		menu.iapBtn = Make("IAPBtn", menuObject.transform).AddComponent<IAPBtn>();

		GameController game = Make("GameController").AddComponent<GameController>();
		game.continueCurrencyType = CurrencyType.Gem;
		game.continuePrice = 1;

		PurchaseController purchase = Make("PurchaseController").AddComponent<PurchaseController>();
		purchase.purchaseAmount = new int[] { 1000, 5000, 12000 };

		MunerisController muneris = Make("MunerisController").AddComponent<MunerisController>();
		muneris.showPromo = true;

		GameObject logObject = Make("LogController");
		LogController log = logObject.AddComponent<LogController>();
		log.logDisplay = Make("LogPanel", logObject.transform);
		log.uiLabel_log = Label("LogLabel", log.logDisplay.transform);
		log.uiInput = Make("LogInput", logObject.transform).AddComponent<UIInput>();
		log.uiInput.label = Label("LogInputLabel", log.uiInput.transform);
		log.uiInput.eventReceiver = logObject;
		log.uiLabel_message = log.uiInput.label;
		log.suggestionParent = Make("LogSuggestions", logObject.transform).AddComponent<UIGrid>();
		// The suggestion template is made with new GameObject rather than Make, so it has no
		// parent, is not in roots and Build never activates it; its label child is made through
		// Make under it.
		GameObject suggestion = new GameObject("LogSuggestionButton");
		Host.MakePrefab(suggestion);
		suggestion.AddComponent<LogSuggestionButton>().label = Label("SuggestionLabel", suggestion.transform);
		log.suggestionPrefab = suggestion;

		Make("EnergyController").AddComponent<EnergyController>();

		EnergyViewController energyView = Make("EnergyViewController").AddComponent<EnergyViewController>();
		energyView.energyBtn = Make("EnergyButton", energyView.transform);
		energyView.timer = Label("EnergyTimer", energyView.transform);
		energyView.buyBtn = Make("BuyEnergyButton", energyView.transform);
		energyView.buyBtn.AddComponent<BuyEnergyButton>();
		// Five energy counters, named EnergyCounter0 to EnergyCounter4 in array order.
		energyView.counters = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			energyView.counters[i] = Make("EnergyCounter" + i, energyView.transform);
		}

		AddEnergyViewController addEnergyView = Make("AddEnergyViewController").AddComponent<AddEnergyViewController>();
		addEnergyView.counter = new UISprite[5];
		for (int i = 0; i < 5; i++) {
			addEnergyView.counter[i] = Make("AddEnergyCounter" + i, addEnergyView.transform).AddComponent<UISprite>();
		}

		// One object per UIViewType value except None. Continue and Resume get countdown
		// controllers that start at 3, each with its own label and tween. Every other value V gets
		// an object VView whose child label VViewLabel shows V's name. Each object then gets a
		// UIViewComponent of its type.
		foreach (UIViewType type in System.Enum.GetValues(typeof(UIViewType))) {
			if (type == UIViewType.None) continue;
			GameObject view;
			if (type == UIViewType.Continue) {
				view = Make("CountdownController");
				CountdownController countdown = view.AddComponent<CountdownController>();
				countdown.countDownLabel = Label("ContinueCountLabel", view.transform);
				countdown.countDownTweens = Tweens(view.transform);
				countdown.startSeconds = 3;
			} else if (type == UIViewType.Resume) {
				view = Make("ResumeCountdownController");
				ResumeCountdownController countdown = view.AddComponent<ResumeCountdownController>();
				countdown.countDownLabel = Label("ResumeCountLabel", view.transform);
				countdown.countDownTweens = Tweens(view.transform);
				countdown.startSeconds = 3;
			} else {
				view = Make(type + "View");
				Label(type + "ViewLabel", view.transform, type.ToString());
			}
			view.AddComponent<UIViewComponent>().type = type;
		}

		Make("UIBlackoutController").AddComponent<UIBlackoutController>();

		GameObject hud = Make("HUD");
		// Each HUD label binds one property; the continue button and the stamina slider take their
		// properties through their own fields.
		Binding("ScoreLabel", hud.transform, UIPropertyType.string_Score);
		Binding("CoinsLabel", hud.transform, UIPropertyType.int_OwnedCoins);
		Binding("GemsLabel", hud.transform, UIPropertyType.int_OwnedGems);
		Binding("EnergyLabel", hud.transform, UIPropertyType.int_energy);
		Make("ContinueButton", hud.transform).AddComponent<UIEnable>().property = UIPropertyType.bool_HasContinues;
		UIPropertySilder stamina = Make("StaminaSlider", hud.transform).AddComponent<UIPropertySilder>();
		stamina.valueProperty = UIPropertyType.float_CurrentStamina;
		stamina.divisorProperty = UIPropertyType.float_TotalStamina;

		GameObject versionObject = Make("VersionNum");
		versionObject.AddComponent<VersionNum>().uiLabel_VersionNum = Label("VersionLabel", versionObject.transform);

		Make("GameCircleController").AddComponent<GameCircleController>();
		Make("DialogController").AddComponent<DialogController>();

		BombsController bombs = Make("BombsController").AddComponent<BombsController>();
		bombs.poolInstanceCount = 2;
		// Reflection fills each public field of BombsController typed GameObject with a fresh bomb
		// tile prefab named after the field, so a new field of that type is filled without any
		// change here.
		foreach (System.Reflection.FieldInfo tileField in typeof(BombsController).GetFields()) {
			if (tileField.FieldType == typeof(GameObject)) tileField.SetValue(bombs, Tile(tileField.Name));
		}

		GameObject player = Make("PlayerController");
		player.AddComponent<PlayerController>();
		RoadCell cell = Make("RoadCell").AddComponent<RoadCell>();
		cell.type = RoadCell.cellType.I_Tile;
		// The only road cell is a straight I_Tile placed at z = 10.
		cell.transform.position = new Vector3(0f, 0f, 10f);

		GameObject mainCamera = Make("MainCamera");
		mainCamera.AddComponent<Camera>();
		Camera_Orbit orbit = mainCamera.AddComponent<Camera_Orbit>();
		// The main camera orbits the player object at distance 6, height 3 and speed 30.
		orbit.target = player;
		orbit.orbitDistance = 6f;
		orbit.orbitHeight = 3f;
		orbit.orbitSpeed = 30f;

		GameObject uiCameraObject = Make("UICamera");
		Camera uiCamera = uiCameraObject.AddComponent<Camera>();
		uiCamera.orthographicSize = 1f;
		// The viewport takes its corners from two children of the UI camera, at local (-0.3, 0.5)
		// and (0.3, -0.1). Its fullSize of 2 is twice the camera's orthographicSize of 1, which
		// Unity treats as the half-height.
		UIViewport viewport = Make("ViewportCamera").AddComponent<UIViewport>();
		viewport.sourceCamera = uiCamera;
		viewport.topLeft = Make("ViewportTopLeft", uiCameraObject.transform).transform;
		viewport.topLeft.localPosition = new Vector3(-0.3f, 0.5f, 0f);
		viewport.bottomRight = Make("ViewportBottomRight", uiCameraObject.transform).transform;
		viewport.bottomRight.localPosition = new Vector3(0.3f, -0.1f, 0f);
		viewport.fullSize = 2f;

		GameObject activeAll = Make("ActiveAll");
		activeAll.AddComponent<ActiveAll>();
		// HiddenPanel switches itself off, so it stays inactive under ActiveAll after activation.
		Make("HiddenPanel", activeAll.transform).SetActive(false);

		// Activating in creation order runs each root's Awake in turn, so AppConfigController,
		// made first, wakes first.
		foreach (GameObject root in roots) {
			root.SetActive(true);
		}
	}

	/// <summary>
	/// Only a character with a package id is sold in the store. Its productId is its name, and it
	/// also gets an IAP price and an index, while the others keep those three fields null. For
	/// example, Knight with char_knight gets productId Knight, so productIdToChar(Knight) returns
	/// Knight.
	/// </summary>
	static GameCharInfo Character(string name, CurrencyType currency, int price, string packageId) {
		GameCharInfo info = new GameCharInfo();
		info.name = name;
		info.currencyType = currency;
		info.price = price;
		info.packageId = packageId;
		info.productId = packageId == null ? null : name;
		info.iapPrice = packageId == null ? null : "$0.99";
		info.purchaseCharIAPIndex = packageId == null ? null : "0";
		return info;
	}

	/// <summary>A bomb tile prefab: the tile with a bomb on it that spins and can go off.</summary>
	static GameObject Tile(string name) {
		// The tile is a parentless template made outside Make, so it is not a root and Build never
		// activates it; Bomb is made through Make as its child.
		GameObject tile = new GameObject(name);
		Host.MakePrefab(tile);
		GameObject bomb = Make("Bomb", tile.transform);
		bomb.AddComponent<Renderer>();
		bomb.AddComponent<AudioSource>().clip = new AudioClip("bomb_explode");
		bomb.AddComponent<BombController>();
		return tile;
	}
}
