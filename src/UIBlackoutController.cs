/*
 * Adds the BlackOut view to MenuController whenever a game starts, and onBlackOutFinished removes
 * it again. The subscription lasts from Awake to OnDestroy.
 */
using UnityEngine;

public class UIBlackoutController : MonoBehaviour {

	void Awake () {
		GameController.OnGameStarted += onGameStarted;
	}

	void OnDestroy () {
		GameController.OnGameStarted -= onGameStarted;
	}
	
	void onGameStarted()
	{
		MenuController.GetInstance().AddView(UIViewType.BlackOut);
	}
	
	void onBlackOutFinished()
	{
		MenuController.GetInstance().RemoveView(UIViewType.BlackOut);
	}
	

}
