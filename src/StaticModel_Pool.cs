using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Instances of one prefab; an inactive instance is free, an active one is handed out.
/// </summary>
public class StaticModel_Pool {

	public List<IPoolItem> items = new List<IPoolItem>();

	private GameObject _prefab;

	public void initialise(int count, GameObject prefab) {
		_prefab = prefab;
		for (int i = 0; i < count; i++) {
			addItem();
		}
	}

	/// <summary>
	/// Hands out a free instance, active; a new one is made when all are out.
	/// </summary>
	public IPoolItem fetch() {
		IPoolItem item = items.Find(delegate(IPoolItem i){ return !i.prefabInstance.activeSelf; });
		if (item == null) {
			item = addItem();
		}
		item.prefabInstance.SetActive(true);
		return item;
	}

	public void release(IPoolItem item) {
		item.prefabInstance.SetActive(false);
	}

	IPoolItem addItem() {
		GameObject instance = (GameObject)Object.Instantiate(_prefab);
		instance.SetActive(false);
		IPoolItem item = new StaticModel_PoolItem(instance);
		items.Add(item);
		return item;
	}
}
