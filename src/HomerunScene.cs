using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 홈런 모드 씬 : 게임 모드 화면이 부른다. 들어오면 서버에 모드 정보(주차, 내 기록, 특수공 이벤트, 전체
/// 랭킹)와 무료 티켓 수를 받아 보여 준다. 시작하면 서버가 받아 준 뒤 내 라인업의 첫 타자로 홈런 모드 경기를
/// 경기 씬에서 하고, 공마다 경기가 알리는 기록(점수, 홈런, 콤보, 비거리)을 모아 두었다가 돌아오면(Result)
/// 한 판의 끝으로 보내 결과와 보상을 받는다.
/// </summary>
public class HomerunScene : SceneRoot<HomerunSceneProtocol, HomerunSceneUI>
{
	HomerunManager homerunMgr { get { return Singleton<HomerunManager>.Inst; } }

	/// <summary>
	/// 이번 판의 기록 (경기 중 공마다 더한다)
	/// </summary>
	public static int recordPoint { get; private set; }
	public static int recordHomerun { get; private set; }
	public static int recordCombo { get; private set; }
	public static int recordDistance { get; private set; }
	public static int playerInvenUID { get; private set; }
	static List<int> specialBalls = new List<int>();

	protected override bool isCleanUIs { get { return true; } }

	protected override void OnInitialize()
	{
		sceneUI.scene = this;
		MainTopUI.Active(true);
	}

	public override bool OnMove(int subScene)
	{
		Initialize("Homerun/HomerunSceneUI");

		if ((int)HomerunManager.MenuType.Result == subScene)
		{
			// 한 판이 끝나고 돌아왔다 : 기록을 보낸다 (결과를 받으면 로비로)
			AppScene.Change((int)HomerunManager.MenuType.FindFriend);
			Net.GProtocol.OnSend_R_HOMERUNMODE_END(recordPoint, recordHomerun, recordCombo, recordDistance, playerInvenUID, specialBalls.ToArray());
			return true;
		}

		AppScene.Change((int)HomerunManager.MenuType.FindFriend);
		RequestInfo();
		return true;
	}

	public void RequestInfo()
	{
		Net.GProtocol.OnSend_R_HOMERUNMODE_INFO();
		Net.GProtocol.OnSend_R_HOMERUNMODE_TICKET();
	}

	public void Refresh()
	{
		if (null != sceneUI)
			sceneUI.Apply(homerunMgr);
	}

	/// <summary>
	/// 시작 : 고른 버프(와 그 값)로 서버에 한 판을 청한다.
	/// </summary>
	public void OnClickStart()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if (null == GetBatter())
			return;
		Net.GProtocol.OnSend_R_HOMERUNMODE_START(homerunMgr.GetGameSetInfo());
	}

	static PlayerBase GetBatter()
	{
		List<PlayerBase> batters = Singleton<RosterManager>.Inst.GetLineupBatters(Roster.defRosterNo);
		return (null != batters) ? batters.Find(x => null != x) : null;
	}

	static PlayerBase GetPitcher()
	{
		List<PlayerBase> pitchers = Singleton<RosterManager>.Inst.GetLineupPitchers(Roster.defRosterNo);
		return (null != pitchers) ? pitchers.Find(x => null != x) : null;
	}

	/// <summary>
	/// 서버가 한 판을 받아 줬다 : 내 첫 타자가 치고 내 선발이 던지는 홈런 모드 경기를 꾸려 경기 씬으로 간다.
	/// 끝나면 이 씬의 Result 로 돌아온다.
	/// </summary>
	public void OnMatchStart()
	{
		PlayerBase batter = GetBatter();
		PlayerBase pitcher = GetPitcher();
		ResetRecord(null != batter ? batter.uniqueID : 0);

		Match.DataManager dataMgr = homerunMgr.matchDataMgr;
		dataMgr.Initialize();
		dataMgr.SetModuleType(Match.PlayModuleType.HomerunMode);
		dataMgr.SetPlayType(Match.PlayType.Play);
		dataMgr.SetPlayRoster(Roster.defRosterNo);

		int teamID = Singleton<UserBase>.Inst.TeamID;
		// 구장은 내 팀의 홈 구장
		dataMgr.setInfo.stadiumID = Manage.Utility.GetStadiumIDFromTeamID(teamID);
		int pitcherID = (null != pitcher) ? pitcher.playerID : 0;
		if (null == batter
			|| !TeamFactory.BuildSeasonHRDerby(dataMgr, FieldType.Away, teamID, batter, true, pitcherID, 0)
			|| !TeamFactory.BuildSeasonHRDerby(dataMgr, FieldType.Home, teamID, batter, false, pitcherID, 0))
		{
			// 경기를 꾸리지 못했다 : 받은 판은 기록 없이 끝낸다
			OnMove((int)HomerunManager.MenuType.Result);
			return;
		}

		// 한 판은 라운드 하나 : 내 타자(직접 친다)와 홈 팀의 같은 타자. 남은 시간과 기록은 내 쪽에 쌓인다.
		Match.HRDerby hrDerby = new Match.HRDerby(1);
		Match.HRDerbyRound round = hrDerby.rounds.AddRound(1, 0, 1, 2);
		round.SetAwayPlayer(hrDerby.players.AddPlayer(new Match.HRDerbyPlayer(batter, 1, teamID, true)));
		round.SetHomePlayer(hrDerby.players.AddPlayer(new Match.HRDerbyPlayer(batter, 2, teamID, false)));
		hrDerby.hrInfo.Reset(homerunMgr.GetRankInfo().myRankInfo != null ? homerunMgr.GetRankInfo().myRankInfo.homerun : 0,
			homerunMgr.GetGameSetInfo().activeBuffItemInfo.GetBuffItemState(BuffItemEffectType.Buff_Combo_Shield) ? 1 : 0,
			homerunMgr.GetSpecialBallInfo().specialBallGroupID);
		dataMgr.ApplyHRDerby(hrDerby);

		Match.GameKeeper.onSendHrModeData = OnSend_N_HOMERUNMODE_DATA;

		Singleton<AppScene>.Inst.ChangeSubSceneType((int)HomerunManager.MenuType.Result);
		GameData.OnMatchMode(Match.GameMode.HomerunMode);
		AppScene.Load(SceneType.GamePlayScene);
		AppSound.StopBGMSound();
	}

	static void ResetRecord(int invenUID)
	{
		recordPoint = 0;
		recordHomerun = 0;
		recordCombo = 0;
		recordDistance = 0;
		playerInvenUID = invenUID;
		specialBalls.Clear();
	}

	/// <summary>
	/// 경기가 공마다 알리는 기록 : 서버에 알리고 이번 판의 기록에 더한다.
	/// </summary>
	public static bool OnSend_N_HOMERUNMODE_DATA(int point, bool isHomerun, int combo, int distance)
	{
		recordPoint += point;
		if (isHomerun)
			++recordHomerun;
		recordCombo = Mathf.Max(recordCombo, combo);
		recordDistance = Mathf.Max(recordDistance, distance);
		return Net.GProtocol.OnSend_N_HOMERUNMODE_DATA(point, isHomerun, combo, distance).isOK;
	}

	/// <summary>
	/// 한 판의 결과와 보상을 받았다 : 결과를 보여 주고 모드 정보(내 기록, 랭킹)를 다시 받는다.
	/// </summary>
	public void OnMatchEnd(Net.Result result)
	{
		if (result.isOK && null != sceneUI)
			sceneUI.ApplyResult(homerunMgr.GetResult(), homerunMgr.GetRewardInfo());
		MainTopUI.ApplyMyTeamInfo(Singleton<UserBase>.Inst);
		RequestInfo();
	}
}
