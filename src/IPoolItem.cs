using UnityEngine;

/// <summary>
/// An instance handed out by a pool.
/// </summary>
public interface IPoolItem {
	GameObject prefabInstance { get; }
}
