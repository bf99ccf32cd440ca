using UnityEngine;

public class RoadCell : MonoBehaviour {

	/// <summary>
	/// Tile shapes of the road; None has no bomb pool.
	/// </summary>
	public enum cellType {
		None,
		I_Tile,
		I_Tile_Switch,
		I_Tile_Half_L,
		I_Tile_Half_R,
		I_Tile_Half_Front_L,
		I_Tile_Half_Front_R,
		I_Tile_Half_Rear_L,
		I_Tile_Half_Rear_R,
		I_Tile_Half_Both_L,
		I_Tile_Half_Both_R,
		I_Tile_Half_Wide_L,
		I_Tile_Half_Wide_R,
		I_Tile_Broken,
		I_Tile_Jump,
		I_Tile_JumpDuck,
		I_Tile_Duck,
		L_Tile,
		T_Tile
	}

	public cellType type;

	/// <summary>
	/// The bomb tile attached to this cell, if any.
	/// </summary>
	public GameObject bombObject;
}
