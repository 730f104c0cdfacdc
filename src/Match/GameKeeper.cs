/*
 * Tracks per-team batter, pitcher and streak records and pitcher stamina during a match, and gives
 * read-only access to live game state held by a GameManager. GameKeeper owns one TeamKeepData per
 * side, keyed by the user codes the manager's teams hold at construction. Record calls are routed
 * to the matching team by user ID and dropped when neither team matches; inside a team each list
 * is an upsert keyed by player and record type. Static delegate hooks let outside code handle
 * outgoing messages, and each OnSend wrapper returns false when its hook is unset. Clear drops the
 * manager, the team data and every hook.
 */
namespace Match
{
    /// <summary>
    /// Pairs a player ID with one integer stat; TeamKeepData uses it for pitcher stamina, and both
    /// fields default to zero.
    /// </summary>
    public class xPlayerValue
    {
        public int playerID { get; set; }
        public int statValue { get; set; }
        public xPlayerValue(int pID = 0, int value = 0)
        {
            playerID = pID;
            statValue = value;
        }
    }

	/// <summary>
	/// Holds one side's records for the current game; the constructor capacities are only initial
	/// sizes, and the lists grow past them.
	/// </summary>
	public class TeamKeepData
	{
		public int userID { get; private set; }

		public System.Collections.Generic.List<xPlayerRecord> batterRecords { get; private set; }
		public System.Collections.Generic.List<xPlayerRecord> pitcherRecords { get; private set; }
		public System.Collections.Generic.List<xStreakRecord> streakRecords { get; private set; }
		public System.Collections.Generic.List<xPlayerValue> pitcherStamina { get; private set; }

		public TeamKeepData(int tID)
		{
			userID = tID;
			batterRecords = new System.Collections.Generic.List<xPlayerRecord>(18);
			pitcherRecords = new System.Collections.Generic.List<xPlayerRecord>(18);
			streakRecords = new System.Collections.Generic.List<xStreakRecord>(10);
			pitcherStamina = new System.Collections.Generic.List<xPlayerValue>(7);
		}

		public void Reset()
		{
			batterRecords.Clear();
			pitcherRecords.Clear();
			streakRecords.Clear();
			pitcherStamina.Clear();
		}

		/// <summary>
		/// Replaces rather than accumulates: a linear search finds an entry with the same player
		/// and type and overwrites its value. Calling it for player 5 with value 3, then again with
		/// 7, leaves one entry holding 7.
		/// </summary>
		public void AddRecord(int playerID, BatterRecord.Type type, int value)
		{
			for (int i = 0; i < batterRecords.Count; i++)
			{
				if (batterRecords[i].playerID == playerID && batterRecords[i].recordType == (int)type)
				{
					batterRecords[i].recordValue = value;
					return;
				}
			}

			batterRecords.Add(new xPlayerRecord(playerID, (int)type, value));
		}

		public void AddRecord(int playerID, PitcherRecord.Type type, int value)
		{
			for (int i = 0; i < pitcherRecords.Count; i++)
			{
				if (pitcherRecords[i].playerID == playerID && pitcherRecords[i].recordType == (int)type)
				{
					pitcherRecords[i].recordValue = value;
					return;
				}
			}

			pitcherRecords.Add(new xPlayerRecord(playerID, (int)type, value));
		}

		/// <summary>
		/// Same upsert as the batter overload, but the stored streak value is reassigned whole.
		/// </summary>
		public void AddRecord(int playerID, StreakRecord.Type type, StreakRecord.Value value)
		{
			for (int i = 0; i < streakRecords.Count; i++)
			{
				if (streakRecords[i].playerID == playerID && streakRecords[i].recordType == (int)type)
				{
					streakRecords[i].recordValue = value;
					return;
				}
			}

			streakRecords.Add(new xStreakRecord(playerID, (int)type, value));
		}

		/// <summary>
		/// Keyed by player only, so each pitcher has at most one stamina entry, holding the latest
		/// value.
		/// </summary>
		public void AddPitcherStamina(int playerID, int value)
		{
			for (int i = 0; i < pitcherStamina.Count; i++)
			{
				if (pitcherStamina[i].playerID == playerID)
				{
					pitcherStamina[i].statValue = value;
					return;
				}
			}

			pitcherStamina.Add(new xPlayerValue(playerID, value));
		}
	}

	public class GameKeeper
	{
		public delegate bool dgOnSend ();
		/// <summary>
		/// Static, so shared by every GameKeeper; Clear nulls them all.
		/// </summary>
		public static dgOnSend onSendTurnEnd								= null;
		public static dgOnSend onSendGameEnd								= null;
        public delegate bool dgOnSendPlayerChange(bool isAway, System.Collections.Generic.List<ChangeData> changeList);
        public static dgOnSendPlayerChange onSendPlayerChange               = null;
        public static dgOnSend onSendInningChange					        = null;

		public delegate bool dgOnSendPlayType (PlayType type);
		public static dgOnSendPlayType onSendPlayType						= null;

		// 홈런 더비
		public static dgOnSend onSendHrDerbyMatchStart						= null;
		public delegate bool dgOnSendHrDerbyThrow (int remainSecond, int concentrate);
		public static dgOnSendHrDerbyThrow onSendHrDerbyThrow				= null;
		public delegate bool dgOnSendHrDerbyHitResult (bool isHome, int remainSecond, int concentrate, float distance, int homerunCount);
		public static dgOnSendHrDerbyHitResult onSendHrDerbyHitResult		= null;
		public static dgOnSend onSendHrDerbyMatchEnd						= null;

		// 홈런 모드
		public delegate bool dgOnSendHrModeData (int point, bool isHomerun, int combo, int distance);
		public static dgOnSendHrModeData onSendHrModeData					= null;



		public GameManager gameMgr { get; private set; }
		public int gameNo { get { return Instance.dataMgr.gameNo; } }

		public TeamKeepData awayTeamData { get; private set; }
		public TeamKeepData homeTeamData { get; private set; }
		/// <summary>
		/// Picks home when the home team is flagged as the user team and away in every other case,
		/// including when neither side is flagged.
		/// </summary>
		public TeamKeepData userTeamData { get { return gameMgr.homeTeam.teamInfo.isUserTeam ? homeTeamData : awayTeamData;} }

		public int playInning { get { return gameMgr.gameInfo.inning; } }
		public InningType playInningType { get { return gameMgr.gameInfo.inningType; } }
		public int playInningScore { get { return gameMgr.gameInfo.inningScore; } }
		public int awayTeamScore { get { return gameMgr.gameInfo.awayScore; } }
		public int homeTeamScore { get { return gameMgr.gameInfo.homeScore; } }
		public int outCount { get { return gameMgr.gameInfo.outCount; } }
		public int ballCount { get { return gameMgr.gameInfo.ballCount; } }
		public int strikeCount { get { return gameMgr.gameInfo.strikeCount; } }
		/// <summary>
		/// Reads the pitcher of whichever team is currently defending, so the same property reports
		/// a different team's pitcher after each half inning.
		/// </summary>
		public int pitcherStamina { get { return (int)gameMgr.defenseTeam.pitcher.playerBase.staminaValue; } }
		public int pitchCount { get { return gameMgr.defenseTeam.pitcher.playerBase.pitchCount; } }
		/// <summary>
		/// Batting order position of the team currently attacking.
		/// </summary>
		public int batterIndex { get { return gameMgr.attackTeam.curBattingOrder; } }

		public xRunnerData runner_01Base { get { return GetRunnerData(E_PLAYER_POSITION.ePP_RUNNER_1B); } }
		public xRunnerData runner_02Base { get { return GetRunnerData(E_PLAYER_POSITION.ePP_RUNNER_2B); } }
		public xRunnerData runner_03Base { get { return GetRunnerData(E_PLAYER_POSITION.ePP_RUNNER_3B); } }

		public int winPitcherID { get { return gameMgr.gameRecorder.winPitcherUID; } }
		public int losePitcherID { get { return gameMgr.gameRecorder.losePitcherUID; } }
		public int savePitcherID { get { return gameMgr.gameRecorder.savePitcherUID; } }

		/// <summary>
		/// Offset into gameSituation marking where this keeper's view begins; Reset and ResetSimul
		/// set it to the current count. If the count is 12 at reset and later reaches 15,
		/// situationCount is 3 and GetSituation(0..2) reads entries 12 to 14.
		/// </summary>
		private int situationIndex { get; set; }
		/// <summary>
		/// The Max keeps the count at zero if the situation list becomes shorter than the saved
		/// offset.
		/// </summary>
		public int situationCount { get { return UnityEngine.Mathf.Max(0, gameMgr.gameSituation.count - situationIndex); } }



		public GameKeeper (GameManager gMgr)
		{
			gameMgr = gMgr;
			// Team user IDs are captured once here; GetTeam compares against these stored values.
			awayTeamData = new TeamKeepData(gameMgr.awayTeam.teamInfo.userCode);
			homeTeamData = new TeamKeepData(gameMgr.homeTeam.teamInfo.userCode);
		}

		/// <summary>
		/// Clears both teams' records and restarts the situation window.
		/// </summary>
		public void Reset()
		{
			awayTeamData.Reset();
			homeTeamData.Reset();
			situationIndex = gameMgr.gameSituation.count;
		}

		/// <summary>
		/// Restarts only the situation window, leaving the team records in place.
		/// </summary>
		public void ResetSimul()
		{
			situationIndex = gameMgr.gameSituation.count;
		}

		public void Clear()
		{
			gameMgr = null;

			awayTeamData = null;
			homeTeamData = null;

			situationIndex = 0;

			onSendTurnEnd = null;
			onSendGameEnd = null;
			onSendPlayerChange = null;
			onSendInningChange = null;
			onSendPlayType = null;

			onSendHrDerbyMatchStart = null;
			onSendHrDerbyThrow = null;
			onSendHrDerbyHitResult = null;
			onSendHrDerbyMatchEnd = null;

			onSendHrModeData = null;

			// The static pause flag is reset too, so a paused inning change does not carry over.
			isPauseInningChange = false;
		}



		/**
			internal functions.
		 */
		private TeamKeepData GetTeam (int userID)
		{
			// Away is checked first, so if both teams share a user code every record goes to the
			// away team; null means no match.
			if (awayTeamData.userID == userID)
			{
				return awayTeamData;
			}
			else if (homeTeamData.userID == userID)
			{
				return homeTeamData;
			}

			return null;
		}

		public void AddRecord (int userID, int playerID, BatterRecord.Type type, int value)
		{
			TeamKeepData data = GetTeam(userID);
			// An unknown user ID is ignored without any log.
			if (data != null)
			{
				data.AddRecord(playerID, type, value);
			}
		}

		public void AddRecord (int userID, int playerID, PitcherRecord.Type type, int value)
		{
			TeamKeepData data = GetTeam(userID);
			if (data != null)
			{
				data.AddRecord(playerID, type, value);
			}
		}

		public void AddRecord (int userID, int playerID, StreakRecord.Type type, StreakRecord.Value value)
		{
			TeamKeepData data = GetTeam(userID);
			if (data != null)
			{
				data.AddRecord(playerID, type, value);
			}
		}

		public void AddPitcherStamina (int userID, int playerID, int value)
		{
			TeamKeepData data = GetTeam(userID);
			if (data != null)
			{
				data.AddPitcherStamina(playerID, value);
			}
		}

		/// <summary>
		/// Builds runner data from the player at the base and the pitcher recorded as that runner's
		/// opponent.
		/// </summary>
		public xRunnerData GetRunnerData (E_PLAYER_POSITION pos)
		{
			Player player = gameMgr.playerMgr.GetPlayer(pos);
			if (player != null)
			{
				if (player.recorder != null && player.recorder.opponentPitcher != null)
				{
					return new xRunnerData(player.playerID, player.recorder.opponentPitcher.playerUID);
				}
				else
				{
					// A runner without a recorder or opponent pitcher is logged and falls through
					// to the empty result below.
					UnityEngine.Debug.LogErrorFormat("[MATCH] runner({0}:{1}) data error!", pos.ToString(), player.playerID);
				}
			}

			// Also returned when no player occupies the base, so callers see IDs of zero for an
			// empty base.
			return new xRunnerData(0, 0);
		}



		public GameSituationInfo GetSituation (int index)
		{
			// Index is relative to the offset saved at reset; callers should keep it below
			// situationCount, since no range check is done here.
			return gameMgr.gameSituation[situationIndex + index];
		}



		public void LOG_GameTurnEnd ()
		{
		}

		public void LOG_GameInningChange ()
		{
		}

		public void LOG_GameRecords ()
		{
		}

		public void LOG_TeamRecords (FieldType type, TeamKeepData teamData)
		{
		}

		public void LOG_GameSituations ()
		{
		}



		/**
 			send protocol function.
		 */
		public static bool OnSend_INGAME_TURNEND()
		{
			// Returns the handler's own result when one is registered, and false otherwise; the
			// other OnSend wrappers follow the same pattern.
			return onSendTurnEnd != null ? onSendTurnEnd() : false;
		}

		public static bool OnSend_INGAME_GAMEEND()
		{
			return onSendGameEnd != null ? onSendGameEnd() : false;
		}

        public static bool OnSend_INGAME_PLAYER_CHANGE(bool isAway, System.Collections.Generic.List<ChangeData> changeList)
        {
            return onSendPlayerChange != null ? onSendPlayerChange(isAway, changeList) : false;
        }

        /// <summary>
        /// Holds the latest inning-change handler result and stays set until UnPauseInningChange or
        /// Clear, letting the match flow poll it with IsPauseInningChange.
        /// </summary>
        private static bool isPauseInningChange = false;
		public static bool OnSend_INGAME_INNING_CHANGE()
		{
            // With no handler registered the flag becomes false, so the inning change does not
            // pause.
            isPauseInningChange = onSendInningChange != null ? onSendInningChange() : false;
            return isPauseInningChange;
		}

		public static bool OnSend_INGAME_PLAYTYPE (PlayType type)
		{
			return onSendPlayType != null ? onSendPlayType(type) : false;
		}

		public static bool OnSend_R_SEASON_HRDERBY_MATCHSTART()
		{
			return onSendHrDerbyMatchStart != null ? onSendHrDerbyMatchStart() : false;
		}

		public static bool OnSend_N_SEASON_HRDERBY_THROW (int remainSecond, int concentrate)
		{
			return onSendHrDerbyThrow != null ? onSendHrDerbyThrow(remainSecond, concentrate) : false;
		}

		public static bool OnSend_N_SEASON_HRDERBY_HITRESULT (bool isHome, int remainSecond, int concentrate, float distance, int homerunCount)
		{
			// All five derby hit values are forwarded unchanged to the handler.
			return onSendHrDerbyHitResult != null ? onSendHrDerbyHitResult(isHome, remainSecond, concentrate, distance, homerunCount) : false;
		}

		public static bool OnSend_R_SEASON_HRDERBY_MATCHEND()
		{
			return onSendHrDerbyMatchEnd != null ? onSendHrDerbyMatchEnd() : false;
		}

		public static bool OnSend_N_HOMERUNMODE_DATA (int point, bool isHomerun, int combo, int distance)
		{
			return onSendHrModeData != null ? onSendHrModeData(point, isHomerun, combo, distance) : false;
		}

		public static bool IsPauseInningChange()
		{
			// Does not call the handler again; it reports the value stored by the last
			// inning-change send.
			return isPauseInningChange;
		}

		public static void UnPauseInningChange()
		{
			// Releases the pause without touching the inning-change handler.
			isPauseInningChange = false;
		}
	}
}
