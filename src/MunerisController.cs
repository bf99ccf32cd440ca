/*
 * Connects the game to the Muneris SDK. A single persistent MunerisController forwards offer,
 * promo, featured and purchase requests. MunerisCallback copies the takeover (ad) lifecycle into
 * the controller's isShowingAD flag and turns incoming text messages into menu pop-ups. Game-state
 * changes drive promo and featured reports through counters. Events queued with Report are sent
 * later by the reportEvents coroutine, which holds them back during gameplay states or the
 * mission-clear view and until a UI transition finishes. Pausing or quitting sends the queue at
 * once without waiting.
 */
using UnityEngine;
using System.Collections;
using Muneris;
using Muneris.VirtualStore;
using Muneris.AppEvent;
using Muneris.Takeover;
using System.Collections.Generic;
using System;

/// <summary>
/// Every takeover handler reaches the controller through GetInstance, which logs an error and
/// returns null before MunerisController.Awake has run. So these callbacks rely on the controller
/// already existing.
/// </summary>
public class MunerisCallback : IAppEventCallback, ITakeoverCallback, ITextMessageCallback, IMunerisCallback {
	
	// start for OnTakeoverRequestStart
	public void OnTakeoverRequestStart(Muneris.Takeover.TakeoverEvent takeoverEvent) {
		
	}
	// end for OnTakeoverRequestStart
	
	
	// start for OnTakeoverLoaded
	public void OnTakeoverLoaded(Muneris.Takeover.TakeoverEvent takeoverEvent) {
		// isShowingAD stays true from load until a dismiss, a failure, a request end, or
		// OnApplicationPause(true) clears it.
		MunerisController.GetInstance().isShowingAD = true;
	}
	// end for OnTakeoverLoaded
	
	
	// start for OnTakeoverDismiss
	public void OnTakeoverDismiss(Muneris.Takeover.TakeoverEvent takeoverEvent) {
		MunerisController.GetInstance().isShowingAD = false;
	}
	// end for OnTakeoverDismiss
	
	
	// start for OnTakeoverFail
	public void OnTakeoverFail(Muneris.Takeover.TakeoverEvent takeoverEvent, Muneris.Takeover.TakeoverException exception) {
		MunerisController.GetInstance().isShowingAD = false;
		
		LogController.Log("OnTakeoverFail: \n " + exception.Message + "\n" + exception.Source + "\n" + exception.StackTrace);
	}
	// end for OnTakeoverFail
	
	
	// start for onTakeoveRequestEnd
	public void OnTakeoveRequestEnd (Muneris.Takeover.TakeoverEvent takeoverEvent) {
		MunerisController.GetInstance().isShowingAD = false;
	}
	// end for onTakeoveRequestEnd
	
	public void OnEvent (string eventName, System.Collections.Hashtable args) {}
	
	public void OnTextMessageReceive(Muneris.TextMessage textMessage) {
		// The message text becomes a menu pop-up right away; it does not pass through the
		// reportEvents queue.
		MenuController.ShowPopUP(textMessage.GetText("<o>  <o>"));
	}
	
}

/// <summary>
/// Pairs an event name with its parameter table, so parameterized reports can wait in
/// appEventParams until reportEvents sends them.
/// </summary>
public class AppEventParams {
	public string name;
	public Hashtable param;
}

public class MunerisController : MonoBehaviour {
	public static Action OnPurchaseBegan;
	public static Action OnPurchaseFinished;
	
	/// <summary>
	/// This field hides Behaviour.enabled. Setting it gates only the Show* and RequestPurchase
	/// calls below; it does not stop Unity from calling this component.
	/// </summary>
	public bool enabled = true;

	/// <summary>
	/// Every promoFrequency-th qualifying state change sends a promo, counted by promoCount. The
	/// modulo in AttemptShowPromo throws on zero, so this must be nonzero.
	/// </summary>
	public int promoFrequency = 3;
	
	private static MunerisController _instance;	
	
	
	public bool isShowingAD;
	
	MunerisCallback _callback;
	
	public bool showPromo;
	private int promoCount;
	
	private ArrayList appEvents = new ArrayList();
	private ArrayList appEventParams = new ArrayList();
	
	
	/// <summary>
	/// Set on every game-state change and cleared only by a finished UI transition; while it is
	/// set, queued events wait.
	/// </summary>
	private bool reportEventsOnHold = true;
	/// <summary>
	/// When false, reportEvents runs start to finish without yielding. Pause and quit clear it, and
	/// reportEvents sets it back to true after each flush.
	/// </summary>
	private bool reportEventsWaitFrames = true;
	/// <summary>
	/// Guards against a second concurrent flush: a StartCoroutine call made while this is true
	/// enters reportEvents and exits at once.
	/// </summary>
	private bool reportEventsRunning;
	
	private GameController.gameState currentGameState;
	
	public static MunerisController GetInstance() {
		if (_instance == null) {
			Debug.LogError("MunerisController not yet initialized");
		}
		return _instance;	
	}
	
	/// <summary>
	/// A duplicate instance destroys itself before adding listeners, so only the first controller
	/// subscribes and becomes _instance.
	/// </summary>
	void Awake() {
		
		if (FindObjectsOfType(typeof(MunerisController)).Length > 1) {
			Debug.LogWarning("More than 1 MunerisController?");
			DestroyImmediate(this.gameObject);
			return;
		}
		
		addListeners();
		init();
		
		DontDestroyOnLoad(this.gameObject);
		
	}
	
	void OnDestroy() {
		removeListeners();
	}
	
	void init(){
		_callback = new MunerisCallback();
		_instance = this;
	}
	
	
	public void ShowOffers() {
		Debug.Log("Show offers");
		if(GetInstance().enabled) {
			AppEvents.Report("offers");
		}
	}

    public void ShowCustomerSupport() {
		if(GetInstance().enabled) {
			AppEvents.Report("customersupport");
		}
	}

	public void ShowMoreApps()  {
		if (GetInstance().enabled) {
			AppEvents.Report("moreapps");
		}
	}

	public bool HasOffers() {
		return Takeovers.CheckAvailability("offers") != null && Takeovers.CheckAvailability("offers").AvailableCount > 0;
	}
	
	public void ShowFeatured() {
		if(GetInstance().enabled) {
			AppEvents.Report("featured");
		}
	}

	/// <summary>
	/// promoCount advances only while showPromo is true. With promoFrequency 3, the 3rd, 6th and
	/// 9th calls report ev, and the rest do nothing.
	/// </summary>
	void AttemptShowPromo(string ev) {
		
		if (showPromo) {
			promoCount++;
			if (promoCount % promoFrequency == 0) {
				AppEvents.Report(ev);		
			}
		}
	}
	
	public void RequestPurchase(string packageName) {
		if(GetInstance().enabled) {
			VirtualStore.Purchase(packageName);
		}
	}
	
	public bool IsFacebookLoggedIn(){
		return Muneris.Facebook.Facebook.IsLoggedIn();
	}
	
	/// <summary>
	/// Unlike the Show* methods, this only queues the name; nothing is sent until reportEvents
	/// runs.
	/// </summary>
	public void Report(string name) {
		appEvents.Add(name);
	}

	public void Report(string name, Hashtable param) {
		AppEventParams tmpAppEventParams = new AppEventParams();
		tmpAppEventParams.name = name;	
		tmpAppEventParams.param = param;	
		appEventParams.Add(tmpAppEventParams);
	}
	
	IEnumerator reportEvents() {
		if (!reportEventsRunning) {
			
			reportEventsRunning = true;
			
			// When waiting is allowed, the flush starts after the next fixed update rather than in
			// the frame that started it.
			if (reportEventsWaitFrames) yield return new WaitForFixedUpdate();
			
			
			while (appEvents.Count > 0) {
				// Sending is held back while gameplay-like states or the mission-clear view are
				// active, and then until reportEventsOnHold clears. Both loops are skipped when
				// reportEventsWaitFrames is false.
				while ((currentGameState == GameController.gameState.start || 
						currentGameState == GameController.gameState.opening || currentGameState == GameController.gameState.playing || 
						currentGameState == GameController.gameState.characterStore || currentGameState == GameController.gameState.askForContinue ||
						MenuController.GetInstance().ContainsView(UIViewType.MissionClear)) && reportEventsWaitFrames) {
					yield return null;
				}
				while (reportEventsOnHold && reportEventsWaitFrames) {
					yield return null;
				}
				// Events are taken from the end of the list, so the newest queued name is sent
				// first.
				LogController.Log("Reporting app event: " + (appEvents[appEvents.Count - 1] as string));
				
				AppEvents.Report((appEvents[appEvents.Count - 1] as string));
				appEvents.RemoveAt(appEvents.Count - 1);
				if (reportEventsWaitFrames) yield return null;
			}
			
			
			
			// Parameterized events go out only after every plain name has been sent, again newest
			// first.
			while (appEventParams.Count > 0) {
				while ((currentGameState == GameController.gameState.start || 
						currentGameState == GameController.gameState.opening || currentGameState == GameController.gameState.playing || 
						currentGameState == GameController.gameState.characterStore || currentGameState == GameController.gameState.askForContinue ||
						MenuController.GetInstance().ContainsView(UIViewType.MissionClear)) && reportEventsWaitFrames) {
					yield return null;
				}
				while (reportEventsOnHold && reportEventsWaitFrames) {
					yield return null;
				}
				LogController.Log("Reporting app event: " + (appEventParams[appEventParams.Count - 1] as AppEventParams).name);
				
				AppEvents.Report((appEventParams[appEventParams.Count - 1] as AppEventParams).name,(appEventParams[appEventParams.Count - 1] as AppEventParams).param);
				appEventParams.RemoveAt(appEventParams.Count - 1);
				if (reportEventsWaitFrames) yield return null;
			}
			
			reportEventsWaitFrames = true;
			reportEventsRunning = false;
		}
	}
	
	int gamesPlayed;
	/// <summary>
	/// Routes each state change to its promo slot. Entering characterStore from store counts as
	/// promo5, and from any other state as promo2.
	/// </summary>
	void OnGameStateChanged(GameController.gameState lastgameState, GameController.gameState gameState) {
		currentGameState = gameState;
		
		if (gameState == GameController.gameState.missionReport) {
			AttemptShowPromo("promo4");
		} else if (gameState == GameController.gameState.store) {
			AttemptShowPromo("promo1");
		} else if (gameState == GameController.gameState.characterStore) {
			if (lastgameState == GameController.gameState.store) {
				AttemptShowPromo("promo5");
			} else {
				AttemptShowPromo("promo2");
			}
		} else if (gameState == GameController.gameState.pauseMenu) {
			AttemptShowPromo("promo3");
		}
		
		// gamesPlayed starts from PlayerData.totalGames and counts returns to start from pauseMenu
		// or gameOver. Every fourth return shows featured; for example, a seed of 7 shows it on
		// the next return, when the count reaches 8.
		if (gameState == GameController.gameState.start) {
			if (lastgameState == GameController.gameState.pauseMenu || lastgameState == GameController.gameState.gameOver) {
				gamesPlayed++;
				if (gamesPlayed % 4 == 0) {
					ShowFeatured();
				}
			}
		}
		
		reportEventsOnHold = true;
	}
	
	/// <summary>
	/// Clearing the wait flag first makes a new flush finish inside StartCoroutine. If a flush is
	/// already running, it stops waiting the next time it resumes.
	/// </summary>
	void OnApplicationQuit() {
		reportEventsWaitFrames = false;
		if (!reportEventsRunning) {
			StartCoroutine(reportEvents());
		}
	}
	
	void OnApplicationPause(bool b) {
		reportEventsWaitFrames = false;
		if (!reportEventsRunning) {
			StartCoroutine(reportEvents());
		}
		// Only a pause (b true) clears the ad flag; resuming leaves it unchanged.
		if (b) {
			isShowingAD = false;
		}
	}
	
	void onUITransFinished(UIViewType type) {
		// Title and Platform transitions keep the queue on hold; any other finished transition
		// releases it and starts a flush.
		if (type != UIViewType.Title && type != UIViewType.Platform) {
			reportEventsOnHold = false;
			StartCoroutine(reportEvents());
		}
	}
	
	void addListeners() {
		PPAController.OnPPACompleted += onPPACompleted;
		
		GameController.OnGameStateChanged += OnGameStateChanged;
		GameController.OnGameInit += onGameInit;
		UIViewComponent.OnTransitionFinished_on += onUITransFinished;
	}
	
	void removeListeners() {
		PPAController.OnPPACompleted -= onPPACompleted;
		
		GameController.OnGameStateChanged -= OnGameStateChanged;
		GameController.OnGameInit -= onGameInit;
		UIViewComponent.OnTransitionFinished_on -= onUITransFinished;
	}

	void onGameInit(){
		// Removing before adding stops repeated OnGameInit calls from stacking the same callback
		// object.
		Muneris.Muneris.RemoveCallback(_callback);
		Muneris.Muneris.AddCallback(_callback);
		
		Takeovers.ShowBuiltinUI = true;
		
		StartCoroutine(ShowFeaturedDelayed());
		
		gamesPlayed = PlayerData.totalGames;
	}
	
	/// <summary>
	/// Featured is reported 1.5 seconds after init, gated by enabled like ShowFeatured itself.
	/// </summary>
	IEnumerator ShowFeaturedDelayed() {
		yield return new WaitForSeconds(1.5f);
		ShowFeatured();
	}
	
	/// <summary>
	/// The same PPA number is sent under three event names: bare, with a "PPA: " prefix, and with a
	/// "ppa" prefix.
	/// </summary>
	void onPPACompleted(String number) {
		AppEvents.Report(number);
		AppEvents.Report ("PPA: " + number);
		AppEvents.Report ("ppa" + number);
	}
}
