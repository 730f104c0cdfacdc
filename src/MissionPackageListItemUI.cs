using UnityEngine;

/// <summary>
/// One row of a mission package: the title row offers the purchase, each step row shows its mission
/// and progress and offers its reward once the package is bought, the earlier steps are taken and the
/// step's condition is reached.
/// </summary>
public class MissionPackageListItemUI : UIDragScrollView
{
	[SerializeField]	private			UILabel					label_Mission;
	[SerializeField]	private			UILabel					label_Progress;
	[SerializeField]	private			UIButton				btn_Purchase;
	[SerializeField]	private			UIButton				btn_Complete;
	[SerializeField]	private			GameObject				go_Complete;

	public				System.Action<MissionPackageData>		onPurchase;
	public				System.Action<ShopDirectListData>		onComplete;

	private MissionPackageData packageData;
	private ShopDirectListData stepData;

	public void ApplyTitle(MissionPackageData data, UIScrollView sv)
	{
		packageData = data;
		stepData = null;
		scrollView = sv;

		UIUtil.SetActive(btn_Purchase, data != null && !data.isPurchased);
		UIUtil.SetActive(btn_Complete, false);
		UIUtil.SetActive(go_Complete, data != null && data.isCompletedMission);
	}

	public void ApplyMission(MissionPackageData data, byte step, UIScrollView sv)
	{
		packageData = data;
		stepData = null;
		scrollView = sv;
		if (data == null)
			return;

		for (int i = 0; i < data.lstTBLData.Count; ++i)
		{
			if (data.lstTBLData[i].missionStep == step)
			{
				stepData = data.lstTBLData[i];
				break;
			}
		}
		if (stepData == null)
			return;

		int count = data.purchaseData != null ? data.purchaseData.nCurrentAchievementCount : 0;
		int recv = data.purchaseData != null ? data.purchaseData.btCurrentRecvCount : 0;

		if (label_Mission != null)
			label_Mission.text = Manage.Utility.GetString(stepData.missionString);
		if (label_Progress != null)
			label_Progress.text = string.Format("{0}/{1}", Mathf.Min(count, stepData.missionCondition), stepData.missionCondition);

		// 보상은 산 뒤, 앞 단계를 다 받고, 조건을 채운 단계 하나만
		bool received = step <= recv;
		bool rewardable = data.isPurchased && step == recv + 1 && stepData.missionCondition <= count;

		UIUtil.SetActive(btn_Purchase, false);
		UIUtil.SetActive(btn_Complete, rewardable);
		UIUtil.SetActive(go_Complete, received);
	}

	public void OnClickPurchase()
	{
		if (packageData != null && onPurchase != null)
			onPurchase(packageData);
	}

	public void OnClickComplete()
	{
		if (stepData != null && onComplete != null)
			onComplete(stepData);
	}
}
