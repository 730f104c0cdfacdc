/*
 * Runs a fielder's defensive behaviour each frame by comparing the match clock m_Manager.CurTime
 * with the current action's StartTime, MotionStartTime and ReachTime. OnUpdateAction is the entry
 * point: it runs the head-look, catch, run/stop, throw and base-step updates in that order, then a
 * switch on CurAction that moves the player to later actions through SetAction or TryNextAction.
 * Because these methods run every frame, each one-shot step is guarded by a flag read with
 * GetValueDelegate and set with AddValueDelegate (Stop, Run, Ready, Catch, Throw), so it fires
 * once while that flag stays set. Animation is driven through integer parameters and triggers on
 * m_Player.parameter, and body facing through Rotator.SetRotate.
 */
using UnityEngine;
using System;
using Match;

public partial class DefenseAI : PlayerAI
{
	/// <summary>
	/// Schedules stop, walk and wait animations for movement actions. Most steps fire a fixed lead
	/// time before ReachTime so the motion finishes as the player arrives. Several cases hand over
	/// to TryNextAction once ReachTime has passed.
	/// </summary>
	private void UpdateRunAndStop()
	{
		switch(CurAction)
		{
		case DEFENSE_ACTION.eDR_START_TOWARD_BALL:
			{
				// Fires Hit_Ball_Trace_Turn_Time before arrival, the same duration given to the
				// turn below, so the turn ends at ReachTime. For example, with ReachTime 3.0 and a
				// turn time of 0.3, it fires on the first frame where CurTime is past 2.7.
				if(ReachTime < m_Manager.CurTime + DefenseConst_No_TBL.Hit_Ball_Trace_Turn_Time && !GetValueDelegate(DefenseValueType.Stop))
				{
					AddValueDelegate(DefenseValueType.Stop, true);
					BodyRotation_TargetPos();
					ResetMoveDelegate();
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), (int)Match.StopRunType.LF_CATCH);
					Vector3 TmpTargetPos = m_TargetPos;
					// The facing after the stop depends on the action that follows: the base for
					// the two forced base moves, otherwise the catch target position.
					switch(ForcedNextAction)
					{
					case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
						TmpTargetPos = Utility.GetBasePos((int)ForcedNextActionTargetBase);
						break;
					case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
						TmpTargetPos = Utility.GetNearBasePos((int)ForcedNextActionTargetBase);
						break;
					default:
						TmpTargetPos = m_Manager.BallCatchTargetPosition;
						break;
					}
					// The direction is measured from the arrival point m_TargetPos rather than the
					// current position, because the turn completes as the player gets there.
					Rotator.SetRotate(TmpTargetPos - m_TargetPos, DefenseConst_No_TBL.Hit_Ball_Trace_Turn_Time);
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
				}
			}
			break;
		case DEFENSE_ACTION.eDR_CATCH_BACKUP:
			{
				// Unlike the start-toward-ball case, there is no lead time here: the stop fires
				// only after ReachTime has passed.
				if(ReachTime < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Stop))
				{
					AddValueDelegate(DefenseValueType.Stop, true);
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), (int)Match.StopRunType.LF_CATCH);
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
				}
			}
			break;
		case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:
			{
				// Starts the walk once when StartTime is reached. The Stop check keeps a player
				// who has already stopped from walking again.
				if(StartTime <= m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Run) && !GetValueDelegate(DefenseValueType.Stop))
				{
					AddValueDelegate(DefenseValueType.Run, true);
					StartWalk(ReachTime);
				}

				// 0.2 s before arrival, switches to Wait and turns over 0.2 s, so the turn ends at
				// arrival. Before the catch, the player faces the ball on the ground plane (y
				// zeroed). After the catch, the player faces the catcher.
				if(ReachTime < m_Manager.CurTime + 0.2f && !GetValueDelegate(DefenseValueType.Ready))
				{
					AddValueDelegate(DefenseValueType.Ready, true);
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString(), false, 0);

					if(!m_Manager.BallCatchDone)
					{
						Vector3 ballPos = ballMgr.GetBallPos();
						ballPos.y = 0f;
						Rotator.SetRotate(ballPos - TargetPosition, 0.2f);
					}
					else
					{
						Rotator.SetRotate(m_Manager.CatcherPos - TargetPosition, 0.2f);
					}
				}

				// Uses <= rather than <, so the hand-over happens on the very frame CurTime
				// reaches ReachTime. It repeats on every frame until TryNextAction changes the
				// action.
				if(ReachTime <= m_Manager.CurTime)
				{
					TryNextAction();
				}
			}
			break;
		case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
			{
				if(ReachTime < m_Manager.CurTime + 0.2f && !GetValueDelegate(DefenseValueType.Ready))
				{
					AddValueDelegate(DefenseValueType.Ready, true);
					// A pending StopRun trigger is cleared before Wait is set, so a stop animation
					// cannot play after the wait pose.
					m_Player.parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString());
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString(), false, 0);

					if(!m_Manager.BallCatchDone)
					{
						Vector3 ballPos = ballMgr.GetBallPos();
						ballPos.y = 0f;
						Rotator.SetRotate(ballPos - TargetPosition, 0.2f);
					}
					else
					{
						Rotator.SetRotate(m_Manager.CatcherPos - TargetPosition, 0.2f);
					}
				}

				if(ReachTime <= m_Manager.CurTime)
				{
					TryNextAction();
				}
			}
			break;
		case DEFENSE_ACTION.eDR_RELAY:
		case DEFENSE_ACTION.eDR_HOME_CUT_MAN:
		case DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW:
			{
				// Requires Run to be already set, so only a player who actually started running
				// gets a stop. The stop fires once, after MotionStartTime.
				if(GetValueDelegate(DefenseValueType.Run) && MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Stop))
				{
					BodyRotation_TargetPos();

					// The relay man faces the throw target with a left-back step, and the home cut
					// man faces the catcher with a right-front step. The homerun follower gets the
					// left-back step with no new facing.
					if(CurAction == DEFENSE_ACTION.eDR_RELAY)
					{
						Rotator.SetRotate(m_Manager.BallCatchTargetPosition - m_TargetPos, 0.8f);
						m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), (int)Match.StopRunType.LB_STEP1);
					}
					else if(CurAction == DEFENSE_ACTION.eDR_HOME_CUT_MAN)
					{
						Rotator.SetRotate(m_Manager.CatcherPos - m_TargetPos, 0.8f);
						m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), (int)Match.StopRunType.RF_STEP1);
					}
					else
					{
						m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), (int)Match.StopRunType.LB_STEP1);
					}
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
					AddValueDelegate(DefenseValueType.Stop, true);
					ResetMoveDelegate();
				}
			}
			break;
		case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
			{
				if(ReachTime <= m_Manager.CurTime)
				{
					TryNextAction();
				}
			}
			break;
		case DEFENSE_ACTION.eDR_PITCHER_BACKUP:
			{
				// Two steps run before arrival. The stop fires 0.5 s ahead and the wait fires 0.1
				// s ahead. The stop is skipped if Ready is already set. For example, with
				// ReachTime 5.0, Stop fires past 4.5, Ready past 4.9, and TryNextAction runs once
				// CurTime exceeds 5.0 (strict, unlike the <= of other cases).
				if(GetValueDelegate(DefenseValueType.Run) && ReachTime < m_Manager.CurTime + 0.5f && !GetValueDelegate(DefenseValueType.Stop) && !GetValueDelegate(DefenseValueType.Ready))
				{
					AddValueDelegate(DefenseValueType.Stop, true);
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), (int)Match.StopRunType.LB_STEP1);
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
				}
				
				if(ReachTime < m_Manager.CurTime + 0.1f && !GetValueDelegate(DefenseValueType.Ready))
				{
					AddValueDelegate(DefenseValueType.Ready, true);
					m_Player.parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString());
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString(), false, 0);
					
					if(!m_Manager.BallCatchDone)
					{
						Vector3 ballPos = ballMgr.GetBallPos();
						ballPos.y = 0f;
						Rotator.SetRotate(ballPos - TargetPosition, 0.2f);
					}
					else
					{
						Rotator.SetRotate(m_Manager.CatcherPos - TargetPosition, 0.2f);
					}
				}
				
				if(ReachTime < m_Manager.CurTime)
				{
					TryNextAction();
				}
			}
			break;
		case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
		case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
			{
				// Starts the move 0.1 s before StartTime. The Run flag makes this happen only
				// once.
				if(StartTime < m_Manager.CurTime + 0.1f && !GetValueDelegate(DefenseValueType.Run))
				{
					AddValueDelegate(DefenseValueType.Run, true);

					switch(CurAction)
					{
					case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
						Vector3 ballPos = m_Manager.ballMgr.ballPhysics.GetPosition(m_Manager.ballMgr.ballPhysics.GetActionTime());
						ballPos.y = 0f;
						// Chooses a back-step when two conditions hold: the ball's ground position
						// at the ball's action time, plus 5 units, lies farther from the field
						// origin than the player's original spot, and the move points Back from
						// the catch position. For example, if the ball is 26 away and the player
						// 30, then 31 > 30 qualifies. The rotation is negated so the player faces
						// away from the direction of travel while stepping.
						if(Vector3.Distance(Vector3.zero, ballPos) + 5f > Vector3.Distance(Vector3.zero, m_vOrigPos) && Is_ForeBackHand_FrontBack_From_Ball_Catch_Pos(m_TargetPos - m_vOrigPos) == BALL_CATCH_DIRECTION.Back)
						{
							m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), (int)StepType.BACK);
							m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
							Rotator.SetRotate((-1f) * (m_TargetPos - m_vOrigPos), 0.35f);
						}
						else
						{
							RunTrigger(30);
							Rotator.SetRotate(m_TargetPos - m_vOrigPos, 0.2f);
						}
						break;
					case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
						RunTrigger(100); 
						Rotator.SetRotate(m_TargetPos - m_vOrigPos, 0.4f);
						break;
					}
				}
				
				// Switches to Wait 0.2 s before arrival. The change to base roaming after
				// ReachTime is made in OnUpdateAction.
				if(ReachTime < m_Manager.CurTime + 0.2f && !GetValueDelegate(DefenseValueType.Ready))
				{
					AddValueDelegate(DefenseValueType.Ready, true);
					m_Player.parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString());
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString(), false, 0);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Starts a thrower's throw at ReachTime. DoInstantThrow is guarded by the Throw flag, so
	/// calling it again on later frames does nothing. After a delayed-step throw, the thrower goes
	/// to base roaming, or just watches the ball if there is no base of his own to cover.
	/// </summary>
	private void UpdateThrow()
	{
		switch(CurAction)
		{
		case DEFENSE_ACTION.eDR_THROW_BALL:
			{
				if(m_Manager.CurTime >= ReachTime)
				{
					DoInstantThrow();
				}
			}
			break;
		case DEFENSE_ACTION.eDR_THROW_BALL_DELAY_STEP:
			{
				if(m_Manager.CurTime >= ReachTime)
				{
					if(MyBase == DEFENSE_ACTION_BASE.None || MyBase == DEFENSE_ACTION_BASE.Relay || MyBase == DEFENSE_ACTION_BASE.CutMan)
					{
						SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
					}
					else
					{
						// ActionBase is assigned before SetAction so the roaming action uses the
						// thrower's own base.
						ActionBase = MyBase;
						SetAction(DEFENSE_ACTION.eDR_BASE_ROAMING, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
					}
				}
			}
			break;
		}
	}

	private void UpdateStandTurn()
	{
		// Only runs while Ready is set and at least 1.5 s have passed since ReachTime. A started
		// turn clears Ready, so no further turn happens until Ready is set again. An angle too
		// small to turn changes nothing, so the check then repeats every frame.
		if(GetValueDelegate(DefenseValueType.Ready) && ReachTime + 1.5f < m_Manager.CurTime)
		{
			SetupStandTurn(false);
		}
	}
	
	/// <summary>
	/// Picks the ground-plane point a standing fielder should face. For a fair homerun or
	/// ground-rule double, that is the ball's impact point. For a foul, it is the impact point
	/// until the catch and then the catcher. Otherwise, it is the catcher's target position until
	/// the catch and then the catcher.
	/// </summary>
	private Vector3 GetTurnTargetPos()
	{
		Vector3 turnTargetPos;
		if(
			(!m_Manager.gameInfo.isFoul && gameMgr.gameInfo.hitResult == Match.HitResult.Homerun)
			|| (!m_Manager.gameInfo.isFoul && gameMgr.gameInfo.hitResult == Match.HitResult.GroundDouble)
		)
		{
			turnTargetPos = m_Manager.ballMgr.ballPhysics.GetImpactPosition(0);
		}
		else if(m_Manager.gameInfo.isFoul)
		{
			if(!m_Manager.BallCatchDone)
			{
				turnTargetPos = m_Manager.ballMgr.ballPhysics.GetImpactPosition(0);
			}
			else
			{
				turnTargetPos = m_Manager.CatcherPos;
			}
		}
		else 
		{
			if(!m_Manager.BallCatchDone)
			{
				turnTargetPos = m_Manager.CatcherTargetPos;
			}
			else
			{
				turnTargetPos = m_Manager.CatcherPos;
			}
		}
		turnTargetPos.y = 0;
		return turnTargetPos;
	}
	
	/// <summary>
	/// Classifies the target relative to the player's footstep position into a direction and a
	/// signed angle, then chooses a turn animation. A negative angle picks a LEFT turn and a
	/// positive one a RIGHT turn. For targets to the front or sides, an angle of at least
	/// Stand_Turn_Big_Turn_Angle picks the 2 variant, a smaller one the 1 variant, and one below
	/// Stand_Turn_Minimum_Angle is skipped unless bForce is set. Targets behind always use the 3
	/// variant.
	/// </summary>
	public void SetupStandTurn(bool bForce = false)
	{
		Vector3 turnTargetPos = GetTurnTargetPos();
		float AngleDegree = 0f;
		BALL_CATCH_DIRECTION dir = Is_Forehand_Or_BackHand_Or_Front_Or_Back2(turnTargetPos - m_Player.GetFootStepPos_YZero(), out AngleDegree);
		
		// A NaN angle returns before anything is changed, leaving ReachTime and Ready as they
		// were.
		if(float.IsNaN(AngleDegree))
		{
			return;
		}
		Vector3 playerPos = m_Player.GetFootStepPos();
		playerPos.y = 0;
		switch(dir)
		{
		case BALL_CATCH_DIRECTION.Front:
		case BALL_CATCH_DIRECTION.ForeHand:
		case BALL_CATCH_DIRECTION.BackHand:
			{
				if(Mathf.Abs(AngleDegree) < DefenseConst_No_TBL.Stand_Turn_Minimum_Angle && !bForce)
				{
					return;
				}
				
				if(AngleDegree < 0f)
				{
					if(Mathf.Abs(AngleDegree) < DefenseConst_No_TBL.Stand_Turn_Big_Turn_Angle)
					{
						m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TurnType.ToString(), (int)TurnType.LEFT1);
					}
					else
					{
						m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TurnType.ToString(), (int)TurnType.LEFT2);
					}
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartTurn.ToString(), false, 0);
				}
				else
				{
					if(Mathf.Abs(AngleDegree) < DefenseConst_No_TBL.Stand_Turn_Big_Turn_Angle)
					{
						m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TurnType.ToString(), (int)TurnType.RIGHT1);
					}
					else
					{
						m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TurnType.ToString(), (int)TurnType.RIGHT2);
					}
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartTurn.ToString(), false, 0);
				}
				
				Rotator.SetRotate(turnTargetPos - playerPos, 0.5f, 0.1f);
				AddValueDelegate(DefenseValueType.Ready, false);
			}
			break;
		case BALL_CATCH_DIRECTION.Back:
			{
				if(AngleDegree < 0f)
				{
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TurnType.ToString(), (int)TurnType.LEFT3);
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartTurn.ToString(), false, 0);
				}
				else
				{
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TurnType.ToString(), (int)TurnType.RIGHT3);
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartTurn.ToString(), false, 0);
				}
				Rotator.SetRotate(turnTargetPos - playerPos, 0.5f, 0.1f);
				AddValueDelegate(DefenseValueType.Ready, false);
			}
			break;
		}
		// Resetting ReachTime to now restarts the 1.5 s wait in UpdateStandTurn. This also happens
		// when the direction matches none of the cases.
		ReachTime = m_Manager.CurTime;
	}
	
	/// <summary>
	/// Does nothing if the player, its object or the manager is missing. The sub-updates run before
	/// the switch, so on a given frame they see CurAction as it was before any transition made
	/// below.
	/// </summary>
	private void OnUpdateAction()
	{
		if(m_Player == null || null == m_Player.playerObject || m_Manager == null)
			return;
		
		UpdateHeadLookAt();
		UpdateCatch();
		UpdateRunAndStop();
		UpdateThrow();
		UpdateBaseStep();
		
		switch(CurAction)
		{
		// Calls SetUpBaseCover once StartTime is reached and bStart is false. After that, the
		// action chain runs REACHING, REACH_END, then ON_BASE, each stage moving on once CurTime
		// passes ReachTime.
		case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
		case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
		{
			if(!bStart)
			{
				if(m_Manager.CurTime >= StartTime)
				{
					SetUpBaseCover();
				}
			}
			if(ReachTime < m_Manager.CurTime)
				SetAction(DEFENSE_ACTION.eDR_BASE_REACHING, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
		}
            break;
		case DEFENSE_ACTION.eDR_BASE_REACHING:
		{
			if(ReachTime < m_Manager.CurTime)
				SetAction(DEFENSE_ACTION.eDR_BASE_REACH_END, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
		}
            break;
		case DEFENSE_ACTION.eDR_BASE_REACH_END:
		{
			// Unlike the other stages, this transition passes the current action (REACH_END) as
			// the last argument instead of eDR_NONE.
			if(ReachTime < m_Manager.CurTime)
                SetAction(DEFENSE_ACTION.eDR_ON_BASE, Vector3.zero, -1f, CurAction);
		}
            break;
		case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
		case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:
		{
			if(!bStart)
			{
				if(m_Manager.CurTime >= StartTime)
				{
					SetUpBaseCover();
				}
			}
			
		}
            break;
		case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
		case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
		{
			if(ReachTime < m_Manager.CurTime)
			{
				SetAction(DEFENSE_ACTION.eDR_BASE_ROAMING, Vector3.zero, -1f, CurAction);
			}
		}
            break;
		case DEFENSE_ACTION.eDR_GIVEUP:
		{
			if(m_Manager.CurTime > ReachTime && !GetValueDelegate(DefenseValueType.Stop))
			{
				ResetMoveDelegate();
				AddValueDelegate(DefenseValueType.Stop, true);
				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), (int)StopRunType.RF_STEP1);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
			}
		}
            break;
		case DEFENSE_ACTION.eDR_ON_BASE:
		{
			UpdateStandTurn();
			
			// The player leaves the base for eDR_BASE_CLEAR only when three things hold. He is not
			// the current throw target. His forced next action is not catching a throw. Someone is
			// on his base.
			if(m_Manager.ThrowTargetPlayer != m_Player.playerRole && ForcedNextAction != DEFENSE_ACTION.eDR_CATCH_THROW_BALL && DefenseAIUtility.SomeoneOnBase(MyBase))
			{
				SetAction(DEFENSE_ACTION.eDR_BASE_CLEAR, Vector3.zero, -1f, DEFENSE_ACTION.eDR_NONE);
			}
		}
            break;
		case DEFENSE_ACTION.eDR_BASE_CLEAR:
		{
			if(m_Manager.CurTime > ReachTime)
			{
				UpdateStandTurn();
			}
		}
            break;
		case DEFENSE_ACTION.eDR_BASE_ROAMING:
		{
			UpdateStandTurn();
		}
            break;
		case DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL:
		{
			UpdateStandTurn();
		}
            break;
		case DEFENSE_ACTION.eDR_GIVEUP_BASE:
		{
			UpdateStandTurn();
		}
            break;
		case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT:
		case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_STEP:
		{
			if(m_Manager.CurTime > ReachTime)
			{
				Update_CheckMoveRunner();
			}
		}
            break;
		case DEFENSE_ACTION.eDR_SLOW_DOWN:
		{
			// Stops once, when within 3 units of the target on the footstep position. A pending
			// StartStep is cleared so it does not play after Wait.
			if(UnityEngine.Vector3.Distance(m_TargetPos, m_Player.GetFootStepPos()) < 3f && !GetValueDelegate(DefenseValueType.Stop))
			{
				AddValueDelegate(DefenseValueType.Stop, true);
				m_Player.parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString());
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString(), false, 0);
			}
		}
            break;
		case DEFENSE_ACTION.eDR_END_RETURN:
            break;
		case DEFENSE_ACTION.eDR_GO_DUGOUT:
            break;
		case DEFENSE_ACTION.eDR_PITCHER_CATCHER_DELAY:
		{
			if(m_Manager.CurTime > ReachTime)
			{
				TryNextAction();
			}
		}
            break;
		case DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW:
		// Once ReachTime has passed, puts the ball in the player's throwing hand a single time,
		// guarded by Ready.
		if(m_Manager.CurTime > ReachTime && !GetValueDelegate(DefenseValueType.Ready))
		{
			AddValueDelegate(DefenseValueType.Ready, true);
			ballMgr.CatchTheBall(m_Player.playerThrowHand);
		}
			break;
		case DEFENSE_ACTION.eDR_1B_CATCH_GO_DUGOUT:
		{
			if(m_Manager.CurTime > ReachTime && !GetValueDelegate(DefenseValueType.Stop))
			{
				AddValueDelegate(DefenseValueType.Stop, true);
				// The dugout target is a random point on a short segment, mirrored in x by the
				// side of the player's dugout.
				bool is1BDugOut = Utility.Is1BDugOut(m_Player.isHomeTeam);
				if(is1BDugOut)
				{
					m_TargetPos = Vector3.Lerp(new Vector3(25f, 0f, 5f), new Vector3(30f, 0f, 10f), UnityEngine.Random.Range(0f, 1f));
				}
				else
				{
					m_TargetPos = Vector3.Lerp(new Vector3(-25f, 0f, 5f), new Vector3(-30f, 0f, 10f), UnityEngine.Random.Range(0f, 1f));
				}

				INNING_END_EMOTION_TYPE endEmotionType = Utility.GetInningEndEmotionType(gameMgr.gameInfo.homeScore, gameMgr.gameInfo.awayScore, gameMgr.gameInfo.inningScore, m_Player.isHomeTeam, gameMgr.gameInfo.inning);
				int SituationEndType = 0;
				E_DEF_ANIMATOR_TRIGGER SituationEndMotion = E_DEF_ANIMATOR_TRIGGER.SituationEnd;
				// Only the player recorded as having made the catch gets an end motion derived
				// from the inning-end emotion.
				if(m_Manager.CatchPlayerPosition == m_Player.playerRole)
				{
					Match.Utility.Get1BEndMotionType(endEmotionType, out SituationEndMotion, out SituationEndType);
				}

				// If no specific type was set (SituationEndType still 0), one of two endings is
				// picked at random. Random.Range(0, 2f) above 1 gives _12, otherwise _13, roughly
				// half each.
				if(0 == SituationEndType)
				{
					float randValue = 0f;
					SituationEndMotion = E_DEF_ANIMATOR_TRIGGER.SituationEnd;
					randValue = UnityEngine.Random.Range(0, 2f);
					if(randValue > 1f)
					{
						SituationEndType = (int)Match.DefAniSituationEndType._12;
					}
					else
					{
						SituationEndType = (int)Match.DefAniSituationEndType._13;
					}
				}
				Rotator.SetRotate(m_TargetPos - m_vOrigPos, 1f);
				
				// The animator is triggered only when the chosen motion is SituationEnd. Any other
				// motion returned by Get1BEndMotionType is not fired here.
				if(E_DEF_ANIMATOR_TRIGGER.SituationEnd == SituationEndMotion)
				{
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.SituationEndType.ToString(), SituationEndType);
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.SituationEnd.ToString(), true, 0);
				}
			}
		}
			break;
		}
	}
	
	/// <summary>
	/// Runs only for AI-controlled players, and only while Recheck_Throw is false. The check is
	/// throttled to once per Throw_Check_Tick seconds. It asks the manager for a throw scenario
	/// when there is no throw target, no throw action, and runnerMgr reports that the turn cannot
	/// end yet.
	/// </summary>
	private void Update_CheckMoveRunner()
	{
		if(m_Manager.Recheck_Throw == false)
		{
			if(isAI)
			{
				if(m_ThrowCheckTick > m_Manager.CurTime)
				{
					return;
				}
				
				m_ThrowCheckTick = m_Manager.CurTime + DefenseConst_No_TBL.Throw_Check_Tick;
				
				if(E_PLAYER_POSITION.ePP_NONE == m_Manager.ThrowTargetPlayer)
				{
					if(DEFENSE_ACTION.eDR_NONE == ThrowAction)
					{
						if(m_Manager.playerMgr.runnerMgr.IsEnableTurnEnd() == false)
						{
							m_Manager.MakeDefenseSenario_ThrowBall(DEFENSE_ACTION_BASE.None);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Starts the throw animation once, guarded by the Throw flag. When ThrowError is set, an error
	/// exclamation is shown first. A FastThrowMotion of 0 means the motion is chosen by
	/// Decide_Throw_Motion; any other value is used as the ThrowType directly. Head look is
	/// disabled so it does not fight the throw animation.
	/// </summary>
	public void DoInstantThrow()
	{
		if(GetValueDelegate(DefenseValueType.Throw) == false)
		{
			AddValueDelegate(DefenseValueType.Throw, true);
			if(THROW_ERROR_TYPE.none != ThrowError)
			{
				gameMgr.gameInterface.OnShowExclamationError(m_Player, false);
			}
			if(FastThrowMotion == 0)
			{
				Decide_Throw_Motion();
			}
			else
			{
				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.ThrowType.ToString(), FastThrowMotion);
			}
			Debug.LogWarningFormat("수비수 실제 송구 모션 시작 시간 : {0}", m_Manager.CurTime);
			m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartThrow.ToString(), true, 0);
			HeadLookComponent.enabled = false;
		}
	}
	
	/// <summary>
	/// Computes TurnPos, a unit direction to face after a catch. If the ball reaches the fence
	/// before CatchTargetTime, TurnPos points from the origin toward the fence impact point.
	/// Otherwise it points from the position GetPosition() returns back toward the origin; for
	/// example, a ball at (0,0,40) gives (0,0,-1).
	/// </summary>
	private void UpdateStopAndCatch()
	{
		Vector3 TurnPos;

		bool bFenseImpact = ballMgr.ballPhysics.CheckFenseImpact(m_Manager.CatchTargetTime);
		if(bFenseImpact)
		{
			Vector3 FensePos = ballMgr.ballPhysics.GetPosition(ballMgr.ballPhysics.GetFenseImpactTime());
			FensePos.y = 0f;
			TurnPos = UnityEngine.Vector3.Normalize(FensePos);
		}
		else
		{
			Vector3 ballLandPos = ballMgr.ballPhysics.GetPosition();
			ballLandPos.y = 0f;
			TurnPos = UnityEngine.Vector3.zero - UnityEngine.Vector3.Normalize(ballLandPos);
		}
		
		switch(CatchType)
		{
		case (int)CatchTraceType.G_Front:
		case (int)CatchTraceType.G_Back:
			{
				// For ground catches, a covering stop fires 0.4 s before arrival. The foot is
				// chosen by whether the move from the original spot is forehand (RF) or backhand
				// (LF). At 0.3 s, Ready is set and the turn to TurnPos begins. If the first
				// qualifying frame is already inside 0.3 s, both steps run on the same frame,
				// since the second one checks the Stop flag set just above.
				if(ReachTime < m_Manager.CurTime + 0.4f && !GetValueDelegate(DefenseValueType.Stop) && !GetValueDelegate(DefenseValueType.Ready) && !GetValueDelegate(DefenseValueType.Catch))
				{
					AddValueDelegate(DefenseValueType.Stop, true);

					if(Is_Forehand_Or_BackHand(m_TargetPos - m_vOrigPos) == BALL_CATCH_DIRECTION.ForeHand)
					{
						m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), (int)StopRunType.RF_COVERING);
					}
					else
					{
						m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), (int)StopRunType.LF_COVERING);
					}
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), true, 0);
				}
				
				if(ReachTime < m_Manager.CurTime + 0.3f && GetValueDelegate(DefenseValueType.Stop) && !GetValueDelegate(DefenseValueType.Ready) && !GetValueDelegate(DefenseValueType.Catch))
				{
					AddValueDelegate(DefenseValueType.Ready, true);
					Rotator.SetRotate(TurnPos, 0.3f);
				}
			}
			break;
		case (int)CatchTraceType.F_ForeHand_Back:
			{
				if(ReachTime < m_Manager.CurTime + 0.4f && !GetValueDelegate(DefenseValueType.Stop) && !GetValueDelegate(DefenseValueType.Ready) && !GetValueDelegate(DefenseValueType.Catch))
				{
					AddValueDelegate(DefenseValueType.Stop, true);
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), (int)StopRunType.LF_COVERING);
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), true, 0);
					Rotator.SetRotate(TurnPos, 0.4f);
				}
				
				if(ReachTime < m_Manager.CurTime + 0.3f && GetValueDelegate(DefenseValueType.Stop) && !GetValueDelegate(DefenseValueType.Ready) && !GetValueDelegate(DefenseValueType.Catch))
				{
					AddValueDelegate(DefenseValueType.Ready, true);
					Rotator.SetRotate(TurnPos, 0.3f);
				}
			}
			break;
		}
		
		// Once MotionStartTime passes, starts the catch animation. It moves the player from the
		// current footstep to m_TargetPos over 0.6 s and immediately picks the throw target, which
		// the manager sets unless the play is a fumble. The Catch flag stops all three pre-catch
		// steps above from firing afterwards.
		if(MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Catch))
		{
			Vector3 footStepPos = m_Player.GetFootStepPos();
			switch(CatchType)
			{
			case (int)CatchTraceType.G_Front:
			case (int)CatchTraceType.F_ForeHand_Back:
			case (int)CatchTraceType.G_Back:
				Rotator.SetRotate(TurnPos, 0.2f);
				break;
			}
			m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.CatchType.ToString(), CatchType);
			m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0);
			AddValueDelegate(DefenseValueType.Catch, true);
			float startTime = MotionStartTime;
			float endTime = MotionStartTime + 0.6f;
			ResetMoveDelegate();
			SetupMoveDelegate(startTime, endTime, footStepPos, m_TargetPos);
			m_Manager.SetThrowTargetIfNotFumble(m_Manager.CalcBestThrowTarget(m_Player.playerRole));
		}
	}
	
	/// <summary>
	/// For balls played off the fence, a covering stop is chosen 0.2 s before arrival, based on
	/// which side the fence impact point lies relative to m_TargetPos. A forehand impact maps to LF
	/// here, the reverse of the ground case. At 0.1 s, the player turns toward the impact point.
	/// After MotionStartTime, the catch starts without setting a new move or choosing a throw
	/// target.
	/// </summary>
	private void UpdateStopAndCatch_FensePlay()
	{
		if(ReachTime < m_Manager.CurTime + 0.2f && !GetValueDelegate(DefenseValueType.Ready) && !GetValueDelegate(DefenseValueType.Catch))
		{
			AddValueDelegate(DefenseValueType.Ready, true);

			float landTime = ballMgr.ballPhysics.GetFenseImpactTime();
			Vector3 ballLandPos = ballMgr.ballPhysics.GetPosition(landTime);
			ballLandPos.y = 0f;
			if(Is_Forehand_Or_BackHand(ballLandPos - m_TargetPos) == BALL_CATCH_DIRECTION.ForeHand)
			{
				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), (int)StopRunType.LF_COVERING);
			}
			else
			{
				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), (int)StopRunType.RF_COVERING);
			}
			m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
		}
		
		if(ReachTime < m_Manager.CurTime + 0.1f && !GetValueDelegate(DefenseValueType.Stop) && !GetValueDelegate(DefenseValueType.Catch))
		{
			AddValueDelegate(DefenseValueType.Stop, true);
			float landTime = ballMgr.ballPhysics.GetFenseImpactTime();
			Vector3 ballLandPos = ballMgr.ballPhysics.GetPosition(landTime);
			ballLandPos.y = 0f;
			Rotator.SetRotate( ballLandPos - m_TargetPos, 0.4f);
		}
		
		if(MotionStartTime < m_Manager.CurTime && !GetValueDelegate(DefenseValueType.Catch))
		{
			ResetMoveDelegate();
			m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.CatchType.ToString(), CatchType);
			m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0);
			AddValueDelegate(DefenseValueType.Catch, true);
		}
	}
}
