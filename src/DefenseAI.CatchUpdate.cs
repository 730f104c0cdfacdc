/*
 * Drives a fielder's behaviour while it holds its current action: it aims the head-look component,
 * fires catch and base-touch animator triggers at set moments, and picks a tag motion from the
 * direction the runner comes from. UpdateHeadLookAt, UpdateCatch and UpdateBaseStep each switch on
 * CurAction and compare m_Manager.CurTime with the action's times (MotionStartTime, ReachTime,
 * BaseReachTime, StartTime). One-shot steps are guarded by flags (Catch, Ready, Stop, Run) read
 * with GetValueDelegate and set with AddValueDelegate, so repeated calls fire a guarded trigger
 * once per action. Several miss branches end by calling TryNextAction, or SetAction with
 * eDR_JUST_LOOK_THE_BALL when no next action is queued. Set_TagType only writes TagType.
 */
using Match;
using System;
using UnityEngine;

public partial class DefenseAI : PlayerAI
{
	void UpdateHeadLookAt()
	{
		// Returning here also skips the catcher body rotation in the eDR_CATCHER_LOOK_THROW_TARGET
		// case, because that rotation lives inside this switch.
		if (HeadLookComponent == null)
		{
			return;
		}

		// v is the real ball position; v2 keeps its x and z but fixes the height at 1.8, so the
		// head looks level toward the ball's spot on the field. A ball at (10, 0.2, 30) gives v2 =
		// (10, 1.8, 30).
		Vector3 v = ballMgr.GetBallPos();
		Vector3 v2 = v;
		v2.y = 1.8f;

		switch (CurAction)
		{
		case DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL:
		case DEFENSE_ACTION.eDR_ON_BASE:
			// Head tracking for these waiting actions is on only after the Ready flag is set;
			// until then the component is switched off.
			if (GetValueDelegate(DefenseAI.DefenseValueType.Ready))
			{
				HeadLookComponent.enabled = true;
				HeadLookComponent.TargetPos = ballMgr.GetBallPos();
			}
			else
			{
				HeadLookComponent.enabled = false;
			}
			break;

		case DEFENSE_ACTION.eDR_PITCHER_LOOK_THE_BALL:
		case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
		case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
		case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
			// A ball higher than 3.0 is followed exactly; a lower one is watched at the fixed
			// height in v2. A ball at y = 0.5 gives a target at y = 1.8.
			if (v.y > 3.0f)
			{
				HeadLookComponent.TargetPos = v;
			}
			else
			{
				HeadLookComponent.TargetPos = v2;
			}
			break;

		case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
		case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
		case DEFENSE_ACTION.eDR_BASE_REACHING:
		case DEFENSE_ACTION.eDR_BASE_REACH_END:
		case DEFENSE_ACTION.eDR_BASE_CLEAR:
		case DEFENSE_ACTION.eDR_BASE_ROAMING:
			// Base-covering actions always use the level target and leave the component's enabled
			// state as it was.
			HeadLookComponent.TargetPos = v2;
			break;

		case DEFENSE_ACTION.eDR_JUMP_CATCH_MISS:
		case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS:
		case DEFENSE_ACTION.eDR_RELAY:
			HeadLookComponent.TargetPos = ballMgr.GetBallPos();
			break;

		case DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW:
		case DEFENSE_ACTION.eDR_DIVING_MISS:
		case DEFENSE_ACTION.eDR_PITCHER_BACKUP:
		case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
		case DEFENSE_ACTION.eDR_OUTFIELDER_FENSEPLAY_FOLLOW:
		case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
		case DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING:
		case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH:
		case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL:
		case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH:
		case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_FAIL:
		case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_GIVEUP:
		case DEFENSE_ACTION.eDR_CATCH_THROW_BALL:
		case DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL:
		case DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL:
		case DEFENSE_ACTION.eDR_SLOW_DOWN:
			// Once the Catch flag is set, head-look is turned off so it no longer steers the head
			// during the catch animation; before that the head follows the ball.
			if (GetValueDelegate(DefenseAI.DefenseValueType.Catch))
			{
				HeadLookComponent.enabled = false;
			}
			else
			{
				HeadLookComponent.TargetPos = ballMgr.GetBallPos();
			}
			break;

		case DEFENSE_ACTION.eDR_CATCH_FLY_BALL:
		case DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL:
		case DEFENSE_ACTION.eDR_DIVING_CATCH_GROUND_BALL:
		case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL:
		case DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL:
		case DEFENSE_ACTION.eDR_MUF_FLY_BALL:
		case DEFENSE_ACTION.eDR_FUMBLE_TUNNEL:
			// These catch actions switch head-look off on the manager's shared BallCatchDone flag
			// rather than on this fielder's own Catch flag.
			if (m_Manager.BallCatchDone)
			{
				HeadLookComponent.enabled = false;
			}
			else
			{
				HeadLookComponent.TargetPos = ballMgr.GetBallPos();
			}
			break;

		case DEFENSE_ACTION.eDR_CATCHER_LOOK_THROW_TARGET:
			// The head aims at ThrowTargetPos, while the whole body is turned to face m_TargetPos
			// from the player's current position.
			HeadLookComponent.TargetPos = ThrowTargetPos;
			m_Player.playerObject.transform.rotation = Quaternion.LookRotation(m_TargetPos - m_Player.GetPosition());
			break;

		case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT:
		case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_STEP:
			// Head-look stays off for the first 0.5 seconds after StartTime, and the break skips
			// the runner search. With StartTime 10.0, tracking starts once CurTime passes 10.5.
			if (StartTime + 0.5f < m_Manager.CurTime)
			{
				HeadLookComponent.enabled = true;
			}
			else
			{
				HeadLookComponent.enabled = false;
				break;
			}

			PlayerAIAttack target_runner3 = null;
			PlayerAIAttack target_runner2 = null;
			PlayerAIAttack target_runner1 = null;
			PlayerAIAttack target_runner_batter = null;
			PlayerAIAttack target_runner = null;

			// Runners are checked from third base back to the batter; the first one who is not
			// out, has not scored and is not standing on ActionBase becomes the head target.
			target_runner3 = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
			target_runner2 = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
			target_runner1 = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
			target_runner_batter = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_BATTER);

			if (target_runner3 != null && target_runner3.isOut == false && target_runner3.isScore == false && target_runner3.currentBase != (Int32)ActionBase)
			{
				target_runner = target_runner3;
			}
			else if (target_runner2 != null && target_runner2.isOut == false && target_runner2.isScore == false && target_runner2.currentBase != (Int32)ActionBase)
			{
				target_runner = target_runner2;
			}
			else if (target_runner1 != null && target_runner1.isOut == false && target_runner1.isScore == false && target_runner1.currentBase != (Int32)ActionBase)
			{
				target_runner = target_runner1;
			}
			else if (target_runner_batter != null && target_runner_batter.isOut == false && target_runner_batter.isScore == false && target_runner_batter.currentBase != (Int32)ActionBase)
			{
				target_runner = target_runner_batter;
			}

			if (target_runner != null)
			{
				// The runner's position is lifted to a height of 1.6 so the head aims at body
				// height rather than at the feet.
				Vector3 runner_pos = target_runner.m_Player.GetPosition();
				runner_pos.y = 1.6f;
				HeadLookComponent.TargetPos = runner_pos;
			}
			else
			{
				// With no candidate runner left, head-look is turned off.
				HeadLookComponent.enabled = false;
			}
			break;
		}
	}

	void UpdateCatch()
	{
		switch (CurAction)
		{
		case DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL:
			// Once MotionStartTime has passed, this shows the question-error display, sets up the
			// move from m_vOrigPos to m_TargetPos by ReachTime, and fires StartCatch. The Catch
			// flag keeps it from repeating.
			if (MotionStartTime < m_Manager.CurTime &&
				!GetValueDelegate(DefenseValueType.Catch))
			{
				gameMgr.gameInterface.OnShowQuestionError(m_Player, false);
				SetupMoveDelegate(m_Manager.CurTime, ReachTime, m_vOrigPos, m_TargetPos);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0);
				AddValueDelegate(DefenseAI.DefenseValueType.Catch, true);
			}
			break;

		case DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL:
			// The + 0.1 lets the trigger fire up to 0.1 seconds before MotionStartTime. With
			// MotionStartTime 5.0, it fires once CurTime passes 4.9.
			if (MotionStartTime < m_Manager.CurTime + 0.1f &&
				!GetValueDelegate(DefenseValueType.Catch))
			{
				gameMgr.gameInterface.OnShowQuestionError(m_Player, false);
				BodyRotation_TargetPos();
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.RunCatchThrow.ToString(), true, 0);
				AddValueDelegate(DefenseAI.DefenseValueType.Catch, true);
			}
			break;

		// Diving miss timeline: at MotionStartTime the fail animation starts; at +0.5 s runners
		// are judged once, guarded by Ready; after +2.0 s the fielder turns toward
		// BallCatchTargetPosition and leaves the action.
		case DEFENSE_ACTION.eDR_DIVING_MISS:
			if (MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseAI.DefenseValueType.Catch))
			{
				BodyRotation_TargetPos();
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatchFail.ToString(), true, 0);
				AddValueDelegate(DefenseAI.DefenseValueType.Catch, true);
			}
			if (MotionStartTime + 0.5f < m_Manager.CurTime)
			{
				if (!GetValueDelegate(DefenseAI.DefenseValueType.Ready))
				{
					AddValueDelegate(DefenseAI.DefenseValueType.Ready, true);
					// Runners are judged at the bound timing using this fielder's miss type. Any
					// result other than HIT_BALL_CAUGHT is passed to the runner manager as a
					// failed catch.
					HITBALL_CATCH_TYPE eMiss = m_Manager.RunnerJudgment_HitBall(RunnerBallJudgmentTiming.OnBound, MyMissCatchType);
					if (eMiss != HITBALL_CATCH_TYPE.HIT_BALL_CAUGHT)
					{
						m_Manager.playerMgr.runnerMgr.OnCatchRunnerState(false, eMiss);
					}
				}
			}
			if (MotionStartTime + 2.0f < m_Manager.CurTime)
			{
				Rotator.SetRotate(m_Manager.BallCatchTargetPosition - m_Player.GetFootStepPos_YZero(), 0.2f, -1.0f);

				// A queued NextAction takes priority; otherwise the fielder falls back to just
				// watching the ball.
				if (NextAction != DEFENSE_ACTION.eDR_NONE)
				{
					TryNextAction();
				}
				else
				{
					SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE);
				}
			}
			break;

		case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS:
			// The fail animation starts 0.4 seconds before ReachTime (ReachTime 8.0 means it fires
			// after 7.6). Runners are judged at MotionStartTime + 0.5, and the action ends one
			// second after ReachTime.
			if (m_Manager.CurTime + 0.4f > ReachTime && !GetValueDelegate(DefenseAI.DefenseValueType.Catch))
			{
				AddValueDelegate(DefenseAI.DefenseValueType.Catch, true);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatchFail.ToString(), false, 0);
			}
			if (MotionStartTime + 0.5f < m_Manager.CurTime)
			{
				if (!GetValueDelegate(DefenseAI.DefenseValueType.Ready))
				{
					AddValueDelegate(DefenseAI.DefenseValueType.Ready, true);

					HITBALL_CATCH_TYPE eMiss = m_Manager.RunnerJudgment_HitBall(RunnerBallJudgmentTiming.OnBound, MyMissCatchType);
					if (eMiss != HITBALL_CATCH_TYPE.HIT_BALL_CAUGHT)
					{
						m_Manager.playerMgr.runnerMgr.OnCatchRunnerState(false, eMiss);
					}
				}
			}
			if (m_Manager.CurTime > ReachTime + 1.0f)
			{
				if (NextAction != DEFENSE_ACTION.eDR_NONE)
				{
					TryNextAction();
				}

				else
				{
					SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE);
				}
			}
			break;

		case DEFENSE_ACTION.eDR_JUMP_CATCH_MISS:
			if (MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseAI.DefenseValueType.Catch))
			{
				AddValueDelegate(DefenseAI.DefenseValueType.Catch, true);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatchFail.ToString(), false, 0);

				// For CatchType 3 the fielder turns along the direction from TargetPosition toward
				// the origin; other types use the usual rotation to the target position.
				if (CatchType == 3)
				{
					Rotator.SetRotate(Vector3.zero - TargetPosition, 0.5f, -1.0f);
				}
				else
				{
					m_Player.aiDefense.BodyRotation_TargetPos();
				}
			}
			// At 1.25 seconds after the motion starts, the fielder turns once toward the catcher's
			// target over 0.5 seconds, guarded by Ready. The action ends at 1.5 seconds.
			if (MotionStartTime + 1.25f < m_Manager.CurTime)
			{
				if (!GetValueDelegate(DefenseAI.DefenseValueType.Ready))
				{
					AddValueDelegate(DefenseAI.DefenseValueType.Ready, true);
					Rotator.SetRotate(m_Manager.CatcherTargetPos - TargetPosition, 0.5f, -1.0f);
				}
			}
			if (m_Manager.CurTime > MotionStartTime + 1.5f)
			{
				if (NextAction != DEFENSE_ACTION.eDR_NONE)
				{
					TryNextAction();
				}
				else
				{
					SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE);
				}
			}
			break;

		case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS:
			if (MotionStartTime < m_Manager.CurTime + 0.1f && !GetValueDelegate(DefenseAI.DefenseValueType.Catch))
			{
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0);
				AddValueDelegate(DefenseAI.DefenseValueType.Catch, true);
			}
			// The line-drive miss lasts DefenseConst_No_TBL.Fumble_Delay seconds after
			// MotionStartTime, and only ends once the catch animation has been started.
			if (m_Manager.CurTime > MotionStartTime + DefenseConst_No_TBL.Fumble_Delay)
			{
				if (GetValueDelegate(DefenseAI.DefenseValueType.Catch))
				{
					if (NextAction != DEFENSE_ACTION.eDR_NONE)
					{
						TryNextAction();
					}
					else
					{
						SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE);
					}
				}
			}
			break;

		case DEFENSE_ACTION.eDR_MUF_FLY_BALL:
			UpdateFlyCatchFail();
			break;

		case DEFENSE_ACTION.eDR_CATCH_FLY_BALL:
			UpdateFlyCatch();
			break;

		case DEFENSE_ACTION.eDR_JUMP_CATCH:
		case DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL:
		case DEFENSE_ACTION.eDR_FUMBLE_TUNNEL:
			UpdateStopAndCatch();
			break;

		case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL:
			UpdateStopAndCatch_FensePlay();
			break;

		case DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL:
		case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_FLY_BALL:
		case DEFENSE_ACTION.eDR_DIVING_CATCH_GROUND_BALL:
		case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_GROUND_BALL:
			// For these four catch actions this method only starts the StartCatch animation, up to
			// 0.1 seconds early, and sets the Catch flag once.
			if (MotionStartTime < m_Manager.CurTime + 0.1f && !GetValueDelegate(DefenseAI.DefenseValueType.Catch))
			{
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0);
				AddValueDelegate(DefenseAI.DefenseValueType.Catch, true);
			}
			break;

		case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL:
			// Also requires bStart. All defender triggers are reset first, so StartCatch is set
			// with no other defender trigger still pending.
			if (bStart == true && MotionStartTime < m_Manager.CurTime + 0.1f && !GetValueDelegate(DefenseAI.DefenseValueType.Catch))
			{
				m_Player.parameter.DefenderResetAllTRIGGER();
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0);
				AddValueDelegate(DefenseAI.DefenseValueType.Catch, true);
			}
			break;

		case DEFENSE_ACTION.eDR_CATCH_THROW_BALL:
			// At MotionStartTime the base catch animation starts and the body turns through
			// BodyRotation_BallOrCatcher; the Catch flag stops this block from repeating.
			if (m_Manager.CurTime > MotionStartTime && !GetValueDelegate(DefenseAI.DefenseValueType.Catch))
			{
				AddValueDelegate(DefenseAI.DefenseValueType.Catch, true);

				BodyRotation_BallOrCatcher();
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartBaseCatch.ToString(), true, 0);
			}

			// This block runs only while Catch is still unset, so only when BaseReachTime has
			// passed before MotionStartTime. The fielder then turns from its base toward the
			// thrower's feet over 0.25 seconds. The Stop flag keeps it to once.
			if (m_Manager.CurTime > BaseReachTime && !GetValueDelegate(DefenseAI.DefenseValueType.Catch) && !GetValueDelegate(DefenseAI.DefenseValueType.Stop))
			{
				AddValueDelegate(DefenseAI.DefenseValueType.Stop, true);

				DefenseAI ThrowPlayer = m_Manager.GetDefensePlayer(m_Manager.ThrowPlayer);

				Rotator.SetRotate(ThrowPlayer.m_Player.GetFootStepPos_YZero() - Match.Utility.GetBasePos((Int32)MyBase), 0.25f, -1.0f);


				if (m_Manager.CurTime < MotionStartTime + 0.3f)
				{
					if (!m_Player.parameter.GetParameterBOOL(E_DEF_ANIMATOR_PARAM.FastBaseCatch.ToString()) && m_Manager.Situation == DEFENSE_SITUATION.In_Play)
					{
						m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.WaitBaseCatch.ToString(), false, 0);
					}
				}
			}
			break;

		case DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL:
			if (m_Manager.CurTime > MotionStartTime && !GetValueDelegate(DefenseAI.DefenseValueType.Catch))
			{
				AddValueDelegate(DefenseAI.DefenseValueType.Catch, true);

				// The ball's travel from its start to its position at time 1.0, reversed, is what
				// decides the catch side.
				Vector3 vBallVelocity = -1.0f * (ballMgr.ballPhysics.GetPosition(1.0f) - ballMgr.ballPhysics.GetStartPos());

				// Front maps to type 1, ForeHand to 2 and BackHand to 3. Back falls back to a
				// two-way forehand/backhand test, so it also ends as 2 or 3.
				switch (Is_Forehand_Or_BackHand_Or_Front_Or_Back(vBallVelocity))
				{
				case BALL_CATCH_DIRECTION.Front:
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.RunCatchThrowType.ToString(), 1);
					break;

				case BALL_CATCH_DIRECTION.BackHand:
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.RunCatchThrowType.ToString(), 3);
					break;

				case BALL_CATCH_DIRECTION.ForeHand:
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.RunCatchThrowType.ToString(), 2);
					break;

				case BALL_CATCH_DIRECTION.Back:
					switch (Is_Forehand_Or_BackHand(vBallVelocity))
					{
					case BALL_CATCH_DIRECTION.BackHand:
						m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.RunCatchThrowType.ToString(), 3);
						break;

					case BALL_CATCH_DIRECTION.ForeHand:
						m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.RunCatchThrowType.ToString(), 2);
						break;
					}
					break;
				}

				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.RunCatchThrow.ToString(), true, 0);
			}

			break;

		case DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING:
			// This needs neither Ready nor FensePlayDirect to be set; it then sets Stop and Ready,
			// so the stop runs once.
			if (MotionStartTime < m_Manager.CurTime &&
				!GetValueDelegate(DefenseAI.DefenseValueType.Ready) &&
				!GetValueDelegate(DefenseAI.DefenseValueType.FensePlayDirect))
			{
				AddValueDelegate(DefenseAI.DefenseValueType.Stop, true);
				AddValueDelegate(DefenseAI.DefenseValueType.Ready, true);

				Vector3 vPosition = ForcedNextTargetPos - m_Player.GetFootStepPos_YZero();

				// StopRunType is 40 when ForcedNextTargetPos lies on the forehand side of the
				// fielder's feet and 41 otherwise. The fielder then turns toward m_TargetPos over
				// 0.7 seconds.
				if (Is_Forehand_Or_BackHand(vPosition) == BALL_CATCH_DIRECTION.ForeHand)
				{
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 40);
				}
				else
				{
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 41);
				}
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
				Vector3 v = ballMgr.ballPhysics.GetPosition();
				v.y = 0.0f;
				Rotator.SetRotate(m_TargetPos - m_Player.GetFootStepPos_YZero(), 0.7f, -1.0f);
			}
			break;

		case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH:
			if (MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseAI.DefenseValueType.Catch))
			{
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0);
				AddValueDelegate(DefenseAI.DefenseValueType.Catch, true);
			}

			break;

		case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH:
			// The three fence-jump cases share the same turn and once-only guard. A success fires
			// StartCatch, while a fail or give-up fires StartCatchFail.
			if (MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseAI.DefenseValueType.Catch))
			{
				Rotator.SetRotate(TargetPosition, 0.5f, -1.0f);

				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0);
				AddValueDelegate(DefenseAI.DefenseValueType.Catch, true);
			}
			break;

		case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_FAIL:
			if (MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseAI.DefenseValueType.Catch))
			{
				Rotator.SetRotate(TargetPosition, 0.5f, -1.0f);

				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatchFail.ToString(), true, 0);
				AddValueDelegate(DefenseAI.DefenseValueType.Catch, true);
			}

			break;

		case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_GIVEUP:
			if (MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseAI.DefenseValueType.Catch))
			{
				Rotator.SetRotate(TargetPosition, 0.5f, -1.0f);

				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatchFail.ToString(), true, 0);
				AddValueDelegate(DefenseAI.DefenseValueType.Catch, true);
			}

			break;
		}

	}

	void UpdateBaseStep()
	{
		switch (CurAction)
		{
		// Run-and-tag: at MotionStartTime the Run and Stop flags are set and stop-run type 1
		// plays. After ReachTime the manager is asked to set up the tag.
		case DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG:
			if (MotionStartTime < m_Manager.CurTime &&
				!GetValueDelegate(DefenseAI.DefenseValueType.Stop))
			{
				AddValueDelegate(DefenseAI.DefenseValueType.Run, true);
				AddValueDelegate(DefenseAI.DefenseValueType.Stop, true);
				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 1);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
			}
			if (ReachTime < m_Manager.CurTime &&
				GetValueDelegate(DefenseAI.DefenseValueType.Stop))
			{
				// If SetupTag refuses, the fielder switches to eDR_CATCH_BALL_DELAY_WAIT with a
				// time value one second past the current time.
				if (m_Manager.SetupTag(this) == false)
				{
					SetAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, Vector3.zero, 1.0f + m_Manager.CurTime, DEFENSE_ACTION.eDR_NONE);
				}
			}
			break;

		case DEFENSE_ACTION.eDR_BASE_STEP:
			// The base touch with TouchBaseType 3 fires once, as soon as ReachTime has passed.
			if (ReachTime < m_Manager.CurTime &&
				!GetValueDelegate(DefenseAI.DefenseValueType.Stop))
			{
				AddValueDelegate(DefenseAI.DefenseValueType.Stop, true);
				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TouchBaseType.ToString(), 3);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.TouchBase.ToString(), true, 0);
			}

			break;

		case DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP:
			// This fires TouchBase at MotionStartTime without setting TouchBaseType, so the
			// animator keeps whatever type it held before.
			if (MotionStartTime < m_Manager.CurTime &&
				!GetValueDelegate(DefenseAI.DefenseValueType.Stop))
			{
				AddValueDelegate(DefenseAI.DefenseValueType.Run, true);
				AddValueDelegate(DefenseAI.DefenseValueType.Stop, true);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.TouchBase.ToString(), true, 0);
			}

			break;
		}
	}

	void Set_TagType()
	{
		// TAG_1 is the default and is kept when no runner is heading to ActionBase.
		TagType = TAG_MOTION_TYPE.TAG_1;

		PlayerAIAttack target_runner = m_Manager.playerMgr.runnerMgr.GetRunner(m_Manager.playerMgr.runnerMgr.GetRunnerAheadToBase((Int32)ActionBase));

		if (target_runner == null)
		{
			return;
		}

		Vector3 runner_vector = Vector3.zero;

		// runner_vector is the base the runner comes from. At first base that is home, or second
		// when the runner is in Return1B. Second and third work the same way, and home always uses
		// third.
		switch (ActionBase)
		{
		case DEFENSE_ACTION_BASE.Base1:

			switch (target_runner.m_Player.runState)
			{
			default:
				runner_vector = Match.Utility.GetBasePos(BaseType.Base_H);
				break;

			case E_RUN_STATE.Return1B:
				runner_vector = Match.Utility.GetBasePos(BaseType.Base_2);
				break;
			}
			break;

		case DEFENSE_ACTION_BASE.Base2:

			switch (target_runner.m_Player.runState)
			{
			default:
				runner_vector = Match.Utility.GetBasePos(BaseType.Base_1);
				break;

			case E_RUN_STATE.Return2B:
				runner_vector = Match.Utility.GetBasePos(BaseType.Base_3);
				break;
			}
			break;

		case DEFENSE_ACTION_BASE.Base3:
			switch (target_runner.m_Player.runState)
			{
			default:
				runner_vector = Match.Utility.GetBasePos(BaseType.Base_2);
				break;

			case E_RUN_STATE.Return3B:
				runner_vector = Match.Utility.GetBasePos(BaseType.Base_H);
				break;
			}

			break;

		case DEFENSE_ACTION_BASE.BaseH:
			runner_vector = Match.Utility.GetBasePos(BaseType.Base_3);
			break;
		}

		// The direction from the fielder's feet to that base is sorted with an 80-degree angle:
		// Front gives TAG_1, Back TAG_6, ForeHand TAG_4 and BackHand TAG_5.
		switch (Is_Forehand_Or_BackHand_Or_Front_Or_Back_Angle(runner_vector - m_Player.GetFootStepPos_YZero(), 80.0f))
		{
		case BALL_CATCH_DIRECTION.Front:
			TagType = TAG_MOTION_TYPE.TAG_1;
			break;
		case BALL_CATCH_DIRECTION.Back:
			TagType = TAG_MOTION_TYPE.TAG_6;
			break;
		case BALL_CATCH_DIRECTION.ForeHand:
			TagType = TAG_MOTION_TYPE.TAG_4;
			break;
		case BALL_CATCH_DIRECTION.BackHand:
			TagType = TAG_MOTION_TYPE.TAG_5;
			break;
		}

		// A TagCatchWaitType of 4 in the animator overrides the direction result and forces TAG_4.
		if (m_Player.parameter.GetParameterINT(E_DEF_ANIMATOR_PARAM.TagCatchWaitType.ToString()) == 4)
		{
			TagType = TAG_MOTION_TYPE.TAG_4;
		}
	}

}
