// Stand-in for Amazon GameCircle's Unity plug-in: leaderboards.
using System;
using UnityEngine;

public static class AGSLeaderboardsClient {
	public static event Action<string> SubmitScoreSucceededEvent;
	public static event Action<string, string> SubmitScoreFailedEvent;

	public static void SubmitScore(string leaderboardId, long score) {
		if (AGSClient.IsServiceReady()) {
			// No score is sent; readiness alone decides success.
			Debug.Log("[GameCircle] score " + score + " on " + leaderboardId);
			if (SubmitScoreSucceededEvent != null) SubmitScoreSucceededEvent(leaderboardId);
		} else {
			if (SubmitScoreFailedEvent != null) SubmitScoreFailedEvent(leaderboardId, "service not ready");
		}
	}

	public static void ShowLeaderboardsOverlay() {
		Debug.Log("[GameCircle] the leaderboards overlay would show");
	}
}
