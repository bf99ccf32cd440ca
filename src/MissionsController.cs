using UnityEngine;

public class MissionsController : MonoBehaviour {

	/// <summary>
	/// The missions the game counts; Count is the number of missions, not a mission.
	/// </summary>
	public enum MissionList {
		Score,
		Coins,
		Distance,
		Count
	}
}
