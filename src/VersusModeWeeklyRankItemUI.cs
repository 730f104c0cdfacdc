using UnityEngine;

/// <summary>
/// One ranker of the versus weekly ranking: rank, its change from the last week, team name and
/// rank point.
/// </summary>
public class VersusModeWeeklyRankItemUI : UIBase
{
	[SerializeField] UILabel	label_Rank;
	[SerializeField] UILabel	label_CompareRank;
	[SerializeField] UILabel	label_TeamName;
	[SerializeField] UILabel	label_RankPoint;

	public Versus.UserRankInfo	rankInfo	{ get; private set; }

	public void Apply(Versus.UserRankInfo info)
	{
		rankInfo = info;
		if (info == null) return;

		UIUtil.SetLabel(label_Rank, Manage.Utility.GetMoneyText(info.ranking));
		// 지난 주 순위가 없거나 같으면 "-"
		UIUtil.SetLabel(label_CompareRank, (info.prevRanking <= 0 || info.prevRanking == info.ranking) ? "-" : (info.prevRanking - info.ranking).ToString("+#;-#"));
		UIUtil.SetLabel(label_TeamName, info.userTeamName);
		UIUtil.SetLabel(label_RankPoint, Manage.Utility.GetMoneyText(info.rankPoint));
	}
}
