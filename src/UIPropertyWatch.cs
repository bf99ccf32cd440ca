/*
 * Serializable plain pair of a name string and a value string.
 */
using UnityEngine;

[System.Serializable]
public class UIPropertyWatch {
	public string name;
	public string value;
}
