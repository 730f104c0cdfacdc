/*
 * One package block inside the mission package popup: a title row placed under goTitleDummy and
 * one row per mission step in an inner scroll view. Apply remembers the package and the parent
 * scroll view and builds both parts. Refresh reloads the package from MissionPackageManager and
 * reapplies the existing rows in place. Row events are relayed to onPurchase and onComplete, which
 * are read only when an event fires.
 */
using UnityEngine;

public class MissionPackageItemUI : UIDragScrollView
{
	[SerializeField]	private			GameObject				goTitleDummy;
	[SerializeField]	private			MissionPackageListItemUI	prefab_Item;
	[SerializeField]	private			Unit.ScrollViewUI			uiScrollView_List;
	[SerializeField]	private			GameObject				go_BottomLine;

	public				System.Action<MissionPackageData>		onPurchase;
	public				System.Action<ShopDirectListData>		onComplete;

	//===============================================================================
	private UIScrollView parentSv;

	private MissionPackageData packageData;

	public int UID { get { return packageData.UID; } } 

	//===============================================================================
	public void Start()
	{
		this.uiScrollView_List.MakeGameObjectPool(10, 5);
	}

	public void Apply(MissionPackageData data, UIScrollView sv)
	{
		if (data == null)
			return;

		packageData = data;
		parentSv	= sv;

		AddPackageTitleItem(sv);
		AddPackageMissionItem(sv);
	}

	void AddPackageTitleItem(UIScrollView sv)
	{
		var item = UIUtil.GetPrefab<MissionPackageListItemUI>(this.goTitleDummy, this.prefab_Item.gameObject, false);
		if (item != null)
		{
			item.ApplyTitle(packageData, sv);
			item.onPurchase = OnPurchase;
		}
	}

	void AddPackageMissionItem(UIScrollView sv)
	{
		// Rows from any earlier Apply are removed first, so calling Apply again rebuilds the step
		// list.
		this.uiScrollView_List.RemoveAll();

		for (int i=0, max=packageData.lstTBLData.Count; i < max;++i)
		{
			var item = this.uiScrollView_List.AddItem<MissionPackageListItemUI>();
			if (item != null)
			{
				item.ApplyMission(packageData, packageData.lstTBLData[i].missionStep, sv);
				item.onComplete = OnComplete;
				// Rows are named by two-digit step, e.g. step 3 becomes "03_Step".
				item.name = string.Format("{0}_Step", packageData.lstTBLData[i].missionStep.ToString("00"));
			}
		}

		this.uiScrollView_List.Reposition();
		this.uiScrollView_List.ResetPosition();
	}

	public void Refresh(int uid, byte step)
	{
		var package = Singleton<MissionPackageManager>.Inst.GetMissionPackageDataByUID(uid);
		if (package == null)
			return;

		var title = this.goTitleDummy.GetComponentInChildren<MissionPackageListItemUI>();
		if (title != null)
		{ 
			title.ApplyTitle(package, this.parentSv);
		}

		for (int i = 0; i < this.uiScrollView_List.grid.transform.childCount; ++i)
		{
			var item = this.uiScrollView_List.grid.GetChild(i).GetComponent<MissionPackageListItemUI>();
			if (item == null)
				continue;

			// Refresh treats the row at position i as step i + 1, so the first row is reapplied as
			// step 1 whatever step it was built with.
			item.ApplyMission(package, (byte)(i + 1), this.parentSv);
		}
	}

	void OnPurchase(MissionPackageData data)
	{ 
		if(onPurchase != null)
			onPurchase(data);
	}

	void OnComplete(ShopDirectListData data)
	{
		if(onComplete != null)
			onComplete(data);
	}
}
