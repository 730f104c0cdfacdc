using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 시즌 씬의 루트. 프로토콜, 서브씬 상태 관리자와 씬 UI 를 갖고, 서버 응답에 따라 시즌을
/// 다음 라운드/경기/홈런더비/올스타/시즌 결과로 옮긴다.
/// </summary>
public class SeasonScene : SceneRoot<SeasonSceneProtocol, SeasonSceneUI, SeasonSceneManager>
{
	public SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
	public UserBase userBase { get { return Singleton<UserBase>.Inst; } }

	public override bool OnBack()
	{
		// 자동 진행 중에는 뒤로가기로 진행을 멈춘다.
		if (Singleton<Season.AutoPlayer>.Inst.isPlaying)
		{
			Singleton<Season.AutoPlayer>.Inst.Break();
			return true;
		}
		return (null != sceneMgr) ? sceneMgr.OnBack() : false;
	}

	public override bool OnMove(int subScene)
	{
		Initialize("Season/SeasonSceneUI", UI.SeasonScene);
		return true;
	}

	protected override void OnInitialize()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// 경기를 마치고 돌아온 경우 저장된 서브씬(MatchFinish)부터, 아니면 시즌 정보부터 받는다.
		SeasonSubScene.Type subScene = (SeasonSubScene.Type)Singleton<AppScene>.Inst.subSceneType;
		bool isMatchBack = SeasonSubScene.Type.None < subScene && subScene < SeasonSubScene.Type.Max && seasonMgr.isValid;

		// 시즌 매니저는 시즌 씬에 들어올 때마다 새로 만들고 서버에서 시즌을 다시 받는다(경기에서
		// 돌아올 때는 그대로 쓴다): 남은 팀에 팀을 다시 더하지 않도록.
		if (!isMatchBack)
		{
			seasonMgr.Initialize();
			seasonMgr.RegLoad();
		}

		sceneMgr = new SeasonSceneManager();
		sceneMgr.Initialize(this);

		SeasonAutoTool.Active(gameObject);

		MainTopUI.Active(true);

		if (isMatchBack)
		{
			Singleton<AppScene>.Inst.ChangeSubSceneType(0);
			sceneMgr.ChangeState(subScene, true);
		}
		else
		{
			sceneProtocol.OnSend_R_SEASON_INFO();
		}
	}

	/// <summary>
	/// 서버가 경기 시작을 받아줬을 때: 시뮬레이션은 이 씬 안에서(MatchSimul), 그 밖의 경기는
	/// 경기 씬에서 하고 MatchFinish 로 돌아온다.
	/// </summary>
	public void OnMatchStart()
	{
		seasonMgr.OnMatchStatus(SeasonMatchStatus.Playing);
		seasonMgr.OnStatus(SeasonStatus.Playing);

		if (Match.PlayType.Simul == seasonMgr.matchDataMgr.playType)
		{
			sceneMgr.ChangeState(SeasonSubScene.Type.MatchSimul, true);
			return;
		}

		Singleton<AppScene>.Inst.ChangeSubSceneType((int)SeasonSubScene.Type.MatchFinish);
		GameData.OnMatchMode(Match.GameMode.Season);
		SeasonMatchProtocol.Apply();
		AppScene.Load(SceneType.GamePlayScene);
		AppSound.StopBGMSound();
	}

	/// <summary>
	/// 라운드를 마친다. isRoundEnd 이면 이번 라운드의 모든 경기 결과를 순위(포스트시즌은 시리즈 승수)에
	/// 넣고 페넌트레이스면 AI 기록을 서버에 알린 뒤, 서버가 정해 준 다음 시리즈/라운드로 넘어가 그
	/// 라운드 경기를 편성하고 시즌 메인으로 간다. 페넌트레이스가 끝났으면 시즌 보상(시상)을,
	/// 포스트시즌이 끝났으면(다음이 시리즈 결과) 포스트시즌 보상을 받는다.
	/// </summary>
	public void OnNextRound(bool isRoundEnd)
	{
		SeasonInfo info = seasonMgr.seasonInfo;
		Season.MatchPlaying playing = seasonMgr.GetMatchPlaying();

		if (isRoundEnd && null != playing)
		{
			if (!playing.IsRoundEnd())
				seasonMgr.ApplyRoundFinish(false);

			if (seasonMgr.ApplyRoundResult() && seasonMgr.isPennantRace && !playing.isAllStar)
				sceneProtocol.OnSend_N_SEASON_MATCHEND(seasonMgr.userTeamLeague);
		}

		SeasonSeries nextSeries = info.nextSeriesType;
		int nextRound = info.nextRoundIndex;
		bool isSeasonEnd = (seasonMgr.isPennantRace && SeasonSeries.PennantRace < nextSeries && nextSeries <= SeasonSeries.SeasonEnd) ||
			(seasonMgr.isPennantRace && seasonMgr.pennantRace.maxRoundNumber <= info.roundNumber && isRoundEnd);

		if (isSeasonEnd)
		{
			// 페넌트레이스 종료: 시상(MVP/골든글러브/개인기록)을 정해 서버에 보낸다.
			sceneProtocol.OnSend_R_SEASON_REWARD();
			return;
		}

		if (!seasonMgr.isPennantRace)
		{
			if (SeasonSeries.PostSeason_S < nextSeries)
			{
				// 포스트시즌 종료: 시리즈 순위 보상을 받는다.
				sceneProtocol.OnSend_R_SEASON_POSTSEASON_REWARD();
				return;
			}

			// 시리즈가 끝났다: 이긴 팀들로 다음 시리즈 대진을 채운다.
			if (seasonMgr.seriesType < nextSeries)
				seasonMgr.ApplyNextSeries(nextSeries);
		}

		seasonMgr.Reset(nextSeries, nextRound, SeasonMatchStatus.Waiting);
		seasonMgr.ApplyNextRound();
		seasonMgr.OnStatus(SeasonStatus.Playing);

		// 홈런더비/올스타전 차례면 메인에서 경기 시작이 연다(자동 진행은 메인에서 멈춘다).
		if (!sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain, true))
			return;

		SeasonMainScene main = sceneMgr.currentObject as SeasonMainScene;
		if (null != main)
			main.RefreshMatchSchduleUI();
	}

	/// <summary>
	/// 시즌 종료 뒤 "다음 시즌?" 답: 예면 새 시즌 목록(생성), 아니오면 메인 메뉴.
	/// </summary>
	public void OnNextSeason(MsgID id)
	{
		if (MsgID.Ok == id)
		{
			sceneProtocol.OnSend_R_SEASON_LIST();
		}
		else
		{
			AppScene.Load(SceneType.MainMenuScene, true);
		}
	}

	/// <summary>
	/// 시즌 포기(초기화) 확인 답.
	/// </summary>
	public void OnExitSeason(MsgID id)
	{
		if (MsgID.Ok == id)
			sceneProtocol.OnSend_R_SEASON_EXIT();
	}

	/// <summary>
	/// 홈런더비가 열렸다: 참가자와 대진을 만들고 더비 화면으로.
	/// </summary>
	public void OnHRDerbyOpen()
	{
		sceneMgr.ChangeState(SeasonSubScene.Type.HRDerby, true);
	}

	/// <summary>
	/// 홈런더비 경기 준비가 끝났다: 유저 라운드를 치른다.
	/// </summary>
	public void OnHRDerbyStart()
	{
		SeasonHRDerbyScene derby = sceneMgr.currentObject as SeasonHRDerbyScene;
		if (null != derby)
			derby.OnPlayRound();
	}

	/// <summary>
	/// 올스타 휴식기: 올스타 팀을 꾸려 메인 화면에 보여 준다(실패하면 건너뛴다). 올스타전은 그
	/// 다음 경기 시작이 요청한다(SeasonMainScene.OnMatchStart).
	/// </summary>
	public void OnAllStarBreak()
	{
		if (!seasonMgr.isPlayAllStar || !seasonMgr.ApplyAllStarTeams())
		{
			sceneProtocol.OnSend_N_SEASON_ALLSTAR_SKIP();
			seasonMgr.ClearAllStarTeams();
			seasonMgr.ApplyNextRound();		// 올스타전 자리에 이번 라운드 경기를 다시 편성한다
		}

		sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain, true);
	}

	/// <summary>
	/// 계약 만료 선수 재계약 요청.
	/// </summary>
	public void OnSendPlayerRecharter(List<int> uIDs)
	{
		if (null == uIDs || 0 == uIDs.Count)
			return;
		sceneProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
	}
}
