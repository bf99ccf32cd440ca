/*
 * Keeps the scene's AppConfigController in a static field, set in Awake, so other code can read
 * the build config through one static call.
 */
using UnityEngine;

public class AppConfigController : MonoBehaviour {

	private static AppConfigController _instance;

	public AppConfig config = new AppConfig();

	void Awake () {
		_instance = this;
	}

	/// <summary>
	/// The config of the scene's AppConfigController.
	/// </summary>
	public static AppConfig GetCurrentAppConfig() {
		if (_instance == null) {
			Debug.LogError("AppConfigController instance == null");
		}

		return _instance.config;
	}
}
