using UnityEngine;

public class StoreUtil : MonoBehaviour {

	/// <summary>
	/// Utilities sold in the store.
	/// </summary>
	public enum UtilityType {
		Ahead1000,
		Ahead2500,
		Resurrect
	}
}
