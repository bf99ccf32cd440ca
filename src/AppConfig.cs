using UnityEngine;

/// <summary>
/// The build's settings, set in the Inspector on the scene's AppConfigController.
/// </summary>
[System.Serializable]
public class AppConfig {
	public Platform platform;
	public string version;
	public string productSKUPrefix;
}
