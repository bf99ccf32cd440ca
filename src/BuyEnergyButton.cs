/*
 * Pops the current menu view, but only when the energy purchase succeeds.
 */
using UnityEngine;

public class BuyEnergyButton : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	
	}
	
	void OnClick () {
		if (PurchaseController.GetInstance().tryBuyEnergy()) {
			MenuController.GetInstance().PopView();
		}
	}
}
