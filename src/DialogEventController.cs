/*
 * Holds a GameController reference and two static parameterless action fields.
 */
using UnityEngine;

public class DialogEventController : MonoBehaviour {

	public GameController gameController;

	public static System.Action OnMapTweeningFinish;
	public static System.Action OnDailyBonusTweeningFinish;
}
