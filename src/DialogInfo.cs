/*
 * Holds two inspector-assigned UIButtonTween references, one for hiding and one for display.
 */
using UnityEngine;

public class DialogInfo : MonoBehaviour {

	public UIButtonTween uib_Hide;
	public UIButtonTween uib_Display;
}
