using UnityEngine;

public class GameController : MonoBehaviour {

	public enum gameState {
		opening,
		startMenu,
		start,
		playing,
		pauseMenu,
		resumeCountDown,
		askForContinue,
		missionReport,
		gameOver,
		store,
		characterStore,
		IAP,
		dailyBonus,
		facebookList,
		leaderboard,
		missions,
		notEnoughCoins,
		notEnoughGems,
		options,
		stats
	}

	// Raised by the code that plays a run (not in this program), except where noted.
	public static System.Action<float> OnComboBonusRequirementChanged;
	public static System.Action<int> OnCoinsToNextStarSegmentChanged;
	public static System.Action<int> OnCoinsChanged;
	public static System.Action<int> OnScoreChanged;
	public static System.Action<int> OnNewHighscore;
	public static System.Action<int> OnAchievedMissionsChanged;
	public static System.Action<int> OnDistanceChanged;
	public static System.Action<float> OnHealthHelmChanged;
	public static System.Action<float> OnHealthShieldChanged;
	public static System.Action<float> OnHealthBootsChanged;
	public static System.Action<bool> OnAhead1000Visible;
	public static System.Action<bool> OnAhead2500Visible;
	public static System.Action<bool> OnResurrectVisible;
	public static System.Action<int> OnStarSegmentLevelChanged;
	public static System.Action<float> OnStaminaChanged;
	// Raised here: each state change, the game's init in Start, and each entry into start.
	public static System.Action<gameState, gameState> OnGameStateChanged;
	public static System.Action OnGameInit;
	public static System.Action OnGameStarted;

	private static GameController _instance;

	/// <summary>
	/// 1: Unpause resumes at once; 2: Unpause goes through the resume countdown.
	/// </summary>
	private static int pauseMode = 2;

	public int[] comboBonusRequirement = new int[] { 10, 20, 30 };
	public int currentCoins;
	public int currentScore;
	public int AchievedMissionsCount;
	public int currentMultiplier;
	public bool isRestartingGame;
	public bool blockBackBtn;

	public CurrencyType continueCurrencyType;
	public int continuePrice;
	private IAPBtn _continueIAPBtn;

	private gameState _currentGameState = gameState.opening;

	/// <summary>
	/// Only a change is raised; the new state is stored first, so listeners read the new state.
	/// </summary>
	public gameState currentGameState {
		get { return _currentGameState; }
		set {
			gameState oldState = _currentGameState;
			if (oldState == value) return;
			_currentGameState = value;
			if (OnGameStateChanged != null) OnGameStateChanged(oldState, value);
			if (value == gameState.start) {
				if (OnGameStarted != null) OnGameStarted();
			}
		}
	}

	public static GameController GetInstance() {
		if (_instance == null) {
			Debug.LogError("GameController instance == null");
		}

		return _instance;
	}

	void Awake () {
		_instance = this;

		PurchaseController.OnMoneyReceived += onMoneyReceived;
		PurchaseController.OnGemReceived += onGemReceived;
	}

	void OnDestroy () {
		PurchaseController.OnMoneyReceived -= onMoneyReceived;
		PurchaseController.OnGemReceived -= onGemReceived;
	}

	/// <summary>
	/// The SDK users register on OnGameInit, then the title opens.
	/// </summary>
	void Start () {
		if (OnGameInit != null) OnGameInit();

		currentGameState = gameState.startMenu;
	}

	public void guiEvent(GuiEvents.GuiEventType e) {
		switch (e) {
		case GuiEvents.GuiEventType.MissionReport:
			currentGameState = gameState.missionReport;
			break;
		case GuiEvents.GuiEventType.Unpause:
			if (currentGameState == gameState.pauseMenu) {
				if (pauseMode == 2) {
					currentGameState = gameState.resumeCountDown;
				} else if (pauseMode == 1) {
					currentGameState = gameState.playing;
				}
			} else if (currentGameState == gameState.resumeCountDown) {
				currentGameState = gameState.playing;
			}
			break;
		}
	}

	void onMoneyReceived(int amount, string msg) {
		PlayerData.currency += amount;
	}

	void onGemReceived(int amount, string msg) {
		PlayerData.gems += amount;
	}

	// Console hooks ///////////////////////////////////////////

	public static void d_setPauseMode(int mode) {
		pauseMode = mode;
	}

	public static void d_OnVenderPointsReceived(int amount) {
		PlayerData.currency += amount;
	}

	public static void d_OnGemReceived(int amount) {
		PlayerData.gems += amount;
	}

	// Continue ///////////////////////////////////////////

	public int getContinuePrice() {
		return continuePrice;
	}

	/// <summary>
	/// Whether the balance in the continue currency covers the price.
	/// </summary>
	public bool canContinue() {
		switch (continueCurrencyType) {
		case CurrencyType.Coin:
			return PlayerData.currency >= getContinuePrice();
		case CurrencyType.Gem:
			return PlayerData.gems >= getContinuePrice();
		default:
			return false;
		}
	}

	public void setContinueIAPBtn(IAPBtn btn) {
		_continueIAPBtn = btn;
	}
}
