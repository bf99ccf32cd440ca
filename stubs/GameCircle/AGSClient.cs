// Stand-in for Amazon GameCircle's Unity plug-in: the service; Init makes it ready at once.
using System;
using UnityEngine;

public static class AGSClient {
	public static event Action ServiceReadyEvent;
	public static event Action<string> ServiceNotReadyEvent;

	private static bool serviceReady;

	// Pop-ups are not drawn here.
	public static void SetPopUpEnabled(bool enabled) {
	}

	public static void SetPopUpLocation(GameCirclePopupLocation location) {
	}

	public static void Init(bool supportsLeaderboards, bool supportsAchievements, bool supportsWhispersync) {
		Debug.Log("[GameCircle] service ready");
		serviceReady = true;
		if (ServiceReadyEvent != null) ServiceReadyEvent();
	}

	public static bool IsServiceReady() {
		return serviceReady;
	}
}
