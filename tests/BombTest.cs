/*
 * Tests the bomb tiles that BombsController puts on a RoadCell. Bomb() attaches a tile to the
 * scene's cell and runs one frame, BombOf takes the bomb as the tile's first child, and Step moves
 * the player to a z offset from the cell and raises a state-change event. The game state Step
 * returns shows whether the bomb killed.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class BombTest : GameTest {

	BombsController bombs;
	RoadCell cell;
	PlayerController player;

	GameObject Bomb() {
		Start();
		bombs = BombsController.GetInstance();
		cell = Find<RoadCell>("RoadCell");
		player = Find<PlayerController>("PlayerController");
		bombs.attachbombsToCell(cell);
		Host.Frame(1f / 30f);
		return BombOf(cell.bombObject);
	}

	static GameObject BombOf(GameObject tile) {
		return tile.transform.Cast<Transform>().First().gameObject;
	}

	GameController.gameState Step(float distance) {
		player.transform.position = cell.transform.position + new Vector3(0f, 0f, distance);
		PlayerController.PlayerEvent(PlayerController.playerEventType.stateChange, player);
		return GameController.GetInstance().currentGameState;
	}

	[Fact]
	public void BombOnTheCellSpinsAndKillsThePlayerWithinReach() {
		GameObject bomb = Bomb();
		Assert.Equal(cell.transform.position, bomb.transform.position);
		Quaternion before = bomb.transform.rotation;
		Host.Frame(1f / 30f);
		Assert.NotEqual(before, bomb.transform.rotation);
		// At 0.2 the player is within reach, so the game moves to askForContinue and the explosion
		// sound plays.
		Assert.Equal(GameController.gameState.askForContinue, Step(0.2f));
		Assert.Contains("[Audio] Bomb plays bomb_explode", Out);
		before = bomb.transform.rotation;
		Host.Frame(1f / 30f);
		// After the explosion a frame leaves the rotation unchanged, so the spin has stopped.
		Assert.Equal(before, bomb.transform.rotation);
	}

	[Fact]
	public void BombsTakeARandomYaw() {
		Start();
		GameObject one = BombsController.GetInstance().fetchTile(RoadCell.cellType.L_Tile).prefabInstance;
		GameObject two = BombsController.GetInstance().fetchTile(RoadCell.cellType.L_Tile).prefabInstance;
		Host.Frame(1f / 30f);
		Assert.NotEqual(BombOf(one).transform.rotation, BombOf(two).transform.rotation);
	}

	[Fact]
	public void InvisibleBoostingOrDistantPlayersPassAndAHiddenBombCannotKillAgain() {
		Bomb();
		player.isInvisible = true;
		Assert.Equal(GameController.gameState.startMenu, Step(0f));
		player.isInvisible = false;
		player.isBoosting = true;
		Assert.Equal(GameController.gameState.startMenu, Step(0f));
		player.isBoosting = false;
		// Reach ends between 0.25 and 0.24: at 0.25 the state stays at startMenu, at 0.24 the
		// player is killed.
		Assert.Equal(GameController.gameState.startMenu, Step(0.25f));
		Assert.Equal(GameController.gameState.askForContinue, Step(0.24f));
		// With the state set back by hand, stepping onto the cell again changes nothing, because
		// the bomb that went off does not kill a second time.
		GameController.GetInstance().currentGameState = GameController.gameState.playing;
		Assert.Equal(GameController.gameState.playing, Step(0f));
	}

	[Fact]
	public void TilesComeFromAPoolPerTypeAndGoBackOnRelease() {
		Bomb();
		GameObject left = bombs.fetchTile(RoadCell.cellType.I_Tile_Half_L).prefabInstance;
		GameObject right = bombs.fetchTile(RoadCell.cellType.I_Tile_Half_R).prefabInstance;
		GameObject third = bombs.fetchTile(RoadCell.cellType.I_Tile_Half_L).prefabInstance;
		Assert.Equal("bombTile_I_Half(Clone)", right.name);
		// Both half types draw from the one bombTiles_I_Half pool, and its three items are the
		// three fetches just made.
		Assert.Equal(3, bombs.bombTiles_I_Half.items.Count);
		Assert.True(left != right && right != third && left.activeSelf);
		GameObject attached = cell.bombObject;
		bombs.releasebombs(cell);
		Assert.False(attached.activeSelf);
		// Releasing deactivates the tile and returns it to its pool, so the next I_Tile fetch
		// hands back the same object.
		Assert.Same(attached, bombs.fetchTile(RoadCell.cellType.I_Tile).prefabInstance);
		cell.type = RoadCell.cellType.None;
		// Attaching for a cell of type None throws a NullReferenceException.
		Assert.Throws<NullReferenceException>(() => bombs.attachbombsToCell(cell));
	}
}
