/*
 * Makes the scene's InitController reachable through a static getter. From Awake on it acts as the
 * SDK's version-check callback and keeps the last newer app version the SDK reports in
 * newAppVersion.
 */
using UnityEngine;

public class InitController : MonoBehaviour, Muneris.AppVersionCheck.IAppVersionCheckCallback {

	private static InitController _instance;

	/// <summary>
	/// The version the SDK reported as new, or null.
	/// </summary>
	public Muneris.AppVersionCheck.NewAppVersion newAppVersion;

	void Awake () {
		_instance = this;

		Muneris.Muneris.AddCallback(this);
	}

	public static InitController GetInstance() {
		if (_instance == null) {
			Debug.LogError("InitController instance == null");
		}

		return _instance;
	}

	public void OnNewVersionAvailable(Muneris.AppVersionCheck.NewAppVersion newAppVersion) {
		this.newAppVersion = newAppVersion;
	}
}
