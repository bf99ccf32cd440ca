using UnityEngine;

/// <summary>
/// Wraps one existing instance; the reference cannot change after construction.
/// </summary>
public class StaticModel_PoolItem : IPoolItem {

	private GameObject _prefabInstance;
	public GameObject prefabInstance {
		get { return _prefabInstance; }
	}

	public StaticModel_PoolItem(GameObject instance) {
		_prefabInstance = instance;
	}
}
