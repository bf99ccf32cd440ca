// Stand-in for the Etcetera plug-in's Android side: the native alert is printed.
using UnityEngine;

public static class EtceteraAndroid {
	public static void showAlert2(string title, string message, string button) {
		Debug.Log("[Alert] " + title + ": " + message + " [" + button + "]");
	}
}
