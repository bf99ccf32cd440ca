using UnityEngine;

public class PPAController : MonoBehaviour {

	/// <summary>
	/// Raised with the action's number when the ad network reports a completed pay-per-action.
	/// </summary>
	public static System.Action<string> OnPPACompleted;
}
