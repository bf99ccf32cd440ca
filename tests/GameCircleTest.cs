/*
 * Starts the scene under different runtime platforms and app configs, then checks the logged
 * output to see whether the GameCircle controller reports missions and scores, opens its overlays
 * or removes itself.
 */
using UnityEngine;
using Xunit;

public class GameCircleTest : GameTest {

	/// <summary>
	/// Overrides the config's platform after the scene is built but before its first frame, so the
	/// controller's first update sees the Android runtime together with that config.
	/// </summary>
	static void StartOnAndroid(Platform config) {
		Host.SetPlatform(RuntimePlatform.Android);
		Scene.Build();
		AppConfigController.GetCurrentAppConfig().platform = config;
		Host.Frame(1f / 30f);
	}

	[Fact]
	public void OnAndroidReportsDoneMissionsSubmitsHighScoreAndShowsOverlays() {
		// A completed coins mission saved before start is reported with the value 100.
		PlayerPrefs.SetInt("mission_Coins", 1);
		Start(RuntimePlatform.Android);
		Assert.Contains("[GameCircle] achievement achievement_coins at 100", Out);
		Assert.DoesNotContain("achievement_score", Out);
		PlayerData.highestScore = 1234;
		GameController.OnNewHighscore(1234);
		Assert.Contains("[GameCircle] score 1234 on leaderboard_score", Out);
		GameCircleController.GetInstance().ShowLeaderboard();
		GameCircleController.GetInstance().ShowAchievements();
		Assert.Contains("leaderboards overlay would show", Out);
		Assert.Contains("achievements overlay would show", Out);
	}

	[Fact]
	public void AchievementsAlreadySentAreNotReportedAgainWithAnIOSConfig() {
		PlayerPrefs.SetInt("mission_Coins", 1);
		// This saved flag stops the mission from being sent again.
		PlayerData.lastTimeHaveSentAchievement = true;
		StartOnAndroid(Platform.iOS);
		Assert.Contains("[GameCircle] service ready", Out);
		Assert.DoesNotContain("achievement_coins", Out);
	}

	[Fact]
	public void AnotherPlatformDestroysTheObject() {
		Start();
		Assert.Null(GameObject.Find("GameCircleController"));
		Assert.Null(GameCircleController.GetInstance());
	}

	[Fact]
	public void AnAmazonConfigOnAndroidDestroysTheObject() {
		StartOnAndroid(Platform.Amazon);
		Assert.Null(GameObject.Find("GameCircleController"));
		Assert.DoesNotContain("service ready", Out);
	}
}
