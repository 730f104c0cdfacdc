using System.Collections.Generic;
using UnityEngine;

namespace Unit
{
	/// <summary>
	/// A scrolling list: items are copies of one prefab, taken from a pool and laid out by the
	/// grid inside the scroll view. MakeGameObjectPool sets the pool up once.
	/// </summary>
	public class ScrollViewUI : UIBase
	{
		[SerializeField] public UIScrollView scrollView;
		[SerializeField] public UIGrid grid;
		[SerializeField] public GameObject prefab_Item;

		GameObjectPool pool;
		List<GameObject> lstItem = new List<GameObject>();

		public int Count { get { return lstItem.Count; } }

		public void MakeGameObjectPool(int initCount, int addCount)
		{
			if (pool != null) return;
			pool = GameObjectPool.MakeComponent(gameObject, prefab_Item, initCount, addCount);
		}

		/// <summary>
		/// A new item at the end of the list (its pool made at the first, as Init makes it); null
		/// when the list has no grid or prefab.
		/// </summary>
		public T AddItem<T>() where T : Component
		{
			if (grid == null) return null;
			MakeGameObjectPool(1, 1);

			GameObject go = pool.AddChild(grid.gameObject);
			if (go == null) return null;

			lstItem.Add(go);
			return go.GetComponent<T>();
		}

		/// <summary>
		/// The item at index (in the order added); null outside the list.
		/// </summary>
		public T FindItem<T>(int index) where T : Component
		{
			if (index < 0 || index >= lstItem.Count) return null;
			return lstItem[index].GetComponent<T>();
		}

		public void RemoveAll()
		{
			if (pool != null && grid != null)
				pool.Remove(grid.gameObject);
			lstItem.Clear();
		}

		public void Reposition()
		{
			if (grid != null)
				grid.Reposition();
		}

		public void ResetPosition()
		{
			if (scrollView != null)
				scrollView.ResetPosition();
		}

		/// <summary>
		/// The list's pool of item copies is made here, one at a time as items are added, unless
		/// MakeGameObjectPool made it with other counts first.
		/// </summary>
		public override void Init()
		{
			base.Init();
			MakeGameObjectPool(1, 1);
		}

		public override void Clear()
		{
			RemoveAll();
			base.Clear();
		}
	}
}
