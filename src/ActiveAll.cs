/*
 * Adds an Inspector context-menu action that activates this object and all its children.
 */
using UnityEngine;

public class ActiveAll : MonoBehaviour {

	[ContextMenu("Active!")]
	public void Active() {
		gameObject.SetActiveRecursively(true);
	}

}
