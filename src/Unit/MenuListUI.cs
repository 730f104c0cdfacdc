using System.Collections.Generic;
using UnityEngine;

namespace Unit
{
	/// <summary>
	/// A drop-down menu: set count, then Apply lays out that many copies of the item prefab in the
	/// grid; Get hands back an item to fill. OnCloseMenu folds the list away; a disabled menu
	/// does not open.
	/// </summary>
	public class MenuListUI : UIBase
	{
		[SerializeField] public GameObject prefab_Item;
		[SerializeField] public UIGrid grid;
		[SerializeField] public GameObject go_List;
		[SerializeField] public UIButton btn_Menu;

		public int count;

		bool bEnable = true;
		List<GameObject> lstItem = new List<GameObject>();

		void Awake()
		{
			if (btn_Menu != null)
				EventDelegate.Set(btn_Menu.onClick, OnClickMenu);
		}

		/// <summary>
		/// Makes the list hold exactly count items (extra items are destroyed) and closes it.
		/// </summary>
		public void Apply()
		{
			GameObject parent = grid != null ? grid.gameObject : gameObject;
			if (count < 0) count = 0;

			while (lstItem.Count > count)
			{
				GameObject last = lstItem[lstItem.Count - 1];
				lstItem.RemoveAt(lstItem.Count - 1);
				if (last != null) Destroy(last);
			}
			while (lstItem.Count < count && prefab_Item != null)
			{
				GameObject go = Instantiate(prefab_Item, parent.transform);
				go.SetActive(true);
				lstItem.Add(go);
			}
			count = lstItem.Count;

			if (grid != null)
				grid.Reposition();
			OnCloseMenu();
		}

		/// <summary>
		/// The item at index; null outside the list.
		/// </summary>
		public T Get<T>(int index) where T : Component
		{
			if (index < 0 || index >= lstItem.Count || lstItem[index] == null) return null;
			return lstItem[index].GetComponent<T>();
		}

		public void SetEnable(bool enable)
		{
			bEnable = enable;
			if (btn_Menu != null)
				btn_Menu.isEnabled = enable;
			if (enable == false)
				OnCloseMenu();
		}

		public void OnClickMenu()
		{
			if (go_List == null) return;
			if (go_List.activeSelf)
				OnCloseMenu();
			else if (bEnable)
				go_List.SetActive(true);
		}

		public void OnCloseMenu()
		{
			if (go_List != null)
				go_List.SetActive(false);
		}
	}
}
