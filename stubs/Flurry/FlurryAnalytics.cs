// Stand-in for Flurry analytics: an event and its parameters are printed.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryAnalytics {
	public static void logEvent(string eventName) {
		Debug.Log("[Flurry] " + eventName);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters) {
		List<string> pairs = new List<string>();
		if (parameters != null) {
			foreach (KeyValuePair<string, string> pair in parameters) {
				pairs.Add(pair.Key + "=" + pair.Value);
			}
		}
		Debug.Log("[Flurry] " + eventName + " {" + string.Join(", ", pairs) + "}");
	}
}
