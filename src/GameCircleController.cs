/*
 * On Android builds whose app config names iOS or AGAPlay, keeps one persistent object that starts
 * the Amazon GameCircle client; otherwise it destroys itself. Start attaches the highscore
 * listener and the ready and not-ready handlers before calling Init, so the outcome of
 * initialisation reaches one of those handlers. Each of those handlers then detaches both. Once
 * the service is ready, completed missions are sent as achievements. Score submissions and the
 * overlays run only while AGSClient reports the service ready.
 */
using UnityEngine;

public class GameCircleController : MonoBehaviour {
	
	private static GameCircleController _Instance;
	
	private void Start () {
		// The device must run Android and the current app config must name iOS or AGAPlay; any
		// other combination destroys the object.
		if (Application.platform == RuntimePlatform.Android &&
			(AppConfigController.GetCurrentAppConfig().platform == Platform.iOS ||
			AppConfigController.GetCurrentAppConfig().platform == Platform.AGAPlay)) {
			// Keeps the object across scene loads so its handlers stay attached for the life of
			// the app.
			DontDestroyOnLoad(this.gameObject);
			_Instance = this;
			addListener();
			// These handlers are attached before Init below, so its ready or not-ready result is
			// received.
			SubscribeToGameCircleInitializationEvents();
			
			// Set the pop-up alert messages to appear at the top centre of the screen.
			AGSClient.SetPopUpEnabled(true);
			AGSClient.SetPopUpLocation(GameCirclePopupLocation.TOP_CENTER);
			
			AGSClient.Init(true, true, false);
		} else {
			// OnDestroy still runs here and removes a listener that was never added, which C#
			// event removal tolerates.
			Destroy(gameObject);
		}
	}
	
	public static GameCircleController GetInstance() {
		// Returns null until an instance has taken the Android branch in Start.
		return _Instance;
	}
	
	private void addListener() {
		GameController.OnNewHighscore += onNewHighestScore;
	}
	
	private void removeListener() {
		GameController.OnNewHighscore -= onNewHighestScore;
	}
	
	void OnDestroy() {
		// Detaches from the static GameController event so it no longer calls into a destroyed
		// object.
		removeListener();
	}
	
	private void ServiceReadyHandler() {
		
		AGSClient.SetPopUpEnabled(true);
		AGSClient.SetPopUpLocation(GameCirclePopupLocation.TOP_CENTER);
		LogController.Log("Amazon Game Circle Service Ready");
		
		AGSAchievementsClient.UpdateAchievementSucceededEvent += amazonUpdateAchievementSucceeded;
		AGSAchievementsClient.UpdateAchievementFailedEvent += amazonUpdateAchievementFailed;
		
		// We only need to subscribe to the initialization events once,
		// so we'll unsubscribe now that we've received ServiceReady.
		UnsubscribeFromGameCircleInitializationEvents();
		
		// Each mission index from 0 up to the enum's Count value is checked; for example, with
		// Count 5, indices 0 to 4 are checked, and each completed one is sent at progress 100.
		if (!PlayerData.lastTimeHaveSentAchievement) {
			for (int i = 0; i < (int)MissionsController.MissionList.Count; i++) {
				if (PlayerData.getMission((MissionsController.MissionList)i)) {
					AGSAchievementsClient.UpdateAchievementProgress(GameCharSceneSetting.GetGameCharSceneSetting().getAchievementAmazonKey((MissionsController.MissionList)i), 100);
				}
			}
		}
	}
	
	private void ServiceNotReadyHandler(string error) {
		
		LogController.Log("Amazon Game Circle Service Error: " + error);
		
		// We only need to subscribe to the initialization events once,
		// so we'll unsubscribe now that we've received ServiceNotReady.
		UnsubscribeFromGameCircleInitializationEvents();
	}
	
	/// <summary>
	/// The score argument is not used; PlayerData.highestScore is submitted. Nothing is submitted
	/// or queued when the leaderboard ID is empty or the service is not ready.
	/// </summary>
	private void onNewHighestScore(int score) {
		if (!string.IsNullOrEmpty(GameCharSceneSetting.GetGameCharSceneSetting().getGameCharSceneInfo().scoreLeaderboardID)) {
			LogController.Log("submit score: " + GameCharSceneSetting.GetGameCharSceneSetting().getGameCharSceneInfo().scoreLeaderboardID + ", " + PlayerData.highestScore);
			if(AGSClient.IsServiceReady())
			{
				// These handlers are attached for each submission and are removed by whichever
				// result callback fires.
				AGSLeaderboardsClient.SubmitScoreSucceededEvent += amazonSubmitScoreSucceeded;
				AGSLeaderboardsClient.SubmitScoreFailedEvent += amazonSubmitScoreFailed;
				AGSLeaderboardsClient.SubmitScore(GameCharSceneSetting.GetGameCharSceneSetting().getGameCharSceneInfo().scoreLeaderboardID, PlayerData.highestScore);
			}
		}
	}
	
	/// <summary>
	/// Mirrors onNewHighestScore for the distance leaderboard, submitting PlayerData.lastRun rather
	/// than the argument.
	/// </summary>
	private void onDistanceFinished(int distance) {
		if (!string.IsNullOrEmpty(GameCharSceneSetting.GetGameCharSceneSetting().getGameCharSceneInfo().distanceLeaderboardID)) {
			LogController.Log("submit distance: " + GameCharSceneSetting.GetGameCharSceneSetting().getGameCharSceneInfo().distanceLeaderboardID + ", " + PlayerData.lastRun);
			if(AGSClient.IsServiceReady())
			{
				AGSLeaderboardsClient.SubmitScoreSucceededEvent += amazonSubmitScoreSucceeded;
				AGSLeaderboardsClient.SubmitScoreFailedEvent += amazonSubmitScoreFailed;
				AGSLeaderboardsClient.SubmitScore(GameCharSceneSetting.GetGameCharSceneSetting().getGameCharSceneInfo().distanceLeaderboardID, PlayerData.lastRun);
			}
		}
	}
	
	public void UnlockAchievement(string id) {
		// Progress 100 is full progress; unlike the overlay methods, this call does not check
		// whether the service is ready.
		AGSAchievementsClient.UpdateAchievementProgress(id, 100);
	}
	
	public void ShowLeaderboard() {
		// When the service is not ready, nothing is shown and nothing is logged.
		if(AGSClient.IsServiceReady())
		{
			LogController.Log("show game circle leaderboard");
			AGSLeaderboardsClient.ShowLeaderboardsOverlay();
		}
	}
	
	public void ShowAchievements() {
		if(AGSClient.IsServiceReady())
		{
			LogController.Log("show game circle achievements");
			AGSAchievementsClient.ShowAchievementsOverlay();
		}
	}
	
	void SubscribeToGameCircleInitializationEvents () {    
		AGSClient.ServiceReadyEvent += ServiceReadyHandler;
		AGSClient.ServiceNotReadyEvent += ServiceNotReadyHandler;    
	}
	
	void UnsubscribeFromGameCircleInitializationEvents () {
		AGSClient.ServiceReadyEvent -= ServiceReadyHandler;
		AGSClient.ServiceNotReadyEvent -= ServiceNotReadyHandler;
	}
	
	private void amazonSubmitScoreSucceeded(string leaderboardId) {
		// Removes both handlers so that either outcome leaves neither attached.
		AGSLeaderboardsClient.SubmitScoreSucceededEvent -= amazonSubmitScoreSucceeded;
		AGSLeaderboardsClient.SubmitScoreFailedEvent -= amazonSubmitScoreFailed;
		LogController.Log("Amazon Game Circle Submit Score Succeed: " + leaderboardId);
	}

	private void amazonSubmitScoreFailed(string leaderboardId, string error) {
		AGSLeaderboardsClient.SubmitScoreSucceededEvent -= amazonSubmitScoreSucceeded;
		AGSLeaderboardsClient.SubmitScoreFailedEvent -= amazonSubmitScoreFailed;
		LogController.Log("Amazon Game Circle Submit Score Failed: " + leaderboardId + ", error : " + error);
	}

	
	private void amazonUpdateAchievementSucceeded(string achievementId) {
		LogController.Log("Amazon Game Circle Achievement Succeed: " + achievementId);
	}
	
	private void amazonUpdateAchievementFailed(string achievementId, string error) {
		LogController.Log("Amazon Game Circle Achievement Failed: " + achievementId + ", error: " + error);
	}
}
