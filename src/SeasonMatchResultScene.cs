using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 경기 결과 서브씬: 점수(ResultView, 방금 치른 경기 미션의 결과 상자와 함께), 경기 MVP 상자,
/// 보상 고르기(RewardPick: 뒤집힌 칸 중 하나를 고르면 받은 보상과 나머지 칸의 다른 후보를 보여 준다,
/// RewardView), 선수 성장(ResultGrow)을 차례로 보여 주고, 마지막 페이지에서 다음으로 가면 라운드를
/// 마친다(자동 진행은 Finish 를 보고 다음 라운드로 간다). 경기 기록과 이번 라운드 다른 경기들은
/// 결과 화면의 버튼이 연다.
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
	bool isMVPShown = false;

	public override void Enter()
	{
		base.Enter();

		resultPage = ResultPage.First;
		page = Page.ResultView;
		isMVPShown = false;

		Season.MatchPlay userMatch = seasonMgr.GetUserMatchPlay();
		resultUI = sceneUI.ActiveUI<SeasonMatchResultUI>(Type.MatchResult);
		if (null != resultUI)
		{
			resultUI.onNext = OnNextPage;
			resultUI.onRecord = OnClickRecord;
			resultUI.onOtherRecord = OnClickOtherRecord;
			resultUI.Apply(seasonMgr, userMatch, page);
		}

		// 인게임 출전 직후: 방금 치른 경기 미션의 결과(자동 진행 중에는 띄우지 않는다)
		Season.MatchMission mission = seasonMgr.matchMission;
		if (null != userMatch && !userMatch.isAllStar && mission.prevMission.isValid && !Singleton<Season.AutoPlayer>.Inst.isPlaying)
			SeasonMatchMissionBoxUI.Open(SeasonMatchMissionBoxUI.Type.Result, mission, mission.prevMission.level);
	}

	public override void Exit()
	{
		if (MainUI.IsActiveUI(UI.SeasonMatchMissionBoxUI))
			SeasonMatchMissionBoxUI.Close();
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
				// 결과 다음은 경기 MVP: 상자의 확인이 여기로 다시 온다.
				if (!isMVPShown)
				{
					isMVPShown = true;
					PlayerBase mvp = Season.Utility.GetPlayerBase(seasonMgr.GetMatchPlaying().mvpRecord);
					if (null != userMatch && null != mvp && !Singleton<Season.AutoPlayer>.Inst.isPlaying)
					{
						SeasonMatchResultMVPBoxUI.Open(mvp, userMatch.matchInfo.roundNumber, userMatch.isAllStar, OnNextPage);
						return;
					}
				}
				SeasonMatchResultMVPBoxUI.Close();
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
			case ResultPage.Finish:
				Finish();
				break;
		}
	}

	// 마지막 페이지: 라운드를 마친다. 자동 진행 중이면 자동 진행이 Finish 를 보고 다음 라운드를 연다.
	void Finish()
	{
		resultPage = ResultPage.Finish;
		if (!Singleton<Season.AutoPlayer>.Inst.isPlaying)
			scene.OnNextRound(true);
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

	/// <summary>
	/// 이 경기의 기록(상황, 투수, 타자): 유저 팀 기록과 상대 팀 기록.
	/// </summary>
	public void OnClickRecord()
	{
		Season.MatchPlay userMatch = seasonMgr.GetUserMatchPlay();
		if (null == userMatch || null == userMatch.matchResult || !userMatch.matchResult.isValid)
			return;

		Match.GameResult result = userMatch.matchResult;
		bool isAway = seasonMgr.IsUserTeam(userMatch.awayTeamID);
		SeasonMatchRecordBoxUI.Open(result.gameSituation, isAway ? result.awayTeamRecord : result.homeTeamRecord,
			isAway ? result.homeTeamRecord : result.awayTeamRecord, SeasonMatchResultUI.GetTeamName(userMatch.awayTeamID), SeasonMatchResultUI.GetTeamName(userMatch.homeTeamID));
	}

	/// <summary>
	/// 이번 라운드의 다른 경기들: 점수와 승리/패전/세이브 투수, 리그.
	/// </summary>
	public void OnClickOtherRecord()
	{
		List<SeasonMatchOtherRecordBoxUI.Result> results = new List<SeasonMatchOtherRecordBoxUI.Result>();
		foreach (Season.MatchPlay play in seasonMgr.GetMatchPlaying().roundMatches)
		{
			if (play.isUserMatch || null == play.matchResult || !play.matchResult.isValid)
				continue;

			SeasonMatchOtherRecordBoxUI.Result result = new SeasonMatchOtherRecordBoxUI.Result();
			result.awayTeamNo = Manage.Utility.GetTeamNoFromTeamID(play.awayTeamID);
			result.homeTeamNo = Manage.Utility.GetTeamNoFromTeamID(play.homeTeamID);
			result.awayScore = play.matchResult.awayScore;
			result.homeScore = play.matchResult.homeScore;
			result.winPitcherID = play.matchResult.winPitcherUID;
			result.losePitcherID = play.matchResult.losePitcherUID;
			result.savePitcherID = play.matchResult.savePitcherUID;
			Season.Team team = seasonMgr.teamMgr.FindTeam(play.homeTeamID);
			result.league = (null != team) ? team.league : 0;
			results.Add(result);
		}
		SeasonMatchOtherRecordBoxUI.Open(results, seasonMgr.GetMatchPlaying().roundNumber);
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
			Finish();
		}
	}
}
