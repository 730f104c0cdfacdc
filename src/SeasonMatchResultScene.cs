using UnityEngine;

/// <summary>
/// 경기 결과 서브씬: 점수(ResultView), 보상 고르기(RewardPick: 뒤집힌 칸 중 하나를 고르면 받은 보상과
/// 나머지 칸의 다른 후보를 보여 준다, RewardView), 선수 성장(ResultGrow)을 차례로 보여 주고, 마지막
/// 페이지에서 다음으로 가면 라운드를 마친다(자동 진행은 Finish 를 보고 다음 라운드로 간다).
/// </summary>
public class SeasonMatchResultScene : SeasonSubScene
{
	/// <summary>
	/// 결과 화면 제목이 바뀌는 화면 단위.
	/// </summary>
	public enum Page
	{
		ResultView = 0,
		RewardPick,
		RewardView,
		ResultGrow,
	}

	/// <summary>
	/// 결과 페이지 진행: First 는 첫 화면, Finish 는 마지막 화면.
	/// </summary>
	public enum ResultPage
	{
		First = 0,
		Reward,
		Grow,
		Finish,
	}

	public SeasonMatchResultScene(SeasonScene root)
		: base(root, Type.MatchResult)
	{
	}

	public SeasonMatchResultUI resultUI { get; private set; }
	public ResultPage resultPage { get; private set; }
	public Page page { get; private set; }

	public override void Enter()
	{
		base.Enter();

		resultPage = ResultPage.First;
		page = Page.ResultView;

		resultUI = sceneUI.ActiveUI<SeasonMatchResultUI>(Type.MatchResult);
		if (null != resultUI)
		{
			resultUI.onNext = OnNextPage;
			resultUI.Apply(seasonMgr, seasonMgr.GetUserMatchPlay(), page);
		}
	}

	public override void Exit()
	{
		resultUI = null;
		sceneUI.InActiveUI(Type.MatchResult);
		base.Exit();
	}

	public override bool OnBack()
	{
		OnNextPage();
		return true;
	}

	public void OnNextPage()
	{
		Season.MatchPlay userMatch = seasonMgr.GetUserMatchPlay();
		Match.GameReward reward = (null != userMatch) ? userMatch.matchReward : null;
		switch (resultPage)
		{
			case ResultPage.First:
				if (null != resultUI && null != reward && resultUI.ApplyRewardPick(reward.pickItem, OnPickReward))
				{
					resultPage = ResultPage.Reward;
					page = Page.RewardPick;
					resultUI.ApplyTitle(seasonMgr, page);
				}
				else
				{
					NextGrow(reward);
				}
				break;

			case ResultPage.Reward:
				// 고르지 않고 넘기면 첫 칸을 고른다.
				if (Page.RewardPick == page)
					OnPickReward(0);
				else
					NextGrow(reward);
				break;

			case ResultPage.Grow:
				resultPage = ResultPage.Finish;
				break;

			case ResultPage.Finish:
				// 자동 진행 중이면 자동 진행이 다음 라운드를 연다.
				if (!Singleton<Season.AutoPlayer>.Inst.isPlaying)
					scene.OnNextRound(true);
				break;
		}
	}

	/// <summary>
	/// 보상 칸 하나를 골랐다: 그 칸에 받은 보상을, 나머지 칸에 그 경기에서 나올 수 있던 다른 후보를 연다.
	/// </summary>
	public void OnPickReward(int slot)
	{
		Season.MatchPlay userMatch = seasonMgr.GetUserMatchPlay();
		if (Page.RewardPick != page || null == resultUI || null == userMatch || null == userMatch.matchReward)
			return;

		ItemUnit pickItem = userMatch.matchReward.pickItem;
		bool isWin = userMatch.IsUserWinGame(seasonMgr.IsUserTeam(userMatch.awayTeamID) ? userMatch.awayTeamID : userMatch.homeTeamID);
		resultUI.OpenRewardPick(slot, pickItem, Season.Utility.GetMatchDecoRewardItems(seasonMgr.playQuick, seasonMgr.playQuick, isWin, resultUI.pickSlotCount - 1, pickItem));
		page = Page.RewardView;
		resultUI.ApplyTitle(seasonMgr, page);
	}

	// 선수 성장 페이지(경험치를 얻은 선수가 있을 때), 없으면 마지막.
	void NextGrow(Match.GameReward reward)
	{
		if (null != resultUI && null != reward && resultUI.ApplyGrow(reward))
		{
			resultPage = ResultPage.Grow;
			page = Page.ResultGrow;
			resultUI.ApplyTitle(seasonMgr, page);
		}
		else
		{
			resultPage = ResultPage.Finish;
		}
	}
}
