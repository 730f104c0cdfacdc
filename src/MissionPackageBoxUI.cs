/*
 * Popup listing mission packages from MissionPackageManager in a scroll view, one
 * MissionPackageItemUI per package. Open and RefreshUI both activate the popup through MainUI.
 * Open then rebuilds the whole list, while RefreshUI refreshes only the package with the given
 * UID. Purchase and completion events bubble up from the items. A purchase opens a confirmation
 * box whose OK calls PurchaseManager.Purchase, and a completion sends the package UID and mission
 * step through DataGlobalProtocol.
 */
using UnityEngine;


public class MissionPackageBoxUI : UIBase
{
	[SerializeField]	private	Unit.ScrollViewUI		uiScrollView;
	[SerializeField]	UILabel					label_Desc;

	public				System.Action<MissionPackageData>			onPurchase;
	public				System.Action<ShopDirectListData>			onComplete;

	//===============================================================================
	public static MissionPackageBoxUI Open()
	{
		MissionPackageBoxUI ui = MainUI.ActiveUI<MissionPackageBoxUI>(UI.MissionPackageBoxUI, new UIResc("Shop/MissionPackageBoxUI"), true, false);
		if(ui != null)
			ui.Apply();

		return ui;
	}

	public static MissionPackageBoxUI RefreshUI(int uid, byte step)
	{
		MissionPackageBoxUI ui = MainUI.ActiveUI<MissionPackageBoxUI>(UI.MissionPackageBoxUI, new UIResc("Shop/MissionPackageBoxUI"), true, false);
		if (ui != null)
			ui.Refresh(uid, step);

		return ui;
	}

	MissionPackageManager mgr => Singleton<MissionPackageManager>.Inst;


	//===============================================================================
	public void Start()
	{
		UIUtil.SetLabel(label_Desc, Manage.Utility.GetString(936405));
	}

	public override void Init()
	{
		base.Init();
		// Sets up the item pool that AddItem draws from.
		uiScrollView.MakeGameObjectPool(3, 1);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		OnClose();

		return true;
	}

	public void OnClose()
	{
		SetActive(false);
	}

	public void Apply()
	{
		// A missing manager or list returns before RemoveAll and leaves the old items. An empty
		// package list returns after it, leaving the view empty and not repositioned.
		if (mgr == null || mgr.packageList == null)
			return;

		this.uiScrollView.RemoveAll();

		var packageList = mgr.GetMissionPackageList();
		if (packageList == null || packageList.Count == 0)
			return;

		foreach (var package in packageList)
		{
			AddItem(package);
		}

		this.uiScrollView.Reposition();
		this.uiScrollView.ResetPosition();

	}

	void AddItem(MissionPackageData data)
	{
		if (data == null)
			return;

		var item = uiScrollView.AddItem<MissionPackageItemUI>();
		if (item != null)
		{
			item.Apply(data, this.uiScrollView.scrollView);
			// The handlers are attached after item.Apply; this works because the item reads them
			// only when an event fires.
			item.onPurchase = OnPurchase;
			item.onComplete = OnComplete;
		}
	}

	public void Refresh(int uid, byte step)
	{
		if (mgr == null || mgr.packageList == null)
			return;

		for (int i = 0; i < this.uiScrollView.grid.transform.childCount; ++i)
		{
			var item = this.uiScrollView.grid.GetChild(i).GetComponent<MissionPackageItemUI>();
			if (item == null)
				continue;

			// Only the first item with the matching UID is refreshed.
			if (item.UID == uid)
			{
				item.Refresh(uid, step);
				break;
			}
		}
	}

	void OnPurchase(MissionPackageData data)
	{
		if (data == null)
			return;

		AppSound.PlayUISound(UIEffectSound.Ok);

		MissionPackagePurchaseBoxUI.Open(data, OnClickPurchaseOK);
	}

	void OnClickPurchaseOK(GoodsData data)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		PurchaseManager.Purchase(data);
	}

	void OnComplete(ShopDirectListData data)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		Singleton<DataGlobalProtocol>.Inst.OnSend_R_MISSION_PRODUCT_RECV(data.packageUID, data.missionStep);
	}
}
