/*
 * Serializable pairing of a string ID with an audio clip.
 */
using UnityEngine;

[System.Serializable]
public class SFXSet {
	public string ID;
	public AudioClip audioClip;
}
