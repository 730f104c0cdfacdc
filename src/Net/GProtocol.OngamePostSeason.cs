/*
 * Handles the season-mode packets that resume an in-progress game, claim season rewards, load
 * post-season standings and results, report finished post-season matches and start a post-season
 * match. Each OnSend locks its protocol type, shows the waiting UI and writes a packet, and the
 * matching OnRecv unlocks that type, hides the UI, reads a result byte and parses the rest only
 * when it is OK. Payloads are read strictly in order from one PacketRead, so the OnRead helpers
 * must be called in the server's field order or every later field is misread. Team IDs are changed
 * to user IDs on read and to season IDs on write, and state is shared through seasonMgr and its
 * matchDataMgr.
 */
using Net;
using UnityEngine;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>
		/// Rebuilds a saved season game from the reply: mLoader collects team and player data that
		/// ApplyMatchData pushes into the match manager, while gLoader, owned by the caller,
		/// receives inning, count, score, runner and record state.
		/// </summary>
		public static Result OnRecv_A_SEASON_ONGAME_LOAD(PacketRead reader, ref Match.GameLoader gLoader)
		{
			// Unlocking and hiding the waiting UI come before the result check, so the lock is
			// released even when the server reports an error.
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_ONGAME_LOAD);
			WaitingUI.Active(false);

			byte nResult = reader.ReadByte();

			// On any non-OK code nothing else is read, and the method returns that code unchanged.
			if(INTERNAL_ERROR.OK == nResult)
			{
				Match.DataLoader mLoader = new Match.DataLoader();

				// common
				gLoader.isNetMode = false;
				gLoader.isContinue = true;

				// play-type
				{
					// This play type is only handed to ApplyPlayType; the value finally stored in
					// gLoader is read back from seasonMgr.playType in the attack-defense block.
					Match.PlayType playType = (Match.PlayType)reader.ReadByte();
					mLoader.playStyle = (Match.PlayStyle)reader.ReadByte();
					mLoader.passInning = reader.ReadByte();
					// Any nonzero byte counts as true; the same rule is used for every flag byte
					// in this file.
					gLoader.playQuick = (0 < reader.ReadByte()) ? true : false;
					//
					mLoader.gameLevel = Season.Utility.GetSeasonDifficultAISensitive(seasonMgr.seasonLevel);
					//
					seasonMgr.ApplyPlayType(playType, mLoader.playStyle, gLoader.playQuick);
					seasonMgr.ApplyPassInning(mLoader.passInning);
				}
				// all-star mode
				{
					mLoader.isAllStar = (0 < reader.ReadByte()) ? true : false;
					// The all-star ID is read whether or not the game is an all-star game, and it
					// is stored only when positive.
					int nAllStarID = reader.ReadInt32();
					if(0 < nAllStarID)
					{
						seasonMgr.SetUserAllStarTeamID(nAllStarID);
					}
				}

				// game.info
				mLoader.gameNo = seasonMgr.GetMatchPlayNo();
				// Each paired field comes away first, then home, and the reads must keep that
				// order.
				mLoader.awayTeamData.starter = reader.ReadByte();
				mLoader.homeTeamData.starter = reader.ReadByte();
				gLoader.awayTeamInfo.holdCondition = reader.ReadByte();
				gLoader.homeTeamInfo.holdCondition = reader.ReadByte();
				gLoader.awayTeamInfo.pitchCount = reader.ReadInt32();
				gLoader.homeTeamInfo.pitchCount = reader.ReadInt32();
				gLoader.awayTeamInfo.batterIndex = reader.ReadByte();
				gLoader.homeTeamInfo.batterIndex = reader.ReadByte();
				// team.info
				{
					int nSeasonTeamID = reader.ReadInt32();
					// Both user and team IDs are set to the converted ID, and isUserTeam computed
					// here later decides whether streak records are present for this side.
					int nUserTeamID = seasonMgr.ConvertToUserTeamID(nSeasonTeamID);

					gLoader.awayTeamInfo.userID = nUserTeamID;
					gLoader.awayTeamInfo.teamID = nUserTeamID;
					mLoader.awayTeamData.userID = nUserTeamID;
					mLoader.awayTeamData.teamID = nUserTeamID;
					mLoader.awayTeamData.isUserTeam = seasonMgr.IsUserTeam(nUserTeamID);
				}
				{
					int nSeasonTeamID = reader.ReadInt32();
					int nUserTeamID = seasonMgr.ConvertToUserTeamID(nSeasonTeamID);

					gLoader.homeTeamInfo.userID = nUserTeamID;
					gLoader.homeTeamInfo.teamID = nUserTeamID;
					mLoader.homeTeamData.userID = nUserTeamID;
					mLoader.homeTeamData.teamID = nUserTeamID;
					mLoader.homeTeamData.isUserTeam = seasonMgr.IsUserTeam(nUserTeamID);
				}

				// game.inn
				OnRead_TEAMDECK(reader, ref mLoader.awayTeamData.teamDeckIDs);
				OnRead_TEAMDECK(reader, ref mLoader.homeTeamData.teamDeckIDs);
				// Inning type and number are read before the attack-defense block, which needs
				// both.
				gLoader.playInningType = (Match.InningType)reader.ReadByte();
				gLoader.playInning = reader.ReadByte();

				// attack-defense
				{
					// In Watch mode some half-innings are switched to Simul; any other play type
					// passes through unchanged.
					Match.PlayType playType = seasonMgr.playType;

					if(playType == Match.PlayType.Watch)
					{
						// Innings before passInning are always simulated, e.g. passInning 3
						// simulates innings 1 and 2 whatever the style.
						if(gLoader.playInning < seasonMgr.passInning)
						{
							playType = Match.PlayType.Simul;
						}
						else if(seasonMgr.playStyle == Match.PlayStyle.Attack)
						{
							// With Attack style the user's defensive half is simulated: a user
							// home team fields in the top half and a user away team fields in the
							// bottom half.
							if((seasonMgr.IsUserTeam(mLoader.homeTeamData.teamID) && Match.InningType.Top == gLoader.playInningType))
							{
								playType = Match.PlayType.Simul;
							}
							if((seasonMgr.IsUserTeam(mLoader.awayTeamData.teamID) && Match.InningType.Bottom == gLoader.playInningType))
							{
								playType = Match.PlayType.Simul;
							}
						}
						else if( seasonMgr.playStyle == Match.PlayStyle.Defense)
						{
							// With Defense style the user's batting half is simulated instead:
							// bottom for a user home team, top for a user away team.
							if((seasonMgr.IsUserTeam(mLoader.homeTeamData.teamID) && Match.InningType.Bottom == gLoader.playInningType))
							{
								playType = Match.PlayType.Simul;
							}
							if((seasonMgr.IsUserTeam(mLoader.awayTeamData.teamID) && Match.InningType.Top == gLoader.playInningType))
							{
								playType = Match.PlayType.Simul;
							}
						}
					}

					gLoader.playType = playType;
				}
				// count
				gLoader.outCount = reader.ReadByte();
				gLoader.strikeCount = reader.ReadByte();
				gLoader.ballCount = reader.ReadByte();

				// score.inn's
				int nSize = reader.ReadInt16();
				for(int i = 0; i < nSize; i++)
				{
					int nInning = reader.ReadByte();
					int nInningType = reader.ReadByte();
					int nInningScore = reader.ReadInt16();

					// Top-half scores go to the away team and bottom-half scores to the home team;
					// an entry with any other inning type is read but dropped, e.g. (3, Bottom, 2)
					// adds inning 3, score 2 to home.
					switch((Match.InningType)nInningType)
					{
					case Match.InningType.Top:
						gLoader.awayTeamInfo.inningScore.Add(new Match.xInningScore(nInning, nInningScore));
						break;
					case Match.InningType.Bottom:
						gLoader.homeTeamInfo.inningScore.Add(new Match.xInningScore(nInning, nInningScore));
						break;
					}
				}

				// player.list
				OnRead_A_SEASON_ONGAME_P_LIST(reader, out mLoader.awayTeamData.players);
				OnRead_A_SEASON_ONGAME_P_LIST(reader, out mLoader.homeTeamData.players);
				// synergy
				OnRead_A_SEASON_ONGAME_SYNERGY(reader, ref mLoader.awayTeamData.synergyIDs);
				OnRead_A_SEASON_ONGAME_SYNERGY(reader, ref mLoader.homeTeamData.synergyIDs);
				// change.list
				OnRead_A_SEASON_ONGAME_P_CHANGE(reader, out gLoader.awayTeamInfo.changeDatas);
				OnRead_A_SEASON_ONGAME_P_CHANGE(reader, out gLoader.homeTeamInfo.changeDatas);
				// player.stat
				OnRead_A_SEASON_ONGAME_P_STAT(reader, ref mLoader.awayTeamData.players);
				OnRead_A_SEASON_ONGAME_P_STAT(reader, ref mLoader.homeTeamData.players);
				// game.record
				OnRead_A_SEASON_ONGAME_P_RECORD(reader, out gLoader.awayTeamInfo.pitcherRecords);
				OnRead_A_SEASON_ONGAME_P_RECORD(reader, out gLoader.awayTeamInfo.batterRecords);
				OnRead_A_SEASON_ONGAME_P_RECORD(reader, out gLoader.homeTeamInfo.pitcherRecords);
				OnRead_A_SEASON_ONGAME_P_RECORD(reader, out gLoader.homeTeamInfo.batterRecords);
				// streak
				if(mLoader.awayTeamData.isUserTeam)
				{
					OnRead_A_SEASON_ONGAME_P_STREAK(reader, out gLoader.awayTeamInfo.streakRecords);
				}
				if(mLoader.homeTeamData.isUserTeam)
				{
					OnRead_A_SEASON_ONGAME_P_STREAK(reader, out gLoader.homeTeamInfo.streakRecords);
				}

				// situation.list
				OnRead_A_SEASON_ONGAME_SITUATION(reader, out gLoader.gameSituation);
				// Runner entries follow the situation list for first, second and third base in
				// that order.
				OnRead_A_SEASON_ONGAME_RUNNER(reader, out gLoader.runner_01base);
				OnRead_A_SEASON_ONGAME_RUNNER(reader, out gLoader.runner_02base);
				OnRead_A_SEASON_ONGAME_RUNNER(reader, out gLoader.runner_03base);

				// win-lose-save
				gLoader.winPitcherID = reader.ReadInt32();
				gLoader.losePitcherID = reader.ReadInt32();
				gLoader.savePitcherID = reader.ReadInt32();

				// uniform
				{
					// Uniform IDs are the last fields read from the packet.
					OnRead_A_SEASON_ONGAME_UNIFORM(reader, ref mLoader.awayTeamData);
					OnRead_A_SEASON_ONGAME_UNIFORM(reader, ref mLoader.homeTeamData);
				}

				// common data
				mLoader.gameInning = Season.Utility.gamePlayInning;
				mLoader.stadiumID = Season.Utility.GetSeasonMatchStadiumID(mLoader.homeTeamData.teamID);
				mLoader.isWithDH = Manage.Utility.IsWithDHFromTeamID(mLoader.homeTeamData.teamID);

				// exec log
				mLoader.LOG_GameInfo();
				mLoader.LOG_TeamInfo();
				gLoader.LOG_GameInfo();
				gLoader.LOG_TeamInfo();
				gLoader.LOG_RunnerInfo();
				gLoader.LOG_GameRecords();

				Match.DataManager mgr = seasonMgr.matchDataMgr;
				// ApplyMatchData must succeed before the game loader and mode info are applied to
				// the same manager; on failure only an error is logged and the server code is
				// returned.
				if( mLoader.ApplyMatchData(mgr) )
				{
					mgr.ApplyGameLoader(gLoader);
					mgr.ApplyGameModeInfo(SeasonModeInfo.MakeModeInfo(seasonMgr, mLoader.awayTeamData.teamID, mLoader.homeTeamData.teamID));

					// 올스타전인 경우 팀 정보 보완 (유저 올스타팀인 경우 이름이나 스포츠 ID는 전송하지 않음)
					if(mLoader.isAllStar)
					{
						// Runs after ApplyMatchData so the all-star team entries it amends already
						// exist.
						OnCorrectAllStarTeamInfo(mLoader.awayTeamData.teamID, mLoader.homeTeamData.teamID);
					}

					// 게임이 종료된 상태면 시즌 통합 보상처리
					if(gLoader.IsGameEnd() && seasonMgr.isQuickPlay == false)
					{
						// Copies of the loaded player lists go into gLoader so ApplyMatchResult
						// can settle the finished game from gLoader alone.
						gLoader.homeTeamInfo.players = new System.Collections.Generic.List<Match.xPlayerData>(mLoader.homeTeamData.players.Count);
						foreach(Match.xPlayerData pInfo in mLoader.homeTeamData.players)
						{
							gLoader.homeTeamInfo.players.Add(pInfo);
						}
						gLoader.awayTeamInfo.players = new System.Collections.Generic.List<Match.xPlayerData>(mLoader.awayTeamData.players.Count);
						foreach(Match.xPlayerData pInfo in mLoader.awayTeamData.players)
						{
							gLoader.awayTeamInfo.players.Add(pInfo);
						}

						if(gLoader.ApplyMatchResult(mgr))
						{
							seasonMgr.OnStatus(SeasonStatus.MatchFinish);

							// A settled game returns Result(0, 1001) instead of the server code;
							// if ApplyMatchResult fails, the method falls through to the server
							// code.
							return new Result(0, 1001);
						}
					}
					else
					{
						if(mgr.isQuickPlay == false)
						{
							// The || short-circuits, so when the away build fails the home build
							// is not attempted before the error is logged.
							if(Season.Utility.BuildPlayerRecRankInfo(mgr, FieldType.Away) == false
							|| Season.Utility.BuildPlayerRecRankInfo(mgr, FieldType.Home) == false)
							{
								Debug.LogError("!!!--ERROR--!!!");
								Debug.Break();
							}

							// 시즌 기록 갱신
							if( Season.Utility.BuildSeasonPlayerRecords(mgr, FieldType.Away) == false
							|| Season.Utility.BuildSeasonPlayerRecords(mgr, FieldType.Home) == false)
							{
								Debug.LogError("!!!--ERROR--!!!");
								Debug.Break();
							}
						}
					}
				}
				else
				{
					Debug.LogError("!!!--ERROR--!!!");
					Debug.Break();
				}
			}

			// This is reached on non-OK codes and on every OK path except the settled finished
			// game.
			return new Result(nResult);
		}

		//==============================================================================================================
		//==============================================================================================================

		private static void OnRead_A_SEASON_ONGAME_TEAMDECK(PacketRead reader, ref TeamDeck.IDs data)
		{
			// A team deck block is always four 32-bit IDs, each passed to SetDeckID in arrival
			// order.
			data.SetDeckID(reader.ReadInt32());
			data.SetDeckID(reader.ReadInt32());
			data.SetDeckID(reader.ReadInt32());
			data.SetDeckID(reader.ReadInt32());
		}

		/// <summary>
		/// Builds a new list from a byte count, so at most 255 players per team; each entry has a
		/// fixed layout with six equipment item IDs.
		/// </summary>
		private static void OnRead_A_SEASON_ONGAME_P_LIST(PacketRead reader, out System.Collections.Generic.List<Match.xPlayerData> list)
		{
			int nSize = reader.ReadByte();

			list = new System.Collections.Generic.List<Match.xPlayerData>(nSize);
			for(int i = 0; i < nSize; i++)
			{
				Match.xPlayerData pInfo = new Match.xPlayerData();

				pInfo.uniqueID = reader.ReadInt32();
				pInfo.playerID = reader.ReadInt32();
				pInfo.enchant = reader.ReadByte();

				pInfo.skillID = reader.ReadInt32();
				pInfo.exp = reader.ReadInt32();
				pInfo.isRental = (0 < reader.ReadByte()) ? true : false;

				pInfo.staminaScaling = reader.ReadUInt16();
				pInfo.condition = reader.ReadByte();

				// The equipment array always has six slots, and the reader advances six ints even
				// when slots are empty.
				pInfo.equipItemIDs = new int[6];
				for(int j = 0; j < 6; j++)
				{
					pInfo.equipItemIDs[j] = reader.ReadInt32();
				}

				pInfo.pitcher_pos = reader.ReadByte();
				pInfo.pitcher_idx = reader.ReadByte();
				pInfo.batter_pos = reader.ReadByte();
				pInfo.batter_idx = reader.ReadByte();

				// fix
				if(pInfo.uniqueID == 0)
				{
					// A zero unique ID is replaced by the player ID so later lookups by uniqueID,
					// as in the stat reader, can still match this entry.
					pInfo.uniqueID = pInfo.playerID;
				}

				list.Add(pInfo);
			}
		}

		/// <summary>
		/// Applies stat entries to players already in the list by unique ID; it must run after the
		/// list has been read.
		/// </summary>
		private static void OnRead_A_SEASON_ONGAME_P_STAT(PacketRead reader, ref System.Collections.Generic.List<Match.xPlayerData> list)
		{
			// Declared outside the loop so the last matched player carries over to the next entry.
			Match.xPlayerData pInfo = null;

			int nSize = reader.ReadByte();
			for(int i = 0; i < nSize; i++)
			{
				int uniqueID = reader.ReadInt32();
				int nStatType = reader.ReadByte();
				int nStatCalc = reader.ReadByte();

				// Consecutive entries for the same player reuse the last match. Otherwise the list
				// is scanned, and the last item with that ID wins. An ID that is not found leaves
				// pInfo null, and its stat is dropped.
				if(pInfo == null || pInfo.uniqueID != uniqueID)
				{
					pInfo = null;
					foreach(Match.xPlayerData item in list)
					{
						if(item.uniqueID == uniqueID)
						{
							pInfo = item;
						}
					}
				}

				if(pInfo != null)
				{
					pInfo.SetAddStat(nStatType, nStatCalc);
				}
			}
		}

		/// <summary>
		/// Reads substitution entries into a new list and orders them with xChangeData.Compare.
		/// </summary>
		private static void OnRead_A_SEASON_ONGAME_P_CHANGE(PacketRead reader, out System.Collections.Generic.List<Match.xChangeData> list)
		{
			int nSize = reader.ReadByte();

			list = new System.Collections.Generic.List<Match.xChangeData>(nSize);
			for(int i = 0; i < nSize; i++)
			{
				Match.xChangeData changeData = new Match.xChangeData();

				changeData.seqNO = reader.ReadInt32();
				changeData.outPlayerID = reader.ReadInt32();
				changeData.inPlayerID = reader.ReadInt32();

				list.Add(changeData);
			}

			// Sorting is skipped for zero or one entries, since the order cannot change.
			if(1 < nSize)
			{
				list.Sort(Match.xChangeData.Compare);
			}
		}

		/// <summary>
		/// Each record is a unique ID with a type byte and a value byte, so a record value read
		/// here ranges from 0 to 255.
		/// </summary>
		private static void OnRead_A_SEASON_ONGAME_P_RECORD(PacketRead reader, out System.Collections.Generic.List<Match.xPlayerRecord> list)
		{
			int nSize = reader.ReadByte();

			list = new System.Collections.Generic.List<Match.xPlayerRecord>(nSize);
			for(int i = 0; i < nSize; i++)
			{
				int uniqueID = reader.ReadInt32();
				int recordType = reader.ReadByte();
				int recordValue = reader.ReadByte();

				list.Add(new Match.xPlayerRecord(uniqueID, recordType, recordValue));
			}
		}

		private static void OnRead_A_SEASON_ONGAME_P_STREAK(PacketRead reader, out System.Collections.Generic.List<Match.xStreakRecord> list)
		{
			int nSize = reader.ReadByte();

			list = new System.Collections.Generic.List<Match.xStreakRecord>(nSize);
			for(int i = 0; i < nSize; i++)
			{
				int uniqueID = reader.ReadInt32();
				int recordType = reader.ReadByte();
				// Current and last streaks are unsigned 16-bit values, read current first.
				int nCurrStreak = reader.ReadUInt16();
				int nLastStreak = reader.ReadUInt16();

				list.Add(new Match.xStreakRecord(uniqueID, recordType, new StreakRecord.Value(nCurrStreak, nLastStreak)));
			}
		}

		/// <summary>
		/// The situation object is sized from the count byte, filled through Happend and then
		/// sorted, so callers get the sorted order whatever order the server sent.
		/// </summary>
		private static void OnRead_A_SEASON_ONGAME_SITUATION(PacketRead reader, out Match.GameSituation data)
		{
			int nHappend = reader.ReadByte();

			data = new Match.GameSituation(nHappend);
			for(int i = 0; i < nHappend; i++)
			{
				Match.GameSituationInfo info = new Match.GameSituationInfo();

				info.sequence = reader.ReadInt32();
				info.playerID = reader.ReadInt32();
				info.inning = reader.ReadByte();
				info.inningType = (Match.InningType)reader.ReadByte();
				info.situation = (Match.GameSituationType)reader.ReadByte();
				info.enchant = reader.ReadByte();
				info.position = (PlayerPosition)reader.ReadByte();
				info.index = reader.ReadByte();
				info.overall = reader.ReadByte();
				info.extraValue = reader.ReadByte();

				data.Happend(info);
			}

			data.Sort();
		}

		private static void OnRead_A_SEASON_ONGAME_SYNERGY(PacketRead reader, ref Synergy.IDs data)
		{
			int nSize = reader.ReadByte();
			for(int i = 0; i < nSize; i++)
			{
				// Each entry is one 32-bit ID; the count is a byte.
				data.Add(reader.ReadInt32());
			}
		}

		/// <summary>
		/// Reads two ints per runner, prepare first and current second, into a new xRunnerData.
		/// </summary>
		private static void OnRead_A_SEASON_ONGAME_RUNNER(PacketRead reader, out Match.xRunnerData data)
		{
			int prepare = reader.ReadInt32();
			int current = reader.ReadInt32();

			data = new Match.xRunnerData(prepare, current);
		}

		private static void OnRead_A_SEASON_ONGAME_UNIFORM(PacketRead reader, ref Match.xTeamLoadData team)
		{
			// The uniform ID is read before the null check so the reader stays aligned even when
			// the team is missing.
			int teamUniformID = reader.ReadInt32();
			if(team == null)
			{
				return;
			}

			team.teamUniformID = Manage.Utility.GetUniformSpecID(teamUniformID);
			// Away and home game uniforms are both derived from the spec ID and the team ID.
			team.awayUniformID = Manage.Utility.GetGameUniformID(FieldType.Away, team.teamUniformID, team.teamID);
			team.homeUniformID = Manage.Utility.GetGameUniformID(FieldType.Home, team.teamUniformID, team.teamID);
		}
	}
}

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>
		/// Refreshes and gathers award players, then sends one entry per award with type, ranking,
		/// player ID and season team ID.
		/// </summary>
		public static Result OnSend_R_SEASON_REWARD()
		{
			// refresh
			if(seasonMgr.RefreshAwardPlayers(true) == false)
			{
				Debug.LogError("!!!--ERROR--!!!");
				Debug.Break();
			}

			// gather
			System.Collections.Generic.List<Season.PlayerAwardInfo> list = null;
			if(seasonMgr.playerAwardMgr.GatherAwardPlayers(out list) == false)
			{
				Debug.LogError("[SEASON] award player(s) isn't exists!");
			}

			// check lock
			if(Packet.Lock(PROTOCOL_TYPE.R_SEASON_REWARD) == false)
			{
				return Result.Locked;
			}

			// send
			WaitingUI.Active(true);
			// This request is sent with AES packet encryption, unlike the post-season requests
			// below.
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_REWARD, PACKET_ENCRYPT_TYPE.pET_AES);
			{
				// The count is written as a byte, so the server sees the award count modulo 256.
				writer.Serialize((byte)list.Count);
				foreach(Season.PlayerAwardInfo item in list)
				{
					writer.Serialize((byte)item.type);
					writer.Serialize((byte)item.ranking);
					writer.Serialize(item.playerID);
					// Team IDs are converted back to season IDs for the server.
					writer.Serialize(seasonMgr.ConvertToSeasonTeamID(item.teamID));
					Debug.LogFormat("[SEASON] AWRAD: {0} {1} {2}", item.type.ToString(), item.playerID, item.teamID);
				}
			}
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Stores the granted season rewards in seasonMgr and moves the season to the series named
		/// in the reply.
		/// </summary>
		public static Result OnRecv_A_SEASON_REWARD(PacketRead reader)
		{
			// check unlock
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_REWARD);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if(INTERNAL_ERROR.OK == result)
			{
				// The series byte is read first but used only after the reward fields, when
				// advancing the season.
				byte seasonSeries = reader.ReadByte();
				//
				Season.ProvidedRewardInfo providedInfo = seasonMgr.rewardInfo.providedRewardInfo;
				providedInfo.seasonMVP = reader.ReadInt32();
				providedInfo.seasonRank = reader.ReadInt32();
				providedInfo.goldenGlove = reader.ReadInt32();
				providedInfo.playerRecord = reader.ReadInt32();

				// Reward items are appended to providedRewardInfo.rewardItems, keeping any items
				// already there.
				byte nRewardCount = reader.ReadByte();
				for(int i = 0; i < nRewardCount; ++i)
				{
					int nItemID = reader.ReadInt32();
					int nCount = reader.ReadInt32();
					providedInfo.rewardItems.Add(new ItemUnit(nItemID, nCount));
				}
				Debug.LogFormat("[SEASON] reward : {0}", providedInfo.ToString());

				// next
				seasonMgr.OnStatus(SeasonStatus.Result);
				seasonMgr.Next((SeasonSeries)seasonSeries, 0, false);
			}

			return new Result(result);
		}
	}
}

namespace Net
{
	public static partial class GProtocol
	{
		public static Result OnSend_R_SEASON_POSTSEASON_INFO()
		{
			// check lock
			if(Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO) == false)
			{
				return Result.Locked;
			}

			// send
			WaitingUI.Active(true);
			// The request carries no payload beyond its protocol type.
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Applies post-season team rankings and seeds, then replays the reported match results
		/// into the schedules, opening the next series when one ends.
		/// </summary>
		public static Result OnRecv_A_SEASON_POSTSEASON_INFO(PacketRead reader)
		{
			// check unlock
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO);
			WaitingUI.Active(false);

			Season.PostSeason postSeason = seasonMgr.postSeason;

			// The validity check only logs and breaks into the debugger; reading continues either
			// way.
			if(seasonMgr.isValid == false || seasonMgr.postSeason.isValid == false)
			{
				Debug.LogErrorFormat("[SEASON] Post-Season object isn't valid!");
				Debug.Break();
			}

			byte result = reader.ReadByte();
			if(INTERNAL_ERROR.OK == result)
			{
				// ranking info
				int nRankCount = reader.ReadByte();
				{
					for(int i = 0; i < nRankCount; ++i)
					{
						int nTeamID = reader.ReadInt32();
						int nRanking = reader.ReadByte();
						int nSeedNo = reader.ReadByte();

						// The server's team ID is converted before the lookup, since the team
						// manager is keyed by user team ID.
						nTeamID = seasonMgr.ConvertToUserTeamID(nTeamID);

						Season.Team teamInfo = seasonMgr.teamMgr.FindTeam(nTeamID);
						if(teamInfo != null && teamInfo.rankInfo != null)
						{
							// A ranking mismatch is logged, but the server's ranking and seed are
							// applied anyway.
							if(teamInfo.rankInfo.ranking != nRanking)
							{
								Debug.LogErrorFormat("[SEASON] team({0}) ranking({1} != {2}) error!", nTeamID, nRanking, teamInfo.rankInfo.ranking);
							}

							teamInfo.SetSeedNo(nSeedNo);
							teamInfo.rankInfo.ApplyTeamRanking(nRanking);
						}
						else
						{
							Debug.LogError("!!!--ERROR--!!!");
							Debug.Break();
						}
					}
				}

				// match info
				System.Collections.Generic.List<Season.MatchInfoEx> exList = new System.Collections.Generic.List<Season.MatchInfoEx>();
				{
					// Matches are collected first and applied only after ApplyPostSeason has
					// rebuilt the schedules from the new rankings.
					int nMatchCount = reader.ReadByte();
					for(int i = 0; i < nMatchCount; ++i)
					{
						Season.MatchInfoEx exInfo = new Season.MatchInfoEx();

						exInfo.seriesType = (SeasonSeries)reader.ReadByte();
						exInfo.roundNumber = reader.ReadByte();
						exInfo.homeTeamID = reader.ReadInt32();
						exInfo.homeTeamID = seasonMgr.ConvertToUserTeamID(exInfo.homeTeamID);
						exInfo.awayTeamID = reader.ReadInt32();
						exInfo.awayTeamID = seasonMgr.ConvertToUserTeamID(exInfo.awayTeamID);
						exInfo.homeTeamScore = reader.ReadInt16();
						exInfo.awayTeamScore = reader.ReadInt16();
						exInfo.homePitcherID = reader.ReadInt32();
						exInfo.awayPitcherID = reader.ReadInt32();

						exList.Add(exInfo);
					}
				}
				// Matches are sorted with MatchInfoEx.Compare so results are applied in that
				// order, which decides when each series is seen as ending.
				exList.Sort(Season.MatchInfoEx.Compare);

				// apply ranking
				if(seasonMgr.ApplyPostSeason() == false)
				{
					Debug.LogError("!!!--ERROR--!!!");
					Debug.Break();
				}

				// update match info
				foreach(Season.MatchInfoEx exInfo in exList)
				{
					// A match with no schedule for its series and team pair is skipped without
					// logging.
					Season.PostSeasonSchedule schedule = postSeason.FindScheduleByMatchTeam(exInfo.seriesType, exInfo.awayTeamID, exInfo.homeTeamID);
					if(schedule != null)
					{
						Debug.LogFormat("[SEASON] ROUND({0}) [[AWAY.{1}] ({3}) vs ({4}) [{2}.HOME]] - {5}"
											, exInfo.roundNumber, exInfo.awayTeamID, exInfo.homeTeamID, exInfo.awayTeamScore.ToString("00"), exInfo.homeTeamScore.ToString("00")
											, exInfo.seriesType.ToString());

						Season.MatchInfo matchInfo = schedule.FindRoundMatch(exInfo.roundNumber, exInfo.awayTeamID, exInfo.homeTeamID);
						if(matchInfo != null)
						{
							// apply result & id
							matchInfo.Result(exInfo.awayTeamScore, exInfo.homeTeamScore);
							// Scores are applied first, then the starting pitcher IDs, away before
							// home.
							matchInfo.ResultEx(exInfo.awayPitcherID, exInfo.homePitcherID);
						}
						else
						{
							Debug.LogErrorFormat("[SEASON] {3} round({0}) match({1} vs {2}) find is faild!"
													, exInfo.roundNumber, exInfo.awayTeamID, exInfo.homeTeamID, exInfo.seriesType.ToString());
						}

						// The series is refreshed after every match, so isSeriesEnding reflects
						// all results applied so far.
						schedule.RefreshSeries(seasonMgr);

						// next series
						if(schedule.isSeriesEnding && postSeason.IsSeriesEnding(exInfo.seriesType))
						{
							// The next series is the enum value one above the current one.
							if(postSeason.ApplyNextSeries(seasonMgr, (SeasonSeries)((int)exInfo.seriesType + 1)) == false)
							{
								Debug.LogError("!!!--ERROR--!!!");
								Debug.Break();
							}
						}
					}
				}
			}

			return new Result(result);
		}
	}
}

namespace Net
{
	public static partial class GProtocol
	{
		// 포스트시즌 게임을 몰아서 할 수 없기 때문에 Send 와 Recv 의 내용이 모두 다른 Step 으로 진행된다. 
		public static Result OnSend_R_SEASON_POSTSEASON_SIMULATION(SeasonSeries seriesType, int sendStartRoundIndex)
		{
			// valid
			if(seasonMgr.isValid == false || seasonMgr.postSeason.isValid == false)
			{
				Debug.LogErrorFormat("[SEASON] Post-Season object isn't valid!");
				Debug.Break();
			}

			// series check
			if(seasonMgr.postSeason.IsSeriesEnding(seriesType) == false)
			{
				Debug.LogErrorFormat("[SEASON] {0} isn't ending!", seasonMgr.seriesType);
				Debug.Break();

				// Returns Result(0, 1001) before locking, so no packet is sent and no waiting UI
				// is shown.
				return new Result(0, 1001);
			}

			// player_ids of current series
			System.Collections.Generic.List<Season.MatchInfo> list = new System.Collections.Generic.List<Season.MatchInfo>();
			// Collects the series' results starting at sendStartRoundIndex; a failure returns
			// Result(0, 1002), again before locking.
			if( seasonMgr.postSeason.GatherResultMatches(seriesType, sendStartRoundIndex, ref list) == false )
			{
				Debug.LogErrorFormat("[SEASON] {0} match.result isn't exists!", seasonMgr.seriesType);
				Debug.Break();

				return new Result(0, 1002);
			}

			// check lock
			if(Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_SIMULATION) == false)
			{
				return Result.Locked;
			}

			// send
			WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_SIMULATION, PACKET_ENCRYPT_TYPE.pET_NONE);
			{
				// The count is written as a byte before the entries.
				writer.Serialize((byte)list.Count);
				foreach(Season.MatchInfo info in list)
				{
					if(info.isMatchEnd == false)
					{
						Debug.LogError("!!!--ERROR--!!!");
						break;
					}

					// Each entry is round index, home and away season team IDs, home and away
					// scores, then home and away pitcher unique IDs.
					writer.Serialize((byte)info.roundIndex);
					writer.Serialize(seasonMgr.ConvertToSeasonTeamID(info.homeTeamID));
					writer.Serialize(seasonMgr.ConvertToSeasonTeamID(info.awayTeamID));
					// Scores are sent as unsigned 16-bit values.
					writer.Serialize((ushort)info.homeTeamScore);
					writer.Serialize((ushort)info.awayTeamScore);
					writer.Serialize(info.homePitcherUID);
					writer.Serialize(info.awayPitcherUID);
				}
			}
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Confirms a reported post-season series and moves the season to the following series.
		/// </summary>
		public static Result OnRecv_A_SEASON_POSTSEASON_SIMULATION(PacketRead reader)
		{
			// check unlock
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_SIMULATION);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if(INTERNAL_ERROR.OK == result)
			{
				SeasonSeries seriesType = SeasonSeries.None;

				// match info
				{
					// The reply names a series, and subtracting one from it gives the series the
					// request covered.
					int sentSeriesType= reader.ReadByte();
					int nMatchCount = reader.ReadByte();
					for(int i = 0; i < nMatchCount; ++i)
					{
						int roundNumber = reader.ReadByte();
						// h
						int homeTeamID = reader.ReadInt32();
						homeTeamID = seasonMgr.ConvertToUserTeamID(homeTeamID);

						// a
						int awayTeamID = reader.ReadInt32();
						awayTeamID = seasonMgr.ConvertToUserTeamID(awayTeamID);

						// score
						int homeTeamScore = reader.ReadInt16();
						int awayTeamScore = reader.ReadInt16();

						// pitcher
						int homePitcherUID = reader.ReadInt32();
						int awayPitcherUID = reader.ReadInt32();
					}
					seriesType = (SeasonSeries)(sentSeriesType - 1);
				}

				// series check
				if(seasonMgr.postSeason.isValid == false || seasonMgr.postSeason.IsSeriesEnable(seriesType) == false || seasonMgr.postSeason.IsSeriesEnding(seriesType) == false)
				{
					// The series check only logs and breaks into the debugger; the season still
					// advances.
					Debug.LogError("!!!--ERROR--!!!");
					Debug.Break();
				}

				// next
				if(seriesType < SeasonSeries.WorldSeries)
				{
					// The series steps forward unless it is already WorldSeries or later, e.g. a
					// reply naming WorldSeries gives the series before it, which steps up to
					// WorldSeries again.
					seriesType++;
				}
				seasonMgr.Next(seriesType, 0, false);
			}

			return new Result(result);
		}
	}
}

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>
		/// Sends the start request in a fixed order: roster byte, play type, style, pass inning,
		/// item unique ID, then home and away season team IDs.
		/// </summary>
		public static Result OnSend_R_SEASON_POSTSEASON_MATCHSTART(int homeTeam, int awayTeam, int playRoster, Match.PlayType playType, Match.PlayStyle playStyle, int passInning, int uItemID)
		{
			// check lock
			if(Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHSTART) == false)
			{
				return Result.Locked;
			}

			// send
			WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHSTART, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize((byte)playRoster);

			// play-type
			writer.Serialize((byte)playType);
			writer.Serialize((byte)playStyle);
			writer.Serialize((byte)passInning);

			// The item unique ID is written as a full int after the three play-type bytes.
			writer.Serialize(uItemID);
			// team-id
			writer.Serialize(seasonMgr.ConvertToSeasonTeamID(homeTeam));
			writer.Serialize(seasonMgr.ConvertToSeasonTeamID(awayTeam));
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Configures the match manager from the season settings, applies item and recharge
		/// updates, then loads both teams from the reply; usedItemID is set only when a consumed
		/// item is found.
		/// </summary>
		public static Result OnRecv_A_SEASON_POSTSEASON_MATCHSTART(PacketRead reader, ref int usedItemID)
		{
			// check unlock
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHSTART);
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if(INTERNAL_ERROR.OK == result)
			{
				Match.DataManager mgr = seasonMgr.matchDataMgr;

				// game info
				mgr.SetPlayType(seasonMgr.playType);
				mgr.SetPlayQuick(seasonMgr.playQuick);
				mgr.SetPlayStyle(seasonMgr.playStyle);
				mgr.SetPassInning(seasonMgr.passInning);
				// AdjustPlayType runs after all four setters so it sees the final play type, quick
				// flag, style and pass inning.
				mgr.AdjustPlayType();
				mgr.SetModuleType(Season.Utility.GetModuleType(seasonMgr.playType));

				// used-uitem
				{
					int uItemID = reader.ReadInt32();
					if(0 < uItemID)
					{
						ItemData itemInfo = null;
						if(itemMgr.GetItemByUniqueID(uItemID, out itemInfo))
						{
							// The item's ID is copied before UseItem consumes one unit of the
							// unique item.
							usedItemID = itemInfo.nItemID;

							itemMgr.UseItem(uItemID, 1);
						}
					}
				}

				// update itemCount
				{
					// Each entry updates a card's remaining count from a byte; entries whose card
					// cannot be found are skipped.
					int nItemCntCount = reader.ReadByte();
					for(int i = 0; i < nItemCntCount; ++i)
					{
						int uniqueID = reader.ReadInt32();
						int nSeasonLeftCount = reader.ReadByte();

						PlayerBase pItem = Manage.Utility.FindPlayerCard(uniqueID);
						// 올스타 선수를 임시로 생성하는 경우 pItem 이 null 일 수 있음
						if(pItem != null)
						{
							pItem.remainRecharter = nSeasonLeftCount;
						}
					}
				}
				
				// loader
				Match.DataLoader mLoader = new Match.DataLoader();

				// Both teams must already exist in the match manager; if either is missing the
				// method returns Result(0, 1001) after the item updates have been applied.
				Match.TeamInfo awayTeam = mgr.teamMgr.awayTeam;
				Match.TeamInfo homeTeam = mgr.teamMgr.homeTeam;
				if(awayTeam == null || homeTeam == null)
				{
					return new Result(0, 1001);
				}

				// Game number, team names, decks and country codes come from the existing match
				// teams rather than from the packet.
				mLoader.gameNo = mgr.gameNo;
				mLoader.gameRule = Match.GameRule.Normal;
				mLoader.gameLevel = Season.Utility.GetSeasonDifficultAISensitive(seasonMgr.seasonLevel);
				mLoader.gameInning = Season.Utility.gamePlayInning;
				mLoader.playStyle =seasonMgr.playStyle;
				mLoader.passInning=seasonMgr.passInning;
				// 포스트시즌 홈 팀의 홈 구장을 쓴다
				mLoader.stadiumID = Season.Utility.GetSeasonMatchStadiumID(homeTeam.teamID);
				mLoader.isWithDH = Manage.Utility.IsWithDHFromTeamID(homeTeam.teamID);
				mLoader.isAllStar = false;

				// User ID is set to the team ID, as in the game-load path.
				mLoader.awayTeamData.userID = awayTeam.teamID; // fix
				mLoader.awayTeamData.teamID = awayTeam.teamID;
				mLoader.awayTeamData.teamName = awayTeam.teamName;
				mLoader.awayTeamData.isUserTeam = awayTeam.isUserTeam;
				mLoader.awayTeamData.countryCode = awayTeam.countryCode;
				mLoader.awayTeamData.teamDeckIDs = awayTeam.teamDeckIDs;
				// Each side's starter byte is read right after that side's fields are copied, away
				// first.
				mLoader.awayTeamData.starter = reader.ReadByte();

				mLoader.homeTeamData.userID = homeTeam.teamID; // fix
				mLoader.homeTeamData.teamID = homeTeam.teamID;
				mLoader.homeTeamData.teamName = homeTeam.teamName;
				mLoader.homeTeamData.isUserTeam = homeTeam.isUserTeam;
				mLoader.homeTeamData.countryCode = homeTeam.countryCode;
				mLoader.homeTeamData.teamDeckIDs = homeTeam.teamDeckIDs;
				mLoader.homeTeamData.starter = reader.ReadByte();

				// player.list
				OnRead_A_SEASON_ONGAME_P_LIST(reader, out mLoader.awayTeamData.players);
				OnRead_A_SEASON_ONGAME_P_LIST(reader, out mLoader.homeTeamData.players);
				// player.stat
				OnRead_A_SEASON_ONGAME_P_STAT(reader, ref mLoader.awayTeamData.players);
				OnRead_A_SEASON_ONGAME_P_STAT(reader, ref mLoader.homeTeamData.players);

				// synergy
				OnRead_A_SEASON_ONGAME_SYNERGY(reader, ref mLoader.awayTeamData.synergyIDs);
				OnRead_A_SEASON_ONGAME_SYNERGY(reader, ref mLoader.homeTeamData.synergyIDs);

				// uniform
				{
					OnRead_A_SEASON_ONGAME_UNIFORM(reader, ref mLoader.awayTeamData);
					OnRead_A_SEASON_ONGAME_UNIFORM(reader, ref mLoader.homeTeamData);
				}

				// apply
				if(mLoader.ApplyMatchData(mgr) == false)
				{
					// Returns Result(0, 1002) when ApplyMatchData fails, and no record building is
					// done.
					return new Result(0, 1002);
				}

				// Record ranking and season record building run only for non-quick play, after the
				// match data is applied.
				if(mgr.isQuickPlay == false)
				{
					if(Season.Utility.BuildPlayerRecRankInfo(mgr, FieldType.Away) == false
					|| Season.Utility.BuildPlayerRecRankInfo(mgr, FieldType.Home) == false)
					{
						Debug.LogError("!!!--ERROR--!!!");
						Debug.Break();
					}

					// 시즌 기록 갱신
					if( Season.Utility.BuildSeasonPlayerRecords(mgr, FieldType.Away) == false
					|| Season.Utility.BuildSeasonPlayerRecords(mgr, FieldType.Home) == false)
					{
						Debug.LogError("!!!--ERROR--!!!");
						Debug.Break();
					}
				}

				// Logs the round number and series from seasonMgr once the match is set up.
				Debug.LogFormat("#Network : Season PS MatchStart {0} {1}", seasonMgr.roundNumber, seasonMgr.seriesType);
			}

			return new Result(result);
		}
	}
}
