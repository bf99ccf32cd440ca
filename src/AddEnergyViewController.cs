/*
 * Shows one counter sprite per unit of energy, up to five, and refreshes whenever PlayerData
 * raises its energy-changed event.
 */
using UnityEngine;

public class AddEnergyViewController : MonoBehaviour {

	public UISprite[] counter;

	// Use this for initialization
	void Awake () {
		PlayerData.OnEnergyChanged += ResetCounter;
		ResetCounter (PlayerData.energy);
	}	

	void OnDestroy () {
		PlayerData.OnEnergyChanged -= ResetCounter;
	}

	void ResetCounter(int energy) {
		for (int i = 1; i <= 5; i++) {
			// The counter array needs at least five entries, and energy 3 turns on only the first
			// three sprites.
			counter[i-1].gameObject.SetActive(i <= energy);
		}
	}
}
