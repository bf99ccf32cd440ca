using UnityEngine;

/// <summary>
/// The price of a powerup's level.
/// </summary>
[System.Serializable]
public class PowerupMapping {
	public PowerupsController.PowerupType type;
	public int level;
	public int cost;
	public CurrencyType currency;
}
