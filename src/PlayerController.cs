using UnityEngine;

public class PlayerController : MonoBehaviour {

	public enum playerEventType {
		stateChange
	}

	public enum playerCollisionResult {
		hitBomb
	}

	/// <summary>
	/// Raised by the player's movement; bombs listen for state changes.
	/// </summary>
	public static System.Action<playerEventType, PlayerController> PlayerEvent;

	public bool isInvisible;
	public bool isBoosting;

	/// <summary>
	/// Ends the run: the game asks whether to continue.
	/// </summary>
	public void killPlayer(playerCollisionResult result) {
		GameController.GetInstance().currentGameState = GameController.gameState.askForContinue;
	}
}
