using UnityEngine;

/// <summary>
/// A store utility's price.
/// </summary>
[System.Serializable]
public class UtilMapping {
	public StoreUtil.UtilityType type;
	public int cost;
	public CurrencyType currency;
}
