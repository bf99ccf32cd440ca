/*
 * Recharges player energy up to five, adding one unit every rechargeSec seconds, and stores the
 * charge start time in PlayerData as a string. Start first credits the energy earned while the
 * game was closed. It then runs a once-per-second check that adds a unit each time a period ends.
 * consumeEnergy restarts the timer when energy drops from full, and views read
 * getChargeRemainingSeconds to show the countdown.
 */
using System;
using UnityEngine;

public class EnergyController : MonoBehaviour {

	private static EnergyController _instance;

	public float rechargeSec = 1080f;

	// Use this for initialization
	void Awake () {
		_instance = this;
	}	

	void Start () {

		string timerStr = PlayerData.energyChargeStartTime;
		if (!string.IsNullOrEmpty (timerStr)) {
			DateTime oldDate = DateTime.Parse (PlayerData.energyChargeStartTime);
			// This is the seconds elapsed since the stored start time. For example, 2500 seconds
			// with rechargeSec 1080 adds two energy and moves the start forward by 2160 seconds,
			// leaving 340 toward the next unit.
			float remainingTime = (float)(TimeManager.GetCurrentDateTime () - oldDate).TotalSeconds;

			while (PlayerData.energy < 5) {
				remainingTime -= rechargeSec;
				if (remainingTime > 0) {
					PlayerData.energy++;
					oldDate = oldDate.AddSeconds(rechargeSec);
				} else {
					// Back to normal timer
					break;
				}
			}
			PlayerData.energyChargeStartTime = oldDate.ToString(); // Store properly
			_cachedChargeStartTime = oldDate;
		} else {
			// Init start time
			DateTime dt = TimeManager.GetCurrentDateTime();
			PlayerData.energyChargeStartTime = dt.ToString();
			_cachedChargeStartTime = dt;
		}
		// To prevent the charging from resuming
		_cachedEnergy = PlayerData.energy;
		InvokeRepeating ("updateEnergyCharge", 0f, 1f);
	}

    void Update()
    {
    }

	void updateEnergyCharge() {
		if (_cachedEnergy < 5) {
			float time = 0f;
			if ((time = getChargeRemainingSeconds()) <= 0f) {
				while (time < 0 && PlayerData.energy < 5) {
					time += rechargeSec;
					PlayerData.energy ++;
					PlayerData.energyChargeStartTime = (TimeManager.GetCurrentDateTime()).ToString();
					_cachedChargeStartTime = TimeManager.GetCurrentDateTime();
				}
			}
		}
	}

	public float getChargeRemainingSeconds() {
		// The result is the start time plus rechargeSec minus now, so zero or a negative value
		// means a unit is due.
		return (float)((_cachedChargeStartTime - TimeManager.GetCurrentDateTime ()).TotalSeconds + rechargeSec);
	}

	int _cachedEnergy;

	DateTime _cachedChargeStartTime;

	public static EnergyController GetInstance() {
		if (_instance == null) {
			Debug.LogError("EnergyController instace == null");
		}
		
		return _instance;
	}

	public void consumeEnergy() {
		int oldEnergy = PlayerData.energy;
		PlayerData.energy --;
		_cachedEnergy = oldEnergy - 1;
		// Only leaving full energy starts the timer, because below five a countdown is already
		// running.
		if (oldEnergy == 5) {
			// Start timer
			PlayerData.energyChargeStartTime = TimeManager.GetCurrentDateTime().ToString();
			// Immediately start timer on home
			_cachedChargeStartTime = TimeManager.GetCurrentDateTime();
		}
	}
}
