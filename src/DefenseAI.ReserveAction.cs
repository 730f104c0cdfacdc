/*
 * Adds to the defensive player AI a per-frame check that fires scheduled action changes once the
 * manager clock passes their start time. It also adds helpers for reach time and distance under
 * constant acceleration, run animation setup and blending, base-cover slow-down and play toggling.
 * Update_ReserveAction watches two slots. One is ReserveDirectionAction with ReserveDirectionTime.
 * The other is ForcedNextAction with its start time, target position, target time and target base.
 * Most firing branches reset the move delegate before SetAction so an older scheduled move stops
 * driving the position. The SetMove and SetMoveAccel delegates match the parameter lists of
 * DefenseMoveController's two SetMove overloads.
 */
using UnityEngine;

public partial class DefenseAI : PlayerAI
{
	public delegate void SetMove(float StartTime, float EndTime, Vector3 startPos, Vector3 endPos);

	public delegate void SetMoveAccel(float Speed, float StartTime, float EndTime, Vector3 startPos, Vector3 endPos, float AccelTime);

	public delegate bool GetValue(DefenseValueType Type);

	public delegate void ResetMove();

	public delegate void ResetValue();

	public delegate void AddValue(DefenseValueType Type, bool Value = true);

	private void Update_ReserveAction()
	{
		// Only the end-return and go-dugout reservations are acted on here. The slot is set back
		// to eDR_NONE after firing so it fires once. The test is strictly greater, so a
		// reservation whose time equals CurTime waits one more frame.
		switch (ReserveDirectionAction)
		{
		case DEFENSE_ACTION.eDR_END_RETURN:
		case DEFENSE_ACTION.eDR_GO_DUGOUT:
			if (m_Manager.CurTime > ReserveDirectionTime)
			{
				ResetMoveDelegate();
				SetAction(ReserveDirectionAction);
				ReserveDirectionAction = DEFENSE_ACTION.eDR_NONE;
			}
			break;
		}
		// Each case waits until CurTime passes ForcedNextActionStartTime. It then calls SetAction
		// with the forced target position and time, passing the action being left as the fourth
		// argument, and then calls ForceNextAction.
		switch (ForcedNextAction)
		{
		case DEFENSE_ACTION.eDR_CATCH_THROW_BALL:
			// A catch-and-throw is held back while the player is fast-covering a base, even after
			// its start time has passed.
			if (m_Manager.CurTime > ForcedNextActionStartTime && CurAction != DEFENSE_ACTION.eDR_BASE_FAST_COVER)
			{
				ResetMoveDelegate();
				// Animator triggers are reset before SetAction only in this branch, the first-base
				// end-throw branch and the fence-play branch.
				m_Player.parameter.DefenderResetAllTRIGGER();
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction();
			}
			break;
		case DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW:
			if (m_Manager.CurTime > ForcedNextActionStartTime)
			{
				ResetMoveDelegate();
				m_Player.parameter.DefenderResetAllTRIGGER();
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction();
			}
			break;
		case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL:
			if (m_Manager.CurTime > ForcedNextActionStartTime)
			{
				// The error exclamation is shown only when the manager's catch-error position is
				// this player's role and CheckCatchFailType accepts the action being left.
				if (m_Manager.CatchErrorPlayerPosition == m_Player.playerRole && CheckCatchFailType(CurAction))
				{
					Singleton<GameGlobal>.Inst.gameMgr.gameInterface.OnShowExclamationError(m_Player);
				}
				ResetMoveDelegate();
				// The runner judgment runs at the moment the ball bounds, and the runner manager
				// is told only when the judgment returns a catch type other than None.
				HITBALL_CATCH_TYPE hitBallCatchType = m_Manager.RunnerJudgment_HitBall(RunnerBallJudgmentTiming.OnBound);
				if (hitBallCatchType != HITBALL_CATCH_TYPE.None)
				{
					m_Manager.playerMgr.runnerMgr.OnCatchRunnerState(false, hitBallCatchType);
				}
				// Both base fields are cleared so the new action is not tied to any base.
				MyBase = DEFENSE_ACTION_BASE.None;
				ActionBase = DEFENSE_ACTION_BASE.None;
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction();
			}
			break;
		case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL:
			if (m_Manager.CurTime > ForcedNextActionStartTime)
			{
				ResetMoveDelegate();
				m_Player.parameter.DefenderResetAllTRIGGER();
				MyBase = DEFENSE_ACTION_BASE.None;
				ActionBase = DEFENSE_ACTION_BASE.None;
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction();
			}
			break;
		case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
			if (m_Manager.CurTime > ForcedNextActionStartTime)
			{
				// Unlike the running-catch and relay branches, this one shows the error without
				// checking CatchErrorPlayerPosition and does not reset the move delegate.
				if (CheckCatchFailType(CurAction))
				{
					Singleton<GameGlobal>.Inst.gameMgr.gameInterface.OnShowExclamationError(m_Player);
				}
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction();
			}
			break;
		case DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP:
		case DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG:
			if (m_Manager.CurTime > ForcedNextActionStartTime)
			{
				// The target base is copied into both base fields before SetAction so the new
				// action starts with its base already assigned.
				MyBase = ForcedNextActionTargetBase;
				ActionBase = ForcedNextActionTargetBase;
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction();
				// CurAction is read after SetAction and ForceNextAction have run, not before them.
				if (CurAction == DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP)
				{
					m_Manager.CatchType = BALL_CATCH_TYPE.BASE_RUN_AND_STEP;
				}
				else
				{
					m_Manager.CatchType = BALL_CATCH_TYPE.BaseStep_Tag;
				}
				// The throw target is cleared after the manager's catch type is set for this base
				// play.
				m_Manager.ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
			}
			break;
		case DEFENSE_ACTION.eDR_RELAY:
		case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
			if (m_Manager.CurTime > ForcedNextActionStartTime)
			{
				if (m_Manager.CatchErrorPlayerPosition == m_Player.playerRole && CheckCatchFailType(CurAction))
				{
					Singleton<GameGlobal>.Inst.gameMgr.gameInterface.OnShowExclamationError(m_Player);
				}
				MyBase = ForcedNextActionTargetBase;
				ActionBase = ForcedNextActionTargetBase;
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction();
			}
			break;
		case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
		case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
		case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
			if (m_Manager.CurTime > ForcedNextActionStartTime)
			{
				MyBase = ForcedNextActionTargetBase;
				ActionBase = ForcedNextActionTargetBase;
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction();
			}
			break;
		case DEFENSE_ACTION.eDR_GIVEUP_BASE:
			if (m_Manager.CurTime > ForcedNextActionStartTime)
			{
				MyBase = ForcedNextActionTargetBase;
				ActionBase = ForcedNextActionTargetBase;
				SetAction(ForcedNextAction, ForcedNextTargetPos, ForcedNextActionTargetTime, CurAction);
				ForceNextAction();
			}
			break;
		}
	}

	/// <summary>
	/// Returns an absolute time, StartTime plus the travel time. The player starts from rest,
	/// accelerates evenly to fSpeed over fAccelTime, then holds that speed. Only negative arguments
	/// fall back to DefenseRunSpeed and AccelTime; zero is used as given. Example with speed 6 and
	/// accel time 1: acceleration covers 3 units. For distance 2 the result is StartTime +
	/// sqrt(4/6), about 0.82. For distance 15 it is StartTime + 1 + 12/6 = StartTime + 3.
	/// </summary>
	public float Calc_ReachTime_WithAccelerate(float fDist, float fSpeed = -1f, float fAccelTime = -1f)
	{
		if (fSpeed < 0f)
		{
			fSpeed = DefenseRunSpeed;
		}
		if (fAccelTime < 0f)
		{
			fAccelTime = AccelTime;
		}
		float accel = fSpeed / fAccelTime;
		float accelDist = fAccelTime * fSpeed / 2f;
		if (accelDist > fDist)
		{
			return StartTime + Mathf.Sqrt(2f * fDist / accel);
		}
		return StartTime + fAccelTime + (fDist - accelDist) / fSpeed;
	}

	/// <summary>
	/// Inverse of Calc_ReachTime_WithAccelerate, but it takes elapsed time rather than absolute
	/// time and always uses the AccelTime field. Example with speed 6 and AccelTime 1: t = 0.5
	/// gives 0.75, and t = 3 gives 3 + 2 * 6 = 15. That matches the reach-time example above. When
	/// AccelTime is not positive, accel stays 0, so the result is just (t - AccelTime) * fSpeed.
	/// </summary>
	public float Calc_ReachDist_WithAccelerate(float fReachTime, float fSpeed = -1f)
	{
		if (fSpeed < 0f)
		{
			fSpeed = DefenseRunSpeed;
		}
		float result = 0f;
		float accel = 0f;
		if (AccelTime > 0f)
		{
			accel = fSpeed / AccelTime;
		}
		if (fReachTime < AccelTime)
		{
			result = accel * fReachTime * fReachTime * 0.5f;
		}
		else
		{
			result = accel * AccelTime * AccelTime * 0.5f + (fReachTime - AccelTime) * fSpeed;
		}
		return result;
	}

	/// <summary>
	/// Acts only while the player is fast-covering or moving fast toward a base and no
	/// catch-and-throw is queued. It switches to applyAction when no live runner is heading to
	/// ActionBase, or when the base is first and the hit was an easy infield fly. If both hold,
	/// SetAction runs twice in one call.
	/// </summary>
	public void Event_BaseCoverSlowDown(DEFENSE_ACTION applyAction = DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE)
	{
		if ((CurAction == DEFENSE_ACTION.eDR_BASE_FAST_COVER || CurAction == DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE) && ForcedNextAction != DEFENSE_ACTION.eDR_CATCH_THROW_BALL)
		{
			PlayerAIAttack runner = m_Manager.playerMgr.runnerMgr.GetRunner(m_Manager.playerMgr.runnerMgr.GetRunnerAheadToBase((int)ActionBase));
			if (runner == null || runner.isOut || runner.isScore)
			{
				ResetMoveDelegate();
				MyBase = ActionBase;
				SetAction(applyAction);
			}
			if (ActionBase == DEFENSE_ACTION_BASE.Base1 && m_Manager.HitBallCatchType == HITBALL_CATCH_TYPE.EasyInfieldFly)
			{
				ResetMoveDelegate();
				MyBase = ActionBase;
				SetAction(applyAction);
			}
		}
	}

	public void SetPositionForce(Vector3 vPos)
	{
		m_Player.SetPosition(vPos, true, false);
	}

	public void LookAtPosition(Vector3 vPos)
	{
		Rotator.ResetRotator();
		m_Player.LookAt(vPos);
	}

	public Vector3 GetFrontPosition()
	{
		return m_Player.playerObject.transform.forward;
	}

	/// <summary>
	/// In a network game the error is reported with this player's ID before the local count rises.
	/// The count rises in every case.
	/// </summary>
	public void AddCurrentTurnErrorCount()
	{
		if (gameMgr.isNetworkGame && m_Player != null)
		{
			Match.Instance.matchProtocol.OnSend_N_MATCH_DEFENDER_ERROR(m_Player.playerID);
		}
		currentTurnErrorCount++;
	}

	/// <summary>
	/// OnEnterAction runs only on a false-to-true transition. Setting true again or setting false
	/// just stores the flag.
	/// </summary>
	public void SetPlay(bool play)
	{
		if (!Play && play)
		{
			Play = play;
			OnEnterAction();
		}
		else
		{
			Play = play;
		}
	}

	/// <summary>
	/// A runtype of 0 means use the RunType field. The run blend is always set to the maximum value
	/// here, not to CalcRunBlendValue's result.
	/// </summary>
	public void RunTrigger(int runtype = 0)
	{
		if (runtype == 0)
		{
			runtype = RunType;
		}
		AddValueDelegate(DefenseValueType.Run, true);
		m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.RunType.ToString(), runtype);
		m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartRun.ToString());
		m_Player.parameter.SetParameterFLOAT(E_DEF_ANIMATOR_PARAM.RunBlend.ToString(), DefenseConst_No_TBL.Run_Blend_Max_Value);
	}

	/// <summary>
	/// Maps average speed (distance from m_vOrigPos to m_TargetPos over ReachTime - StartTime)
	/// piecewise linearly onto the blend. Speed 0 to 1.5 maps to 0 to 0.5, 1.5 to 3 maps to 0.5 to
	/// 1, and 3 to 4.5 maps to 1 to 1.5. Example: speed 2.25 gives t2 = 0.5 and a blend of 0.75.
	/// Mathf.Lerp clamps t, so speed 6 still yields 1.5.
	/// </summary>
	public float CalcRunBlendValue()
	{
		float speed = Vector3.Distance(m_vOrigPos, m_TargetPos) / (ReachTime - StartTime);
		float result = DefenseConst_No_TBL.Run_Blend_Max_Value;
		if (speed <= DefenseConst_No_TBL.Run_Blend_Min_Speed)
		{
			float t = speed / DefenseConst_No_TBL.Run_Blend_Min_Speed;
			result = Mathf.Lerp(0f, DefenseConst_No_TBL.Run_Blend_Min_Value, t);
		}
		else if (speed <= DefenseConst_No_TBL.Run_Blend_Mid_Speed)
		{
			float t2 = (speed - DefenseConst_No_TBL.Run_Blend_Min_Speed) / (DefenseConst_No_TBL.Run_Blend_Mid_Speed - DefenseConst_No_TBL.Run_Blend_Min_Speed);
			result = Mathf.Lerp(DefenseConst_No_TBL.Run_Blend_Min_Value, DefenseConst_No_TBL.Run_Blend_Mid_Value, t2);
		}
		else
		{
			float t3 = (speed - DefenseConst_No_TBL.Run_Blend_Mid_Speed) / (DefenseConst_No_TBL.Run_Blend_Max_Speed - DefenseConst_No_TBL.Run_Blend_Mid_Speed);
			result = Mathf.Lerp(DefenseConst_No_TBL.Run_Blend_Mid_Value, DefenseConst_No_TBL.Run_Blend_Max_Value, t3);
		}
		return result;
	}

	public void UpdateRadomFlyBallWait()
	{
	}

	public void SetupRandomFlyBallWait(bool bStart = false)
	{
	}

	/// <summary>
	/// Covers every action the forced-slot branches give a target base, other than the run-and-step
	/// and run-and-tag actions. It also counts start-toward-ball and pitcher-look-the-ball as base
	/// covering.
	/// </summary>
	public bool IsBaseCoveringAction()
	{
		switch (CurAction)
		{
		case DEFENSE_ACTION.eDR_RELAY:
		case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
		case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
		case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
		case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
		case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
		case DEFENSE_ACTION.eDR_PITCHER_LOOK_THE_BALL:
		case DEFENSE_ACTION.eDR_GIVEUP_BASE:
			return true;
		default:
			return false;
		}
	}
}
