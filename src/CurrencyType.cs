/*
 * Coin and Gem are balances kept in PlayerData; IAP means a store purchase.
 */
using UnityEngine;

public enum CurrencyType {
	Coin,
	Gem,
	IAP
}
