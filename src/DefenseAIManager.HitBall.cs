/*
 * Extends the defense AI manager with the decisions made right after contact, deciding who fields
 * a batted ball and what everyone else does. MakeDefenseSenario_HitBall first handles the fence
 * jump catch, home-run and GroundDouble results. It then runs the catch checks and picks one
 * catcher in a fixed priority: line-drive fly, easy fly, diving fly, jump fly, then ground ball,
 * with fly-muff and fumble/tunnel error rolls. Setting_AfterCatchPlayerSelect then gives miss
 * actions to the other fielders who tried, picks base cover, sets the pitcher's look animation,
 * records the judge fields and tests for an infield fly. HomeRunDefenseSetup assigns roles for a
 * home run, and _DoublePlayPossible chains two throw-out checks to grade a double-play attempt.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using Match;

/// <summary>
/// 수비 AI 관리자.
/// </summary>
public partial class DefenseAIManager
{
	#region Set up SituationAI

	/// <summary>
	/// 홈런 수비에 대한 AI를 설정합니다.
	/// </summary>
	/// <param name="pos">볼의 착지 포지션</param>
	/// <param name="fTime">볼의 도착 시간</param>
	public void HomeRunDefenseSetup(Vector3 pos, float fTime)
	{
		// Catcher and pitcher only watch the ball; Vector3.zero with time -1 is the form used here
		// for an action with no target point or time.
		GetDefensePlayer(E_PLAYER_POSITION.ePP_C).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
		GetDefensePlayer(E_PLAYER_POSITION.ePP_P).SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);

		// IN FIELD BASE COVER
		GetDefensePlayer(E_PLAYER_POSITION.ePP_1B).ActionBase = DEFENSE_ACTION_BASE.Base1;
		// For each infield cover, the base to cover is assigned to ActionBase before the
		// fast-cover action is issued.
		GetDefensePlayer(E_PLAYER_POSITION.ePP_1B).SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);

		GetDefensePlayer(E_PLAYER_POSITION.ePP_3B).ActionBase = DEFENSE_ACTION_BASE.Base3;
		GetDefensePlayer(E_PLAYER_POSITION.ePP_3B).SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);

		// The sign of LRValue picks the middle infielder who follows the ball. A negative value
		// sends the shortstop after it and puts the second baseman on second base; zero or
		// positive does the reverse.
		if (gameInfo.LRValue < 0.0f)
		{
			GetDefensePlayer(E_PLAYER_POSITION.ePP_SS).SetAction(DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW, pos, fTime, DEFENSE_ACTION.eDR_NONE);
			GetDefensePlayer(E_PLAYER_POSITION.ePP_2B).ActionBase = DEFENSE_ACTION_BASE.Base2;
			GetDefensePlayer(E_PLAYER_POSITION.ePP_2B).SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
		}
		else
		{
			GetDefensePlayer(E_PLAYER_POSITION.ePP_2B).SetAction(DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW, pos, fTime, DEFENSE_ACTION.eDR_NONE);
			GetDefensePlayer(E_PLAYER_POSITION.ePP_SS).ActionBase = DEFENSE_ACTION_BASE.Base2;
			GetDefensePlayer(E_PLAYER_POSITION.ePP_SS).SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
		}

		//홈런인데 이미 쫒아가는 상황이면 쫒아가는게 문제가 있음
		if (GetDefensePlayer(E_PLAYER_POSITION.ePP_LF).CurAction == DEFENSE_ACTION.eDR_NONE)
		{
			// Outfielders already running keep their current action; only idle ones (eDR_NONE) are
			// switched to following the home run.
			GetDefensePlayer(E_PLAYER_POSITION.ePP_LF).SetAction(DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW, pos, fTime, DEFENSE_ACTION.eDR_NONE);
		}

		//홈런인데 이미 쫒아가는 상황이면 쫒아가는게 문제가 있음
		if (GetDefensePlayer(E_PLAYER_POSITION.ePP_CF).CurAction == DEFENSE_ACTION.eDR_NONE)
		{
			GetDefensePlayer(E_PLAYER_POSITION.ePP_CF).SetAction(DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW, pos, fTime, DEFENSE_ACTION.eDR_NONE);
		}

		//홈런인데 이미 쫒아가는 상황이면 쫒아가는게 문제가 있음
		if (GetDefensePlayer(E_PLAYER_POSITION.ePP_RF).CurAction == DEFENSE_ACTION.eDR_NONE)
		{
			GetDefensePlayer(E_PLAYER_POSITION.ePP_RF).SetAction(DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW, pos, fTime, DEFENSE_ACTION.eDR_NONE);
		}

		// Runs last so that it sees the pitcher's just-look action set above; it will still return
		// early if the pitcher's Run value is set.
		SetupPitcherLookHitBall();
	}

	/// <summary>
	/// 볼을 커맨드 대로 치고난 후에
	/// 수비 진형 체크 해서 수비 커맨드를 내림(번트 수비만 알 수 있다! 다른 것은 알 수 없음 => 주자 <See cref="OR"/> 상황 판단 필요)
	/// 다른 누군가 수비를 내리면 볼이 한번 더 튀게 되도 AI가 읽지 못함
	/// </summary>
	public void MakeDefenseSenario_HitBall(bool bBuntDefense = false)
	{
		// These flags are set before the null-ball check, so they change even when the method
		// exits without building a scenario.
		Situation = DEFENSE_SITUATION.In_Play;
		DoublePlaySituation = false;
		BuntDefense = bBuntDefense;

		SetPlay(false);

		BallPhysics Ball = ballMgr.ballPhysics;

		if (Ball == null)
		{
			return;
		}

		// Reset runs only once a ball exists; the early return above leaves the previous state
		// untouched.
		Reset();

		//페어볼이고
		//포지션이 외야이고
		//상황이 좋은 경우 & 확률 확인
		bool bFenseJumpCatch = CheckFenseJumpCatch(Ball);
		// A fence jump catch outranks every other outcome. It records the judge fields directly
		// with whatever CatchPlayerPosition currently holds and skips
		// Setting_AfterCatchPlayerSelect, hustle checks and the infield-fly test.
		if (bFenseJumpCatch)
		{
			HitBallCatchType = HITBALL_CATCH_TYPE.HardOutfieldFly;

			gameMgr.gameInfo.hitResult = HitResult.FlyOut;
			DefenseAIUtility.SelectBaseCoverPlayer(Ball);
			SetupPitcherLookHitBall();

			CatchType = BALL_CATCH_TYPE.Hitball;
			ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
			m_CatchType_ForJudge = BALL_CATCH_TYPE.Hitball;
			m_CatchPlayer_ForJudge = CatchPlayerPosition;
			return;
		}

		//홈런성 타구
		if (!gameInfo.isFoul && gameMgr.gameInfo.hitResult == HitResult.Homerun)
		{
			// A fair home run only gets base cover here; no catcher is chosen and
			// HomeRunDefenseSetup is not called from this method.
			HitBallCatchType = HITBALL_CATCH_TYPE.HomeRun;
			DefenseAIUtility.SelectBaseCoverPlayer(Ball);
			return;
		}

		//땅볼인데 홈런으로 변함
		if (!gameInfo.isFoul && gameMgr.gameInfo.hitResult == HitResult.GroundDouble)
		{
			// A fair GroundDouble result is handled exactly like a home run: HomeRun catch type
			// plus base cover, then exit.
			HitBallCatchType = HITBALL_CATCH_TYPE.HomeRun;
			DefenseAIUtility.SelectBaseCoverPlayer(Ball);
			return;
		}

		// In a network game, when the attacking team is neither controlled nor AI, the method
		// stops here before any catch check runs.
		if (gameMgr.isNetworkGame)
		{
			//네트워크 게임에서 공격이 조작팀이 아니면, 수비도 조작이 아닐테니
			//캐칭 관련 부분(뛰는 작업과 베이스 커버 작업만 해준다)
			if (!gameMgr.attackTeam.isControl && !gameMgr.attackTeam.isAI)
			{
				return;
			}
		}
		//남은 상황은 플라이, 느린 땅볼, 내야안타, 파울 
		//(느린 땅볼이란 트래핑 땅볼, 직접 타구가 맞는 타구에 대해서는 캐칭 체크를 하지 않고 바로 송구>커버 체크를 하기 때문)

		CheckFlyCatch(Ball);
		// The fly-type checks run before the bound, roll, stop and fence checks; the counts and
		// best-catcher picks below read the dictionaries named after each kind.
		CheckDivingFlyCatch(Ball);
		CheckLineDriveCatch(Ball);
		CheckJumpCatch(Ball);

		CheckStopAndBoundCatch(Ball);
		CheckBoundCatch(Ball);
		CheckRollCatch(Ball);
		CheckStopBallCatch(Ball);
		CheckFencePlayCatch(Ball);

		//유격수 좌우 다이빙 미스
		CheckDivingMissInFielder(Ball);
		//외야수 다이빙 캐치 미스
		CheckDivingMissOutFielder(Ball);

		//파울인데 플라이 미스(또는 근처 선수가 없음) => Strike or Ball
		if (gameInfo.isFoul && FlyCatchDictionary.Count == 0
		&& DivingFlyCatchDictionary.Count == 0
		&& JumpFlyCatchDictionary.Count == 0
		&& LineDriveFlyCatchDictionary.Count == 0) 
		{
			// A foul with no fly candidate finishes through the common post-selection setup
			// without choosing a catcher here.
			Setting_AfterCatchPlayerSelect();
			return;
		}

		//(파울이 아니고) 플라이 미스 => 안타
		if (!gameInfo.isFoul && FlyCatchDictionary.Count == 0
		&& DivingFlyCatchDictionary.Count == 0
		&& JumpFlyCatchDictionary.Count == 0
		&& LineDriveFlyCatchDictionary.Count == 0
		&& LineDriveBoundCatchDictionary.Count == 0
		&& StopAndBoundCatchDictionary.Count == 0
		&& RunningBoundCatchDictionary.Count == 0
		&& DivingBoundCatchDictionary.Count == 0
		&& JumpBoundCatchDictionary.Count == 0
		&& FencePlayDictionary.Count == 0)
		{
			// A fair ball with no fly, bound or fence candidate at all gets another stop-ball
			// check with extra flags, so the ground-ball pick further down still has a fielder to
			// use.
			CheckStopBallCatch(Ball, false, true, true);
		}

		//라인 드라이브 플라이
		CatchPlayerPosition = CalcBestFlyCatcher(LineDriveFlyCatchDictionary, Ball);
		// The line-drive fly is checked first, so it wins even when easy-fly or diving candidates
		// also exist.
		if (CatchPlayerPosition != E_PLAYER_POSITION.ePP_NONE)
		{
			float fTargetTime = 0.0f;
			LineDriveFlyCatchDictionary.TryGetValue(CatchPlayerPosition, out fTargetTime);

			Vector3 targetPos = Ball.GetPosition(fTargetTime);
			// The height is zeroed so the fielder targets the ground point under the ball at the
			// catch time.
			targetPos.y = 0f;

			GetDefensePlayer(CatchPlayerPosition).SetAction(DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_FLY_BALL, targetPos, fTargetTime, DEFENSE_ACTION.eDR_NONE);
			
			CatchTargetTime = fTargetTime;
			
			HitBallCatchType = HITBALL_CATCH_TYPE.InfieldLineDrive;
			
			gameMgr.gameInfo.hitResult = HitResult.FlyOut;
			
			Setting_AfterCatchPlayerSelect();
			return;
		}

		//쉬운 플라이
		CatchPlayerPosition = CalcBestFlyCatcher(FlyCatchDictionary, Ball);
		if (CatchPlayerPosition != E_PLAYER_POSITION.ePP_NONE)
		{
			float fTargetTime = 0.0f;
			FlyCatchDictionary.TryGetValue(CatchPlayerPosition, out fTargetTime);

			Vector3 targetPos = Ball.GetPosition(fTargetTime);
			targetPos.y = 0f;

			bool bError = false;

			if (!Utility.IsInFielder(CatchPlayerPosition))
			{
				// Only outfielders can muff an easy fly. CalcStatus turns the fielder's Defense
				// status into a threshold between the MIN and MAX constants, and the muff happens
				// when errorFumbleChance falls below it. For example, a threshold of 0.05 with a
				// chance of 0.03 gives a muff.
				float fStatus = Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.OUTFIELD_MUF_ERR_PROTAGE_MIN), AIDefenseConstTBL.GetData(AIDefenseConstantsType.OUTFIELD_MUF_ERR_PROTAGE_MAX), GetDefensePlayer(CatchPlayerPosition).m_Player.playerStatus.GetStatus(PlayerStatusType.C_Defense));
				bError = gameInfo.errorFumbleChance < fStatus;
			}

			// A forced game outcome and the team error cap each cancel the muff regardless of the
			// roll.
			if (gameMgr.gameForce.isActive)
			{
				bError = false;
			}

			if (Utility.IsErrorMaxCount(GetDefensePlayer(CatchPlayerPosition).m_Player.isHomeTeam))
			{
				bError = false;
			}

			GetDefensePlayer(CatchPlayerPosition).SetAction(bError ? DEFENSE_ACTION.eDR_MUF_FLY_BALL : DEFENSE_ACTION.eDR_CATCH_FLY_BALL, targetPos, fTargetTime, DEFENSE_ACTION.eDR_NONE);

			CatchTargetTime = fTargetTime;

			if (bError)
			{
				GetDefensePlayer(CatchPlayerPosition).AddCurrentTurnErrorCount();

				// On a muff the error is counted and a drop scenario is built. HitBallCatchType
				// and Setting_AfterCatchPlayerSelect are not touched on this path here.
				MakeDefenseSenario_DropFlyBall(CatchPlayerPosition, Ball, CatchTargetTime);
			}
			else
			{
				if (GameUtil.IsOutFielder(CatchPlayerPosition))
				{
					// Long versus short is the catch point's distance from the origin against
					// Long_Hit_Dist; the ground-ball branch below measures from second base
					// instead.
					if (Vector3.Distance(Vector3.zero, BallCatchTargetPosition) > DefenseConst_No_TBL.Long_Hit_Dist)
					{
						HitBallCatchType = HITBALL_CATCH_TYPE.EasyOutfieldFly_Long;
					}
					else
					{
						HitBallCatchType = HITBALL_CATCH_TYPE.EasyOutfieldFly_Short;
					}
				}
				else
				{
					HitBallCatchType = HITBALL_CATCH_TYPE.EasyInfieldFly;
				}

				gameMgr.gameInfo.hitResult = HitResult.FlyOut;

				Setting_AfterCatchPlayerSelect();
			}
			return;
		}

		//어려운 다이빙 플라이 니들이 몇명이건 한명만 할 수 있다
		CatchPlayerPosition = CalcBestFlyCatcher(DivingFlyCatchDictionary, Ball);
		if (CatchPlayerPosition != E_PLAYER_POSITION.ePP_NONE)
		{
			// The loop walks every diving candidate, but only the chosen one gets an action here;
			// the others are left for SetupCatchJustTryPlayer.
			foreach (E_PLAYER_POSITION ePosition in DivingFlyCatchDictionary.Keys)
			{
				float fTargetTime = 0.0f;
				DivingFlyCatchDictionary.TryGetValue(ePosition, out fTargetTime);

				Vector3 targetPos = Ball.GetPosition(fTargetTime);
				targetPos.y = 0f;

				if (ePosition == CatchPlayerPosition)
				{
					GetDefensePlayer(ePosition).SetAction(DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL, targetPos, fTargetTime, DEFENSE_ACTION.eDR_NONE);
					CatchTargetTime = fTargetTime;
				}
			}

			if (GameUtil.IsOutFielder(CatchPlayerPosition))
			{
				HitBallCatchType = HITBALL_CATCH_TYPE.HardOutfieldFly;
			}
			else
			{
				HitBallCatchType = HITBALL_CATCH_TYPE.HardInfieldFly;
			}

			gameMgr.gameInfo.hitResult = HitResult.FlyOut;

			Setting_AfterCatchPlayerSelect();
			return;
		}

		//점프해서 잡는 플라이
		CatchPlayerPosition = CalcBestFlyCatcher(JumpFlyCatchDictionary, Ball);
		if (CatchPlayerPosition != E_PLAYER_POSITION.ePP_NONE)
		{
			// As with diving, only the best jump candidate is given the catch action and a target
			// time.
			foreach (E_PLAYER_POSITION ePosition in JumpFlyCatchDictionary.Keys)
			{
				float fTargetTime = 0.0f;
				JumpFlyCatchDictionary.TryGetValue(ePosition, out fTargetTime);

				Vector3 targetPos = Ball.GetPosition(fTargetTime);
				targetPos.y = 0f;

				if (ePosition == CatchPlayerPosition)
				{
					GetDefensePlayer(ePosition).SetAction(DEFENSE_ACTION.eDR_JUMP_CATCH, targetPos, fTargetTime, DEFENSE_ACTION.eDR_NONE);

					CatchTargetTime = fTargetTime;
				}
			}

			if (GameUtil.IsOutFielder(CatchPlayerPosition))
			{
				HitBallCatchType = HITBALL_CATCH_TYPE.HardOutfieldFly;
			}
			else
			{
				HitBallCatchType = HITBALL_CATCH_TYPE.HardInfieldFly;
			}

			//파울이 아니다
			gameMgr.gameInfo.hitResult = HitResult.FlyOut;

			Setting_AfterCatchPlayerSelect();
			return;
		}

		//땅볼인 경우..
		CalcBestGroundCatcher(Ball);

		// CatchPlayerPosition and CatchTargetTime read here are the ones CalcBestGroundCatcher
		// just chose; a ball fielded by an outfielder is graded long or short by distance from
		// second base.
		if (GameUtil.IsOutFielder(CatchPlayerPosition))
		{
			//파울이 아니다
			float d = Vector3.Distance(Utility.GetBasePos(2), BallCatchTargetPosition);

			if (d > DefenseConst_No_TBL.Long_Hit_Dist)
			{
				HitBallCatchType = HITBALL_CATCH_TYPE.OutfieldHit_Long;
			}
			else
			{
				HitBallCatchType = HITBALL_CATCH_TYPE.OutfieldHit_Short;
			}

			Setting_AfterCatchPlayerSelect();
			return;
		}
		else if (GameUtil.IsInFielder(CatchPlayerPosition))
		{
			DefenseAI player = GetDefensePlayer(CatchPlayerPosition);

			// An infielder whose catch time exceeds Infield_Ground_Hit_Timing makes an infield
			// hit. Sooner catches are hard if the fielder is diving and easy otherwise.
			if (CatchTargetTime > DefenseConst_No_TBL.Infield_Ground_Hit_Timing)
			{
				HitBallCatchType = HITBALL_CATCH_TYPE.InfieldGroundHit;
			}
			else
			{
				if (player.CurAction == DEFENSE_ACTION.eDR_DIVING_CATCH_GROUND_BALL)
				{
					HitBallCatchType = HITBALL_CATCH_TYPE.HardInfieldGround;
				}
				else
				{
					HitBallCatchType = HITBALL_CATCH_TYPE.EasyInfieldGround;
				}
			}

			// Setup runs before the error roll, so a tunnel below must undo it and run the setup a
			// second time.
			Setting_AfterCatchPlayerSelect();

			//파울이 아니고
			//땅볼을 구로 잡는 모션이 들어온 경우 
			//에러 체크
			if (player.CurAction == DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL
			|| player.CurAction == DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL)
			{
				// Only the two plain ground-catch actions can produce a fumble or a tunnel; diving
				// catches skip the roll.
				Player errorCheckPlayer = GetDefensePlayer(CatchPlayerPosition).m_Player;
				//수비 루틴을 구할 때, 수비력을 기반으로 수비 값을 구합니다.
				float fFumbleErrProtageMium = Utility.CalcStatus	(AIDefenseConstTBL.GetData(AIDefenseConstantsType.FUM_ERR_PROTAGE_MIN), AIDefenseConstTBL.GetData(AIDefenseConstantsType.FUM_ERR_PROTAGE_MAX), errorCheckPlayer.playerStatus.GetStatus(PlayerStatusType.C_Defense));
				float fTunnelErrProtageMium = Utility.CalcStatus(AIDefenseConstTBL.GetData(AIDefenseConstantsType.TUN_ERR_PROTAGE_MIN), AIDefenseConstTBL.GetData(AIDefenseConstantsType.TUN_ERR_PROTAGE_MAX), errorCheckPlayer.playerStatus.GetStatus(PlayerStatusType.C_Defense));

				//퍼블 에러 상황 체크
				bool bFumbleError = gameInfo.errorFumbleChance < fFumbleErrProtageMium;
				//터널링 에러 상황 체크
				bool bErrorForTunneling = gameInfo.errorTunnelChance < fTunnelErrProtageMium;

				// Each error kind has its own minimum bounce force, so a slow ball can still
				// tunnel after the fumble has been ruled out, or the other way round.
				if (Ball.GetRevertForce(CatchTargetTime) < AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_MINIMUM_SPEED_1))
				{
					bFumbleError = false;
				}

				if (Ball.GetRevertForce(CatchTargetTime) < AIDefenseConstTBL.GetData(AIDefenseConstantsType.ERR_BOUNCE_MINIMUM_SPEED_2))
				{
					bErrorForTunneling = false;
				}

				if (gameMgr.gameForce.isActive)
				{
					bFumbleError = false;
					bErrorForTunneling = false;
				}

				// A ball that has hit the fence by the catch time, a forced outcome, or the team
				// error cap cancels both errors.
				if (Ball.CheckFenseImpact(CatchTargetTime))
				{
					bFumbleError = false;
					bErrorForTunneling = false;
				}

				if (Utility.IsErrorMaxCount(errorCheckPlayer.isHomeTeam))
				{
					bFumbleError = false;
					bErrorForTunneling = false;
				}

				// A fumble takes precedence when both rolls succeed. The fielder keeps the ball
				// through the fumble scenario, and this branch does not add to the error count
				// here.
				if (bFumbleError)
				{
					CatchErrorPlayerPosition = CatchPlayerPosition;
					CatchErrorTargetTime = CatchTargetTime;
					player.SetAction(DEFENSE_ACTION.eDR_FUMBLE_TUNNEL, player.TargetPosition, CatchTargetTime, DEFENSE_ACTION.eDR_NONE);

					MakeDefenseSenario_FumbleBall(CatchPlayerPosition, Ball, CatchTargetTime);
				}
				else if (bErrorForTunneling)
				{
					CatchErrorPlayerPosition = CatchPlayerPosition;
					CatchErrorTargetTime = CatchTargetTime;

					player.AddCurrentTurnErrorCount();
					player.SetAction(DEFENSE_ACTION.eDR_FUMBLE_TUNNEL, player.TargetPosition, CatchTargetTime, DEFENSE_ACTION.eDR_NONE);
					player.m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), (int)E_ERRTYPE.ERR_GROUND_TUNNEL);
					// After a tunnel the catcher is cleared and the time set to float.MaxValue, so
					// any new candidate beats it. The dictionaries are rebuilt with the bound,
					// roll, stop and fence checks and a new ground catcher is chosen.
					CatchPlayerPosition = E_PLAYER_POSITION.ePP_NONE;
					CatchTargetTime = float.MaxValue;

					ResetDictionary();
					CheckBoundCatch(Ball, true);
					CheckRollCatch(Ball, true);
					CheckStopBallCatch(Ball, true);
					CheckFencePlayCatch(Ball);

					CalcBestGroundCatcher(Ball);

					// Passing true skips the hustle and miss-animation setup on this second pass,
					// since those were already applied on the first.
					Setting_AfterCatchPlayerSelect(true);

					// The tunneled fielder resumes his queued next action only after the error
					// time plus Tunnel_Delay, heading to his own base.
					player.ForceNextAction
					(
						player.NextAction,
						Vector3.zero,
						CatchErrorTargetTime + DefenseConst_No_TBL.Tunnel_Delay,
						-1.0f, player.MyBase
					);
				}
			}
		}
	}

	/// <summary>
	/// 외야수 다이빙캐칭 미스
	/// </summary>
	private bool Setting_OutFielder_Diving_Miss(BallPhysics Ball)
	{
		//다이빙을 했으며
		//외야수
		if (IsEnableTryDivingFlyCatch()
		&& CatchPlayerPosition >= E_PLAYER_POSITION.ePP_LF
		&& DivingCatch_Fail_Dictionary.ContainsKey(CatchPlayerPosition))
		{
			// The condition treats every position from ePP_LF upward as an outfielder, which
			// relies on the enum order. The diver is remembered before the ground catcher is
			// recalculated with his position passed in.
			E_PLAYER_POSITION ePosition = CatchPlayerPosition;

			CalcBestGroundCatcher(Ball, CatchPlayerPosition);

			if (CatchPlayerPosition != ePosition)
			{
				float fTargetTime = 0.0f;
				DivingCatch_Fail_Dictionary.TryGetValue(ePosition, out fTargetTime);

				//외야수 다이빙 캐치 미스인데 그 시간보다 빠른 놈이 있으면
				//일어나서 어질러진 볼을 주워야합니다.
				if (fTargetTime < CatchTargetTime)
				{
					// The diver plays his miss at the fail time. CheckBackupTime then finds when
					// he can reach the ball after getting up (motion start plus
					// Diving_Standup_Delay). If that beats the new catcher, he takes the ball
					// back; for example, a recovery at 2.4 s against a catcher at 3.0 s makes him
					// the catcher again.
					GetDefensePlayer(ePosition).SetAction(DEFENSE_ACTION.eDR_DIVING_MISS, Ball.GetPosition(fTargetTime), fTargetTime, DEFENSE_ACTION.eDR_NONE);
					fTargetTime = CheckBackupTime(Ball, ePosition, GetDefensePlayer(ePosition).MotionStartTime + DefenseConst_No_TBL.Diving_Standup_Delay, GetDefensePlayer(ePosition).TargetPosition);

					//가능 시간이 디퍼런트일때 catchplayerposition 다시 바꿈
					if (CatchTargetTime > fTargetTime)
					{
						CatchPlayerPosition = ePosition;
						CatchTargetTime = fTargetTime;

						GetDefensePlayer(CatchPlayerPosition).PushNextAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL, Ball.GetPosition(fTargetTime), fTargetTime, true);
					}
					else
					{
						GetDefensePlayer(ePosition).PushNextAction(DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW, Ball.GetPosition(CatchTargetTime), CatchTargetTime, true);
					}

					// The height is dropped before measuring from second base, so only horizontal
					// distance decides long or short.
					Vector3 v = Ball.GetPosition(CatchTargetTime);
					v.y = 0f;
					float d = Vector3.Distance(Utility.GetBasePos((int)BASE_TYPE.BASE_2), v);

					if (d > DefenseConst_No_TBL.Long_Hit_Dist)
					{
						HitBallCatchType = HITBALL_CATCH_TYPE.OutfieldHit_Long;
					}
					else
					{
						HitBallCatchType = HITBALL_CATCH_TYPE.OutfieldHit_Short;
					}

					// Clearing the dictionary keeps SetupCatchJustTryPlayer from giving the same
					// fielder a second diving miss; true is returned only from this path.
					DivingCatch_Fail_Dictionary.Clear();
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// CatchPlayer가 정해지고 남은 셋업을 처리합니다.
	/// </summary>
	public void Setting_AfterCatchPlayerSelect(bool dontCheckHustle = false)
	{
		BallPhysics Ball = ballMgr.ballPhysics;

		if (Ball == null)
		{
			return;
		}

		//캐치 선수가 없으면(ePP_NONE)
		if (CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
		{
			// With no catcher the play is marked caught-done and only cover and the pitcher look
			// are set. The judge fields and the infield-fly test are skipped.
			BallCatchDone = true;
			DefenseAIUtility.SelectBaseCoverPlayer(Ball);
			SetupPitcherLookHitBall();
			return;
		}
		else
		{
			if (!dontCheckHustle)
			{
				Check_Infielder_HustlePlay(Ball);
				// Because this call sits inside the !dontCheckHustle branch, its second argument
				// is always false here, so the diving-fail pass always runs.
				SetupCatchJustTryPlayer(Ball, dontCheckHustle);
			}
		}

		DefenseAIUtility.SelectBaseCoverPlayer(Ball);
		SetupPitcherLookHitBall();

		// The judge fields record a hit-ball catch by the chosen fielder with no throw target yet.
		CatchType = BALL_CATCH_TYPE.Hitball;
		ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
		m_CatchType_ForJudge = BALL_CATCH_TYPE.Hitball;
		m_CatchPlayer_ForJudge = CatchPlayerPosition;

		// Runs last because it reads the hitResult and HitBallCatchType set by the caller.
		CheckInfieldFly();
	}

	/// <summary>
	/// 인필드 플라이 선언
	/// </summary>
	void CheckInfieldFly()
	{
		BallPhysics Ball = ballMgr.ballPhysics;

		if (Ball == null)
		{
			return;
		}

		// Fouls never produce an infield fly.
		if (gameInfo.isFoul)
		{
			return;
		}

		if (gameMgr.gameInfo.hitResult == HitResult.FlyOut)
		{
			// Only a FlyOut graded as an easy or hard infield fly is considered; line drives are
			// excluded.
			if (HitBallCatchType == HITBALL_CATCH_TYPE.EasyInfieldFly
			|| HitBallCatchType == HITBALL_CATCH_TYPE.HardInfieldFly)
			{
				//인필드 위에 
				if (Vector3.Distance(Vector3.zero, BallCatchTargetPosition) < AIDefenseConstTBL.GetData(AIDefenseConstantsType.INFIELDFLY_CALL_LENGTH))
				{
					// The height test uses the peak of the first bounce segment, meaning the
					// flight before the first landing.
					BallBounceItem bounceItem = Ball.GetBallBounceItem(0);

					float maxY = bounceItem.GetMaxY();

					Debug.LogWarningFormat("인필드일까? 타구 높이 : {0}", maxY);

					if (maxY > AIDefenseConstTBL.GetData(AIDefenseConstantsType.INFIELDFLY_CALL_HEIGHT_MIN))
					{
						// With zero or one out and runners on first and second, the fly is
						// declared. A runner on third is not checked, and nothing here sets
						// IsInfieldFly back to false.
						switch(gameInfo.outCount)
						{
						case 0:
						case 1:
							if (playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B) != null &&
								playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) != null
								)
							{
								IsInfieldFly = true;
							}
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Gives miss animations to fielders who tried and failed while another fielder makes the play.
	/// It works in order: diving, line drive, running bound, then jump. Each stage removes the
	/// player from the later fail dictionaries, so a player gets at most one miss action.
	/// </summary>
	private void SetupCatchJustTryPlayer(BallPhysics Ball, bool checkAlreadyDivingCatchFail = false)
	{
		if (!checkAlreadyDivingCatchFail && DivingCatch_Fail_Dictionary.Count > 0)
		{
			foreach (E_PLAYER_POSITION ePosition in DivingCatch_Fail_Dictionary.Keys)
			{
				if (ePosition == CatchPlayerPosition)
				{
					continue;
				}

				float fTargetTime;
				DivingCatch_Fail_Dictionary.TryGetValue(ePosition, out fTargetTime);

				// The miss plays only if it ends at least one second before the real catch. For
				// example, a fail at 1.2 s and a catch at 2.5 s gives 2.2 < 2.5, so the miss
				// plays; a fail at 1.8 s does not.
				if (fTargetTime + 1.0f < CatchTargetTime)
				{
					// Only idle fielders are overridden, so a player already given an action keeps
					// it.
					if (GetDefensePlayer(ePosition).CurAction == DEFENSE_ACTION.eDR_NONE)
					{
						GetDefensePlayer(ePosition).SetAction(DEFENSE_ACTION.eDR_DIVING_MISS, Vector3.zero, fTargetTime, DEFENSE_ACTION.eDR_NONE); 
						LineDriveFailDictionary.Remove(ePosition);
						JumpCatch_Fail_Dictionary.Remove(ePosition);
						RunningCatch_Fail_Dictionary.Remove(ePosition);
					}
				}
			}
		}

		//라인 드라이브는 캐칭과 서로 배타적
		if (LineDriveFailDictionary.Count > 0)
		{
			foreach (E_PLAYER_POSITION ePosition in LineDriveFailDictionary.Keys)
			{
				if (ePosition == CatchPlayerPosition)
				{
					continue;
				}

				float fTargetTime;
				LineDriveFailDictionary.TryGetValue(ePosition, out fTargetTime);

				// Line-drive misses need only be strictly earlier than the catch, with no
				// one-second margin.
				if (fTargetTime < CatchTargetTime)
				{
					if (GetDefensePlayer(ePosition).CurAction == DEFENSE_ACTION.eDR_NONE)
					{
						GetDefensePlayer(ePosition).SetAction(DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS, Vector3.zero, fTargetTime, DEFENSE_ACTION.eDR_NONE);
						JumpCatch_Fail_Dictionary.Remove(ePosition);
						RunningCatch_Fail_Dictionary.Remove(ePosition);
					}
				}
			}
		}

		// Running misses are considered only when some running bound catch exists. Fielders still
		// listed as running candidates are skipped, and unlike the other stages their current
		// action is not checked first.
		if (RunningBoundCatchDictionary.Count > 0)
		{
			if (RunningCatch_Fail_Dictionary.Count > 0)
			{
				foreach (E_PLAYER_POSITION ePosition in RunningCatch_Fail_Dictionary.Keys)
				{
					if (ePosition == CatchPlayerPosition)
					{
						continue;
					}

					if (RunningBoundCatchDictionary.ContainsKey(ePosition))
					{
						continue;
					}

					float fTargetTime;
					RunningCatch_Fail_Dictionary.TryGetValue(ePosition, out fTargetTime);

					if (fTargetTime + 1.0f < CatchTargetTime)
					{
						GetDefensePlayer(ePosition).SetAction(DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS, Vector3.zero, fTargetTime, DEFENSE_ACTION.eDR_NONE);
						JumpCatch_Fail_Dictionary.Remove(ePosition);
					}
				}
			}
		}

		// On every fly outcome all pending jump misses are discarded.
		switch (HitBallCatchType)
		{
		case HITBALL_CATCH_TYPE.EasyInfieldFly:
		case HITBALL_CATCH_TYPE.HardInfieldFly:
		case HITBALL_CATCH_TYPE.InfieldLineDrive:
		case HITBALL_CATCH_TYPE.EasyOutfieldFly_Short:
		case HITBALL_CATCH_TYPE.EasyOutfieldFly_Long:
		case HITBALL_CATCH_TYPE.HardOutfieldFly:
			JumpCatch_Fail_Dictionary.Clear();
			break;
		}

		if (JumpCatch_Fail_Dictionary.Count > 0)
		{
			foreach (E_PLAYER_POSITION ePosition in JumpCatch_Fail_Dictionary.Keys)
			{
				if (ePosition == CatchPlayerPosition)
				{
					continue;
				}

				float fTargetTime;
				JumpCatch_Fail_Dictionary.TryGetValue(ePosition, out fTargetTime);

				if (fTargetTime + 1.0f < CatchTargetTime)
				{
					GetDefensePlayer(ePosition).SetAction(DEFENSE_ACTION.eDR_JUMP_CATCH_MISS, Vector3.zero, fTargetTime, DEFENSE_ACTION.eDR_NONE);
				}
			}
		}
	}

	private void SetupPitcherLookHitBall()
	{
		// The pitcher keeps his current behaviour if he is fast-covering a base or his Run value
		// is set.
		if (GetDefensePlayer(E_PLAYER_POSITION.ePP_P).CurAction == DEFENSE_ACTION.eDR_BASE_FAST_COVER)
		{
			return;
		}

		if (GetDefensePlayer(E_PLAYER_POSITION.ePP_P).GetValueDelegate(DefenseValueType.Run))
		{
			return;
		}

		// For line-drive actions the pitcher is flagged as defending instead of getting the look
		// animation.
		if (GetDefensePlayer(E_PLAYER_POSITION.ePP_P).CurAction == DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_FLY_BALL
		|| GetDefensePlayer(E_PLAYER_POSITION.ePP_P).CurAction == DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_GROUND_BALL
		|| GetDefensePlayer(E_PLAYER_POSITION.ePP_P).CurAction == DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS)
		{
			GetDefensePlayer(E_PLAYER_POSITION.ePP_P).m_Player.parameter.SetParameterBOOL(E_PARAMETER_DEFENDER.bPitcherDefense.ToString(), 1);
			return;
		}

		// An LHValue above 90 is treated as a left-handed batter. The look is reversed when
		// LRValue is positive for a left-handed batter or negative for a right-handed one; for
		// example, LHValue 120 and LRValue 0.3 gives Reverse, and LRValue 0 always stays Normal.
		int nDir = (int)E_IsBallDirection.E_Request_WatchBallDirection_Normal;
		if (gameInfo.LHValue > 90f)
		{
			// Left batter
			if (gameInfo.LRValue > 0)
			{
				nDir = (int)E_IsBallDirection.E_Request_WatchBallDirection_Reverse;
			}
		}
		else
		{
			// Right batter
			if (gameInfo.LRValue < 0)
			{
				nDir = (int)E_IsBallDirection.E_Request_WatchBallDirection_Reverse;
			}
		}

		// Pitcher will catch the ball
		if (GetDefensePlayer(E_PLAYER_POSITION.ePP_P).CurAction == DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL
		|| GetDefensePlayer(E_PLAYER_POSITION.ePP_P).CurAction == DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL)
		{
			// 투수가 잡을 게 확실해짐
			nDir = (int)E_IsBallDirection.E_Request_WatchBallDirection_Catch;
		}

		// The direction integer is written before the trigger fires, so the animation started by
		// the trigger can read it.
		GetDefensePlayer(E_PLAYER_POSITION.ePP_P).m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), nDir);
		GetDefensePlayer(E_PLAYER_POSITION.ePP_P).m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartPitcherLookHitBall.ToString());
	}

	#endregion

	#region DoublePlay

	/// <summary>
	/// 병살 가능 체크
	/// </summary>
	/// <returns>가능한 시도 단계</returns>
	/// <param name="Thrower">송구수.</param>
	/// <param name="firstBase">First base.</param>
	/// <param name="secondBase">Second base.</param>
	private DOUBLE_PLAY_TRY_LEVEL _DoublePlayPossible(DefenseAI Thrower, int firstBase = (int)Match.BASE_TYPE.BASE_2, int secondBase = (int)Match.BASE_TYPE.BASE_1)
	{
		// With the defaults this tests a forced lead runner out at second, then the runner forced
		// to first. Both runners found by GetBaseAheadRunner must exist, be forced and not yet be
		// out.
		PlayerAIAttack runner1 = GetBaseAheadRunner((DEFENSE_ACTION_BASE)firstBase);
		PlayerAIAttack runner2 = GetBaseAheadRunner((DEFENSE_ACTION_BASE)secondBase);

		//타자 주자가 병살 대상이 아닌 경우
		if (runner1 == null
		|| !runner1.isForce
		|| runner1.isOut
		|| runner2 == null
		|| !runner2.isForce
		|| runner2.isOut)
		{
			return DOUBLE_PLAY_TRY_LEVEL.NONE;
		}

		//First out
		float fTargetTime = 0;
		//2-1 병살
		DefenseAI FirstBaseCoverPlayer;

		// The first throw starts at time 0 from the thrower's foot position. It yields the arrival
		// time and the player covering firstBase, and that player becomes the second thrower.
		if (_ThrowOutPossible2(Thrower,
			Thrower.m_Player.GetFootStepPos_YZero(),
			runner1,
			firstBase,
			0.0f,
			out fTargetTime,
			out FirstBaseCoverPlayer)
		)
		{
			//혹시 모르니 한번 더
			if (FirstBaseCoverPlayer == null)
			{
				return DOUBLE_PLAY_TRY_LEVEL.NONE;
			}

			float firstOutTime = fTargetTime;

			DefenseAI SecondBaseCoverPlayer = null;

			// The relay starts from firstBase's position at the first out's time, so delays add
			// up. Success returns POSSIBLE; failure returns FIRST_OUT_POSSIBLE.
			if (_ThrowOutPossible2(FirstBaseCoverPlayer,
				Utility.GetBasePos((int)firstBase),
				runner2,
				secondBase,
				firstOutTime,
				out fTargetTime,
				out SecondBaseCoverPlayer)
			)
			{
				// Times are logged as absolute values by adding CurTime to the relative arrival
				// times.
				Debug.LogWarningFormat("[병살] 가능하다고 판단 {0}회{1} {2}아웃 상황, {3}->{4} 루 병살 --------첫 번째 송구 도착 시간 {5}. 두 번째 송구 도착 시간 {6}",
				gameInfo.inning, gameInfo.inningType == InningType.Top ? "초" : "말", gameInfo.outCount, firstBase, secondBase,
					firstOutTime + CurTime, fTargetTime + CurTime);

				// DoublePlaySituation is set only on the POSSIBLE result; every other result
				// leaves it unchanged.
				DoublePlaySituation = true;

				return DOUBLE_PLAY_TRY_LEVEL.POSSIBLE;
			}
			else
			{
				return DOUBLE_PLAY_TRY_LEVEL.FIRST_OUT_POSSIBLE;
			}
		}

		// When the first throw fails, a cover player is still needed to try the relay.
		if (FirstBaseCoverPlayer == null)
		{
			return DOUBLE_PLAY_TRY_LEVEL.NONE;
		}

		// The relay start is the time written by the failed first check plus Default_Throw_Delay.
		// For example, 1.6 s plus a 0.3 s delay would start the relay at 1.9 s. Success returns
		// SECOND_OUT_POSSIBLE.
		float firstThrowOutTime = fTargetTime + DefenseConst_No_TBL.Default_Throw_Delay;

		DefenseAI FinalSecondBaseCoverPlayer = null;

		//혹시나 포스 자체는 풀렸지만 릴레이를 해도 늦지 않았을 때
		if (_ThrowOutPossible2(FirstBaseCoverPlayer,
			Utility.GetBasePos(firstBase),
			runner2,
			secondBase,
			firstThrowOutTime,
			out fTargetTime,
			out FinalSecondBaseCoverPlayer)
		)
		{
			//이미 아웃은 되었고 병살도 가능한 상태.
			return DOUBLE_PLAY_TRY_LEVEL.SECOND_OUT_POSSIBLE;
		}

		return DOUBLE_PLAY_TRY_LEVEL.NONE;
	}

	#endregion
}
