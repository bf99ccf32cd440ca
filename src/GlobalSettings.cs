using UnityEngine;

public class GlobalSettings : MonoBehaviour {

	private static GlobalSettings _instance;

	public static System.Action<float> StaminaPerGameChanged;

	[SerializeField]
	private float _staminaPerGame = 100f;

	/// <summary>
	/// The stamina a run starts with; a change is raised on StaminaPerGameChanged.
	/// </summary>
	public float staminaPerGame {
		get { return _staminaPerGame; }
		set {
			_staminaPerGame = value;
			if (StaminaPerGameChanged != null) StaminaPerGameChanged(value);
		}
	}

	void Awake () {
		_instance = this;
	}

	public static GlobalSettings GetInstance() {
		if (_instance == null) {
			Debug.LogError("GlobalSettings instance == null");
		}

		return _instance;
	}

	/// <summary>
	/// The game's speed: 1 is normal.
	/// </summary>
	public void setSpeed(float speed) {
		Time.timeScale = speed;
	}
}
