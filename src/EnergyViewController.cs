/*
 * Shows energy as counter icons plus a text label: a mm:ss recharge countdown below five, or the
 * amount above five otherwise. It also switches between the buy and energy buttons, and it updates
 * on PlayerData's energy-changed event.
 */
using UnityEngine;

public class EnergyViewController : MonoBehaviour {

    public GameObject energyBtn;
    public UILabel timer;
    public GameObject buyBtn;

    public GameObject[] counters;

	int _cachedEnergy;

	void Awake() {
		PlayerData.OnEnergyChanged += setElements;
		_cachedEnergy = PlayerData.energy;
		setElements (_cachedEnergy);
	}

	void OnDestroy () {
		PlayerData.OnEnergyChanged -= setElements;
	}

	void setElements(int energy) {
		_cachedEnergy = energy;
		ResetCounter (_cachedEnergy);
		if (_cachedEnergy < 5) {
			InvokeRepeating ("updateTimer", 0f, 1f);
		} else {
			CancelInvoke ("updateTimer");
			// At five or more the label shows the extra energy, so energy 7 gives "+2".
			timer.text = "+" + (_cachedEnergy - 5);
		}

        buyBtn.SetActive(_cachedEnergy <= 5);
        energyBtn.SetActive(_cachedEnergy > 5);
	}

    void ResetCounter(int energy)
    {
        for (int i = 1; i <= 5; i++)
        {
            counters[i - 1].gameObject.SetActive(i <= energy);
        }
    }

	void updateTimer() {
		float time = EnergyController.GetInstance().getChargeRemainingSeconds();
		// Splits the remaining seconds into minutes and seconds, so 125.7 shows 02:05.
		timer.text = ((int)(time / 60)).ToString ("D2") + ":" + ((int)time % 60).ToString ("D2");
	}
}
