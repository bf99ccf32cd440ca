/*
 * Makes the scene's AudioController, stored in Awake, reachable through a static getter for code
 * that plays interface sounds.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

	private static AudioController _instance;

	/// <summary>
	/// Plays the interface sounds.
	/// </summary>
	public AudioSource uiAudio;

	void Awake () {
		_instance = this;
	}

	public static AudioController GetInstance() {
		if (_instance == null) {
			Debug.LogError("AudioController instance == null");
		}

		return _instance;
	}
}
