// Stand-in for Amazon GameCircle's Unity plug-in: achievements.
using System;
using UnityEngine;

public static class AGSAchievementsClient {
	public static event Action<string> UpdateAchievementSucceededEvent;
	public static event Action<string, string> UpdateAchievementFailedEvent;

	public static void UpdateAchievementProgress(string achievementId, float progress) {
		if (AGSClient.IsServiceReady()) {
			// Nothing is sent; readiness alone decides success.
			Debug.Log("[GameCircle] achievement " + achievementId + " at " + progress);
			if (UpdateAchievementSucceededEvent != null) UpdateAchievementSucceededEvent(achievementId);
		} else {
			if (UpdateAchievementFailedEvent != null) UpdateAchievementFailedEvent(achievementId, "service not ready");
		}
	}

	public static void ShowAchievementsOverlay() {
		Debug.Log("[GameCircle] the achievements overlay would show");
	}
}
