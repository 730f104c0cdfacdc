/*
 * Decides and sets up the defence's base plays inside the manager: whether the fielder covering a
 * base can tag the runner heading there, starting that tag, sending a fielder to a base, and
 * setting up a throw to a receiver. It also judges how a batted ball's catch attempt turned out so
 * runners can decide, places fielders in formation, and answers lookups about catchers, relay men
 * and expected throw times. Setup_Defender_Throw and Setup_Defender_RunTo_Base write the shared
 * CatchPlayerPosition, CatchType, packet-throw fields and ThrowActionStartTime. The catcher
 * properties and GetExpectedThrowTime read CatchPlayerPosition afterwards and fall back to zero or
 * -1 while it is ePP_NONE.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;


public partial class DefenseAIManager
{
	/// <summary>
	/// Upper bound of the HitBallCatchType values that, in the OnHit judgment, override the type
	/// worked out from missed catches; a value above None and at most this wins.
	/// </summary>
	const int HITBALL_CATCH_TYPE_JUDGE_MAX = 6;

	//태그 했을 때..
	public bool CheckTag(DefenseAI Player, bool bRightAfterCatch = false)
	{
        if (Player == null)
        {
            return false;
        }

		switch (Player.ActionBase)
		{
			case DEFENSE_ACTION_BASE.Base1:
			case DEFENSE_ACTION_BASE.Base2:
			case DEFENSE_ACTION_BASE.Base3:
				// For bases 1 to 3 the runner is the one running ahead to that base, with the base
				// enum cast to the runner manager's base index.
				E_PLAYER_POSITION positionIndex = playerMgr.runnerMgr.GetRunnerAheadToBase((int)Player.ActionBase);
				PlayerAIAttack runner = playerMgr.runnerMgr.GetRunner(positionIndex);
				if (runner != null)
				{
					// The catch-out flag is cleared when the runner is in the Return state for
					// this same base and is not forced back. Example: fielder on Base2, runner in
					// Return2B with isMustReturnBase false, so the tag check goes on.
					bool isBaseCatchOut = runner.isBaseCatchOutState;
					switch (Player.ActionBase)
					{
						case DEFENSE_ACTION_BASE.Base1:
							if (runner.m_Player.runState == E_RUN_STATE.Return1B && runner.isMustReturnBase == false)
							{
								isBaseCatchOut = false;
							}
							break;
						case DEFENSE_ACTION_BASE.Base2:
							if (runner.m_Player.runState == E_RUN_STATE.Return2B && runner.isMustReturnBase == false)
							{
								isBaseCatchOut = false;
							}
							break;
						case DEFENSE_ACTION_BASE.Base3:
							if (runner.m_Player.runState == E_RUN_STATE.Return3B && runner.isMustReturnBase == false)
							{
								isBaseCatchOut = false;
							}
							break;
					}

					if (isBaseCatchOut == false && //베이스 태그 아웃 안되고..
						runner.isOut == false //아웃 아니고..
						)
					{
						// A runner who has already reached a base or is standing on one cannot be
						// tagged, so the check fails.
						if ((runner.GetActionStatus() == AttackStatus.reach && runner.isBaseReach) ||
							runner.m_Player.runState == E_RUN_STATE.OnBase1B || runner.m_Player.runState == E_RUN_STATE.OnBase2B || runner.m_Player.runState == E_RUN_STATE.OnBase3B)
						{
							return false;
						}

						// Only a runner still moving is stopped at this base. One whose move is
						// already complete is left alone, but the check still succeeds.
						if (runner.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) == false)
						{
							playerMgr.runnerMgr.SetLimitBaseRun(runner.m_Player.playerRole, (int)Player.ActionBase);
							runner.SetThrowBaseReachMotion();
						}

						return true;
					}
				}
				break;
			case DEFENSE_ACTION_BASE.BaseH:
				// At home the runner is found by his current target base rather than by the
				// runner-ahead lookup used for bases 1 to 3.
				PlayerAIAttack HomeRunner = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase((int)DEFENSE_ACTION_BASE.BaseH, false);
				if (HomeRunner != null && HomeRunner.isBaseCatchOutState == false &&
					HomeRunner.isOut == false &&
					HomeRunner.isScore == false
					)
				{
					// A home runner who has already reached still yields true here, whereas at
					// bases 1 to 3 a reached runner yields false.
					if ((HomeRunner.GetActionStatus() == AttackStatus.reach && HomeRunner.isBaseReach))
					{
					}
					else if (HomeRunner.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) == false)
					{
						HomeRunner.SetThrowBaseReachMotion();
					}

					return true;
				}
				break;
		}

		return false;
	}

	//Player의 베이스 디펜스 상황 셋업..!
	public bool SetupTag(DefenseAI Player)
	{
		// Tags are only set up when the defending team is player-controlled or AI-driven.
		if (!(gameMgr.defenseTeam.isControl || gameMgr.defenseTeam.isAI))
		{
			return false;
		}

		float taggedTime = float.MaxValue;

		// The tag is always judged at the fielder's own assigned base, replacing whatever
		// ActionBase he had before.
		Player.ActionBase = Player.MyBase;

		switch (Player.ActionBase)
		{
			case DEFENSE_ACTION_BASE.Base1:
			case DEFENSE_ACTION_BASE.Base2:
			case DEFENSE_ACTION_BASE.Base3:
				E_PLAYER_POSITION positionIndex = playerMgr.runnerMgr.GetRunnerAheadToBase((int)Player.ActionBase);
				PlayerAIAttack runner = playerMgr.runnerMgr.GetRunner(positionIndex);
				if (runner != null)
				{
					bool isBaseCatchOut = runner.isBaseCatchOutState;
					switch (Player.ActionBase)
					{
						case DEFENSE_ACTION_BASE.Base1:
							if (runner.m_Player.runState == E_RUN_STATE.Return1B && runner.isMustReturnBase == false)
							{
								isBaseCatchOut = false;
							}
							break;
						case DEFENSE_ACTION_BASE.Base2:
							if (runner.m_Player.runState == E_RUN_STATE.Return2B && runner.isMustReturnBase == false)
							{
								isBaseCatchOut = false;
							}
							break;
						case DEFENSE_ACTION_BASE.Base3:
							if (runner.m_Player.runState == E_RUN_STATE.Return3B && runner.isMustReturnBase == false)
							{
								isBaseCatchOut = false;
							}
							break;
					}

					if (isBaseCatchOut == false && //베이스 태그 아웃 안되고..
						runner.isOut == false //아웃 아니고..
						)
					{
						if ((runner.GetActionStatus() == AttackStatus.reach && runner.isBaseReach) ||
							runner.m_Player.runState == E_RUN_STATE.OnBase1B || runner.m_Player.runState == E_RUN_STATE.OnBase2B || runner.m_Player.runState == E_RUN_STATE.OnBase3B)
						{
							return false;
						}

						if (runner.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) == false)
						{
							playerMgr.runnerMgr.SetLimitBaseRun(runner.m_Player.playerRole, (int)Player.ActionBase);
							runner.SetThrowBaseReachMotion();
						}

						// Runs the same checks as CheckTag, then records who tags whom so that
						// Setup_BaseTag and later tag handling can use the pair.
						this.TagDoPlayer = Player;
						this.TagTargetPlayer = runner;

						this.Setup_BaseTag(this.TagDoPlayer.m_Player.playerRole, this.TagDoPlayer.ActionBase, BASE_TAG_TYPE.Base_Tag_Action_Start);

						return true;
					}
				}
				break;
			case DEFENSE_ACTION_BASE.BaseH:
				PlayerAIAttack HomeRunner = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase((int)DEFENSE_ACTION_BASE.BaseH, false);
				if (HomeRunner != null && HomeRunner.isBaseCatchOutState == false &&
					HomeRunner.isOut == false &&
					HomeRunner.isScore == false
					)
				{
					if ((HomeRunner.GetActionStatus() == AttackStatus.reach && HomeRunner.isBaseReach))
					{
						taggedTime = CurTime + 0.15f;
					}
					else if (HomeRunner.m_Player.parameter.GetParameterBOOL(E_PARAMETER_ATTACKER.bMoveComplete.ToString()) == false)
					{
						HomeRunner.SetThrowBaseReachMotion();
					}

					this.TagDoPlayer = Player;
					this.TagTargetPlayer = HomeRunner;

					this.Setup_BaseTag(this.TagDoPlayer.m_Player.playerRole, this.TagDoPlayer.ActionBase, BASE_TAG_TYPE.Base_Tag_Action_Start);

					return true;
				}
				break;
		}

		return false;
	}

	/// <summary>
	/// Called once a defender reaches his base. A base-catch report is sent except on a walk
	/// result, the reach is marked done, and -1 clears the pending reach time.
	/// </summary>
	public void OnBaseReach(DefenseAI _Player)
	{
		if (gameMgr.gameInfo.hitResult != HitResult.Balls)
		{
			gameMgr.OnJudgeReport(AI_REPORT.eAR_DEFENDER_BASE_CATCH, _Player.m_Player, _Player);
		}

		m_baseReachDone = true;

		BaseReachTargetTime = -1.0f;
	}

	/// <summary>
	/// Sends a defender to a base, either to run and tag or to cover it, and records the move as
	/// the current throw action.
	/// </summary>
	public void Setup_Defender_RunTo_Base(E_PLAYER_POSITION playerRole, Vector3 playerPos, DEFENSE_ACTION_BASE TargetBase, float fTargetTime, float fDelay, E_PLAYER_POSITION GiveUpPlayer, bool RunAndTag)
	{
		// The target time is stored before the ePP_NONE check, so an early return still leaves it
		// set while CatchPlayerPosition becomes ePP_NONE.
		BaseReachTargetTime = fTargetTime;

		Vector3 vTargetPos = Utility.GetBasePos((int)TargetBase);

		CatchPlayerPosition = playerRole;

		if (this.CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
		{
			return;
		}

		GetDefensePlayer(playerRole).OnBaseCatch = true;

		BaseCoverGiveUpPlayer = GiveUpPlayer;

		// The same action, target and time go both to the defender's action queue and to the
		// packet fields, so the two stay in step.
		GetDefensePlayer(CatchPlayerPosition).PushThrowAction((RunAndTag ? DEFENSE_ACTION.eDR_START_RUN_AND_TAG : DEFENSE_ACTION.eDR_START_CUT_OFF_TO_BASE), vTargetPos, TargetBase, fTargetTime);

		m_PacketThrowAction = RunAndTag ? DEFENSE_ACTION.eDR_START_RUN_AND_TAG : DEFENSE_ACTION.eDR_START_CUT_OFF_TO_BASE;
		m_vPacketThrowTargetPos = vTargetPos;
		m_PacketThrowTargetBase = TargetBase;
		m_fPacketThrowStartTime = fTargetTime;

		this.CatchType = RunAndTag ? BALL_CATCH_TYPE.PitcherRunAndTag : BALL_CATCH_TYPE.PitcherCovering;

		m_baseReachDone = false;

		m_bSwitchThrowAction = true;

		// fDelay is counted from now, while fTargetTime is passed through unchanged.
		ThrowActionStartTime = CurTime + fDelay; //더해줌..

		if (SIMULATION_TIME_BASE)
		{
			// In time-based simulation the defender's catch delay is taken directly from the base
			// reach target time.
			GetDefensePlayer(CatchPlayerPosition).HitCatchDelayTime = BaseReachTargetTime;
		}
	}

	/// <summary>
	/// Sets up a throw from one defender to another: it picks the error kind, queues the throw,
	/// moves the receiver into place and, in simulation, precomputes when the throw happens.
	/// </summary>
	public void Setup_Defender_Throw(E_PLAYER_POSITION throwPlayerRole, E_PLAYER_POSITION throwTargetRole, DEFENSE_ACTION_BASE targetBase, Vector3 targetPosition, float fThrowStartTime, float fThrowTargetTime, float fThrowAngle, float fThrowSpeed, MOVE_CATCH_TYPE MoveCatchType, bool bOpenBaseCatch, THROW_ERROR_TYPE ThrowError = THROW_ERROR_TYPE.none)
	{
		SetPlay(true);

		// A throw to an open base catch never carries a throw error.
		if (bOpenBaseCatch)
		{
			ThrowError = THROW_ERROR_TYPE.none;
		}

		// Outside simulation the ball is caught first if that has not happened yet, because a
		// throw starts from a caught ball.
		if (!SIMULATION_TIME_BASE && !BallCatchDone)
		{
			CatchBall(false, false);
		}

		CurrentThrowError = ThrowError;
		CurMoveCatchType = MoveCatchType;

		bool skipThrowErrorMotion = false;

		// On a steal the pitcher's throw makes the receiver play a throw-watch wait, and any error
		// motion is switched off further down.
		if (this.Situation == DEFENSE_SITUATION.Runner_Steal && this.CatchType == BALL_CATCH_TYPE.PitcherThrowBall)
		{
			skipThrowErrorMotion = true;

			GetDefensePlayer(throwTargetRole).m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TagCatchWaitType.ToString(), (int)DEFENDER_TAG_REACT_TYPE.ThrowWatch);

			GetDefensePlayer(throwTargetRole).m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartTagCatchWait.ToString(), false);
		}

		// A leftover juggle motion is cleared here; the switch below sets it again only when this
		// throw is a juggle.
		if (GetDefensePlayer(throwPlayerRole).FastThrowMotion == (int)THROW_ERROR_TYPE.Juggle)
		{
			GetDefensePlayer(throwPlayerRole).FastThrowMotion = 0;
		}

		switch (CurrentThrowError)
		{
			case THROW_ERROR_TYPE.LeftRight:
			case THROW_ERROR_TYPE.High:
				// Left/right and high errors turn the catch into an error catch. A juggle keeps
				// the normal ThrowBall type but still records the runner ahead of the base for
				// error judgment.
				this.CatchType = BALL_CATCH_TYPE.ThrowBall_Error;

				ThrowErrorPlay = true;
				ThrowErrorJudgeTargetPlayer = GetBaseAheadRunner(targetBase);
				ErrorJudgeBase = targetBase;
				ErrorJudgeThrowPlayer = throwPlayerRole;

				break;
			case THROW_ERROR_TYPE.Juggle:
				GetDefensePlayer(throwPlayerRole).FastThrowMotion = (int)THROW_ERROR_TYPE.Juggle;

				this.CatchType = BALL_CATCH_TYPE.ThrowBall;

				ThrowErrorPlay = true;

				ThrowErrorJudgeTargetPlayer = GetBaseAheadRunner(targetBase);
				ErrorJudgeBase = targetBase;
				ErrorJudgeThrowPlayer = throwPlayerRole;
				break;
			default:
				this.CatchType = BALL_CATCH_TYPE.ThrowBall;

				ThrowErrorPlay = false;
				ThrowErrorJudgeTargetPlayer = null;
				ErrorJudgeBase = DEFENSE_ACTION_BASE.None;
				ErrorJudgeThrowPlayer = E_PLAYER_POSITION.ePP_NONE;
				break;
		}

		if (skipThrowErrorMotion)
		{
			ThrowErrorPlay = false;
		}

		CatchPlayerPosition = throwPlayerRole;

		this.ThrowTargetPlayer = throwTargetRole;

		DefenseAI ThrowPlayer = GetDefensePlayer(CatchPlayerPosition);
		DefenseAI ThrowTargetPlayer = GetDefensePlayer(this.ThrowTargetPlayer);

		ThrowPlayer.PushThrowAction(DEFENSE_ACTION.eDR_THROW_BALL, targetPosition, targetBase, fThrowStartTime);

		m_PacketThrowAction = DEFENSE_ACTION.eDR_THROW_BALL;
		m_vPacketThrowTargetPos = targetPosition;
		m_PacketThrowTargetBase = targetBase;
		m_fPacketThrowStartTime = fThrowStartTime;

		ThrowPlayer.SetupThrow(fThrowAngle, fThrowSpeed, CurrentThrowError);

		ThrowTargetPlayer.ActionBase = targetBase;

		// The receiver is sent to cover at once only if he is not already on, covering or reaching
		// the base, is not a relay or cut man, and the catch is a normal, non-open one.
		if (ThrowTargetPlayer.CurAction != DEFENSE_ACTION.eDR_ON_BASE &&
			ThrowTargetPlayer.CurAction != DEFENSE_ACTION.eDR_BASE_FAST_COVER &&
			ThrowTargetPlayer.CurAction != DEFENSE_ACTION.eDR_BASE_REACHING &&
			ThrowTargetPlayer.CurAction != DEFENSE_ACTION.eDR_BASE_REACH_END &&
			ThrowTargetPlayer.ActionBase != DEFENSE_ACTION_BASE.Relay &&
			ThrowTargetPlayer.ActionBase != DEFENSE_ACTION_BASE.CutMan &&
			CurMoveCatchType == MOVE_CATCH_TYPE.Normal && !bOpenBaseCatch)
		{
			ThrowTargetPlayer.SetAction(DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY);
		}

		ThrowTargetPlayer.AddValueDelegate.Invoke(DefenseValueType.RunThrowCatch, false);

		// For a moving catch the aim point is pulled back toward the receiver by the arm length.
		// Example: receiver 4 from the target with arm length 1, so SetVectorDist gets 3. Within
		// arm length he catches at his own feet.
		if (CurMoveCatchType != MOVE_CATCH_TYPE.Normal)
		{
			//이동 캐치인 경우에는..

			float fDist = Vector3.Distance(ThrowTargetPlayer.m_Player.GetFootStepPos_YZero(), targetPosition);

			if (fDist < DefenseConst_No_TBL.Move_Catch_Throw_Ball_Arm_Length)
			{
				targetPosition = ThrowTargetPlayer.m_Player.GetFootStepPos_YZero();
			}
			else
			{
				targetPosition = Utility.SetVectorDist(ThrowTargetPlayer.m_Player.GetFootStepPos_YZero(), targetPosition, (fDist - DefenseConst_No_TBL.Move_Catch_Throw_Ball_Arm_Length));
			}
			
			// The receiver runs to the adjusted point by the throw's arrival time, and the step or
			// tag follows 0.1 s after that time.
			ThrowTargetPlayer.SetAction(DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL, targetPosition, fThrowTargetTime);

			switch (CurMoveCatchType)
			{
				case MOVE_CATCH_TYPE.Step:
					ThrowTargetPlayer.ForceNextAction(DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP, Vector3.zero, fThrowTargetTime + 0.1f, -1.0f, ThrowTargetPlayer.ActionBase);
					break;

				case MOVE_CATCH_TYPE.Tag:
					ThrowTargetPlayer.ForceNextAction(DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG, Vector3.zero, fThrowTargetTime + 0.1f, -1.0f, ThrowTargetPlayer.ActionBase);
					break;
			}
		}

		ThrowPlayer.SetupThrow(fThrowAngle, fThrowSpeed, CurrentThrowError);

		m_bSwitchThrowAction = true;

		ThrowActionStartTime = CurTime + fThrowStartTime;

		// Relay throws, moving catches, error throws and open catches are not counted as a catch
		// on the base. Every other throw is.
		if (ThrowTargetPlayer.ActionBase == DEFENSE_ACTION_BASE.Relay || CurMoveCatchType != MOVE_CATCH_TYPE.Normal ||
			CatchType == BALL_CATCH_TYPE.ThrowBall_Error || bOpenBaseCatch)
		{
			ThrowTargetPlayer.OnBaseCatch = false;
		}
		else
		{
			ThrowTargetPlayer.OnBaseCatch = true;
		}

		// On an open catch a base receiver only watches the ball, with no end time and no
		// follow-up action.
		if (bOpenBaseCatch && ThrowTargetPlayer.ActionBase != DEFENSE_ACTION_BASE.Relay && ThrowTargetPlayer.ActionBase != DEFENSE_ACTION_BASE.CutMan)
		{
			ThrowTargetPlayer.SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, float.MaxValue);

			ThrowTargetPlayer.ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1.0f, -1.0f, DEFENSE_ACTION_BASE.None);
		}

		// In simulation the throw moment is the action start plus a fixed time: the juggle delay,
		// the long-throw time when the thrower-to-target distance minus the base catch distance
		// exceeds Long_Throw_Dist, or the normal time. The distance uses the target as possibly
		// adjusted for a moving catch.
		if (SIMULATION_TIME_BASE)
		{
			if (DoublePlaySituation && this.CurrentThrowError != THROW_ERROR_TYPE.none)
			{
				Debug.LogWarningFormat("[병살] 병살 가능 상황에서 송구 에러!");
			}
			
			m_bSimul_SwitchThrow = true;

			if (CurrentThrowError == THROW_ERROR_TYPE.Juggle)
			{
				m_fSimul_ThrowTime = ThrowActionStartTime + DefenseConst_No_TBL.Juggle_Delay;
			}
			else if (Vector3.Distance(ThrowPlayer.m_Player.GetFootStepPos_YZero(), targetPosition) - DefenseConst_No_TBL.Base_Catch_Dist > DefenseConst_No_TBL.Long_Throw_Dist)
			{
				m_fSimul_ThrowTime = ThrowActionStartTime + DefenseConst_No_TBL.Long_Dist_Throw_Action_Time;
			}
			else
			{
				m_fSimul_ThrowTime = ThrowActionStartTime + DefenseConst_No_TBL.Normal_Throw_Action_Time;
			}

			m_fSimul_ThrowAngle = fThrowAngle;
			m_fSimul_ThrowSpeed = fThrowSpeed;

			m_bSimul_MoveCatch = CurMoveCatchType;
			m_Simul_ThrowError = CurrentThrowError;
		}
	}

	/// <summary>
	/// Finds the runner a throw to TargetBase would be played on. Bases up to Base3 use the
	/// runner-ahead lookup, home uses the target-base lookup with bJudge passed through, and any
	/// other base gives null.
	/// </summary>
	public PlayerAIAttack GetBaseAheadRunner(DEFENSE_ACTION_BASE TargetBase, bool bJudge = false)
	{
		PlayerAIAttack PrevRunner = null;
		if(TargetBase <= DEFENSE_ACTION_BASE.Base3)
		{
			E_PLAYER_POSITION positionIndex = playerMgr.runnerMgr.GetRunnerAheadToBase((int)TargetBase);
			PrevRunner = playerMgr.runnerMgr.GetRunner(positionIndex);
		}
		else if(TargetBase == DEFENSE_ACTION_BASE.BaseH)
		{
			PrevRunner = playerMgr.runnerMgr.GetRunnerByCurrentTargetBase((int)DEFENSE_ACTION_BASE.BaseH, bJudge);			
		}

		return PrevRunner;
	}

	public void OnRunnerOut(bool isOUt)
	{
		if (isOUt)
		{
			// On the third out every defender is scheduled to head to the dugout after a random
			// delay.
			if (gameInfo.outCount >= 3)
			{
				for (int i = 0; i < m_DefensePlayerList.Length; i++)
				{
					SetPlay(true);
					m_DefensePlayerList[i].ReserveAction_AfterRandomTime(DEFENSE_ACTION.eDR_GO_DUGOUT, false);
				}
			}
		}
	}

	/// <summary>
	/// Places the fielders from the formation table for the current stadium and group. A missing
	/// entry leaves everyone where they are.
	/// </summary>
	public void SetFormation(int formationGroupID, bool bHomerunFormation = false)
	{
		FormationData data = DefenseFormationTBL.GetFormationData_ByGroupID(Match.Instance.dataMgr.setInfo.stadiumID, formationGroupID);

		if (data == null)
		{
			return;
		}

		Player pm = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
		Player pd = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

		for (int i = 0; i < m_DefensePlayerList.Length; i++)
		{
			if (m_DefensePlayerList[i] == null || m_DefensePlayerList[i].m_Player == null)
			{
				continue;
			}

			// A home-run formation moves only infielders and leaves outfielders in place.
			if (bHomerunFormation && m_DefensePlayerList[i].IsInFielder == false)
			{
				continue;
			}

			// Formation slots are indexed in the same order as the defender list.
			Vector3 position = data.position[i];
			if (m_DefensePlayerList[i].m_Player.playerRole == E_PLAYER_POSITION.ePP_P)
			{
				position.y = 0.23f;
			}

			// 런너에 따른 위치 변경
			if (m_DefensePlayerList[i].m_Player.playerRole == E_PLAYER_POSITION.ePP_1B)
			{
				// The first and third basemen take their alternate spots only when the table flags
				// it and a runner is on that base. Only x and z change, so the table's height is
				// kept.
				if (data.runner1B == 1 && pm != null)
				{
					position.x = data.positionFB.x;
					position.z = data.positionFB.z;
				}
			}
			else if (m_DefensePlayerList[i].m_Player.playerRole == E_PLAYER_POSITION.ePP_3B)
			{
				if (data.runner3B == 1 && pd != null)
				{
					position.x = data.positionTB.x;
					position.z = data.positionTB.z;
				}
			}

			m_DefensePlayerList[i].m_Player.SetPosition(position);
			// Every placed fielder is turned to face the world origin.
			m_DefensePlayerList[i].m_Player.LookAt(Vector3.zero);
		}
	}


	public void Event_RunnerRun(int TargetBase)
	{
		for (int i = 0; i < m_DefensePlayerList.Length; i++)
		{
			m_DefensePlayerList[i].Event_RunnerRun(TargetBase);
		}
	}

	//내야 뜬공에서 타구신경쓰지말고 슬로우만..
	public void Event_BaseCoverSlowDown(DEFENSE_ACTION applyAction = DEFENSE_ACTION.eDR_SLOW_DOWN_STOP)
	{
		// The slow-down is only sent out for infield flies and infield line drives. For any other
		// hit type the call does nothing.
		if ((this.HitBallCatchType == HITBALL_CATCH_TYPE.EasyInfieldFly || this.HitBallCatchType == HITBALL_CATCH_TYPE.HardInfieldFly || this.HitBallCatchType == HITBALL_CATCH_TYPE.InfieldLineDrive))
		{
			for (int i = 0; i < m_DefensePlayerList.Length; i++)
			{
				m_DefensePlayerList[i].Event_BaseCoverSlowDown(applyAction);
			}
		}
	}

	//Hit 하자마자 판정
	public HITBALL_CATCH_TYPE RunnerJudgment_HitBall(RunnerBallJudgmentTiming Timing, HITBALL_CATCH_TYPE thisPlayerCatchType = HITBALL_CATCH_TYPE.None)
	{
		// Gives the catch type runners base their decision on, at the hit, at the bounce or at the
		// catch. With no catcher it returns the starting value unchanged.
		switch (Timing)
		{
			case RunnerBallJudgmentTiming.OnHit:
				{
					HITBALL_CATCH_TYPE CatchResultType = this.HitBallCatchType;

					if (this.CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
					{
						return CatchResultType;
					}

					// A muffed fly is always judged easy: an infield fly for an infielder,
					// otherwise a long or short outfield fly by the distance of the catch point
					// from the origin.
					if (GetDefensePlayer(this.CatchPlayerPosition).CurAction == DEFENSE_ACTION.eDR_MUF_FLY_BALL)
					{
						if (GetDefensePlayer(this.CatchPlayerPosition).IsInFielder)
						{
							return HITBALL_CATCH_TYPE.EasyInfieldFly;
						}
						else
						{
							if(Vector3.Distance(Vector3.zero, this.BallCatchTargetPosition) > DefenseConst_No_TBL.Long_Hit_Dist)
							{
								return HITBALL_CATCH_TYPE.EasyOutfieldFly_Long;
							}
							else
							{
								return HITBALL_CATCH_TYPE.EasyOutfieldFly_Short;
							}
						}
					}
					else
					{
						// When any diving or running catch failed, the failing infielders are
						// gathered and each outfielder in a diving miss is marked as a hard
						// outfield fly.
						if (DivingCatch_Fail_Dictionary.Count > 0 || RunningCatch_Fail_Dictionary.Count > 0)
						{
							List<int>	InfielderIndex = new List<int>();
							bool bAlsoMiss = false;

							for (int i = 0; i < m_DefensePlayerList.Length; ++i)
							{
								if (m_DefensePlayerList[i].IsInFielder)
								{
									if (m_DefensePlayerList[i].IsCatchFailType && m_DefensePlayerList[i].CurAction == DEFENSE_ACTION.eDR_DIVING_MISS)
									{
										InfielderIndex.Add(i);
									}
								}
								else
								{
									if (m_DefensePlayerList[i].CurAction == DEFENSE_ACTION.eDR_DIVING_MISS)
									{
										m_DefensePlayerList[i].MyMissCatchType = HITBALL_CATCH_TYPE.HardOutfieldFly;
										bAlsoMiss = true;
									}
								}
							}

							float CheckTime = float.MaxValue;

							if (InfielderIndex.Count > 0)
							{
								for (int i = 0; i < InfielderIndex.Count; ++i)
								{
									DefenseAI missPlayer = m_DefensePlayerList[InfielderIndex[i]];

									if (missPlayer.CurAction == DEFENSE_ACTION.eDR_FUMBLE_TUNNEL)
									{
										return HITBALL_CATCH_TYPE.EasyInfieldGround;
									}

									// The failed infielder who reaches first sets the result: a
									// hard fly if he gets there before the first bounce, otherwise
									// a hard grounder. Example: reach times 0.8 and 1.2 with a
									// bounce at 1.0 give HardInfieldFly from the 0.8 player.
									float fReachTime = missPlayer.ReachTime;

									if (fReachTime < this.ballMgr.ballPhysics.GetImpactTime(BALL_IMPACT.BALL_IMPACT_BOUND_FIRST))
									{
										missPlayer.MyMissCatchType = HITBALL_CATCH_TYPE.HardInfieldFly;

										if (fReachTime < CheckTime)
										{
											CheckTime = fReachTime;
											CatchResultType = missPlayer.MyMissCatchType;
										}
									}
									else
									{
										missPlayer.MyMissCatchType = HITBALL_CATCH_TYPE.HardInfieldGround;

										if (fReachTime < CheckTime)
										{
											CheckTime = fReachTime;
											CatchResultType = missPlayer.MyMissCatchType;
										}
									}
								}
							}

							// An outfield miss overrides whatever the infielders gave.
							if (bAlsoMiss)
							{
								CatchResultType = HITBALL_CATCH_TYPE.HardOutfieldFly;
							}
						}

						// A stored hit type inside the judge range overrides every result computed
						// above.
						if (this.HitBallCatchType > HITBALL_CATCH_TYPE.None && (int)this.HitBallCatchType <= HITBALL_CATCH_TYPE_JUDGE_MAX)
						{
							CatchResultType = this.HitBallCatchType;
						}

						return CatchResultType;
					}
				}
			case RunnerBallJudgmentTiming.OnBound:
				{
					// At the bounce the judgment starts from the caller's own catch type instead
					// of the stored one.
					HITBALL_CATCH_TYPE CatchResultType = thisPlayerCatchType;

					if (this.CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
					{
						return CatchResultType;
					}

					int tunnelCnt = 0;

					bool bAlsoMiss = false;

					for (int i = 0; i < m_DefensePlayerList.Length; i++)
					{
						if (m_DefensePlayerList[i].IsInFielder)
						{
							if (m_DefensePlayerList[i].IsCatchFailType)
							{
								// An infielder who let the ball through and did not catch it ends
								// the judgment at once with None. Failed infielders who were not
								// ready are counted.
								if (m_DefensePlayerList[i].CurAction == DEFENSE_ACTION.eDR_FUMBLE_TUNNEL && !m_DefensePlayerList[i].GetValueDelegate.Invoke(DefenseValueType.Catch))
								{
									return HITBALL_CATCH_TYPE.None;
								}

								if (m_DefensePlayerList[i].GetValueDelegate.Invoke(DefenseValueType.Ready) == false)
								{
									tunnelCnt++;
								}
							}
						}
						else
						{
							if (m_DefensePlayerList[i].CurAction == DEFENSE_ACTION.eDR_DIVING_MISS && m_DefensePlayerList[i].GetValueDelegate.Invoke(DefenseValueType.Ready) == false)
							{
								bAlsoMiss = true;
							}
						}

						// The first defender in list order found muffing a fly decides the result
						// right away, by how far his feet are from the origin.
						if (m_DefensePlayerList[i].CurAction == DEFENSE_ACTION.eDR_MUF_FLY_BALL)
						{
							if (Vector3.Distance(Vector3.zero, m_DefensePlayerList[i].m_Player.GetFootStepPos_YZero()) > DefenseConst_No_TBL.Long_Hit_Dist)
							{
								return HITBALL_CATCH_TYPE.EasyOutfieldFly_Long;
							}
							else
							{
								return HITBALL_CATCH_TYPE.EasyOutfieldFly_Short;
							}
						}
					}

					// Unready failed infielders clear the result only for outfield hits. Any
					// unready diving miss in the outfield clears it in every case.
					if (tunnelCnt > 0)
					{
						if (this.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Short || this.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Long)
						{
							CatchResultType = HITBALL_CATCH_TYPE.None;
						}
					}

					if (bAlsoMiss)
					{
						CatchResultType = HITBALL_CATCH_TYPE.None;
					}

					return CatchResultType;
				}

			case RunnerBallJudgmentTiming.OnCatch:
				{
					//여기는 타이밍 잡으면 다 성공으로 되도록...

					return this.HitBallCatchType;
				}
		}

		return this.HitBallCatchType;
	}
	
	public Vector3 CatcherPos
	{
		get
		{
			if (this.CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
			{
				return Vector3.zero;
			}

			return GetDefensePlayer(this.CatchPlayerPosition).Position;
		}
	}

	public Vector3 CatcherTargetPos
	{
		get
		{
			if (this.CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
			{
				return Vector3.zero;
			}

			return GetDefensePlayer(this.CatchPlayerPosition).TargetPosition;
		}
	}

	//카메라에서 카메라 보이는 위치...
	public Vector3 CatcherTarget_For_Camera
	{
		// The camera aims at the catcher's target, unless a failed defender (jump-catch misses
		// aside) was heading somewhere sooner. In that case the earliest such target is used.
		get
		{
			if (this.CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
			{
				return Vector3.zero;
			}

			Vector3 fromPos = GetDefensePlayer(this.CatchPlayerPosition).TargetPosition;
			float GetFirstTime = float.MaxValue;

			//내야수 실패한 놈들 한테 향해 있으면 그쪽으로..
			for (int i = 0; i < m_DefensePlayerList.Length; ++i) {
				if (m_DefensePlayerList[i].IsCatchFailType && m_DefensePlayerList[i].CurAction != DEFENSE_ACTION.eDR_JUMP_CATCH_MISS && m_DefensePlayerList[i].ReachTime < GetFirstTime)
				{
					GetFirstTime = m_DefensePlayerList[i].ReachTime;
					fromPos = m_DefensePlayerList[i].TargetPosition;
				}
			}

			//펜스플레이(외야수) 이면 - 이놈이 글러브 낀 놈...

			//펜스에 탔을 경우에만 이런 상황들이 필요함..
			if (GetDefensePlayer(this.CatchPlayerPosition).CurAction == DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING || 
				GetDefensePlayer(this.CatchPlayerPosition).CurAction == DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL)
			{
				fromPos = this.BallCatchTargetPosition;
			}

			return fromPos;
		}
	}

	public Vector3 BallCatchTargetPosition
	{
		get
		{
			Vector3 resultVec;
			BallPhysics pBall = this.ballMgr.ballPhysics;

			// With no catcher the point is the ball's first bounce, flattened to the ground.
			// Otherwise it is the ball's predicted position at the catch time, with its height
			// kept.
			if (this.CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
			{
				resultVec = pBall.GetImpactPosition(BALL_IMPACT.BALL_IMPACT_BOUND_FIRST);                
				resultVec.y = 0f;
				return resultVec;
			}

			if (pBall == null)
			{
				return Vector3.zero;
			}

            resultVec = pBall.GetPosition(this.CatchTargetTime);
                
			return resultVec;
		}
	}

	public void OnDrawGizmos()
	{
		// Null slots in the defender list are skipped.
		for (int i = 0; i < m_DefensePlayerList.Length; i++)
		{
			if (m_DefensePlayerList[i] != null)
			{
				m_DefensePlayerList[i].OnDrawGizmos();
			}
		}
	}

	/// <summary>
	/// Scans positions from pitcher to right fielder and returns the first defender assigned to the
	/// base, or ePP_NONE if nobody is.
	/// </summary>
	public E_PLAYER_POSITION FindBasePlayer(DEFENSE_ACTION_BASE TargetBase)
	{
		for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_P; i <= E_PLAYER_POSITION.ePP_RF; ++i)
		{
			DefenseAI d = GetDefensePlayer(i);
			if (d.MyBase == TargetBase)
			{
				return i;
			}
		}

		return E_PLAYER_POSITION.ePP_NONE;
	}

	/// <summary>
	/// A defender already doing the action wins. Otherwise the search moves on to defenders who
	/// have it queued.
	/// </summary>
	public E_PLAYER_POSITION FindRelayPlayer(DEFENSE_ACTION action = DEFENSE_ACTION.eDR_RELAY)
	{
		for (E_PLAYER_POSITION i = E_PLAYER_POSITION.ePP_P; i <= E_PLAYER_POSITION.ePP_RF; ++i)
		{
			if (GetDefensePlayer(i).GetDefenseAction() == action)
			{
				return i;
			}
		}

		return FindGoingToRelayPlayer(action);
	}

	public E_PLAYER_POSITION FindGoingToRelayPlayer(DEFENSE_ACTION action)
	{
		// List index i-1 maps to position value i. For each defender the normal next action is
		// checked before the forced one.
		for (int i = 1; i <= (int)Const.TEAM_BATTER_NO; ++i)
		{
			if (this.m_DefensePlayerList[i - 1].NextAction == action)
			{
				return (E_PLAYER_POSITION)i;
			}
			else
			{
				if (this.m_DefensePlayerList[i - 1].ForcedNextAction == action)
				{
					return (E_PLAYER_POSITION)i;
				}
			}
		}

		return E_PLAYER_POSITION.ePP_NONE;
	}

	public void ReportRunnerRun(PlayerAIAttack Runner)
	{
		
	}

	/// <summary>
	/// Estimates when a throw from the current catcher reaches a base, as catch time plus flight
	/// time, with -1 when there is no catcher, player or ball.
	/// </summary>
	public float GetExpectedThrowTime(int nBase, bool bThrow = false)
	{
		if (this.CatchPlayerPosition == E_PLAYER_POSITION.ePP_NONE)
		{
			return -1.0f;
		}

		DefenseAI player = GetDefensePlayer(this.CatchPlayerPosition);
		if (player == null || player.m_Player == null)
		{
			return -1.0f;
		}

		if (ballMgr == null || ballMgr.ballPhysics == null)
		{
			return -1.0f;
		}

		// The throw starts from the ball's predicted catch point, or from the ball's current
		// position when bThrow is set. Either way the catch time is added. Example: catch time 1.2
		// plus 0.9 of flight gives 2.1.
		Vector3 currentPos = !bThrow ? ballMgr.ballPhysics.GetPosition(this.CatchTargetTime) : ballMgr.GetBallPos();

		float betweenTime = this.CatchTargetTime;

		betweenTime += Utility.GetExpectedThrowTime(currentPos, Utility.GetBasePos(nBase), player.fThrowSpeed);

		return betweenTime;
	}

	/// <summary>
	/// Estimates how long the pitcher needs to throw from his feet to a base, including his hold
	/// motion, with -1 when there is no pitcher. No catch time is added here.
	/// </summary>
	public float GetExpectedHoldTime(int nBase)
	{
		DefenseAI player = GetDefensePlayer(E_PLAYER_POSITION.ePP_P);
		if (player == null || player.m_Player == null)
		{
			return -1.0f;
		}

		float betweenTime;
		// The constant flag decides which estimator is used. Both take the pitcher's hold motion
		// time.
		if (DefenseConst_No_TBL.THROW_EXPECT_NEW_VERSION)
		{
			betweenTime = Utility.GetExpectedThrowTimeNew(player.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(nBase), player.fThrowSpeed, DefenseConst_No_TBL.Pitcher_Hold_Motion_Time, true);
		}
		else
		{
			betweenTime = Utility.GetExpectedThrowTime(player.m_Player.GetFootStepPos_YZero(), Match.Utility.GetBasePos(nBase), player.fThrowSpeed, DefenseConst_No_TBL.Pitcher_Hold_Motion_Time);
		}

		return betweenTime;
	}
}
