using UnityEngine;
using System.Collections;

/// <summary>
/// Shows its object while its view is the current one or is owned, and hides it otherwise.
/// </summary>
public class UIViewComponent : MonoBehaviour {

	/// <summary>
	/// Raised the frame after a view has been shown.
	/// </summary>
	public static System.Action<UIViewType> OnTransitionFinished_on;

	public UIViewType type;

	/// <summary>
	/// The view starts hidden: nothing is shown before MenuController announces the first view.
	/// </summary>
	void Awake () {
		MenuController.OnViewChanged += HandleMenuControllerOnViewChanged;
		MenuController.OnViewAdded += HandleMenuControllerOnViewAdded;
		MenuController.OnViewRemoved += HandleMenuControllerOnViewRemoved;

		gameObject.SetActive(false);
	}

	void OnDestroy () {
		MenuController.OnViewChanged -= HandleMenuControllerOnViewChanged;
		MenuController.OnViewAdded -= HandleMenuControllerOnViewAdded;
		MenuController.OnViewRemoved -= HandleMenuControllerOnViewRemoved;
	}

	void HandleMenuControllerOnViewChanged (UIViewType oldView, UIViewType newView) {
		refresh();
	}

	void HandleMenuControllerOnViewAdded (UIViewType view) {
		refresh();
	}

	void HandleMenuControllerOnViewRemoved (UIViewType view) {
		refresh();
	}

	void refresh() {
		bool shown = MenuController.GetInstance().currentView == type || MenuController.GetInstance().ContainsView(type);
		if (shown == gameObject.activeSelf) {
			return;
		}

		if (shown) {
			gameObject.SetActive(true);
			StartCoroutine(transitionFinished());
		} else {
			gameObject.SetActive(false);
		}
	}

	IEnumerator transitionFinished() {
		// The transition has finished once the object has been shown for a frame.
		yield return null;
		if (OnTransitionFinished_on != null) OnTransitionFinished_on(type);
	}
}
