/*
 * Stores the player's progress, currencies, settings and upgrade levels in PlayerPrefs. Every
 * access reads or writes the store directly, with no cached copy, so each get returns what the
 * last set wrote. Mission and character keys are built from a prefix plus a name. Energy, coins,
 * gems and the three utility counts raise their event after the write, so listeners that read the
 * property see the new value. Booleans are kept as ints, 1 for true and 0 for false.
 */
using UnityEngine;

/// <summary>
/// The saved player: each value is kept in PlayerPrefs under its own name.
/// </summary>
public static class PlayerData {

	/// <summary>
	/// Each event receives the new value, and a set raises it even when the value has not changed.
	/// </summary>
	public static System.Action<int> OnEnergyChanged;
	public static System.Action<int> OnCurrencyChanged;
	public static System.Action<int> OnGemChanged;
	public static System.Action<int> OnUtilsAhead1000Changed;
	public static System.Action<int> OnUtilsAhead2500Changed;
	public static System.Action<int> OnUtilsResurrectChanged;

	/// <summary>
	/// A new player starts with five.
	/// </summary>
	public static int energy {
		// PlayerPrefs returns the default of 5 only while the key has never been written.
		get { return PlayerPrefs.GetInt("energy", 5); }
		set {
			PlayerPrefs.SetInt("energy", value);
			if (OnEnergyChanged != null) OnEnergyChanged(value);
		}
	}

	/// <summary>
	/// When the charging unit started, as DateTime.ToString; empty before the first start.
	/// </summary>
	public static string energyChargeStartTime {
		get { return PlayerPrefs.GetString("energyChargeStartTime", string.Empty); }
		set { PlayerPrefs.SetString("energyChargeStartTime", value); }
	}

	public static float settingsSoundVolume {
		get { return PlayerPrefs.GetFloat("settingsSoundVolume", 1f); }
		set { PlayerPrefs.SetFloat("settingsSoundVolume", value); }
	}

	// Coins
	public static int currency {
		get { return PlayerPrefs.GetInt("currency", 0); }
		set {
			// A += on currency reads the stored value, writes the sum and raises OnCurrencyChanged
			// once. For example, 100 coins plus 50 stores 150 and passes 150 to the event.
			PlayerPrefs.SetInt("currency", value);
			if (OnCurrencyChanged != null) OnCurrencyChanged(value);
		}
	}

	public static int gems {
		get { return PlayerPrefs.GetInt("gems", 0); }
		// Works the same way as currency: a += reads, adds, writes and then raises OnGemChanged
		// with the total.
		set {
			PlayerPrefs.SetInt("gems", value);
			if (OnGemChanged != null) OnGemChanged(value);
		}
	}

	public static int highestScore {
		get { return PlayerPrefs.GetInt("highestScore", 0); }
		set { PlayerPrefs.SetInt("highestScore", value); }
	}

	// Distance of the last run
	public static int lastRun {
		get { return PlayerPrefs.GetInt("lastRun", 0); }
		set { PlayerPrefs.SetInt("lastRun", value); }
	}

	public static bool lastTimeHaveSentAchievement {
		// Any stored value other than 1 reads as false.
		get { return PlayerPrefs.GetInt("lastTimeHaveSentAchievement", 0) == 1; }
		set { PlayerPrefs.SetInt("lastTimeHaveSentAchievement", value ? 1 : 0); }
	}

	/// <summary>
	/// Whether the mission is done.
	/// </summary>
	public static bool getMission(MissionsController.MissionList mission) {
		// The key joins mission_ with the enum name, for example mission_Coins for Coins, and only
		// a stored 1 counts as done.
		return PlayerPrefs.GetInt("mission_" + mission, 0) == 1;
	}

	// Utilities
	public static int utilsAhead1000 {
		get { return PlayerPrefs.GetInt("utilsAhead1000", 0); }
		set {
			PlayerPrefs.SetInt("utilsAhead1000", value);
			if (OnUtilsAhead1000Changed != null) OnUtilsAhead1000Changed(value);
		}
	}

	public static int utilsAhead2500 {
		get { return PlayerPrefs.GetInt("utilsAhead2500", 0); }
		set {
			PlayerPrefs.SetInt("utilsAhead2500", value);
			if (OnUtilsAhead2500Changed != null) OnUtilsAhead2500Changed(value);
		}
	}

	public static int utilsResurrect {
		get { return PlayerPrefs.GetInt("utilsResurrect", 0); }
		set {
			PlayerPrefs.SetInt("utilsResurrect", value);
			if (OnUtilsResurrectChanged != null) OnUtilsResurrectChanged(value);
		}
	}

	public static int totalGames {
		get { return PlayerPrefs.GetInt("totalGames", 0); }
		set { PlayerPrefs.SetInt("totalGames", value); }
	}

	// Characters
	public static void setCharacterUnlocked(string name, bool unlocked) {
		// The key is char_ plus the name, for example char_Ninja; false writes 0 rather than
		// deleting the key.
		PlayerPrefs.SetInt("char_" + name, unlocked ? 1 : 0);
	}

	public static bool getCharacterUnlocked(string name) {
		return PlayerPrefs.GetInt("char_" + name, 0) == 1;
	}

	public static string currentCharacter {
		get { return PlayerPrefs.GetString("currentCharacter", string.Empty); }
		set { PlayerPrefs.SetString("currentCharacter", value); }
	}

	// Powerup levels
	public static int powerupBoost {
		// Powerup and upgrade levels start at 0 for a new player and raise no event when set.
		get { return PlayerPrefs.GetInt("powerupBoost", 0); }
		set { PlayerPrefs.SetInt("powerupBoost", value); }
	}

	public static int powerupCoinValues {
		get { return PlayerPrefs.GetInt("powerupCoinValues", 0); }
		set { PlayerPrefs.SetInt("powerupCoinValues", value); }
	}

	public static int powerupInvisibility {
		get { return PlayerPrefs.GetInt("powerupInvisibility", 0); }
		set { PlayerPrefs.SetInt("powerupInvisibility", value); }
	}

	public static int powerupMagnet {
		get { return PlayerPrefs.GetInt("powerupMagnet", 0); }
		set { PlayerPrefs.SetInt("powerupMagnet", value); }
	}

	public static int powerupMegaCoin {
		get { return PlayerPrefs.GetInt("powerupMegaCoin", 0); }
		set { PlayerPrefs.SetInt("powerupMegaCoin", value); }
	}

	// Character upgrade levels
	public static int utilsBoots {
		get { return PlayerPrefs.GetInt("utilsBoots", 0); }
		set { PlayerPrefs.SetInt("utilsBoots", value); }
	}

	public static int utilsHelmet {
		get { return PlayerPrefs.GetInt("utilsHelmet", 0); }
		set { PlayerPrefs.SetInt("utilsHelmet", value); }
	}

	public static int utilsShield {
		get { return PlayerPrefs.GetInt("utilsShield", 0); }
		set { PlayerPrefs.SetInt("utilsShield", value); }
	}
}
