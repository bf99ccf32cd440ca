/*
 * Starts the scene and checks the opening view, labels and state, then checks how a new-version
 * answer arriving before the first frame changes the views.
 */
using Muneris.AppVersionCheck;
using UnityEngine;
using Xunit;

public class StartTest : GameTest {

	[Fact]
	public void StartWakesTheSceneAndOpensTheTitle() {
		// Resume is only a starting value; the handler overwrites it with the view opened from
		// None.
		UIViewType announced = UIViewType.Resume;
		MenuController.OnViewChanged += (from, to) => { if (from == UIViewType.None) announced = to; };
		Start();
		Assert.Equal(UIViewType.Title, announced);
		Assert.Equal("v1.2.0", Text("VersionLabel"));
		Assert.Equal("00000000", Text("ScoreLabel"));
		Assert.Equal("5", Text("EnergyLabel"));
		Assert.Equal(GameController.gameState.startMenu, GameController.GetInstance().currentGameState);
	}

	static void StartAfterNewVersion(bool critical) {
		Scene.Build();
		// The answer comes after the scene is built and before its first frame.
		Muneris.Muneris.Answer<IAppVersionCheckCallback>(c => c.OnNewVersionAvailable(new NewAppVersion { IsCriticalUpdate = critical }));
		Host.Frame(1f / 30f);
	}

	[Fact]
	public void CriticalNewVersionAddsTheUpdateView() {
		StartAfterNewVersion(true);
		Assert.Equal(UIViewType.Update, MenuController.GetInstance().GetTopView());
	}

	[Fact]
	public void NonCriticalNewVersionLeavesTheTitleOpen() {
		StartAfterNewVersion(false);
		Assert.Empty(MenuController.GetInstance().ownedViews);
	}
}
