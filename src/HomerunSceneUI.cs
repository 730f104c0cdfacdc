/*
 * Apply reads base, rank and special ball info from HomerunManager and fills the labels.
 * ApplyResult shows one round's score and rewards. The start and close buttons forward to scene,
 * which must be set before either is pressed.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// 홈런 모드 씬의 화면 : 주차와 랭킹 리셋까지 남은 시간, 무료 티켓, 내 기록, 특수공 이벤트, 전체 랭킹,
/// 시작 버튼, 한 판의 결과(점수와 보상).
/// </summary>
public class HomerunSceneUI : UIBase
{
	[SerializeField] UILabel label_Weekly;
	[SerializeField] UILabel label_Ticket;
	[SerializeField] UILabel label_MyRecord;
	[SerializeField] UILabel label_Event;
	[SerializeField] UILabel label_Ranking;
	[SerializeField] UILabel label_Result;

	public HomerunScene scene { get; set; }

	public void Apply(HomerunManager mgr)
	{
		Homerun.BaseInfo baseInfo = mgr.GetBaseInfo();
		UIUtil.SetLabel(label_Weekly, baseInfo.weeklyIndex.ToString());
		UIUtil.SetLabel(label_Ticket, baseInfo.freeTicketCount.ToString());

		Homerun.RankListInfo rankInfo = mgr.GetRankInfo();
		Homerun.RankRecordInfo my = rankInfo.myRankInfo;
		// When there is no own record, the label is left empty.
		UIUtil.SetLabel(label_MyRecord, (null != my) ? string.Format("HR {0} / COMBO {1}", my.homerun, my.combo) : string.Empty);
		UIUtil.SetLabel(label_Event, mgr.GetSpecialBallInfo().eventDesc);

		StringBuilder text = new StringBuilder();
		foreach (Homerun.UserRankInfo user in rankInfo.users)
		{
			if (text.Length > 0)
				text.Append('\n');
			// One line per user. For example, rank 1 with 12345 points and 8 home runs gives "1.
			// name 12,345 (HR 8)", with the group separator taken from the current culture. A user
			// without a record shows HR 0.
			text.AppendFormat("{0}. {1} {2:n0} (HR {3})", user.ranking, user.playerName, user.point, null != user.recordInfo ? user.recordInfo.homerun : 0);
		}
		UIUtil.SetLabel(label_Ranking, text.ToString());
	}

	public void ApplyResult(Homerun.ResultInfo result, Homerun.RewardInfo reward)
	{
		StringBuilder text = new StringBuilder();
		// A null result shows 0. Each reward item then adds a line with its name, or its ID when
		// item data is missing, followed by its count.
		text.AppendFormat("{0:n0}", null != result ? result.totalPoint : 0);
		if (null != reward)
		{
			foreach (ItemUnitEx item in reward.rewardItems)
				text.AppendFormat("\n{0} x{1}", null != item.itemData ? item.itemData.GetItemName() : item.itemID.ToString(), item.itemCount);
		}
		UIUtil.SetLabel(label_Result, text.ToString());
	}

	public void OnClick_Start()
	{
		scene.OnClickStart();
	}

	public void OnClick_Close()
	{
		scene.OnBack();
	}
}
