/*
 * Shows the season result pages one at a time, plus a text summary of the awards. Init prepares
 * and hides every page and points each page's next button at OnNextPage, which plays a sound and
 * forwards to onNextPage. The scene therefore decides which page comes next and calls ShowPage
 * with it. ApplyAwards fills the summary label independently of the pages.
 */
using UnityEngine;

/// <summary>
/// 시즌 결과 페이지들을 한 번에 하나씩 보여 주는 화면. 각 페이지의 다음 버튼이 onNextPage 로 온다.
/// </summary>
public class SeasonResultUI : UIBase
{
	[SerializeField] private SeasonResultPennantRacePageUI uiPennantRace;
	[SerializeField] private SeasonResultPlayerAwardPageUI uiPlayerAward;
	[SerializeField] private SeasonResultMVPAwardPageUI uiMVPAward;
	[SerializeField] private SeasonResultGoldenGlovePageUI uiGoldenGlove;
	[SerializeField] private SeasonResultFinalPageUI uiFinal;
	[SerializeField] private UILabel label_Awards;		// 시상 요약: 부문, 선수, 팀

	public dgOnUIEvent onNextPage;

	public override void Init()
	{
		base.Init();

		// Pages left unassigned are skipped here and in ShowPage.
		UIBase[] pages = { uiPennantRace, uiPlayerAward, uiMVPAward, uiGoldenGlove, uiFinal };
		foreach (UIBase page in pages)
		{
			if (null == page) continue;
			page.Init();
			page.SetActive(false);
		}

		if (null != uiPennantRace) uiPennantRace.onNextPage = OnNextPage;
		if (null != uiPlayerAward) uiPlayerAward.onNextPage = OnNextPage;
		if (null != uiMVPAward) uiMVPAward.onNextPage = OnNextPage;
		if (null != uiGoldenGlove) uiGoldenGlove.onNextPage = OnNextPage;
		if (null != uiFinal) uiFinal.onNextPage = OnNextPage;
	}

	public override void Clear()
	{
		onNextPage = null;
		base.Clear();
	}

	/// <summary>
	/// 1위 시상자들을 부문마다 한 줄로(우리 팀 선수는 *), 그리고 받은 보상. 포스트시즌 뒤에는 그
	/// 성적과 보상 아이템.
	/// </summary>
	public void ApplyAwards(SeasonManager sMgr)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach (Season.PlayerAwardType type in System.Enum.GetValues(typeof(Season.PlayerAwardType)))
		{
			// Only the rank 1 entry of each award type is listed, and types with no valid winner
			// are left out.
			Season.PlayerAwardInfo info = sMgr.playerAwardMgr.GetPlayerAwardInfo(type, 1);
			if (null == info || !info.isValid)
				continue;
			PlayerData player = PlayerTBL.GetData(info.playerID);
			TeamListData team = TeamListTBL.GetData(info.teamID);
			// A missing player or team row falls back to its ID, and a star marks winners from the
			// user's team.
			sb.AppendFormat("{0}: {1} ({2}){3}\n", type, (null != player) ? player.name : info.playerID.ToString(),
				(null != team) ? team.teamName : info.teamID.ToString(), sMgr.IsUserTeam(info.teamID) ? " *" : string.Empty);
		}

		Season.ProvidedRewardInfo reward = sMgr.rewardInfo.providedRewardInfo;
		// The post-season line appears only after the pennant race is over and only when the
		// user's series rank is above zero.
		if (!sMgr.isPennantRace && 0 < reward.seriesRank)
		{
			sb.AppendFormat("{0}:", Season.App.Utility.GetPostSeasonSeriseResultName(reward.seriesRank, sMgr.userTeamLeague));
			foreach (ItemUnit item in reward.rewardItems)
				sb.AppendFormat(" {0}", Manage.Utility.GetItemName(item, true));
			sb.Append('\n');
		}
		// The total is the sum of the season rank, MVP, golden glove and player record rewards.
		sb.AppendFormat("{0} {1}", Manage.Utility.GetString(911163), Manage.Utility.GetMoneyText(reward.seasonRank + reward.seasonMVP + reward.goldenGlove + reward.playerRecord));
		UIUtil.SetLabel(label_Awards, sb.ToString());
	}

	public void ShowPage(SeasonResultScene.ResultPage page)
	{
		// Exactly one page is active for a known page value; any other value hides them all and
		// applies nothing.
		UIUtil.SetActive(uiPennantRace, page == SeasonResultScene.ResultPage.PennantRace);
		UIUtil.SetActive(uiPlayerAward, page == SeasonResultScene.ResultPage.BatterAward || page == SeasonResultScene.ResultPage.PitcherAward);
		UIUtil.SetActive(uiMVPAward, page == SeasonResultScene.ResultPage.SeasonMVP);
		UIUtil.SetActive(uiGoldenGlove, page == SeasonResultScene.ResultPage.GoldenGlove);
		UIUtil.SetActive(uiFinal, page == SeasonResultScene.ResultPage.Final);

		switch (page)
		{
			case SeasonResultScene.ResultPage.PennantRace:
				if (null != uiPennantRace) uiPennantRace.ApplyResult();
				break;
			case SeasonResultScene.ResultPage.BatterAward:
				// Batter and pitcher awards share one page, with the flag false for batters and
				// true for pitchers.
				if (null != uiPlayerAward) uiPlayerAward.ApplyResult(false);
				break;
			case SeasonResultScene.ResultPage.PitcherAward:
				if (null != uiPlayerAward) uiPlayerAward.ApplyResult(true);
				break;
			case SeasonResultScene.ResultPage.SeasonMVP:
				if (null != uiMVPAward) uiMVPAward.ApplyResult(Season.PlayerAwardType.Season_MVP);
				break;
			case SeasonResultScene.ResultPage.GoldenGlove:
				if (null != uiGoldenGlove) uiGoldenGlove.ApplyResult();
				break;
			case SeasonResultScene.ResultPage.Final:
				if (null != uiFinal) uiFinal.ApplyResult();
				break;
		}
	}

	void OnNextPage()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (null != onNextPage) onNextPage();
	}
}
