using UnityEngine;

/// <summary>
/// 시즌 메인(로비) 서브씬: 일정과 순위를 보여 주고, 경기 시작/자동 진행/시즌 현황/시상 메뉴를
/// 받는다. 처음 들어올 때 라운드 결과와 시즌 미션을 받아 온다.
/// </summary>
public class SeasonMainScene : SeasonSubScene
{
	SeasonMatchStart matchStart = new SeasonMatchStart();
	bool isRoundLoaded = false;

	public SeasonMainScene(SeasonScene root)
		: base(root, Type.SeasonMain)
	{
	}

	public SeasonMainUI mainUI { get; private set; }

	public override void Enter()
	{
		base.Enter();

		mainUI = sceneUI.ActiveUI<SeasonMainUI>(Type.SeasonMain);
		if (null != mainUI)
		{
			mainUI.onPlay = OnClickPlay;
			mainUI.onSimul = OnClickSimul;
			mainUI.onAuto = OnClickAuto;
			mainUI.onProgress = OnClickProgress;
			mainUI.onAward = OnClickAward;
		}

		// 이번 라운드의 유저 경기를 미리 편성해 둔다(자동 진행도 이 편성으로 경기를 요청한다).
		// 올스타전은 올스타 팀을 꾸리며 편성한다(SeasonScene.OnAllStarBreak).
		Season.MatchPlay userMatch = seasonMgr.GetUserMatchPlay();
		if (null != userMatch && !userMatch.IsExitsResult() && !userMatch.isAllStar)
			matchStart.Apply(scene);

		RefreshMatchSchduleUI();

		if (!isRoundLoaded)
		{
			isRoundLoaded = true;
			sceneProtocol.OnSend_R_SEASON_ROUND();
		}

		// 시즌 미션: 처음에 목록을 받고, 그 뒤로는 경기 결과가 알려 준 달성을 반영한다.
		if (!seasonMgr.missionMgr.isValid)
			sceneProtocol.OnSend_R_SEASON_MISSION_LIST();
		else
			RefreshSeasonMissionUI();

		// 경기 중에 나갔던 시즌은 그 경기를 이어서 불러온다.
		if (seasonMgr.seasonInfo.isMatchPlaying)
			sceneProtocol.OnSend_R_SEASON_ONGAME_LOAD();
	}

	public override void Exit()
	{
		matchStart.Clear();
		mainUI = null;
		sceneUI.InActiveUI(Type.SeasonMain);

		base.Exit();
	}

	public override bool OnBack()
	{
		AppScene.Back();
		return true;
	}

	public void RefreshMatchSchduleUI()
	{
		if (null != mainUI)
			mainUI.Apply(seasonMgr);
	}

	public void RefreshSeasonMissionUI()
	{
		seasonMgr.RefreshMissionInfo();
		if (null != mainUI)
			mainUI.ApplyMission(seasonMgr);
	}

	/// <summary>
	/// 직접 하는 경기(경기 씬에서).
	/// </summary>
	public void OnClickPlay()
	{
		seasonMgr.ApplyPlayType(Match.PlayType.Play, Match.PlayStyle.All, false);
		OnMatchStart();
	}

	/// <summary>
	/// 한 경기 시뮬레이션(이 씬 안에서 결과까지).
	/// </summary>
	public void OnClickSimul()
	{
		seasonMgr.ApplyPlayType(Match.PlayType.Simul, Match.PlayStyle.All, false);
		seasonMgr.ApplySimulCount(1);
		OnMatchStart();
	}

	/// <summary>
	/// 자동 진행: 시뮬레이션으로 여러 라운드를 잇달아 치른다(경기 시작이 자동 진행 도구에 넘긴다).
	/// </summary>
	public void OnClickAuto()
	{
		seasonMgr.ApplyPlayType(Match.PlayType.Simul, Match.PlayStyle.All, false);
		seasonMgr.ApplySimulCount(AutoPlayRounds);
		OnMatchStart();
	}

	// 자동 진행 한 번에 치르는 라운드 수
	const int AutoPlayRounds = 5;

	/// <summary>
	/// 경기 시작: 홈런더비 차례면 더비를 열고, 유저 경기가 없는 라운드(휴식)는 바로 라운드를
	/// 마치며, 아니면 재계약 확인 뒤 경기 시작을 요청한다.
	/// </summary>
	void OnMatchStart()
	{
		if (seasonMgr.isPlayHRDerby)
		{
			sceneProtocol.OnSend_R_SEASON_HRDERBY_INFO();
			return;
		}

		// 올스타 휴식기: 먼저 올스타 팀을 보여 주고, 그 다음에 올스타전을 요청한다
		if (seasonMgr.isPlayAllStar)
		{
			if (null == seasonMgr.asFactory)
				scene.OnAllStarBreak();
			else
				sceneProtocol.OnSend_R_SEASON_ALLSTAR_START(seasonMgr.playType, seasonMgr.playStyle, seasonMgr.passInning, 0);
			return;
		}

		Season.MatchPlay userMatch = seasonMgr.GetUserMatchPlay();
		if (null == userMatch)
		{
			seasonMgr.OnStatus(SeasonStatus.MatchFinish);
			sceneMgr.ChangeState(Type.MatchFinish, true);
			return;
		}

		matchStart.Apply(scene);
		matchStart.OnCheckPlayerRecharter();
	}

	public void OnClickProgress()
	{
		SeasonProgressBoxUI box = SeasonProgressBoxUI.Open();
		if (null != box)
			box.onSeasonExit = () => MessageBoxUI.Open(MsgType.OkCancel, scene.OnExitSeason, NotiType.Question, 911000, 911142);
	}

	public void OnClickAward()
	{
		seasonMgr.RefreshAwardPlayers(false);
		SeasonAwardBoxUI.Open();
	}
}
