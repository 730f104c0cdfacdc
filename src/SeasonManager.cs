/*
 * Acts as the central singleton for season mode: it creates the season state and each subsystem
 * (teams, rankings, pennant race, post-season, missions, awards, rewards, match data) and routes
 * season-level calls to the subsystem that matches the current series type. Initialize must run
 * first, because almost every property reads through seasonInfo or another object it creates. Play
 * settings live both in this object and in Season.Utility, which RegLoad reads back and pushes
 * into matchDataMgr. A round is driven by ApplyNextRound, ApplyMatchStart and ApplyMatchResult (or
 * ApplyRoundFinish for the rest of the round), then ApplyRoundResult, each dispatching to
 * pennantRace or postSeason.
 */
using UnityEngine;
using Match;
using Manage;

using Season;
using Team = Season.Team;

public class SeasonManager : Singleton<SeasonManager>
{
	/// <summary>
	/// Changed only through OnStatus, which logs the old and new value.
	/// </summary>
	public SeasonStatus status { get; private set; }

	public SeasonInfo seasonInfo { get; private set; }

	/// <summary>
	/// These pass-throughs read seasonInfo directly, so they throw a NullReferenceException if used
	/// before Initialize or after Destroy.
	/// </summary>
	public SeasonSetInfo seasonSetInfo { get { return seasonInfo.setInfo; } }
	public int seasonYear { get { return seasonInfo.seasonYear; } }
	public int seasonLevel { get { return seasonInfo.seasonLevel; } }
	public SeasonSeries seriesType { get { return seasonInfo.seriesType; } }
	public int roundNumber { get { return seasonInfo.roundNumber; } }
	public int userTeamID { get { return seasonInfo.userTeamID; } }
	/// <summary>
	/// Looked up in teamMgr on every access rather than cached.
	/// </summary>
	public Team userTeam { get { return teamMgr.FindTeam(userTeamID); } }

	//--------------------------------------------
	public PlayType playType { get; private set; }
	public bool playQuick { get; private set; }
	public int playCount { get; private set; }
	public int playRoster { get; private set; }
	public PlayStyle playStyle { get; private set; }
	public int passInning { get; private set; }
	public int quickCount { get; private set; }
	public int simulCount { get; private set; }

	/// <summary>
	/// Number of automatic plays for the current settings: 0 unless playType is Simul, then
	/// quickCount or simulCount depending on playQuick; for example Simul with playQuick true and
	/// quickCount 5 gives 5.
	/// </summary>
	public int autoPlayCount { get { return (playType != PlayType.Simul) ? 0 : ((playQuick) ? quickCount : simulCount); } }

	public Season.IConfig config { get; private set; }

	public Season.SeasonLobbyInfo lobbyInfo { get; private set; }
	public Season.CreateInfo createInfo { get; private set; }
	public Season.ResumeInfo resumeInfo { get; private set; }
	public Season.TeamManager teamMgr { get; private set; }
	public Season.TeamRankingEx teamRanking { get; private set; }
	public Season.PennantRace pennantRace { get; private set; }
	public Season.PostSeason postSeason { get; private set; }
	public Season.MatchMission matchMission { get; private set; }
	public Season.MissionManager missionMgr { get; private set; }
	public Season.PlayerRecRankingEx playerRecRankingEx { get; private set; }
	public Season.PlayerPosRankingEx playerPosRankingEx { get; private set; }
	public Season.PlayerAwardManager playerAwardMgr { get; private set; }
	public Season.RewardInfo rewardInfo { get; private set; } // 01.10.2018_신시즌 보상 추가

	/// <summary>
	/// League of the user's team, set by InitSeasonTeams and 0 before that; it selects which
	/// league's rankings playerRecRanking and playerPosRanking return.
	/// </summary>
	public int userTeamLeague { get; private set; }
	public Season.PlayerRecRanking playerRecRanking { get { return playerRecRankingEx.GetRecRanking(userTeamLeague); } }
	public Season.PlayerPosRanking playerPosRanking { get { return playerPosRankingEx.GetPosRanking(userTeamLeague); } }

	public Match.DataManager matchDataMgr { get; private set; }

	public Season.HomerunRankers homerunRankers { get; private set; }
	public Season.HRDerbyManager hrDerbyMgr { get; private set; }

	//--------------------------------------------
	public Season.AllStarFactory asFactory { get; private set; }

	//--------------------------------------------
	public bool isValid { get { return seasonInfo.isValid; } }
	public bool isPennantRace { get { return seasonInfo.isPennantRace; } }
	public bool isSeasonResult { get { return seasonInfo.isSeasonResult; } }
	/// <summary>
	/// Test mode forces quick play regardless of the match data setting.
	/// </summary>
	public bool isQuickPlay { get { return matchDataMgr.isQuickPlay || isTestMode; } }
	public bool isTestMode { get; set; }

	//--------------------------------------------
	// Implements init
	public void Initialize(Season.IConfig cfg = null)
	{
		// Falls back to the default configuration when none is given; the config caps are read
		// just below to size the team manager and rankings.
		config = (cfg != null) ? cfg : new Season.DefaultConfig();
		isTestMode = false;

		seasonInfo = new SeasonInfo();
		
		lobbyInfo = new Season.SeasonLobbyInfo();
		createInfo = new Season.CreateInfo();
		resumeInfo = new Season.ResumeInfo();
		teamMgr = new Season.TeamManager(config.maxTeamCount);
		teamRanking = new Season.TeamRankingEx(config.maxRankGroup);
		pennantRace = new Season.PennantRace();
		postSeason = new Season.PostSeason();
		matchMission = new Season.MatchMission();
		missionMgr = new Season.MissionManager();
		playerRecRankingEx = new Season.PlayerRecRankingEx(config.maxLeagueCount);
		playerPosRankingEx = new Season.PlayerPosRankingEx(config.maxLeagueCount);
		playerAwardMgr = new Season.PlayerAwardManager();
		rewardInfo = new Season.RewardInfo(); // 01.10.2018_신시즌 보상 추가

		userTeamLeague = 0;

		//--------------------------------------------
		playType = PlayType.View;
		playQuick = false;
		playCount = 0;
		playRoster = Roster.defRosterNo;
		playStyle = PlayStyle.All;
		passInning = 0;
		quickCount = 0;
		simulCount = 0;

		// The match data manager starts with the same default play settings as the fields above;
		// later changes reach it only through RegLoad, Start and Next.
		matchDataMgr = new Match.DataManager(GameMode.Season);
		matchDataMgr.SetPlayType(playType);
		matchDataMgr.SetPlayQuick(playQuick);
		matchDataMgr.SetPlayCount(playCount);
		matchDataMgr.SetPlayRoster(playRoster);
		matchDataMgr.SetPlayStyle(playStyle);
		matchDataMgr.SetPassInning(passInning);
	}

	/// <summary>
	/// Restores play settings persisted in Season.Utility, where the Apply setters write them, and
	/// pushes them into matchDataMgr; the null check lets this run before Initialize has created
	/// it.
	/// </summary>
	public void RegLoad()
	{
		playType = Season.Utility.playType;
		playQuick = Season.Utility.playQuick;
		playCount = Season.Utility.playCount;
		playRoster = Season.Utility.playRoster;
		playStyle = Season.Utility.playStyle;
		passInning = Season.Utility.passInning;
		quickCount = Season.Utility.quickCount;
		simulCount = Season.Utility.simulCount;

		if (null != matchDataMgr)
		{
			matchDataMgr.SetPlayType(playType);
			matchDataMgr.SetPlayQuick(playQuick);
			matchDataMgr.SetPlayCount(playCount);
			matchDataMgr.SetPlayRoster(playRoster);
			matchDataMgr.SetPlayStyle(playStyle);
			matchDataMgr.SetPassInning(passInning);
		}
	}

	// Implements release
	public void Destroy()
	{
		// Each subsystem is cleared (pennant race, post-season and match data are destroyed) and
		// its reference dropped, so Initialize must run again before the manager is used.
		if (null != seasonInfo)
		{
			seasonInfo.Clear();
			seasonInfo = null;
		}

		if (null != lobbyInfo)
		{
			lobbyInfo.Clear();
			lobbyInfo = null;
		}

		if (null != createInfo)
		{
			createInfo.Clear();
			createInfo = null;
		}

		if (null != resumeInfo)
		{
			resumeInfo.Clear();
			resumeInfo = null;
		}

		if (null != teamMgr)
		{
			teamMgr.Clear();
			teamMgr = null;
		}

		if (null != teamRanking)
		{
			teamRanking.Clear();
			teamRanking = null;
		}

		if (null != pennantRace)
		{
			pennantRace.Destroy();
			pennantRace = null;
		}

		if (null != postSeason)
		{
			postSeason.Destroy();
			postSeason = null;
		}

		if (null != matchMission)
		{
			matchMission.Clear();
			matchMission = null;
		}

		if (null != missionMgr)
		{
			missionMgr.Clear();
			missionMgr = null;
		}

		if (null != playerRecRankingEx)
		{
			playerRecRankingEx.Clear();
			playerRecRankingEx = null;
		}

		if (null != playerPosRankingEx)
		{
			playerPosRankingEx.Clear();
			playerPosRankingEx = null;
		}

		if (null != playerAwardMgr)
		{
			playerAwardMgr.Clear();
			playerAwardMgr = null;
		}

		// 01.10.2018_신시즌 보상 추가
		if (null != rewardInfo)
		{
			rewardInfo.Clear();
			rewardInfo = null;
		}

		if (null != matchDataMgr)
		{
			matchDataMgr.Destroy();
			matchDataMgr = null;
		}

		userTeamLeague = 0;

		//--------------------------------------------

		homerunRankers = null;
		hrDerbyMgr = null;

		//--------------------------------------------
		asFactory = null;
	}

	/// <summary>
	/// Performs the same teardown as Destroy but keeps every instance in place, so another season
	/// can start without Initialize; homerun, derby and all-star objects are still dropped because
	/// later calls recreate them.
	/// </summary>
	public void Cleanup()
	{
		if (null != seasonInfo)
		{
			seasonInfo.Clear();
		}

		if (null != lobbyInfo)
		{
			lobbyInfo.Clear();
		}

		if (null != createInfo)
		{
			createInfo.Clear();
		}

		if (null != resumeInfo)
		{
			resumeInfo.Clear();
		}

		if (null != teamMgr)
		{
			teamMgr.Clear();
		}

		if (null != teamRanking)
		{
			teamRanking.Clear();
		}

		if (null != pennantRace)
		{
			pennantRace.Destroy();
		}

		if (null != postSeason)
		{
			postSeason.Destroy();
		}

		if (null != matchMission)
		{
			matchMission.Clear();
		}

		if (null != missionMgr)
		{
			missionMgr.Clear();
		}

		if (null != playerRecRankingEx)
		{
			playerRecRankingEx.Clear();
		}

		if (null != playerPosRankingEx)
		{
			playerPosRankingEx.Clear();
		}

		if (null != playerAwardMgr)
		{
			playerAwardMgr.Clear();
		}

		// 01.10.2018_신시즌 보상 추가
		if (null != rewardInfo)
		{
			rewardInfo.Clear();
		}

		if (null != matchDataMgr)
		{
			matchDataMgr.Destroy();
		}

		userTeamLeague = 0;

		//--------------------------------------------

		homerunRankers = null;
		hrDerbyMgr = null;

		//--------------------------------------------
		asFactory = null;
	}

	//--------------------------------------------

	// season status change
	public void OnStatus(SeasonStatus _status)
	{
		// Logs the transition before overwriting, so the log shows the previous status.
		Debug.LogFormat("[SEASON] change status ({0} > {1})", status.ToString(), _status.ToString());

		status = _status;
	}

	// season match status change
	public void OnMatchStatus(SeasonMatchStatus _status)
	{
		seasonInfo.OnMatchStatus(_status);
	}

	//--------------------------------------------

	public bool IsUserTeam(int teamID)
	{
		// ALL-STAR의 USER 팀ID
		if (0 < userAllStarTeamID) {
			// A positive all-star team ID set by SetUserAllStarTeamID also counts as the user's
			// team; 0, as after ClearAllStarTeams, skips this check.
			if (teamID == userAllStarTeamID) {
				return true;
			}
		}

		return seasonInfo.IsUserTeam(teamID);
	}

	public bool IsUserSeasonTeam(int teamID)
	{
		return seasonInfo.IsUserSeasonTeam(teamID);
	}

	// use NonTeamID
	public int ConvertToUserTeamID(int teamID)
	{
		return seasonInfo.ConvertToUserTeamID(teamID);
	}

	// use NormalTeamID
	public int ConvertToSeasonTeamID(int teamID)
	{
		return seasonInfo.ConvertToSeasonTeamID(teamID);
	}

	// season team sort
	public int GetSortID(int teamID)
	{
		// Returns 0 for the user's team and 1 for every other team, so only two sort groups exist.
		return (IsUserTeam(teamID)) ? 0 : 1;
	}

	//--------------------------------------------

	// start
	public bool Start(int year, int level, int selTeamID, bool isCount)
	{
		return Start(new SeasonSetInfo(year, level, selTeamID), isCount);
	}

	// start
	public bool Start(SeasonSetInfo setInfo, bool isCount)
	{
		// Counting plays is optional; when used, the new count is written to Season.Utility and
		// matchDataMgr so they stay in step with playCount.
		if (isCount)
		{
			playCount++;

			Season.Utility.playCount = playCount;
			matchDataMgr.SetPlayCount(playCount);
		}

		seasonInfo.Start(setInfo);

		// Teams are built only after seasonInfo.Start has set the level and user team that
		// InitSeasonTeams reads; its result is not checked and Start returns true in every case.
		InitSeasonTeams();

		return true;
	}

	/// <summary>
	/// 해당하는 Season Type을 Round와 함께 이동합니다.
	/// </summary>
	/// <param name="type">Season Type(SeasonSeries).</param>
	/// <param name="round">Next Season Round.</param>
	/// <returns>검색 성공(true), 실패(false).</returns>
	public bool Next(SeasonSeries type, int round, bool isCount)
	{
		// Unlike Start, the count only grows once it is above 0, so a season that Start never
		// counted stays at 0 here.
		if (isCount && 0 < playCount)
		{
			playCount++;

			Season.Utility.playCount = playCount;
			matchDataMgr.SetPlayCount(playCount);
		}

		seasonInfo.Next(type, round);

		return true;
	}

	/// <summary>
	/// 해당하는 Season Type을 Round & Status로 되돌립니다.
	/// </summary>
	/// <param name="type">Season Type(SeasonSeries).</param>
	/// <param name="round">Rollback Season Round.</param>
	/// <param name="status">Rollback Season Status.</param>
	/// <returns>검색 성공(true), 실패(false).</returns>
	public bool Reset(SeasonSeries type, int round, SeasonMatchStatus status)
	{
		// seriesType still holds the current series here because seasonInfo.Reset has not run yet;
		// moving within the same series resets only the season info.
		if (seriesType == type)
		{
			seasonInfo.Reset(type, round, status);
		}
		else
		{
			seasonInfo.Reset(type, round, status);

			switch (type)
			{
				case SeasonSeries.PennantRace:
				case SeasonSeries.PennantResult:
				{
					// Returning to the pennant race rebuilds it from scratch.
					InitPennantRace();
				}
				break;

				case SeasonSeries.PostSeason_C:
				case SeasonSeries.PostSeason_B:
				case SeasonSeries.PostSeason_A:
				case SeasonSeries.PostSeason_S:
				case SeasonSeries.SeriesResult:
				{
					// An already valid post-season is kept, so rolling back between post-season
					// series does not rebuild it.
					if (!postSeason.isValid)
					{
						InitPostSeason();
					}
				}
				break;
			}
		}

		return true;
	}

	/// <summary>
	/// 현재 시즌의 모든 정보를 종료합니다.(최종 우승)
	/// </summary>
	/// <returns>종료 성공(true), 실패(false).</returns>
	public bool Result(int seriesRank, int pennantRaceRank, bool isPostSeason)
	{
		seasonInfo.Result(seriesRank, pennantRaceRank, isPostSeason);
		return true;
	}

	//--------------------------------------------

	public bool Result(int seriesRank)
	{
		seasonInfo.Result(seriesRank);
		return true;
	}

	//--------------------------------------------

	// Team
	private bool InitSeasonTeams()
	{
		// Spec data for the current season level lists the participating team IDs; without it no
		// teams are added and userTeamLeague keeps its previous value.
		SeasonSpecData specData = Season.Utility.GetSeasonSpecData(seasonLevel);
		if (null == specData)
		{
			Debug.LogErrorFormat("[SEASON] season({0}) initialize failed!!", seasonLevel);
			return false;
		}

		//TeamManager
		foreach (int nonTeamID in specData.teams)
		{
			// Each listed ID is converted to the ID stored in teamMgr, while the sort ID and user
			// flag are decided from the listed ID.
			int userTeamID = ConvertToUserTeamID(nonTeamID); // use !isAll
			int sortID = GetSortID(nonTeamID); // use !isAll

			// League and division default to 1 when no group data exists for the converted ID.
			int league = 1;
			int division = 1;
			bool isUser = IsUserSeasonTeam(nonTeamID);

			TeamGroupData groupData = Season.Utility.GetTeamGroupData(userTeamID);
			if (null != groupData)
			{
				league = groupData.teamLeague;
				division = groupData.teamDivision;
			}

			if (isUser)
			{
				// Remembers the user's league for the per-league player rankings.
				userTeamLeague = league;
			}

			teamMgr.AddTeam(new Team(userTeamID, sortID, league, division, isUser));
		}

		// Ranking entries are added in a second pass, after every team is in teamMgr.
		foreach (var team in teamMgr.teams)
		{
			teamRanking.Add(team.rankInfo, config.maxRankCount, config.isDivisionRank);
		}

		// Both player rankings are initialised from the finished team list, so they must come
		// after the loops above.
		playerRecRankingEx.Init(teamMgr, 5);
		playerPosRankingEx.Init(teamMgr);

		return true;
	}

	// Team
	private bool InitPennantRace()
	{
		// Logs and returns false on failure; Reset does not act on the result.
		if (!pennantRace.Initialize(this))
		{
			Debug.LogError("[SEASON] pennant-race initialize failed!!");
			return false;
		}

		Debug.Log("[SEASON] pennant-race initialize success!!");
		return true;
	}

	// Team
	private bool InitPostSeason()
	{
		if (!postSeason.Initialize())
		{
			Debug.LogError("[SEASON] post-season-init is failed!!");
			return false;
		}

		Debug.Log("[SEASON] post-season-init is success!!");
		return true;
	}

	// Team
	public bool ApplyPostSeason()
	{
		// An invalid post-season logs an error and pauses the editor through Debug.Break, but
		// execution still continues to ApplySeries.
		if (!postSeason.isValid)
		{
			Debug.LogError("!!!--ERROR--!!!");
			Debug.Break();
		}

		// Series are applied before schedules; a failure in either stops here and returns false.
		if (!postSeason.ApplySeries(this))
		{
			Debug.LogError("[SEASON] post-season-series is failed!!");
			return false;
		}

		if (!postSeason.ApplySchedules(this))
		{
			Debug.LogError("[SEASON] post-season-schedules is failed!!");
			return false;
		}

		Debug.Log("[SEASON] post-season-matches is success!!");
		return true;
	}

	// Team
	public bool ApplyNextSeries(SeasonSeries nextSeries)
	{
		// Runs the same validity check as ApplyPostSeason before advancing to the given series.
		if (!postSeason.isValid)
		{
			Debug.LogError("!!!--ERROR--!!!");
			Debug.Break();
		}

		if (!postSeason.ApplyNextSeries(this, nextSeries))
		{
			Debug.LogErrorFormat("[SEASON] next {0} is failed!!", nextSeries);
			return false;
		}

		Debug.LogFormat("[SEASON] next ({0}) is success!!", nextSeries);
		return true;
	}

	// Team
	public bool ApplyNextRound()
	{
		switch (seriesType)
		{
			case SeasonSeries.PennantRace:
			{
				// Moving to the next pennant-race round drops any all-star teams and resets
				// userAllStarTeamID to 0.
				ClearAllStarTeams();
				return pennantRace.ApplyNextRound(this);
			}

			case SeasonSeries.PostSeason_C:
			case SeasonSeries.PostSeason_B:
			case SeasonSeries.PostSeason_A:
			case SeasonSeries.PostSeason_S:
				// Any other series type, including the result screens, returns false.
				return postSeason.ApplyNextRound(this);
		}

		return false;
	}

	// Team
	public bool ApplyRoundFinish(bool isUserMatch, bool isRandom = false)
	{
		// When the user's own match was played, its result is applied first; a failure aborts
		// before any simulation.
		if (isUserMatch)
		{
			if (!ApplyMatchResult())
			{
				Debug.LogErrorFormat("[SEASON] match({0}) result failed!", matchDataMgr.gameNo);
				return false;
			}
		}

		// The remaining matches are simulated one by one until ApplyMatchStart returns false; the
		// first simulation or result failure stops the loop and returns false, leaving earlier
		// results applied.
		while (ApplyMatchStart())
		{
			if (!Season.Utility.ApplySimulationEx(matchDataMgr, isRandom))
			{
				Debug.LogErrorFormat("[SEASON] match({0}) simulation error!", matchDataMgr.gameNo);
				return false;
			}

			if (!ApplyMatchResult())
			{
				Debug.LogErrorFormat("[SEASON] match({0}) simulation result failed!", matchDataMgr.gameNo);
				return false;
			}
		}

		return true;
	}

	// Team
	public bool ApplyRoundResult()
	{
		switch (seriesType)
		{
			// Player record rankings, position lists and awards are cleared before the pennant
			// race applies its round result.
			case SeasonSeries.PennantRace:
			{
				playerRecRankingEx.ClearPlayerRecRanking();
				playerPosRankingEx.ClearPlayerPosList();
				playerAwardMgr.ClearPlayerAwards();
				return pennantRace.ApplyRoundResult(this);
			}

			case SeasonSeries.PostSeason_C:
			case SeasonSeries.PostSeason_B:
			case SeasonSeries.PostSeason_A:
			case SeasonSeries.PostSeason_S:
				return postSeason.ApplyRoundResult(this);
		}

		return false;
	}

	//--------------------------------------------
	// apply

	public void ApplyPlayType(PlayType selType, PlayStyle selStyle, bool selQuick)
	{
		// Each setter writes both the field and the persisted Season.Utility value but not
		// matchDataMgr; a later RegLoad carries the values there.
		Season.Utility.playType = playType = selType;
		Season.Utility.playStyle = playStyle = selStyle;
		Season.Utility.playQuick = playQuick = selQuick;
	}

	public void ApplyPlayRoster(int selRoster)
	{
		Season.Utility.playRoster = playRoster = selRoster;
	}

	public void ApplyPassInning(int selPassInning)
	{
		Season.Utility.passInning = passInning = selPassInning;
	}

	public void ApplyQuickCount(int selQuickCount)
	{
		// Non-positive counts are ignored; for example 0 leaves the previous quickCount unchanged.
		if (0 < selQuickCount)
		{
			Season.Utility.quickCount = quickCount = selQuickCount;
		}
	}

	public void ApplySimulCount(int selSimulCount)
	{
		// Follows the same rule as ApplyQuickCount: only positive values are stored.
		if (0 < selSimulCount)
		{
			Season.Utility.simulCount = simulCount = selSimulCount;
		}
	}

	//--------------------------------------------
	// match

	public bool ApplyMatchStart()
	{
		// Dispatches on the current series type; any type other than the pennant race and the four
		// post-season series returns false.
		switch (seriesType)
		{
			case SeasonSeries.PennantRace:
				return pennantRace.ApplyMatchStart(this);

			case SeasonSeries.PostSeason_C:
			case SeasonSeries.PostSeason_B:
			case SeasonSeries.PostSeason_A:
			case SeasonSeries.PostSeason_S:
				return postSeason.ApplyMatchStart(this);
		}

		return false;
	}

	public bool ApplyMatchResult()
	{
		switch (seriesType)
		{
			case SeasonSeries.PennantRace:
				return pennantRace.ApplyMatchResult(this);

			case SeasonSeries.PostSeason_C:
			case SeasonSeries.PostSeason_B:
			case SeasonSeries.PostSeason_A:
			case SeasonSeries.PostSeason_S:
				return postSeason.ApplyMatchResult(this);
		}

		return false;
	}

	//--------------------------------------------

	public void RefreshMissionInfo()
	{
		missionMgr.ApplyMissionInfo();
	}

	public void RefreshPlayerRecRanking()
	{
		playerRecRankingEx.RefreshPlayerRecRanking(userTeamID, false);
	}

	public void RefreshPlayerPosRanking()
	{
		playerPosRankingEx.RefreshPlayerPosRanking(false);
	}

	public bool RefreshAwardPlayers(bool forced)
	{
		// Awards are rebuilt when forced or when the award manager reports it is not valid;
		// otherwise the existing awards are kept and only their validity is returned.
		if (forced || !playerAwardMgr.isValid)
		{
			playerAwardMgr.ClearPlayerAwards();

			// Position awards are applied before record awards, and the expected rewards are
			// refreshed after both; a failure in either award step is only logged as a warning.
			if (!playerAwardMgr.ApplyPlayerPosAwards(playerPosRanking, userTeamID))
			{
				Debug.LogWarningFormat("[SEASON] ({0}) ApplyPlayerPosAwards is failed!", seasonLevel);
			}

			if (!playerAwardMgr.ApplyPlayerRecAwards(playerRecRanking, userTeamID))
			{
				Debug.LogWarningFormat("[SEASON] ({0}) ApplyPlayerRecAwards is failed!", seasonLevel);
			}

			// 01.10.2018_신시즌 보상 추가
			rewardInfo.expectedRewardInfo.RefreshRewardInfo(this);

			Debug.Log("[SEASON] >>>>>>>>>>>>>>>>>>> RefreshAwardPlayers <<<<<<<<<<<<<<<<<<<");
		}
		return playerAwardMgr.isValid;
	}

	//--------------------------------------------

	public void RefreshSeasonLevel(int level)
	{
		// After a level change, awards are rebuilt with forced set to true, but only when the
		// season info is valid.
		seasonInfo.UpdateSeasonLevel(level);

		if (isValid)
		{
			RefreshAwardPlayers(true);
		}
	}

	public int GetMatchPlayNo()
	{
		switch (seriesType)
		{
			case SeasonSeries.PennantRace:
			{
				// During an all-star game the user's all-star team is tried first; a result of 0
				// or less falls back to the regular user team.
				if (isPlayAllStar && 0 < userAllStarTeamID)
				{
					int allStarNo = pennantRace.GetMatchPlayNo(userAllStarTeamID);
					if (0 < allStarNo)
					{
						return allStarNo;
					}
				}

				return pennantRace.GetMatchPlayNo(userTeamID);
			}

			case SeasonSeries.PostSeason_C:
			case SeasonSeries.PostSeason_B:
			case SeasonSeries.PostSeason_A:
			case SeasonSeries.PostSeason_S:
				return postSeason.GetMatchPlayNo(userTeamID);
		}

		// Other series types return 0 as the match number.
		return 0;
	}

	public Season.MatchSchedule GetMatchSchedule(SeasonSeries type, int matchNo = 1)
	{
		switch (type)
		{
			case SeasonSeries.PennantRace:
				// The pennant race has a single schedule, so matchNo is ignored for it;
				// post-season schedules are looked up by series and match number, and null is
				// returned when none match.
				return pennantRace.matchSchedule;
			case SeasonSeries.PostSeason_C:
			case SeasonSeries.PostSeason_B:
			case SeasonSeries.PostSeason_A:
			case SeasonSeries.PostSeason_S:
				Season.PostSeasonSchedule schedule = postSeason.FindScheduleByMatchNo(type, matchNo);
				if (null != schedule)
				{
					return schedule.matchSchedule;
				}
				break;
		}

		return null;
	}

	public Season.MatchSchedule GetMatchSchedule(int matchNo = 1)
	{
		return GetMatchSchedule(seriesType, matchNo);
	}

	public Season.MatchPlaying GetMatchPlaying()
	{
		switch (seriesType)
		{
			case SeasonSeries.PennantRace:
			// PennantResult still returns the pennant race's playing data, unlike the dispatchers
			// above.
			case SeasonSeries.PennantResult:
				return pennantRace.matchPlaying;

			case SeasonSeries.PostSeason_C:
			case SeasonSeries.PostSeason_B:
			case SeasonSeries.PostSeason_A:
			case SeasonSeries.PostSeason_S:
				return postSeason.matchPlaying;
		}

		return null;
	}

	public Season.MatchPlay GetUserMatchPlay()
	{
		var matchPlaying = GetMatchPlaying();
		if (null == matchPlaying)
		{
			return null;
		}

		// The all-star team is preferred when set; if it has no match play, the regular user team
		// is used.
		if (0 < userAllStarTeamID)
		{
			var matchPlay = matchPlaying.FindMatchPlayByTeamID(userAllStarTeamID);
			if (null != matchPlay)
			{
				return matchPlay;
			}
		}

		return matchPlaying.FindMatchPlayByTeamID(userTeamID);
	}

	// use match number
	public int GetUserMatchNo()
	{
		var userMatchPlay = GetUserMatchPlay();

		// Returns 0 when the user has no match play in the current series.
		return (null != userMatchPlay) ? userMatchPlay.userMatchNo : 0;
	}

	public int GetSeasonModeValue(SeasonSeries type, int teamId)
	{
		// For the regular season the value is the team's ranking, or -1 when the team is not
		// found; every other series type reports the team's win count in its post-season schedule.
		if ((int)type == (int)SeasonSeries.RegularSeason)
		{
			var team = teamMgr.FindTeam(teamId);
			if (null != team)
			{
				return team.ranking;
			}
		}
		else
		{
			if (null == postSeason)
			{
				return -1;
			}

			// The team ID is passed as both match teams; a missing post-season or schedule yields
			// -1, which SeasonModeInfo displays as 1.
			var schedule = postSeason.FindScheduleByMatchTeam(type, teamId, teamId);
			if (null == schedule)
			{
				return -1;
			}

			return schedule.GetTeamWinCount(teamId);
		}

		return -1;
	}

	//--------------------------------------------
	// break time

	public bool isPlayBreakTime { get; private set; }

	public void OnPlayBreakTime(bool value) {
		isPlayBreakTime = value;
		Debug.LogFormat("[SEASON] PLAY BREAK TIME {0}", value);
	}

	//--------------------------------------------
	// hr derby

	public bool isPlayHRDerby
	{
		get
		{
			var matchPlaying = GetMatchPlaying();
			// A home-run derby is in play only when the playing data marks the derby index as
			// playing and the season is waiting for a match.
			if ((null != matchPlaying) && matchPlaying.IsPlayHRDerby(seasonInfo.hrDerbyIndex) && seasonInfo.isMatchWaiting) {
				return true;
			}

			return false;
		}
	}

	public bool isQuickHRDerby { get; private set; }

	/// <summary>
	/// True whenever ApplyHomerunDerby has created a manager, even if it then failed; cleared by
	/// ClearHomerunDerby, Cleanup and Destroy.
	/// </summary>
	public bool isValidHRDerby { get { return ((null != hrDerbyMgr) ? true : false); } }

	public void SetHRDerby(int hrDerby) {
		seasonInfo.SetHRDerby(hrDerby);
	}

	public void SetQuickHRDerby(bool isQuick) {
		isQuickHRDerby = isQuick;
	}

	//--------------------------------------------

	public bool ApplyHomerunRankers()
	{
		// Created lazily and reused until ApplyHomerunDerby consumes it or the derby is cleared.
		if (null == homerunRankers)
		{
			homerunRankers = new HomerunRankers(8);
		}
		
		return homerunRankers.Apply(playerRecRankingEx, userTeamID, userTeamLeague);
	}

	public bool ApplyHomerunDerby()
	{
		// Each call starts a fresh derby manager, replacing any earlier one.
		hrDerbyMgr = new HRDerbyManager();

		if (!hrDerbyMgr.ApplyRounds())
		{
			return false;
		}

		// Rankers are optional; when present they are handed over and then dropped, so
		// ApplyHomerunRankers must run again before the next derby.
		if (null != homerunRankers)
		{
			if (!hrDerbyMgr.ApplyRankers(homerunRankers, userTeamID))
			{
				return false;
			}

			homerunRankers = null;
		}

		// The derby reaches the match data manager only after rounds and rankers were applied
		// successfully.
		matchDataMgr.ApplyHRDerby(hrDerbyMgr.hrDerby);
		return true;
	}

	public bool ClearHomerunDerby()
	{
		// The match data manager is detached first so it no longer holds the derby being dropped.
		matchDataMgr.ApplyHRDerby(null);

		homerunRankers = null;
		hrDerbyMgr = null;

		return true;
	}

	//--------------------------------------------
	// all-star

	public bool isPlayAllStar {
		get
		{
			// A home-run derby takes priority, so all-star play reads false while the derby is
			// active.
			if (isPlayHRDerby)
			{
				return false;
			}
			
			var matchPlaying = GetMatchPlaying();
			if ((null != matchPlaying) && matchPlaying.IsPlayAllStar(seasonInfo.allStarIndex)) {
				return true;
			}

			return false;
		}
	}

	public bool isPlayAllStarFX { get; private set; }
	public int userAllStarTeamID { get; private set; }

	public void SetAllStar(int allStar) {
		seasonInfo.SetAllStar(allStar);
	}

	public void SetUserAllStarTeamID(int teamID) {
		userAllStarTeamID = teamID;
	}

	//--------------------------------------------
	// apply & clear

	public bool ApplyAllStarTeams()
	{
		// An existing factory that already has valid user players is reused without rebuilding and
		// isPlayAllStarFX is set false; otherwise it is cleared and rebuilt with isPlayAllStarFX
		// true.
		if (null != asFactory)
		{
			if (asFactory.isValidUserPlayers)
			{
				isPlayAllStarFX = false;
				return true;
			}

			asFactory.Clear();
		}
		
		isPlayAllStarFX = true;

		if (null == asFactory)
		{
			// A new factory is created only when none exists; a cleared one is reused.
			asFactory = new Season.AllStarFactory();
		}

		return asFactory.Apply(matchDataMgr);
	}

	public void ClearAllStarTeams()
	{
		// Resetting the all-star team ID to 0 turns off the all-star branches in IsUserTeam,
		// GetMatchPlayNo and GetUserMatchPlay.
		asFactory = null;
		userAllStarTeamID = 0;
	}

	//--------------------------------------------
	// result

	public void SetActionPoint(int actionPoint) {

		seasonInfo.SetActionPoint(actionPoint);

	}
}
