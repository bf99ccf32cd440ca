using UnityEngine;

public class UpgradeBtnController : MonoBehaviour {

	/// <summary>
	/// Character upgrades.
	/// </summary>
	public enum UtilityType {
		Boots,
		Helmet,
		Shield
	}
}
