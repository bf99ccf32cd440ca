/*
 * Holds the game's character price list, leaderboard settings and achievement keys from the
 * Inspector, and exposes the scene's instance, stored in Awake, through a static getter. Each
 * character lookup finds the first list entry whose name matches, so names should be unique, and
 * each getter returns one field of that entry. productIdToChar works the other way, from a store
 * product to a character name.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCharSceneSetting : MonoBehaviour {

	private static GameCharSceneSetting _instance;

	public GameCharSceneInfo info = new GameCharSceneInfo();

	/// <summary>
	/// One GameCircle achievement key per mission, indexed by MissionsController.MissionList.
	/// </summary>
	public string[] achievementAmazonKeys;

	public List<GameCharInfo> characters = new List<GameCharInfo>();

	void Awake () {
		_instance = this;
	}

	public static GameCharSceneSetting GetGameCharSceneSetting() {
		if (_instance == null) {
			Debug.LogError("GameCharSceneSetting instance == null");
		}

		return _instance;
	}

	public GameCharSceneInfo getGameCharSceneInfo() {
		return info;
	}

	public string getAchievementAmazonKey(MissionsController.MissionList mission) {
		// Indexes by the enum's number: Score is 0, Coins is 1 and Distance is 2.
		return achievementAmazonKeys[(int)mission];
	}

	GameCharInfo getChar(string name) {
		// List.Find returns null for an unknown name and the getters below dereference the result,
		// so the name must be in the list.
		return characters.Find(delegate(GameCharInfo c){ return c.name == name; });
	}

	public CurrencyType getBuyCharCurrencyType(string name) {
		return getChar(name).currencyType;
	}

	public int getCharPricing(string name) {
		return getChar(name).price;
	}

	public string getCharIAPPricing(string name) {
		return getChar(name).iapPrice;
	}

	public string getPurchaseCharIAPIndex(string name) {
		return getChar(name).purchaseCharIAPIndex;
	}

	public string charToPackageId(string name) {
		return getChar(name).packageId;
	}

	/// <summary>
	/// The character sold as the product, or null for an unknown product.
	/// </summary>
	public string productIdToChar(string productId) {
		GameCharInfo c = characters.Find(delegate(GameCharInfo i){ return i.productId == productId; });
		return c == null ? null : c.name;
	}
}
