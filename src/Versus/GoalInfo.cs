/*
 * Tracks weekly versus goals for one mode. GoalManager builds a list of GoalInfo from goal data
 * looked up by id. Each GoalInfo's Refresh reads a VersusInfo, turns the goal type into one number
 * and tests it against the goal's terms. Team win and streak goals read the rate counters, and
 * team stat goals read the team's combined batter or pitcher record. Player goals count how many
 * individual batters or pitchers meet the terms. ConvertBy maps the goal type to a record kind,
 * and an overloaded GetRecordValue turns that kind into an integer, so averages are scaled to
 * whole numbers.
 */
namespace Versus
{
	public class GoalInfo	{
		/// <summary>
		/// Starts the goal at value 0 and unmet, so Refresh must run before userValue or isSatisfy
		/// mean anything.
		/// </summary>
		public GoalInfo(VersusWeeklyGoalData data)
		{
			goalData = data;
			userValue = 0;
			isSatisfy = false;
		}

		/// <summary>
		/// Restores a goal from a stored id, value and result exactly as given, without recomputing
		/// them; the goal data is looked up with Utility.GetWeeklyGoalData.
		/// </summary>
		public GoalInfo(int gID, int uValue, bool isResult)
		{
			goalData = Utility.GetWeeklyGoalData(gID);
			userValue = uValue;
			isSatisfy = isResult;
		}

		public VersusWeeklyGoalData goalData {get; private set;}	//^ goalData
		public int userValue {get; private set;}					//^ 이번주 우리팀 스테이터스
		public bool isSatisfy {get; private set;}					//^ 현재 달성한 목표인지

		/// <summary>
		/// The order matters: userValue is computed first and then tested with goalTerms.IsSatisfy,
		/// so isSatisfy always matches the value just read.
		/// </summary>
		public void Refresh(VersusInfo vsInfo)
		{
			userValue = GetUserValue(vsInfo);
			isSatisfy = goalData.goalTerms.IsSatisfy(userValue);
		}

		private int GetUserValue(VersusInfo vsInfo)
		{
			switch(goalData.goalType)
			{
				case GoalType.Team_WIN:
					return vsInfo.winCount;

				case GoalType.Team_Winning:
					return vsInfo.maxSuccessiveCount;

				case GoalType.Team_AVG:
				case GoalType.Team_HIT:
				case GoalType.Team_HR:
				case GoalType.Team_RBI:
				case GoalType.Team_RUN:
					// When there are no user records yet, team stat goals read 0 instead of
					// touching a null record.
					return (vsInfo.userRecords != null) ? GetRecordValue(ConvertBy(goalData.goalType), vsInfo.userRecords.GetTeamBatterRecord()) : 0;

				case GoalType.Team_ERA:
				case GoalType.Team_SAVE:
				case GoalType.Team_P_HIT:
				case GoalType.Team_P_HR:
				case GoalType.Team_SO:
					return (vsInfo.userRecords != null) ? GetRecordValue(ConvertBy(goalData.goalType), vsInfo.userRecords.GetTeamPitcherRecord()) : 0;

				case GoalType.B_AVG:
				case GoalType.B_HIT:
				case GoalType.B_HR:
				case GoalType.B_RBI:
				case GoalType.B_SB:
					// Player goals return a count of players, not a stat: with three batters at 2,
					// 0 and 5 homeruns, where IsSatisfyValue passes 2 and 5 but not 0, the value
					// is 2.
					return (vsInfo.userRecords != null) ? GetPlayerCount(ConvertBy(goalData.goalType), vsInfo.userRecords.batterRecords) : 0;

				case GoalType.P_WIN:
				case GoalType.P_SAVE:
				case GoalType.P_IP:
				case GoalType.P_SO:
				case GoalType.P_HOLD:
					return (vsInfo.userRecords != null) ? GetPlayerCount(ConvertBy(goalData.goalType), vsInfo.userRecords.pitcherRecords) : 0;

				// Any goal type not listed logs an error, pauses the editor through Debug.Break
				// and yields 0.
				default:
					UnityEngine.Debug.LogErrorFormat("[VERSUS] goal type error : {0}", goalData.goalType.ToString());
					UnityEngine.Debug.Break();
					return 0;
			}
		}

		/// <summary>
		/// Team_ and B_ or P_ goals for the same stat share one record kind. Whether the team or
		/// each player is measured is decided in GetUserValue by which record it reads. Unmapped
		/// types give None, which GetRecordValue reports as an error.
		/// </summary>
		private UnitEnum.PlayerRecord ConvertBy(GoalType type)
		{
			switch(type)
			{
				//Team
				case GoalType.Team_AVG:			return UnitEnum.PlayerRecord.B_AVG;
				case GoalType.Team_HIT:			return UnitEnum.PlayerRecord.B_HIT;
				case GoalType.Team_HR:			return UnitEnum.PlayerRecord.B_Homerun;
				case GoalType.Team_RBI:			return UnitEnum.PlayerRecord.B_RBI;
				case GoalType.Team_RUN:			return UnitEnum.PlayerRecord.B_Runs;

				case GoalType.Team_ERA:			return UnitEnum.PlayerRecord.P_ERA;
				case GoalType.Team_SAVE:		return UnitEnum.PlayerRecord.P_Save;
				case GoalType.Team_P_HIT:		return UnitEnum.PlayerRecord.P_PHit;
				case GoalType.Team_P_HR:		return UnitEnum.PlayerRecord.P_PHomerun;
				case GoalType.Team_SO:			return UnitEnum.PlayerRecord.P_PStrikeOut;

				//Batter
				case GoalType.B_AVG:			return UnitEnum.PlayerRecord.B_AVG;
				case GoalType.B_HIT:			return UnitEnum.PlayerRecord.B_HIT;
				case GoalType.B_HR:				return UnitEnum.PlayerRecord.B_Homerun;
				case GoalType.B_RBI:			return UnitEnum.PlayerRecord.B_RBI;
				case GoalType.B_SB:				return UnitEnum.PlayerRecord.B_StealSuccess;

				//Pitcher
				case GoalType.P_WIN:			return UnitEnum.PlayerRecord.P_Win;
				case GoalType.P_SAVE:			return UnitEnum.PlayerRecord.P_Save;
				case GoalType.P_IP:				return UnitEnum.PlayerRecord.P_Inning;
				case GoalType.P_SO:				return UnitEnum.PlayerRecord.P_PStrikeOut;
				case GoalType.P_HOLD:			return UnitEnum.PlayerRecord.P_Hold;
			}

			return UnitEnum.PlayerRecord.None;
		}

		private int GetRecordValue(UnitEnum.PlayerRecord type, BatterRecord record)
		{
			switch(type)
			{
				// The average is scaled by 1000 and truncated to fit an int, so .3125 becomes 312.
				case UnitEnum.PlayerRecord.B_AVG:				return (int)(record.AVG * 1000);
				case UnitEnum.PlayerRecord.B_HIT:				return (int)record.HIT;
				case UnitEnum.PlayerRecord.B_Homerun:			return record.GetRecord(BatterRecord.Type.Homerun);
				case UnitEnum.PlayerRecord.B_RBI:				return record.GetRecord(BatterRecord.Type.RBI);
				case UnitEnum.PlayerRecord.B_Runs:				return record.GetRecord(BatterRecord.Type.Runs);
				case UnitEnum.PlayerRecord.B_StealSuccess:		return record.GetRecord(BatterRecord.Type.StealSuccess);
			}

			// Reached for record kinds this overload does not handle, including pitcher kinds and
			// None. The error prints the goal type, not the record kind.
			UnityEngine.Debug.LogErrorFormat("[VERSUS] record type error : {0}", goalData.goalType.ToString());
			UnityEngine.Debug.Break();
			return 0;
		}

		private int GetRecordValue(UnitEnum.PlayerRecord type, PitcherRecord record)
		{
			switch(type)
			{
				// ERA is scaled by 100 and truncated, so 3.456 becomes 345.
				case UnitEnum.PlayerRecord.P_ERA:				return (int)(record.ERA * 100);
				case UnitEnum.PlayerRecord.P_Win:				return record.GetRecord(PitcherRecord.Type.Win);
				case UnitEnum.PlayerRecord.P_Save:				return record.GetRecord(PitcherRecord.Type.Save);
				case UnitEnum.PlayerRecord.P_PHit:				return record.GetRecord(PitcherRecord.Type.PHit);
				case UnitEnum.PlayerRecord.P_PHomerun:			return record.GetRecord(PitcherRecord.Type.PHomerun);
				case UnitEnum.PlayerRecord.P_PStrikeOut:		return record.GetRecord(PitcherRecord.Type.PStrikeOut);
				case UnitEnum.PlayerRecord.P_Hold:				return record.GetRecord(PitcherRecord.Type.Hold);
				case UnitEnum.PlayerRecord.P_Inning:			return (ushort)record.Inning;
			}

			UnityEngine.Debug.LogErrorFormat("[VERSUS] record type error : {0}", goalData.goalType.ToString());
			UnityEngine.Debug.Break();
			return 0;
		}

		private int GetPlayerCount(UnitEnum.PlayerRecord type, System.Collections.Generic.List<BatterRecord> records)
		{
			int result = 0;

			foreach(var record in records) {
				// Each player's value reaches IsSatisfyValue already scaled in the same way as the
				// team value, so an average arrives as 312.
				int userValue = GetRecordValue(type, record);
				if (goalData.goalTerms.IsSatisfyValue(userValue)) {
					result++;
				}
			}

			return result;
		}

		private int GetPlayerCount(UnitEnum.PlayerRecord type, System.Collections.Generic.List<PitcherRecord> records)
		{
			int result = 0;

			foreach(var record in records)
			{
				int userValue = GetRecordValue(type, record);
				if (goalData.goalTerms.IsSatisfyValue(userValue)) {
					result++;
				}
			}

			return result;
		}
	}


	public class GoalManager
	{
		public GoalManager(int count)
		{
			// The count only presizes the list; more goals can still be added.
			goals = new System.Collections.Generic.List<GoalInfo>(count);
		}


		//! [property]
		public System.Collections.Generic.List<GoalInfo>	goals { get; private set; }
		/// <summary>
		/// True once at least one goal is present.
		/// </summary>
		public bool		isValid { get { return (0 < goals.Count) ? true : false; } }


		//! [public] func
		public void Add(int uID)
		{
			// Ids with no goal data are skipped without an error. Duplicates are not checked, so
			// the same id can be added twice.
			VersusWeeklyGoalData goalData = Utility.GetWeeklyGoalData(uID);
			if (goalData != null) {
				goals.Add(new GoalInfo(goalData));
			}
		}

		public void Remove(int uID)
		{
			foreach(var goal in goals)
			{
				if (goal.goalData.uID == uID) {
					// The break is required, because continuing a foreach after removing from its
					// list would throw. Only the first goal with the id is removed.
					goals.Remove(goal);
					break;
				}
			}
		}

		public void Cleanup()
		{
			goals.Clear();
		}
	}
}
