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
			mainUI.onAuto = OnClickAuto;
			mainUI.onProgress = OnClickProgress;
			mainUI.onAward = OnClickAward;
		}

		// 이번 라운드의 유저 경기를 미리 편성해 둔다(자동 진행도 이 편성으로 경기를 요청한다).
		Season.MatchPlay userMatch = seasonMgr.GetUserMatchPlay();
		if (null != userMatch && !userMatch.IsExitsResult())
			matchStart.Apply(scene);

		RefreshMatchSchduleUI();

		if (!isRoundLoaded)
		{
			isRoundLoaded = true;
			sceneProtocol.OnSend_R_SEASON_ROUND();
		}

		if (!seasonMgr.missionMgr.isValid)
			sceneProtocol.OnSend_R_SEASON_MISSION_LIST();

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
	/// 경기 시작: 홈런더비 차례면 더비를 열고, 유저 경기가 없는 라운드(휴식)는 바로 라운드를
	/// 마치며, 아니면 재계약 확인 뒤 경기 시작을 요청한다.
	/// </summary>
	public void OnClickPlay()
	{
		if (seasonMgr.isPlayHRDerby)
		{
			sceneProtocol.OnSend_R_SEASON_HRDERBY_INFO();
			return;
		}

		if (seasonMgr.isPlayAllStar)
		{
			scene.OnAllStarBreak();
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

	public void OnClickAuto()
	{
		if (!SeasonAutoTool.AutoPlaying(Mathf.Max(1, seasonMgr.simulCount)))
			Debug.LogError("[SEASON] auto play failed!");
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
