using UnityEngine;

/// <summary>
/// 난이도별 시즌 보상 안내: 보상 배율과 1위 보상(페넌트레이스 우승 상금에 배율을 곱한 값).
/// </summary>
public class SeasonRewardInfoUI : UIBase
{
	[SerializeField] private UILabel label_Title;
	[SerializeField] private UILabel label_RewardRate;
	[SerializeField] private UILabel label_RewardMoney;

	public override void Init()
	{
		base.Init();
		UIUtil.SetLabel(label_Title, 911163);
	}

	public void Apply(int level)
	{
		SeasonSettingDifficult diff = Season.Utility.GetSeasonDifficultData(level);
		float rate = (null != diff) ? diff.rewardRate : 1.0f;

		UIUtil.SetLabel(label_RewardRate, string.Format("x{0:0.0}", rate));
		UIUtil.SetLabel(label_RewardMoney, Manage.Utility.GetMoneyText((long)(Season.Utility.GetTeamRankRewardPoint(1) * rate)));
	}
}
