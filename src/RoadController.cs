using UnityEngine;
using System.Collections.Generic;

public class RoadController : MonoBehaviour {

	private static RoadController _instance;

	/// <summary>
	/// How fast the difficulty rises.
	/// </summary>
	public float diffLerp;

	/// <summary>
	/// The tile type the next start value is for.
	/// </summary>
	public RoadCell.cellType diffType;

	/// <summary>
	/// Starting difficulty per tile type.
	/// </summary>
	public Dictionary<RoadCell.cellType, int> diffStartVals = new Dictionary<RoadCell.cellType, int>();

	public bool alwaysITilesBetweenObstacles;

	void Awake () {
		_instance = this;
	}

	public static RoadController GetInstance() {
		if (_instance == null) {
			Debug.LogError("RoadController instance == null");
		}

		return _instance;
	}

	// Console hooks ///////////////////////////////////////////

	public void c_setDiffLerp(float lerp) {
		diffLerp = lerp;
	}

	public void c_setDiffType(RoadCell.cellType type) {
		diffType = type;
	}

	public void c_setDiffStartVal(int val) {
		diffStartVals[diffType] = val;
	}
}
