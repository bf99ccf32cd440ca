using UnityEngine;

/// <summary>
/// How one character is sold, set in the Inspector.
/// </summary>
[System.Serializable]
public class GameCharInfo {
	public string name;
	public CurrencyType currencyType;
	public int price;
	public string iapPrice;
	public string purchaseCharIAPIndex;
	// The package bought for it and the product the store reports for it
	public string packageId;
	public string productId;
}
