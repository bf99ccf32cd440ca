/*
 * Checks which app event reports the Muneris controller makes for game state changes, show
 * requests, takeovers, messages and PPA completions, by counting text in the captured log.
 * Callbacks are fed into the game through Muneris.Muneris.Answer. Set walks the current game state
 * through a sequence so that each transition is seen.
 */
using System.Collections;
using Muneris;
using Muneris.Takeover;
using UnityEngine;
using Xunit;

public class MunerisTest : GameTest {

	/// <summary>
	/// Assigns each state in order, so the controller sees every transition and not only the last
	/// one.
	/// </summary>
	static void Set(params GameController.gameState[] states) {
		foreach (GameController.gameState s in states) GameController.GetInstance().currentGameState = s;
	}

	[Fact]
	public void InitShowsFeaturedAndShowCallsReportUntilMunerisOff() {
		Start();
		// Nothing is reported 1.4 seconds in, and the featured report lands by 1.6 seconds.
		Do("wait 1.4");
		Assert.Equal(0, Count("Report featured"));
		Do("wait 0.2", "msg MunerisController ShowOffers", "msg MunerisController ShowCustomerSupport", "msg MunerisController ShowMoreApps");
		Assert.Equal(1, Count("Report featured"));
		Assert.Equal(1, Count("[Muneris] AppEvents.Report offers"));
		Assert.Equal(1, Count("[Muneris] AppEvents.Report customersupport"));
		Assert.Equal(1, Count("[Muneris] AppEvents.Report moreapps"));
		// Once Muneris is off, neither show call adds a report.
		Do("muneris off", "msg MunerisController ShowOffers", "msg MunerisController ShowFeatured");
		Assert.Equal(1, Count("Report offers"));
		Assert.Equal(1, Count("Report featured"));
	}

	[Fact]
	public void PromoOnEveryThirdVisitAndFeaturedOnEveryFourthRestart() {
		Start();
		Set(GameController.gameState.missionReport, GameController.gameState.store, GameController.gameState.characterStore, GameController.gameState.pauseMenu, GameController.gameState.startMenu, GameController.gameState.pauseMenu, GameController.gameState.characterStore);
		// The count of "Report promo" also matches promo5 and promo2, so a total of two means no
		// other promo report went out.
		Assert.Equal(1, Count("Report promo5"));
		Assert.Equal(1, Count("Report promo2"));
		Assert.Equal(2, Count("Report promo"));
		Set(GameController.gameState.start);
		// Three rounds of pause and start after the first start report nothing featured, while a
		// start after gameOver reports it once.
		for (int i = 0; i < 3; i++) Set(GameController.gameState.pauseMenu, GameController.gameState.start);
		Assert.Equal(0, Count("Report featured"));
		Set(GameController.gameState.gameOver, GameController.gameState.start);
		Assert.Equal(1, Count("Report featured"));
	}

	[Fact]
	public void ReportWaitsForATransitionOutsidePlayButPauseReportsAtOnce() {
		Start();
		MunerisController muneris = MunerisController.GetInstance();
		muneris.Report("queued");
		Do("wait 0.2");
		Set(GameController.gameState.playing);
		Do("wait 0.2");
		// A report made while playing waits and goes out only after the move to store.
		Assert.Equal(0, Count("Report queued"));
		Set(GameController.gameState.store);
		Do("wait 0.2");
		Assert.Equal(1, Count("Reporting app event: queued"));
		Set(GameController.gameState.playing);
		muneris.isShowingAD = true;
		Do("send MunerisController OnApplicationPause true");
		// Pausing the application clears the ad flag, and a report made during the pause is logged
		// at once with its hashtable.
		Assert.False(muneris.isShowingAD);
		muneris.Report("paused", new Hashtable { { "k", "v" } });
		Do("send MunerisController OnApplicationPause false");
		Assert.Contains("Report paused {k=v}", Out);
		muneris.Report("quit");
		// Quitting still sends the pending report on the next frame.
		Host.Quit();
		Host.Frame(0.03f);
		Assert.Contains("Report quit", Out);
	}

	[Fact]
	public void TakeoversTextMessagesAndPPACompletionsAreHandled() {
		Start();
		TakeoverEvent ad = new TakeoverEvent { Name = "ad" };
		Muneris.Muneris.Answer<ITakeoverCallback>(c => c.OnTakeoverLoaded(ad));
		Assert.True(MunerisController.GetInstance().isShowingAD);
		Muneris.Muneris.Answer<ITakeoverCallback>(c => c.OnTakeoverDismiss(ad));
		Assert.False(MunerisController.GetInstance().isShowingAD);
		Muneris.Muneris.Answer<ITextMessageCallback>(c => c.OnTextMessageReceive(new TextMessage { Text = "Hello" }));
		Assert.Contains("[Alert] : Hello [OK]", Out);
		// One PPA completion gives three reports: the id alone, the id with a PPA prefix, and the
		// id joined to ppa.
		PPAController.OnPPACompleted("7");
		Assert.Contains("Report 7\n", Out);
		Assert.Contains("Report PPA: 7\n", Out);
		Assert.Contains("Report ppa7\n", Out);
	}

	[Fact]
	public void CallbackLogPrintsEachCallbackUntilLogOffAndOnceAfterLogOn() {
		Start();
		Muneris.Muneris.Answer<Muneris.AppEvent.IAppEventCallback>(c => c.OnEvent("bonus", new Hashtable { { "k", 1 } }));
		Assert.Contains("method:[-][00FF00]OnEvent[-][999999] \n  parameters:[-]paramType:Hashtable value:{", Out);
		Assert.Contains("\"(event name)\":\"bonus\"", Out);
		Do("log off");
		Muneris.Muneris.Answer<Muneris.AppEvent.IAppEventCallback>(c => c.OnEvent("bonus", new Hashtable()));
		// Counting the text "method OnEvent" shows that the callback after log off adds nothing,
		// and that two log on commands add only one more line.
		Assert.Equal(1, Count("method OnEvent"));
		Do("log on", "log on");
		Muneris.Muneris.Answer<Muneris.AppEvent.IAppEventCallback>(c => c.OnEvent("bonus", new Hashtable()));
		Assert.Equal(2, Count("method OnEvent"));
	}

	[Fact]
	public void CallbacksLogInTheirColoursAndANewVersionOpensTheStore() {
		Start();
		Muneris.Muneris.Answer<Muneris.AppState.IAppStateCallback>(c => c.OnAppStateBackup("me", null));
		Muneris.Muneris.Answer<Muneris.BannerAd.IBannerAdCallback>(c => c.OnBannerAdInit(new Muneris.BannerAd.BannerAdEvent()));
		Muneris.Muneris.Answer<Muneris.CrashReport.ICrashReportCallback>(c => c.OnPreviousSessionCrash());
		Muneris.Muneris.Answer<ITextMessageCallback>(c => c.OnTextMessageReceive(new TextMessage()));
		Muneris.Muneris.Answer<Muneris.AppVersionCheck.IAppVersionCheckCallback>(c => c.OnNewVersionAvailable(new Muneris.AppVersionCheck.NewAppVersion()));
		// A null argument prints as null, and each kind of callback has its own colour tag.
		Assert.Contains("[FFFFFF]OnAppStateBackup[-][999999] \n  parameters:[-]paramType:String value:me\nnull", Out);
		Assert.Contains("[999900]OnBannerAdInit", Out);
		Assert.Contains("[FFFF00]OnPreviousSessionCrash", Out);
		Assert.Contains("[99FF00]OnTextMessageReceive", Out);
		Assert.Contains("[FF0000]OnNewVersionAvailable", Out);
		// A new version callback leads to the app store.
		Assert.Contains("GoToAppStore", Out);
	}
}
