/*
 * Passes named events, with at most one key-value parameter, to the analytics library; while
 * enabled is false, these calls do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public static class FlurryController {

	/// <summary>
	/// When false, events are dropped.
	/// </summary>
	public static bool enabled = true;

	public static void LogEvent(string name) {
		if (enabled) {
			FlurryAnalytics.logEvent(name);
		}
	}

	public static void LogEvent(string name, string key, string value) {
		if (enabled) {
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add(key, value);
			FlurryAnalytics.logEvent(name, parameters);
		}
	}
}
