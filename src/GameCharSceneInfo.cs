using UnityEngine;

/// <summary>
/// Leaderboards and services of the game, set in the Inspector.
/// </summary>
[System.Serializable]
public class GameCharSceneInfo {
	public string scoreLeaderboardID;
	public string distanceLeaderboardID;
	public bool canGooglePlayServices;
	public bool hasFacebook;
	public bool hasAmazonGameCircle;
}
