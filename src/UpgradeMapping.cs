using UnityEngine;

/// <summary>
/// The price of a character upgrade's level.
/// </summary>
[System.Serializable]
public class UpgradeMapping {
	public UpgradeBtnController.UtilityType type;
	public int level;
	public int cost;
	public CurrencyType currency;
}
