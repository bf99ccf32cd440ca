/*
 * Lists the powerup kinds that PowerupMapping gives a cost per level.
 */
using UnityEngine;

public class PowerupsController : MonoBehaviour {

	public enum PowerupType {
		Boost,
		CoinValue,
		Invisible,
		Magnet,
		MegaCoin
	}
}
