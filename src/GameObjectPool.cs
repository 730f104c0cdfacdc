using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Copies of one prefab kept for reuse by a list: AddChild hands out a copy under a parent,
/// Remove takes back every copy under a parent. The pool starts with initCount copies and makes
/// addCount more whenever it runs out.
/// </summary>
public class GameObjectPool : MonoBehaviour
{
	[SerializeField] GameObject prefab;
	[SerializeField] int initCount = 1;
	[SerializeField] int addCount = 1;

	List<GameObject> lstFree = new List<GameObject>();
	List<GameObject> lstUsed = new List<GameObject>();
	bool isMade = false;

	public int usedCount { get { return lstUsed.Count; } }

	/// <summary>
	/// A pool on go with MaxCount copies made at once and PoolSize more whenever it runs out.
	/// </summary>
	public static GameObjectPool MakeComponent(GameObject go, GameObject prefab, int MaxCount = 1, int PoolSize = 1)
	{
		if (go == null) return null;

		GameObjectPool pool = go.AddComponent<GameObjectPool>();
		pool.prefab = prefab;
		pool.initCount = MaxCount;
		pool.addCount = PoolSize;
		pool.Make(MaxCount);
		return pool;
	}

	void Make(int count)
	{
		isMade = true;
		if (prefab == null) return;

		for (int i = 0; i < count; ++i)
		{
			GameObject go = Object.Instantiate(prefab);
			go.name = prefab.name;
			GameObjectUtil.AttachObject(gameObject, go);
			go.SetActive(false);
			lstFree.Add(go);
		}
	}

	/// <summary>
	/// A copy moved under goParent and made active; null when the pool has no prefab.
	/// </summary>
	public GameObject AddChild(GameObject goParent)
	{
		if (!isMade) Make(initCount);
		if (lstFree.Count == 0) Make(Mathf.Max(1, addCount));
		if (lstFree.Count == 0) return null;

		GameObject go = lstFree[lstFree.Count - 1];
		lstFree.RemoveAt(lstFree.Count - 1);
		lstUsed.Add(go);

		GameObjectUtil.AttachObject(goParent, go);
		go.SetActive(true);
		return go;
	}

	/// <summary>
	/// Takes back every copy under goParent; true when there was at least one.
	/// </summary>
	public bool Remove(GameObject goParent)
	{
		if (goParent == null) return false;

		bool removed = false;
		for (int i = lstUsed.Count - 1; 0 <= i; --i)
		{
			GameObject go = lstUsed[i];
			if (go == null)
			{
				lstUsed.RemoveAt(i);
				continue;
			}
			if (go.transform.parent != goParent.transform) continue;

			lstUsed.RemoveAt(i);
			Release(go);
			removed = true;
		}
		return removed;
	}

	/// <summary>
	/// Takes back one copy.
	/// </summary>
	public bool Delete(GameObject go)
	{
		if (go == null || !lstUsed.Remove(go)) return false;
		Release(go);
		return true;
	}

	void Release(GameObject go)
	{
		go.SetActive(false);
		GameObjectUtil.AttachObject(gameObject, go);
		lstFree.Add(go);
	}
}
