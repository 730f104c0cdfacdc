using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 홈런더비 서브씬 (HRDerby: 대진과 라운드 진행, HRDerbyFinish: 모든 라운드가 끝나 보상 대기,
/// HRDerbyResult: 결과). 유저 라운드는 두 타자의 홈런 수를 능력치로 시뮬레이션해 경기 시작을
/// 요청하고, 서버가 받아주면 그 라운드와 남은 AI 라운드의 승패를 가려 라운드 결과를 보낸다.
/// </summary>
public class SeasonHRDerbyScene : SeasonSubScene
{
	enum Step
	{
		Idle = 0,
		WaitMatchStart,
		WaitMatchEnd,
		WaitEnd,
	}

	Step step = Step.Idle;

	public SeasonHRDerbyScene(SeasonScene root, Type type)
		: base(root, type)
	{
	}

	Season.HRDerbyManager hrDerbyMgr { get { return seasonMgr.hrDerbyMgr; } }

	public SeasonHRDerbyUI derbyUI { get; private set; }

	public override void Enter()
	{
		base.Enter();

		step = Step.Idle;
		derbyUI = sceneUI.ActiveUI<SeasonHRDerbyUI>(sceneType);
		if (null != derbyUI)
			derbyUI.onPlay = OnClickPlay;
		Refresh();

		if (Type.HRDerbyFinish == sceneType)
		{
			step = Step.WaitEnd;
			sceneProtocol.OnSend_R_SEASON_HRDERBY_END();
		}
	}

	public override void Exit()
	{
		derbyUI = null;
		sceneUI.InActiveUI(sceneType);
		base.Exit();
	}

	public override void Execute()
	{
		if (null == hrDerbyMgr)
			return;

		switch (step)
		{
			case Step.WaitMatchStart:
			{
				Match.HRDerbyRound round = hrDerbyMgr.GetUserPlayRound();
				if (null != round && round.isPlaying && hrDerbyMgr.info.isPlaying)
					OnPlayRound();
			}
			break;

			case Step.WaitMatchEnd:
				if (!IsWaiting())
				{
					step = Step.Idle;
					OnRoundEnd();
				}
				break;
		}
	}

	public override bool OnBack()
	{
		return true;
	}

	static bool IsWaiting()
	{
		return null != WaitingUI.main && WaitingUI.main.isActive;
	}

	void Refresh()
	{
		if (null != derbyUI && null != hrDerbyMgr)
			derbyUI.Apply(seasonMgr, hrDerbyMgr);
	}

	/// <summary>
	/// 더비 결과 화면에서 다음: 더비를 정리하고 시즌 메인으로.
	/// 진행 중에는 유저 라운드(없으면 남은 라운드)를 시작한다.
	/// </summary>
	public void OnClickPlay()
	{
		if (Type.HRDerbyResult == sceneType)
		{
			seasonMgr.ClearHomerunDerby();
			seasonMgr.OnStatus(SeasonStatus.Playing);
			sceneMgr.ChangeState(Type.SeasonMain, true);
			return;
		}

		if (Type.HRDerby != sceneType || Step.Idle != step || null == hrDerbyMgr)
			return;

		Match.HRDerbyRound round = hrDerbyMgr.GetUserPlayRound();
		if (null == round || !round.isValid || round.isResult)
		{
			// 유저가 탈락한 라운드: AI 라운드만 가린다.
			OnPlayRound();
			return;
		}

		// 두 타자의 홈런 수를 시뮬레이션한다(같으면 재경기 기회로 다시 친다).
		SimulRound(seasonMgr.seasonLevel, round, hrDerbyMgr.info.isDrawRound);

		step = Step.WaitMatchStart;
		sceneProtocol.OnSend_R_SEASON_HRDERBY_MATCHSTART();
	}

	static void SimulPlayer(int level, Match.HRDerbyPlayerEx player, bool rematch)
	{
		int count;
		float distance;
		Season.HRDerbyManager.GetSimulResult(level, player.player, out count, out distance, rematch);
		player.SetSimul(count, distance);
	}

	/// <summary>
	/// 한 대결의 두 타자 홈런 수. 동점이면 재경기 기회 수로 둘 다 다시 쳐서 더하고, 끝까지 같으면
	/// 비거리로 가린다.
	/// </summary>
	static void SimulRound(int level, Match.HRDerbyRound round, bool rematch)
	{
		SimulPlayer(level, round.awayPlayer, rematch);
		SimulPlayer(level, round.homePlayer, rematch);
		int away = round.awayPlayer.simulCount, home = round.homePlayer.simulCount;
		float awayDist = round.awayPlayer.maxDistance, homeDist = round.homePlayer.maxDistance;
		for (int i = 0; i < 10 && away == home; ++i)
		{
			SimulPlayer(level, round.awayPlayer, true);
			SimulPlayer(level, round.homePlayer, true);
			away += round.awayPlayer.simulCount;
			home += round.homePlayer.simulCount;
		}
		// 그래도 같으면 가장 멀리 친 타자가 이긴다.
		if (away == home)
		{
			if (homeDist < awayDist) ++away;
			else ++home;
		}
		round.awayPlayer.SetSimul(away, awayDist);
		round.homePlayer.SetSimul(home, homeDist);
	}

	/// <summary>
	/// 유저 라운드의 홈런 수(서버가 확인한 시뮬레이션 값)로 승패를 가리고, 같은 라운드의 AI
	/// 경기도 시뮬레이션해 라운드 결과를 보낸다.
	/// </summary>
	public void OnPlayRound()
	{
		if (null == hrDerbyMgr)
			return;

		int level = seasonMgr.seasonLevel;
		bool rematch = hrDerbyMgr.info.isDrawRound;

		// 유저 대결은 서버가 확인해 준 시뮬레이션 값, 나머지 대결은 여기서 시뮬레이션한다.
		foreach (Match.HRDerbyRound round in hrDerbyMgr.GetPlayRounds(false))
		{
			if (!round.isValid || round.isResult)
				continue;
			if (!round.isUserCtrl)
				SimulRound(level, round, rematch);
			round.awayPlayer.SetHomerun(round.awayPlayer.simulCount, round.awayPlayer.maxDistance);
			round.homePlayer.SetHomerun(round.homePlayer.simulCount, round.homePlayer.maxDistance);
		}

		// 승패를 가리고 이긴 타자를 다음 라운드에 올린다.
		hrDerbyMgr.ApplyRoundFinish();

		Refresh();
		step = Step.WaitMatchEnd;
		sceneProtocol.OnSend_R_SEASON_HRDERBY_MATCHEND();
	}

	/// <summary>
	/// 라운드 결과를 서버가 받았다(다음 라운드 번호와 더비 상태가 왔다): 더비가 끝났으면 보상을
	/// 받는다.
	/// </summary>
	void OnRoundEnd()
	{
		Refresh();

		if (hrDerbyMgr.info.isEnding)
		{
			seasonMgr.OnStatus(SeasonStatus.HRDerbyFinish);
			sceneMgr.ChangeState(Type.HRDerbyFinish, true);
		}
	}
}
