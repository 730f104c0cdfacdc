/*
 * Evaluates skill trigger conditions against live match state and re-applies skills to the players
 * on the field. RefreshGamePlayers visits the current batter, any runners on first, second and
 * third, and every defender. Each one goes to RefreshPlayerSkill, which resets the player's skill
 * status and hands this object to the player's skill caster so it can call IsSatisfySituation.
 * IsSatisfySituation first filters by player role, then dispatches on the skill's terms type to
 * one predicate, with termsValue serving as its inning, margin, count, order, year or team number.
 * Nothing is cached: every check re-reads state through Instance, so Instance must already be
 * initialized.
 */
using UnityEngine;


namespace Match
{
	public class SkillCasting
	{
		/// <summary>
		/// These accessors read through Instance on every use, so they always reflect the game
		/// manager that is current.
		/// </summary>
		DataManager		dMgr			{ get { return Instance.dataMgr; } }
		GameManager		gMgr			{ get { return Instance.gameMgr; } }
		GameInfo		gInfo			{ get { return gMgr.gameInfo; } }
		/// <summary>
		/// A runner flag is true when the player manager returns a player for that base slot.
		/// </summary>
		bool			isRunner01B		{ get { return (gMgr.playerMgr.GetPlayer (E_PLAYER_POSITION.ePP_RUNNER_1B) != null) ? true : false; } }
		bool			isRunner02B		{ get { return (gMgr.playerMgr.GetPlayer (E_PLAYER_POSITION.ePP_RUNNER_2B) != null) ? true : false; } }
		bool			isRunner03B		{ get { return (gMgr.playerMgr.GetPlayer (E_PLAYER_POSITION.ePP_RUNNER_3B) != null) ? true : false; } }


		/// <summary>
		/// Empty bases come back as null players, and RefreshPlayerSkill skips those.
		/// </summary>
		public void RefreshGamePlayers()
		{
			RefreshPlayerSkill (gMgr.attackTeam.curBatter);
			RefreshPlayerSkill (gMgr.playerMgr.GetPlayer (E_PLAYER_POSITION.ePP_RUNNER_1B));
			RefreshPlayerSkill (gMgr.playerMgr.GetPlayer (E_PLAYER_POSITION.ePP_RUNNER_2B));
			RefreshPlayerSkill (gMgr.playerMgr.GetPlayer (E_PLAYER_POSITION.ePP_RUNNER_3B));

			foreach (var kvp in gMgr.defenseTeam.defender)
				RefreshPlayerSkill (kvp.Value);
		}

		/// <summary>
		/// Players without a skill caster are left untouched, including their skill status.
		/// </summary>
		public void RefreshPlayerSkill(Player player)
		{
			if (player == null || player.skillCaster == null)
				return;


			bool isRefresh = false;

			// playerBase의 스킬스테이터스 초기화
			player.playerBase.skillStatus.Reset ();

			// playerBase에 스킬 적용
			if (player.skillCaster.ApplyTo (player, this))
				isRefresh = true;
			
			// playerStatus 리프레시
			if (isRefresh == true)
				player.playerStatus.RefreshStatus ();
		}

		/// <summary>
		/// A null skill or null player gives false. The role filter runs before any terms check, so
		/// a skill whose situation excludes the player's role fails whatever its terms are.
		/// </summary>
		public bool IsSatisfySituation(SkillData skill, Player player)
		{
			if (skill == null || player == null)
				return false;

			// 스킬 발동 조건, 플레이어 롤이 맞지 않으면 return false
			if (CheckPlayerRole (skill, player) == false)
				return false;


			switch (skill.termsType)
			{
				// 공통 조건
				case SkillTermsType.eTerms_FirstStageInning:			return IsSatisfy_FirstStageInning ();
				case SkillTermsType.eTerms_MiddleStageInning:			return IsSatisfy_MiddleStageInning ();
				case SkillTermsType.eTerms_LastStageInning:				return IsSatisfy_LastStageInning ();
				case SkillTermsType.eTerms_OverStageInning:				return IsSatisfy_OverStageInning ();
				case SkillTermsType.eTerms_NowInningCheck:				return IsSatisfy_NowInningCheck (skill.termsValue);
				case SkillTermsType.eTerms_Lose:						return IsSatisfy_Lose (player);
				case SkillTermsType.eTerms_Draw:						return IsSatisfy_Draw (player);
				case SkillTermsType.eTerms_Win:							return IsSatisfy_Win (player);
				case SkillTermsType.eTerms_LoseRunCountCheck:			return IsSatisfy_LoseRunCountCheck (skill.termsValue, player);
				case SkillTermsType.eTerms_WinRunCountCheck:			return IsSatisfy_WinRunCountCheck (skill.termsValue, player);
				case SkillTermsType.eTerms_NoRunner:					return IsSatisfy_NoRunner ();
				case SkillTermsType.eTerms_ScoringRunner:				return IsSatisfy_ScoringRunner ();
				case SkillTermsType.eTerms_1BaseRunner:					return IsSatisfy_1BaseRunner ();
				case SkillTermsType.eTerms_2BaseRunner:					return IsSatisfy_2BaseRunner ();
				case SkillTermsType.eTerms_3BaseRunner:					return IsSatisfy_3BaseRunner ();
				case SkillTermsType.eTerms_FullBaseRunner:				return IsSatisfy_FullBaseRunner ();
				case SkillTermsType.eTerms_Infielder:					return IsSatisfy_Infielder (player);
				case SkillTermsType.eTerms_Outfielder:					return IsSatisfy_Outfielder (player);
				case SkillTermsType.eTerms_StartingPitcher:				return IsSatisfy_StartingPitcher (player);
				case SkillTermsType.eTerms_MiddleRelief:				return IsSatisfy_MiddleRelief (player);
				case SkillTermsType.eTerms_Closer:						return IsSatisfy_Closer (player);
				case SkillTermsType.eTerms_0Out:						return IsSatisfy_0Out ();
				case SkillTermsType.eTerms_1Out:						return IsSatisfy_1Out ();
				case SkillTermsType.eTerms_2Out:						return IsSatisfy_2Out ();
				case SkillTermsType.eTerms_NoCount:						return IsSatisfy_NoCount ();
				case SkillTermsType.eTerms_2Strike:						return IsSatisfy_2Strike ();
				case SkillTermsType.eTerms_3Ball:						return IsSatisfy_3Ball ();
				case SkillTermsType.eTerms_FullCount:					return IsSatisfy_FullCount ();
				case SkillTermsType.eTerms_PAInStrikeOut:				return IsSatisfy_PAInStrikeOut (player);
				case SkillTermsType.eTerms_PAInHBB:						return IsSatisfy_PAInHBB (player);
				case SkillTermsType.eTerms_PAInHit:						return IsSatisfy_PAInHit (player);
				case SkillTermsType.eTerms_PAIn2BaseHit:				return IsSatisfy_PAIn2BaseHit (player);
				case SkillTermsType.eTerms_PAIn3BaseHit:				return IsSatisfy_PAIn3BaseHit (player);
				case SkillTermsType.eTerms_PAInHomeRun:					return IsSatisfy_PAInHomeRun (player);
				case SkillTermsType.eTerms_Before3PAOut:				return IsSatisfy_Before3PAOut (player);
				case SkillTermsType.eTerms_Before3PAHit:				return IsSatisfy_Before3PAHit (player);
				case SkillTermsType.eTerms_NoRecord:					return IsSatisfy_NoRecord (player);
				case SkillTermsType.eTerms_VsRightPitcher:				return IsSatisfy_VsRightPitcher (player);
				case SkillTermsType.eTerms_VsLeftPitcher:				return IsSatisfy_VsLeftPitcher (player);

				// 투수 스킬 조건
				case SkillTermsType.eTerms_BeforePAPSO:					return IsSatisfy_BeforePAPSO (player);
				case SkillTermsType.eTerms_SOUpCountCheck:				return IsSatisfy_SOUpCountCheck (skill.termsValue, player);
				case SkillTermsType.eTerms_BeforePABB_PHBB:				return IsSatisfy_BeforePABB_PHBB (player);
				case SkillTermsType.eTerms_BB_HBPDownCountCheck:		return IsSatisfy_BB_HBPDownCountCheck (skill.termsValue, player);
				case SkillTermsType.eTerms_BeforePAPHit:				return IsSatisfy_BeforePAPHit (player);
				case SkillTermsType.eTerms_HitDownCountCheck:			return IsSatisfy_HitDownCountCheck (skill.termsValue, player);
				case SkillTermsType.eTerms_BeforePAPHomeRun:			return IsSatisfy_BeforePAPHomeRun (player);
				case SkillTermsType.eTerms_HomeRunDownCountCheck:		return IsSatisfy_HomeRunDownCountCheck (skill.termsValue, player);
				case SkillTermsType.eTerms_PitchingUPCountCheck:		return IsSatisfy_PitchingUPCountCheck (skill.termsValue, player);
				case SkillTermsType.eTerms_VsRightBatter:				return IsSatisfy_VsRightBatter (player);
				case SkillTermsType.eTerms_VsLeftBatter:				return IsSatisfy_VsLeftBatter (player);
				case SkillTermsType.eTerms_VsSubBatter:					return IsSatisfy_VsSubBatter (player);
				case SkillTermsType.eTerms_BattingOrderNumberCheck:		return IsSatisfy_BattingOrderNumberCheck (skill.termsValue, player);
				case SkillTermsType.eTerms_VsBattingOrderNumberCheck:	return IsSatisfy_VsBattingOrderNumberCheck (skill.termsValue, player);

				// 타자 스킬 조건
				case SkillTermsType.eTerms_BeforePAHit:					return IsSatisfy_BeforePAHit (player);
				case SkillTermsType.eTerms_BeforePAHomeRun:				return IsSatisfy_BeforePAHomeRun (player);
				case SkillTermsType.eTerms_BeforeBatterHit:				return IsSatisfy_BeforeBatterHit (player);
				case SkillTermsType.eTerms_BeforeBatterHomeRun:			return IsSatisfy_BeforeBatterHomeRun (player);

				// 주자 스킬 조건
				case SkillTermsType.eTerms_BaseRunner:					return IsSatisfy_BaseRunner (player);

				// 수비 스킬 조건
				case SkillTermsType.eTerms_DefensePosSame:				return IsSatisfy_DefensePosSame (player);

				// 대타 스킬 조건
				case SkillTermsType.eTerms_InningStartBatter:			return IsSatisfy_InningStartBatter (player);
				case SkillTermsType.eTerms_InGameSubBatter:				return IsSatisfy_InGameSubBatter (player);

				// 구원투수 스킬 조건
				case SkillTermsType.eTerms_FirstER:						return IsSatisfy_FirstER (player);

				// 특수 팀 스킬
				case SkillTermsType.eTerms_InPennantRace:				return IsSatisfy_InPennantRace ();
				case SkillTermsType.eTerms_InPostSeason:				return IsSatisfy_InPostSeason ();
				case SkillTermsType.eTerms_VsPitcherYearCheck:			return IsSatisfy_VsPitcherYearCheck (skill.termsValue, player);
				case SkillTermsType.eTerms_VsTeamCheck:					return IsSatisfy_VsTeamCheck (skill.termsValue, player);
				case SkillTermsType.eTerms_UseTeamDeckCheck:			return IsSatisfy_UseTeamDeckCheck (skill.termsValue, player);
			}

			// This is reached only for a termsType that has no case above. The error is logged and
			// the condition counts as not met.
			Debug.LogErrorFormat ("[AddStat] skill({0}) type({1}) is error", skill.uniqueID, skill.termsType);

			return false;
		}

		/// <summary>
		/// skillSituation 1 rejects fielding roles (P through RF), 2 rejects the batter and runner
		/// roles, and any other value passes both groups. For example, skillSituation 2 with role
		/// ePP_RUNNER_2B gives false. ePP_NONE and any role not listed also give false.
		/// </summary>
		bool CheckPlayerRole(SkillData skill, Player player)
		{
			switch (player.playerRole)
			{
				case E_PLAYER_POSITION.ePP_P:
				case E_PLAYER_POSITION.ePP_C:
				case E_PLAYER_POSITION.ePP_1B:
				case E_PLAYER_POSITION.ePP_2B:
				case E_PLAYER_POSITION.ePP_3B:
				case E_PLAYER_POSITION.ePP_SS:
				case E_PLAYER_POSITION.ePP_LF:
				case E_PLAYER_POSITION.ePP_CF:
				case E_PLAYER_POSITION.ePP_RF:
					return (skill.skillSituation != 1)	? true : false;

				case E_PLAYER_POSITION.ePP_NONE:
					return false;

				case E_PLAYER_POSITION.ePP_BATTER:
				case E_PLAYER_POSITION.ePP_RUNNER_1B:
				case E_PLAYER_POSITION.ePP_RUNNER_2B:
				case E_PLAYER_POSITION.ePP_RUNNER_3B:
					return (skill.skillSituation != 2)	? true : false;
			}

			return false;
		}

		// 공통 조건
		bool IsSatisfy_FirstStageInning()
		{
			// The inning bands are 1–3, 4–6, 7–9 and above 9. For example, inning 4 matches only
			// the middle band, and an inning of 0 or less matches none of them.
			return (0 < gInfo.inning && gInfo.inning <= 3) ? true : false;
		}

		bool IsSatisfy_MiddleStageInning()
		{
			return (3 < gInfo.inning && gInfo.inning <= 6) ? true : false;
		}

		bool IsSatisfy_LastStageInning()
		{
			return (6 < gInfo.inning && gInfo.inning <= 9) ? true : false;
		}

		bool IsSatisfy_OverStageInning()
		{
			return (9 < gInfo.inning) ? true : false;
		}

		bool IsSatisfy_NowInningCheck(int termsValue)
		{
			// termsValue must equal the current inning exactly.
			return (termsValue == gInfo.inning) ? true : false;
		}

		/// <summary>
		/// The player's side comes from isHomeTeam. A tie is neither a loss nor a win.
		/// </summary>
		bool IsSatisfy_Lose(Player player)
		{
			if (player.isHomeTeam)
				return (gInfo.homeScore < gInfo.awayScore) ? true : false;
			else
				return (gInfo.awayScore < gInfo.homeScore) ? true : false;
		}

		bool IsSatisfy_Draw(Player player)
		{
			// The player's side is not needed here. Any tie, including 0–0, counts.
			return (gInfo.homeScore == gInfo.awayScore) ? true : false;
		}

		bool IsSatisfy_Win(Player player)
		{
			if (player.isHomeTeam)
				return (gInfo.homeScore > gInfo.awayScore) ? true : false;
			else
				return (gInfo.awayScore > gInfo.homeScore) ? true : false;
		}

		/// <summary>
		/// difference is the number of runs the player's team trails by. For example, an away
		/// player with home 5 and away 3 gives 2: termsValue 2 gives true, termsValue 1 gives
		/// false, and a tie gives 0, so false.
		/// </summary>
		bool IsSatisfy_LoseRunCountCheck(int termsValue, Player player)
		{
			var difference = 0;

			// 지고있음
			if (player.isHomeTeam)
				difference = gInfo.awayScore - gInfo.homeScore;
			else
				difference = gInfo.homeScore - gInfo.awayScore;

			return (0 < difference && difference <= termsValue) ? true : false;
		}

		/// <summary>
		/// Mirrors the losing check. The lead must be at least 1 and at most termsValue.
		/// </summary>
		bool IsSatisfy_WinRunCountCheck(int termsValue, Player player)
		{
			var difference = 0;

			// 이기고있음
			if (player.isHomeTeam)
				difference = gInfo.homeScore - gInfo.awayScore;
			else
				difference = gInfo.awayScore - gInfo.homeScore;

			return (0 < difference && difference <= termsValue) ? true : false;
		}

		bool IsSatisfy_NoRunner()
		{
			// Each flag asks the player manager again, so every call sees the current base state.
			return (isRunner01B == false && isRunner02B == false && isRunner03B == false) ? true : false;
		}

		bool IsSatisfy_ScoringRunner()
		{
			// Counts a runner on second or third.
			return (isRunner02B == true || isRunner03B == true) ? true : false;
		}

		bool IsSatisfy_1BaseRunner()
		{
			return isRunner01B;
		}

		bool IsSatisfy_2BaseRunner()
		{
			return isRunner02B;
		}

		bool IsSatisfy_3BaseRunner()
		{
			return isRunner03B;
		}

		bool IsSatisfy_FullBaseRunner()
		{
			return (isRunner01B == true && isRunner02B == true && isRunner03B == true) ? true : false;
		}

		/// <summary>
		/// Uses the registered batterPosition in playerBase, not the current role. Only first,
		/// second, third and short count, so catcher and pitcher are excluded.
		/// </summary>
		bool IsSatisfy_Infielder(Player player)
		{
			switch (player.playerBase.batterPosition)
			{
				case PlayerPosition.FB : return true;
				case PlayerPosition.SB : return true;
				case PlayerPosition.TB : return true;
				case PlayerPosition.SS : return true;
			}

			return false;
		}

		bool IsSatisfy_Outfielder(Player player)
		{
			switch (player.playerBase.batterPosition)
			{
				case PlayerPosition.LF : return true;
				case PlayerPosition.CF : return true;
				case PlayerPosition.RF : return true;
			}

			return false;
		}

		bool IsSatisfy_StartingPitcher(Player player)
		{
			// pitcherOrder 1 marks the first pitcher in the recorder. Any other order counts as
			// middle relief in the next check.
			return (player.isPitcher && player.recorder.pitcherOrder == 1) ? true : false;
		}

		bool IsSatisfy_MiddleRelief(Player player)
		{
			return (player.isPitcher && player.recorder.pitcherOrder != 1) ? true : false;
		}

		bool IsSatisfy_Closer(Player player)
		{
			return false;
		}

		bool IsSatisfy_0Out()
		{
			return (gInfo.outCount == 0) ? true : false;
		}

		bool IsSatisfy_1Out()
		{
			return (gInfo.outCount == 1) ? true : false;
		}

		bool IsSatisfy_2Out()
		{
			return (gInfo.outCount == 2) ? true : false;
		}

		bool IsSatisfy_NoCount()
		{
			// Holds only at a 0–0 count.
			return (gInfo.strikeCount + gInfo.ballCount == 0) ? true : false;
		}

		bool IsSatisfy_2Strike()
		{
			return (gInfo.strikeCount == 2) ? true : false;
		}

		bool IsSatisfy_3Ball()
		{
			return (gInfo.ballCount == 3) ? true : false;
		}

		bool IsSatisfy_FullCount()
		{
			// At a full count, the 2-strike and 3-ball checks are also true, so several count
			// terms can hold at once.
			return (gInfo.strikeCount == 2 && gInfo.ballCount == 3) ? true : false;
		}

		bool IsSatisfy_PAInStrikeOut(Player player)
		{
			// These PAIn checks read the player's accumulated batter record and become true once
			// at least one such event is recorded.
			return (0 < player.recorder.GetRecord (BatterRecord.Type.StrikeOut)) ? true : false;
		}

		bool IsSatisfy_PAInHBB(Player player)
		{
			// BSD and HIT are read as fields on batterRecord rather than through GetRecord.
			return (0 < player.recorder.batterRecord.BSD) ? true : false;
		}

		bool IsSatisfy_PAInHit(Player player)
		{
			return (0 < player.recorder.batterRecord.HIT) ? true : false;
		}

		bool IsSatisfy_PAIn2BaseHit(Player player)
		{
			return (0 < player.recorder.GetRecord (BatterRecord.Type.Hit2)) ? true : false;
		}

		bool IsSatisfy_PAIn3BaseHit(Player player)
		{
			return (0 < player.recorder.GetRecord (BatterRecord.Type.Hit3)) ? true : false;
		}

		bool IsSatisfy_PAInHomeRun(Player player)
		{
			return (0 < player.recorder.GetRecord (BatterRecord.Type.Homerun)) ? true : false;
		}

		/// <summary>
		/// Needs at least 3 at-bats with no HIT and no BSD. For example, 3 at-bats, 0 hits and 1
		/// BSD gives false.
		/// </summary>
		bool IsSatisfy_Before3PAOut(Player player)
		{
			if (2 < player.recorder.GetRecord (BatterRecord.Type.Bat))
			{
				if (0 < player.recorder.batterRecord.HIT)
					return false;

				if (0 < player.recorder.batterRecord.BSD)
					return false;
					
				return true;
			}

			return false;
		}

		/// <summary>
		/// Every at-bat must be a hit. For example, 3 at-bats with 3 hits gives true, while any
		/// count of 2 at-bats or fewer gives false.
		/// </summary>
		bool IsSatisfy_Before3PAHit(Player player)
		{
			if (2 < player.recorder.GetRecord (BatterRecord.Type.Bat))
			{
				return (player.recorder.GetRecord (BatterRecord.Type.Bat) == player.recorder.batterRecord.HIT) ? true : false;
			}

			return false;
		}

		/// <summary>
		/// Stays true until the first at-bat is recorded.
		/// </summary>
		bool IsSatisfy_NoRecord(Player player)
		{
			if (0 < player.recorder.GetRecord (BatterRecord.Type.Bat))
				return false;

			return true;
		}

		/// <summary>
		/// Applies to batters only. Any pitcher on the defense team who is not left-handed counts
		/// as right-handed.
		/// </summary>
		bool IsSatisfy_VsRightPitcher(Player player)
		{
			if (player.isBatter)
			{
				return gMgr.defenseTeam.pitcher.isLeftHand ? false : true;
			}

			return false;
		}

		bool IsSatisfy_VsLeftPitcher(Player player)
		{
			if (player.isBatter)
			{
				return gMgr.defenseTeam.pitcher.isLeftHand ? true : false;
			}

			return false;
		}

		// 투수 스킬 조건
		bool IsSatisfy_BeforePAPSO(Player player)
		{
			return false;
		}

		/// <summary>
		/// An up-count condition: the pitcher must have at least termsValue strikeouts. For
		/// example, termsValue 5 with 5 strikeouts gives true.
		/// </summary>
		bool IsSatisfy_SOUpCountCheck(int termsValue, Player player)
		{
			if (player.isPitcher)
			{
				return (termsValue <= player.recorder.GetRecord (PitcherRecord.Type.PStrikeOut)) ? true : false;
			}

			return false;
		}

		bool IsSatisfy_BeforePABB_PHBB(Player player)
		{
			return false;
		}

		/// <summary>
		/// A down-count condition: at most termsValue. With termsValue 0 and BSD 0 it is true, so
		/// it holds from the start of an outing.
		/// </summary>
		bool IsSatisfy_BB_HBPDownCountCheck(int termsValue, Player player)
		{
			if (player.isPitcher)
			{
				return (player.recorder.pitcherRecord.BSD <= termsValue) ? true : false;
			}

			return false;
		}

		bool IsSatisfy_BeforePAPHit(Player player)
		{
			return false;
		}

		/// <summary>
		/// Holds while the pitcher's allowed hits stay at or below termsValue.
		/// </summary>
		bool IsSatisfy_HitDownCountCheck(int termsValue, Player player)
		{
			if (player.isPitcher)
			{
				return (player.recorder.GetRecord (PitcherRecord.Type.PHit) <= termsValue) ? true : false;
			}

			return false;
		}

		bool IsSatisfy_BeforePAPHomeRun(Player player)
		{
			return false;
		}

		/// <summary>
		/// Holds while home runs allowed stay at or below termsValue.
		/// </summary>
		bool IsSatisfy_HomeRunDownCountCheck(int termsValue, Player player)
		{
			if (player.isPitcher)
			{
				return (player.recorder.GetRecord (PitcherRecord.Type.PHomerun) <= termsValue) ? true : false;
			}

			return false;
		}

		/// <summary>
		/// Pitch count comes from playerBase, not the recorder, and must be at least termsValue.
		/// </summary>
		bool IsSatisfy_PitchingUPCountCheck(int termsValue, Player player)
		{
			if (player.isPitcher)
			{
				return (termsValue <= player.playerBase.pitchCount) ? true : false;
			}

			return false;
		}

		/// <summary>
		/// Uses the handedness of the attack team's current batter; anyone who is not left-handed
		/// counts as right-handed.
		/// </summary>
		bool IsSatisfy_VsRightBatter(Player player)
		{
			if (player.isPitcher)
			{
				return gMgr.attackTeam.curBatter.isLeftHand ? false : true;
			}

			return false;
		}

		bool IsSatisfy_VsLeftBatter(Player player)
		{
			if (player.isPitcher)
			{
				return gMgr.attackTeam.curBatter.isLeftHand ? true : false;
			}

			return false;
		}

		bool IsSatisfy_VsSubBatter(Player player)
		{
			return false;
		}

		/// <summary>
		/// batterIndex is zero-based and termsValue is one-based, so index 0 matches termsValue 1.
		/// No role check is made here.
		/// </summary>
		bool IsSatisfy_BattingOrderNumberCheck(int termsValue, Player player)
		{
			return ((player.playerBase.batterIndex + 1) == termsValue) ? true : false;
		}

		/// <summary>
		/// Compares against the batting order of the opposing current batter, using the same
		/// one-based shift.
		/// </summary>
		bool IsSatisfy_VsBattingOrderNumberCheck(int termsValue, Player player)
		{
			if (player.isPitcher)
			{
				return (gMgr.attackTeam.curBatter.playerBase.batterIndex + 1 == termsValue) ? true : false;
			}

			return false;
		}

		bool IsSatisfy_BeforePAHit(Player player)
		{
			return false;
		}

		bool IsSatisfy_BeforePAHomeRun(Player player)
		{
			return false;
		}

		bool IsSatisfy_BeforeBatterHit(Player player)
		{
			return false;
		}

		bool IsSatisfy_BeforeBatterHomeRun(Player player)
		{
			return false;
		}

		bool IsSatisfy_BaseRunner(Player player)
		{
			// Reads the player's own runner flag instead of the base slots.
			return (player.isRunner) ? true : false;
		}

		bool IsSatisfy_DefensePosSame(Player player)
		{
			// For a pitcher, mainPosition is compared with pitcherPos; for anyone else, with
			// batterPos.
			if (player.isPitcher)
				return (player.playerBase.mainPosition == player.pitcherPos) ? true : false;
			else
				return (player.playerBase.mainPosition == player.batterPos) ? true : false;
		}

		bool IsSatisfy_InningStartBatter(Player player)
		{
			return false;
		}

		bool IsSatisfy_InGameSubBatter(Player player)
		{
			return false;
		}

		bool IsSatisfy_FirstER(Player player)
		{
			return false;
		}

		/// <summary>
		/// Requires Season mode and a SeasonModeInfo whose series is PennantRace. Other modes or
		/// missing info give false.
		/// </summary>
		bool IsSatisfy_InPennantRace()
		{
			// 정규 시즌인가?
			if (dMgr.gameMode == GameMode.Season)
			{
				var seasonInfo = dMgr.GetGameModeInfo<SeasonModeInfo> ();
				if (seasonInfo != null && seasonInfo.seasonSeries == SeasonSeries.PennantRace)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Any series other than PennantRace counts as post-season, but only within Season mode.
		/// </summary>
		bool IsSatisfy_InPostSeason()
		{
			// 포스트 시즌인가?
			if (dMgr.gameMode == GameMode.Season)
			{
				var seasonInfo = dMgr.GetGameModeInfo<SeasonModeInfo> ();
				if (seasonInfo != null && seasonInfo.seasonSeries != SeasonSeries.PennantRace)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Compares termsValue with the opposing team's pitcher: a home player is checked against
		/// the away pitcher, and an away player against the home pitcher.
		/// </summary>
		bool IsSatisfy_VsPitcherYearCheck(int termsValue, Player player)
		{
			if (player.isHomeTeam)
			{
				return (termsValue == gMgr.awayTeam.pitcher.playerBase.year) ? true : false;
			}
			else
			{
				return (termsValue == gMgr.homeTeam.pitcher.playerBase.year) ? true : false;
			}
		}

		/// <summary>
		/// termsValue is matched against the opposing team's teamNo.
		/// </summary>
		bool IsSatisfy_VsTeamCheck(int termsValue, Player player)
		{
			if (player.isHomeTeam)
			{
				return (termsValue == gMgr.awayTeam.teamInfo.teamNo) ? true : false;
			}
			else
			{
				return (termsValue == gMgr.homeTeam.teamInfo.teamNo) ? true : false;
			}
		}

		bool IsSatisfy_UseTeamDeckCheck(int termsValue, Player player)
		{
			// Uses the player's own team deck ID, found through teamDeckIDs.
			var teamID = player.isHomeTeam ? gMgr.homeTeam.teamInfo.teamDeckIDs.teamID : gMgr.awayTeam.teamInfo.teamDeckIDs.teamID;
			var team = TeamDeck.Utility.FindTeamDeck (teamID);

			// not found team deck data
			Debug.Assert (team != null, "!! not found data about team.");

			// The assert only reports a missing deck; a null deck still gives false here instead
			// of throwing.
			if (team != null && team.deckTerms.team == termsValue)
			{
				return true;
			}

			return false;
		}
	}





}
