/*
 * Sets up each defensive action as it is entered: OnEnterAction switches on CurAction and, per
 * action, derives a target position, a ReachTime and often a MotionStartTime, writes animator
 * parameters and catch types, and registers movement through SetupMoveDelegate,
 * SetupMoveAccelDelegate or SetupMoveCurveDelegate. State is shared through fields that callers
 * fill before entry (m_vOrigPos, m_TargetPos, StartTime, ReachTime, ActionBase, BeforeAction), and
 * many branches overwrite them in place. Several branches hand off to another action through
 * SetAction and then return, which skips the rest of the setup for the original action. Within
 * most moving branches the target is first clamped to the distance reachable by ReachTime, and
 * only then passed to the move delegate, so that order matters.
 */
#region

using System;
using Match;
using UnityEngine;

#endregion

public partial class DefenseAI : PlayerAI // for Defense
{
	/// <summary>
	/// SetupHeadLookAt runs for every action before the switch; an action with no case gets only
	/// that call, and the fields set here are read later while the action plays.
	/// </summary>
	private void OnEnterAction()
	{
		SetupHeadLookAt();
		switch (CurAction) {
			// Entering eDR_NONE clears value flags, body rotation, both reserved and forced
			// follow-up actions and the move delegate, then forces a NONE follow-up with -1
			// markers so no queued action survives.
			case DEFENSE_ACTION.eDR_NONE:
			ResetValueDelegate();
			BodyRotation_Home();
			ReserveDirectionAction = DEFENSE_ACTION.eDR_NONE;
			ForcedNextAction = DEFENSE_ACTION.eDR_NONE;
			ResetMoveDelegate();
			ForceNextAction(DEFENSE_ACTION.eDR_NONE, Vector3.zero, -1, -1,
				DEFENSE_ACTION_BASE.None);
			break;
			case DEFENSE_ACTION.eDR_CATCH_BACKUP:
			{
				// ReachTime is moved later by a fixed backup delay, and the target lies on the
				// line from Vector3.zero through the catch point, extended by 3 units past it.
				ReachTime += DefenseConst_No_TBL.Infielder_Catch_Backup_Time;
				m_TargetPos = Utility.ExtendVector(Vector3.zero, m_Manager.BallCatchTargetPosition, 3f);
				// The run is capped at the distance reachable with acceleration in the time left,
				// so a backup fielder stops short rather than arriving late; e.g. if only 4 units
				// are reachable, the target is placed 4 units from m_vOrigPos toward the backup
				// point.
				float dist = Calc_ReachDist_WithAccelerate(ReachTime - StartTime);
				m_TargetPos = Utility.SetVectorDist(m_vOrigPos, m_TargetPos, dist);
				StartRunAndStop(ReachTime, -1, false);
				PushNextAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, false);
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
				AddValueDelegate(DefenseValueType.Run, true);
				break;
			}
			case DEFENSE_ACTION.eDR_PITCHER_BACKUP:
			{
				int trigger = -1; //~Run
				// The base to back up is picked from the occupied bases and how deep the hit is; a
				// ball counts as deep when it is OutfieldHit_Long, or OutfieldHit_Short with
				// CatchTargetTime above 2.5. E.g. runners on 3B and 2B with a long hit give BaseH,
				// a runner on 3B alone with a short hit caught at 2.0 gives BaseH, and a runner on
				// 1B alone with a deep hit gives Base3.
				if (m_Manager.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B) != null) {
					if (m_Manager.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Long
						 || (m_Manager.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Short
							&& m_Manager.CatchTargetTime > 2.5f)) {
						if (m_Manager.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) != null) {
							ActionBase = DEFENSE_ACTION_BASE.BaseH;
						} else if (m_Manager.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B) != null) {
							ActionBase = DEFENSE_ACTION_BASE.Base3;
						} else {
							ActionBase = DEFENSE_ACTION_BASE.Base2;
						}
					} else {
						ActionBase = DEFENSE_ACTION_BASE.BaseH;
					}
				} else if (m_Manager.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B) != null) {
					if (m_Manager.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Long
						 || (m_Manager.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Short
							&& m_Manager.CatchTargetTime > 2.5f)) {
						ActionBase = DEFENSE_ACTION_BASE.BaseH;
					} else {
						ActionBase = DEFENSE_ACTION_BASE.Base3;
					}
				} else if (m_Manager.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B) != null) {
					if (m_Manager.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Long
						 || (m_Manager.HitBallCatchType == HITBALL_CATCH_TYPE.OutfieldHit_Short
							&& m_Manager.CatchTargetTime > 2.5f)) {
						ActionBase = DEFENSE_ACTION_BASE.Base3;
					} else {
						ActionBase = DEFENSE_ACTION_BASE.Base2;
					}
				} else {
					// With no runner on 1B, 2B or 3B there is nothing to back up, so the pitcher
					// switches to watching the ball and the movement setup below is skipped.
					SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
					return;
				}
				// The target lies on the line from the catch point through the chosen base,
				// extended by 10 units, which puts the pitcher on the far side of that base from
				// the ball.
				m_TargetPos = Utility.ExtendVector(m_Manager.BallCatchTargetPosition, Utility.GetBasePos((int)ActionBase), 10.0f);
				float distToTarget = Vector3.Distance(m_vOrigPos, m_TargetPos);
				if (ActionBase == DEFENSE_ACTION_BASE.Base3) {
					trigger = m_Player.isLeftHand ? 6 : 5; // Run3B
				}
				// ReachTime here comes from the distance alone, unlike the catch backup, which
				// clamps the distance to a given time.
				ReachTime = Calc_ReachTime_WithAccelerate(distToTarget);
				StartRunAndStop(ReachTime, -1, false);
				PushNextAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, false);
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
				AddValueDelegate(DefenseValueType.Run, true);
				break;
			}
			// The pitcher and catcher delay needs no setup beyond the head look-at done above.
			case DEFENSE_ACTION.eDR_PITCHER_CATCHER_DELAY:
			break;
			//투수, 포수 엔딩 리턴
			case DEFENSE_ACTION.eDR_END_RETURN: {
				SetUpEndReturn();
				break;
			}
			case DEFENSE_ACTION.eDR_GO_DUGOUT:
			{
				// 1루쪽 덕아웃
				bool is1BDugOut = Utility.Is1BDugOut(m_Player.isHomeTeam);

				// 이동 매개변수 설정
				if (is1BDugOut) {
					// Non-catchers get a random point on the segment between two fixed field
					// points, so fielders heading to the same dugout do not all run to one spot;
					// the catcher always uses one fixed point on that side.
					this.m_TargetPos = Vector3.Lerp(new Vector3(25f, 0f, 5f), new Vector3(30f, 0f, 10f), UnityEngine.Random.Range(0f, 1f));
					if (m_Player.playerRole == E_PLAYER_POSITION.ePP_C) {
						this.m_TargetPos = new Vector3(18f, 0f, -10f);
					}
				} else {
					this.m_TargetPos = Vector3.Lerp(new Vector3(-25f, 0f, 5f), new Vector3(-30f, 0f, 10f), UnityEngine.Random.Range(0f, 1f));
					if (m_Player.playerRole == E_PLAYER_POSITION.ePP_C) {
						this.m_TargetPos = new Vector3(-18f, 0f, -10f);
					}
				}

				// bStart is raised before the role-specific setup, so those calls already see the
				// action as started.
				this.bStart = true;

				// 동작
				INNING_END_EMOTION_TYPE innngEndEmotionType = Utility.GetInningEndEmotionType(gameMgr.gameInfo.homeScore, gameMgr.gameInfo.awayScore, gameMgr.gameInfo.inningScore, m_Player.isHomeTeam, gameMgr.gameInfo.inning);
				// Pitcher and catcher get their own inning-end setups with the emotion type from
				// the score, inning and team side; every other role goes through SetUpGoDugout
				// with the same type.
				switch (this.m_Player.playerRole) {
					case E_PLAYER_POSITION.ePP_P:
					SetupPitcherInningEnd(innngEndEmotionType);
					break;
					case E_PLAYER_POSITION.ePP_C:
					SetupCatcherInningEnd(innngEndEmotionType);
					break;
					default:
					SetUpGoDugout(innngEndEmotionType);
					break;
				}

				break;
			}
			case DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL:
			// Watching the ball means no movement: the move delegate is cleared, Ready is flagged,
			// and ReachTime equals StartTime so the action has no travel span.
			ResetMoveDelegate();
			AddValueDelegate(DefenseValueType.Ready, true);
			ReachTime = StartTime;
			SetupStandTurn(true);
			break;
			case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_FLY_BALL:
			case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_GROUND_BALL:
			case DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS:
			{
				// Line drives are caught in place, so the target stays at m_vOrigPos. High,
				// too-high and ground heights choose from the centre-aware direction (forehand,
				// backhand or front), while low and front heights use only forehand or backhand. A
				// direction with no matching case sets no catch type here.
				m_TargetPos = m_vOrigPos;
				BALL_CATCH_HEIGHT height = GetBallCatchHeight(ReachTime);
				BALL_CATCH_DIRECTION catchLR = GetBallCatchLR(ReachTime);
				BALL_CATCH_DIRECTION catchLRCenter = GetBallCatchLRCenter(ReachTime);
				switch (height) {
					case BALL_CATCH_HEIGHT.High:
					case BALL_CATCH_HEIGHT.TooHigh:
					switch (catchLRCenter) {
						case BALL_CATCH_DIRECTION.ForeHand:
						Set_CatchType(E_DEF_CATCH_TYPE_NEW.LINEDRIVE1, ReachTime,
							m_TargetPos);
						break;
						case BALL_CATCH_DIRECTION.BackHand:
						Set_CatchType(E_DEF_CATCH_TYPE_NEW.LINEDRIVE4, ReachTime,
							m_TargetPos);
						break;
						case BALL_CATCH_DIRECTION.Front:
						Set_CatchType(E_DEF_CATCH_TYPE_NEW.LINEDRIVE8, ReachTime,
							m_TargetPos);
						break;
					}
					break;
					case BALL_CATCH_HEIGHT.Low:
					case BALL_CATCH_HEIGHT.Front:
					switch (catchLR) {
						case BALL_CATCH_DIRECTION.ForeHand:
						Set_CatchType(E_DEF_CATCH_TYPE_NEW.LINEDRIVE2, ReachTime,
							m_TargetPos);
						break;
						case BALL_CATCH_DIRECTION.BackHand:
						Set_CatchType(E_DEF_CATCH_TYPE_NEW.LINEDRIVE5, ReachTime,
							m_TargetPos);
						break;
					}
					break;
					case BALL_CATCH_HEIGHT.Ground:
					switch (catchLRCenter) {
						case BALL_CATCH_DIRECTION.ForeHand:
						Set_CatchType(E_DEF_CATCH_TYPE_NEW.LINEDRIVE3, ReachTime,
							m_TargetPos);
						break;
						case BALL_CATCH_DIRECTION.BackHand:
						Set_CatchType(E_DEF_CATCH_TYPE_NEW.LINEDRIVE6, ReachTime,
							m_TargetPos);
						break;
						case BALL_CATCH_DIRECTION.Front:
						Set_CatchType(E_DEF_CATCH_TYPE_NEW.LINEDRIVE7, ReachTime,
							m_TargetPos);
						break;
					}
					break;
				}
				// Only the catching line-drive variants queue the post-catch wait; the miss
				// variant leaves the next action to whatever else is already queued.
				if (CurAction != DEFENSE_ACTION.eDR_CATCH_LINEDRIVE_MISS) {
					PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 0.2f, false);
				}

				break;
			}
			case DEFENSE_ACTION.eDR_CATCH_FLY_BALL:
			case DEFENSE_ACTION.eDR_MUF_FLY_BALL:
			// SetUpFlyCatch runs before the move delegate is built, so the delegate uses whatever
			// target and ReachTime that setup leaves; the muff variant also raises CatchFail for
			// the animator.
			SetUpFlyCatch();
			if (CurAction == DEFENSE_ACTION.eDR_MUF_FLY_BALL) {
				m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), 1);
			}
			SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
			break;
			case DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL:
			case DEFENSE_ACTION.eDR_DIVING_CATCH_GROUND_BALL:
			{
				// The direction and distance are taken before m_TargetPos changes, and the dive
				// point is then moved back from the ball. For front or back balls, or any ball
				// under 1.25 units away, the point is 0.35 short and offset 0.25 sideways by
				// handedness; e.g. a ball 1.0 unit ahead gives a point 0.65 ahead, shifted 0.25
				// left or right. Forehand and backhand dives stop a full unit short.
				Vector3 normalVec = Vector3.Normalize(m_TargetPos - m_vOrigPos);
				float dist = Vector3.Distance(m_TargetPos, m_vOrigPos);
				BALL_CATCH_DIRECTION catchDir =
					Is_Forehand_Or_BackHand_Or_Front_Or_Back(m_TargetPos - m_vOrigPos);
				if (catchDir == BALL_CATCH_DIRECTION.Front || catchDir == BALL_CATCH_DIRECTION.Back
					|| dist < 1.25f) {
					m_TargetPos = normalVec * (dist - 0.35f) + m_vOrigPos;
					Vector3 normalVec2 =
						Vector3.Normalize( PhysicsUtil.RotateVectorToAngle(m_TargetPos - m_vOrigPos, 90f) );
					m_TargetPos += normalVec2 * (m_Player.isLeftHand ? 0.25f : -0.25f);
					Set_CatchType(E_DEF_CATCH_TYPE_NEW.DIVING1, ReachTime, m_TargetPos);
				} else if (catchDir == BALL_CATCH_DIRECTION.ForeHand) {
					m_TargetPos = normalVec * (dist - 1.0f) + m_vOrigPos;
					Set_CatchType(E_DEF_CATCH_TYPE_NEW.DIVING2, ReachTime, m_TargetPos);
				} else if (catchDir == BALL_CATCH_DIRECTION.BackHand) {
					m_TargetPos = normalVec * (dist - 1.0f) + m_vOrigPos;
					Set_CatchType(E_DEF_CATCH_TYPE_NEW.DIVING3, ReachTime, m_TargetPos);
				}
				// After the dive type is set, the run starts, the post-catch wait is queued with
				// 1f, and the accelerated move runs to the adjusted dive point.
				StartRun(false);
				PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 1f, false);
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
				break;
			}
			case DEFENSE_ACTION.eDR_DIVING_MISS:
			{
				// A missed dive aims 0.9 units short of where the ball is at ReachTime. The side
				// picks the motion and a detail number: forehand gives DIVING2 with 7, backhand
				// DIVING3 with 8, and anything else SLIDING1 with 6. The number is written to
				// nCommonDetailType together with CatchFail, and the move is linear rather than
				// accelerated.
				m_TargetPos = ballMgr.ballPhysics.GetPosition(ReachTime);
				float dist = Vector3.Distance(m_vOrigPos, m_TargetPos) - 0.9f;
				m_TargetPos = Utility.SetVectorDist(m_vOrigPos, m_TargetPos, dist);
				BALL_CATCH_DIRECTION catchDir =
					Is_Forehand_Or_BackHand_Or_Front_Or_Back(m_TargetPos - m_vOrigPos);
				if (catchDir == BALL_CATCH_DIRECTION.ForeHand) {
					Set_CatchType(E_DEF_CATCH_TYPE_NEW.DIVING2, ReachTime, m_TargetPos);
					CatchType = 7;
				} else if (catchDir == BALL_CATCH_DIRECTION.BackHand) {
					Set_CatchType(E_DEF_CATCH_TYPE_NEW.DIVING3, ReachTime, m_TargetPos);
					CatchType = 8;
				} else {
					Set_CatchType(E_DEF_CATCH_TYPE_NEW.SLIDING1, ReachTime, m_TargetPos);
					CatchType = 6;
				}
				m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), CatchType);
				StartRun(false);
				m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), 1);
				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				break;
			}
			case DEFENSE_ACTION.eDR_THROW_BALL:
			{
				// Motion code 1501 holds the ball in the glove and every other code holds it in
				// the throwing hand; ThrowType is reset to 0 before the body rotation is chosen.
				if (FastThrowMotion == 1501) {
					ballMgr.SetParent(m_Player.playerGlove);
				} else {
					ballMgr.SetParent(m_Player.playerThrowHand);
				}
				m_Player.parameter.SetParameterINT( E_DEF_ANIMATOR_PARAM.ThrowType.ToString(), 0);
				switch (FastThrowMotion) {
					// 701 and the 501/1302 pair rotate toward Position minus TargetPosition, the
					// reverse of the default direction, over 0.5 and 1.0; codes 703, 704, 503,
					// 1301, 608 and 609 set no rotation here.
					case 701:
					{
						Rotator.SetRotateThrow(Position - TargetPosition, 0.5f,
							m_Player.isLeftHand);
						break;
					}
					case 501:
					case 1302:
					{
						Rotator.SetRotateThrow(Position - TargetPosition, 1f,
							m_Player.isLeftHand);
						break;
					}
					case 703:
					case 704:
					case 503:
					case 1301:
					break;
					case 602:
					case 604:
					case 605:
					case 606:
					{
						// For 602 to 606 the body turns to whichever of the two perpendiculars to
						// the throw line is closer to its current facing; e.g. facing 30 degrees
						// from a and 150 from b gives angle 30, not greater than angle2, so the
						// player turns to a.
						Vector3 forward = TargetPosition - Position;
						Vector3 a = PhysicsUtil.RotateVectorToAngle(forward, 90f);
						Vector3 b = PhysicsUtil.RotateVectorToAngle(forward, -90f);
						float angle = Mathf.Abs( PhysicsUtil.GetAngleXZ( m_Player.playerObject.transform.forward, a ) );
						float angle2 = Mathf.Abs( PhysicsUtil.GetAngleXZ( m_Player.playerObject.transform.forward, b ) );
						if (angle > angle2) {
							Rotator.SetRotate(b, 0.5f, -1f);
						} else {
							Rotator.SetRotate(a, 0.5f, -1f);
						}
						break;
					}
					case 608:
					case 609:
					break;
					// 901 turns toward the target over 0.8, the codes 101 and 201 to 205 over a
					// quicker 0.25, and any other code over 0.5.
					case 901:
					{
						Rotator.SetRotateThrow(TargetPosition - Position, 0.8f,
							m_Player.isLeftHand);
						break;
					}
					case 201:
					case 202:
					case 203:
					case 204:
					case 205:
					case 101:
					{
						Rotator.SetRotateThrow(TargetPosition - Position, 0.25f,
							m_Player.isLeftHand);
						break;
					}
					default: //기본 0
					{
						Rotator.SetRotateThrow(TargetPosition - Position, 0.5f,
							m_Player.isLeftHand);
						break;
					}
				}
				break;
			}
			case DEFENSE_ACTION.eDR_ON_BASE:
			{
				// Only an arrival straight from BASE_REACH_END starts the standing turn; ReachTime
				// equals StartTime and MyBase records the base now held.
				if (BeforeAction == DEFENSE_ACTION.eDR_BASE_REACH_END) {
					SetupStandTurn(true);
				}

				AddValueDelegate(DefenseValueType.Ready, true);
				ReachTime = StartTime;
				MyBase = ActionBase;
				break;
			}
			case DEFENSE_ACTION.eDR_BASE_CLEAR:
			{
				// Clearing a base lasts a fixed time, stops any move, plays stop-run type 30 and
				// turns the body toward a fixed field point.
				ReachTime = StartTime + DefenseConst_No_TBL.Base_Clear_Time;
				ResetMoveDelegate();
				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 30);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), true, 0);
				Rotator.SetRotate(new Vector3(0.0f, 0.0f, 18.8f) - m_vOrigPos, DefenseConst_No_TBL.Base_Clear_Rotation_Time);
				break;
			}
			case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE:
			case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
			//3.중계플레이/컷맨플레이
			{
				// m_vOrigPos is refreshed from the foot position, and the start is delayed 0.2
				// past the current time, so the move begins a moment after entry.
				MyBase = ActionBase;

				m_TargetPos = Utility.GetNearBasePos((int)MyBase);
				m_vOrigPos = m_Player.GetFootStepPos_YZero();
				float totalDist = Vector3.Distance(m_vOrigPos, m_TargetPos);
				StartTime = m_Manager.CurTime + 0.2f;
				float temp = ballMgr.ballPhysics.GetZPosTime(Vector3.Distance(Vector3.zero, m_vOrigPos));
				Vector3 posZ = ballMgr.ballPhysics.GetPosition(temp);
				E_DEF_LOOK_HIT_BALL_TYPE lookHitType = E_DEF_LOOK_HIT_BALL_TYPE.None;
				if (Is_Forehand_Or_BackHand(posZ - m_vOrigPos) ==
					BALL_CATCH_DIRECTION.ForeHand) {
					lookHitType = m_Player.isLeftHand ? E_DEF_LOOK_HIT_BALL_TYPE.LEFT : E_DEF_LOOK_HIT_BALL_TYPE.RIGHT;
				} else {
					lookHitType = m_Player.isLeftHand ? E_DEF_LOOK_HIT_BALL_TYPE.RIGHT : E_DEF_LOOK_HIT_BALL_TYPE.LEFT;
				}
				// A fast move is downgraded to slow when the expected throw time exceeds totalDist
				// / 2, which is the slow move's duration; e.g. 10 units take 5 seconds slow, so an
				// expected throw at 6 picks the slow move.
				if (CurAction == DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE) {
					float s_Time = DefenseAIUtility.CalcExpectedThrowTime((int)MyBase);

					if (s_Time > totalDist / 2f) {
						CurAction = DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE;
					}
				}
				switch (CurAction) {
					case DEFENSE_ACTION.eDR_FAST_MOVE_NEAR_BASE: {
						ReachTime = Calc_ReachTime_WithAccelerate(totalDist);
						SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
						break;
					}
					case DEFENSE_ACTION.eDR_SLOW_MOVE_NEAR_BASE:
					{
						// The slow move is two linear legs: the first half of the distance in a
						// third of the time, then the second half in the rest. E.g. with 12 units,
						// ReachTime is StartTime plus 6, the first 6 units take 2 seconds and the
						// last 6 take 4.
						ReachTime = StartTime + totalDist / 2f;
						SetupMoveDelegate(StartTime, StartTime + totalDist / 2f / 3, m_vOrigPos,
							Utility.SetVectorDist(m_vOrigPos, m_TargetPos, totalDist / 2f));
						SetupMoveDelegate(StartTime + totalDist / 2f / 3, ReachTime,
							Utility.SetVectorDist(m_vOrigPos, m_TargetPos, totalDist / 2f), m_TargetPos);
						break;
					}
				}
				break;
			}
			case DEFENSE_ACTION.eDR_BASE_FAST_COVER:			// 2.7.1.1.2 홈베이스 이외의 커버그이동_일반일때
			case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
			case DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN:
			case DEFENSE_ACTION.eDR_BASE_SLOW_WALK_COVER:		// 2.7.2.8.3 베이스 커버중
			{
				// Cover actions are open-ended, so ReachTime starts at float.MaxValue. Coming from
				// a throw delay step, except for the no-delay variant, re-aims at the base from
				// the current foot position and postpones the start by 2 seconds.
				ReachTime = float.MaxValue;
				if (BeforeAction == DEFENSE_ACTION.eDR_THROW_BALL_DELAY_STEP &&
					CurAction != DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY) {
					m_TargetPos = Utility.GetBasePos((int)ActionBase);
					m_vOrigPos = m_Player.GetFootStepPos_YZero();

					StartTime += 2f;
				}
				// bStart is cleared and SetUpBaseCover is called here only when StartTime has
				// already been reached, so a postponed cover is not set up at entry.
				bStart = false;
				if (StartTime <= m_Manager.CurTime) {
					SetUpBaseCover();
				}
				switch (CurAction) {
					case DEFENSE_ACTION.eDR_BASE_FAST_COVER:
					case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
					{
						// 베이스에 도착했다 치고 밑에서 연산한다.
						BaseReachTime = ReachTime + DefenseConst_No_TBL.Base_Reaching_Time + DefenseConst_No_TBL.Base_Reach_End_Time;
						break;
					}
				}
				break;
			}
			case DEFENSE_ACTION.eDR_BASE_REACHING:
			{
				// When the player is already inside the reach-end distance, the approach phase is
				// skipped and the final step starts at once.
				m_TargetPos = Utility.GetBasePos((int)ActionBase);
				m_vOrigPos = m_Player.GetFootStepPos_YZero();

				if (Vector3.Distance(m_vOrigPos, m_TargetPos) < DefenseConst_No_TBL.Base_Reach_End_Start_Dist) {
					SetAction(DEFENSE_ACTION.eDR_BASE_REACH_END, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
				} else {
					//베이스에 도착 전에 회전을 끝낸다
					Rotator.SetRotate(m_TargetPos - m_vOrigPos, DefenseConst_No_TBL.Base_Reaching_Rotation_Time);

					// The approach stops short of the base by the reach-end start distance and
					// takes a fixed time whatever the distance. BaseReachTime covers both the
					// approach and the later reach-end phase, and stop-run type 22 plays on the
					// way in.
					m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -DefenseConst_No_TBL.Base_Reach_End_Start_Dist);
					ReachTime = StartTime + DefenseConst_No_TBL.Base_Reaching_Time;
					BaseReachTime = StartTime + DefenseConst_No_TBL.Base_Reaching_Time + DefenseConst_No_TBL.Base_Reach_End_Time;

					SetupMoveDelegate(StartTime, StartTime + DefenseConst_No_TBL.Base_Reaching_Time, m_vOrigPos, m_TargetPos);

					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 22);
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
				}
				break;
			}
			case DEFENSE_ACTION.eDR_BASE_REACH_END:
			{
				// The final step is re-aimed from the current foot position at the base. Its move
				// delegate runs past ReachTime by the rotation time, so the step keeps sliding
				// while the in-place turn finishes; stop-run type 31 plays.
				m_TargetPos = Utility.GetBasePos((int)ActionBase);
				m_vOrigPos = m_Player.GetFootStepPos_YZero();

				//베이스에 도착한 이후에는 제자리에서 회전을 한다
				Rotator.SetRotate(m_TargetPos - m_vOrigPos, DefenseConst_No_TBL.Base_Reach_End_Rotation_Time);
				ReachTime = StartTime + DefenseConst_No_TBL.Base_Reach_End_Time;
				BaseReachTime = ReachTime;

				SetupMoveDelegate(StartTime, ReachTime + DefenseConst_No_TBL.Base_Reach_End_Rotation_Time, m_Player.GetFootStepPos_YZero(), m_TargetPos);

				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 31);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
				break;
			}
			// MotionStartTime takes the incoming ReachTime before any change, so an immediate tag
			// keeps that timing.
			case DEFENSE_ACTION.eDR_BASE_RUN_AND_TAG: {
				m_TargetPos = Utility.GetBasePos((int)ActionBase);
				MyBase = ActionBase;
				MotionStartTime = ReachTime;
				float distTBase = Vector3.Distance(m_TargetPos, m_vOrigPos);
				// Within 0.5 units the tag is attempted through m_Manager.SetupTag, and if that
				// returns false the player drops into the catch wait. Otherwise the run is timed
				// at constant speed for the distance less 0.5; e.g. 4.5 units at speed 8 gives 0.5
				// seconds, with the motion starting 0.3 before arrival.
				if (distTBase < 0.5f)
				{
					if (!m_Manager.SetupTag(this)) {
						SetAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, Vector3.zero, 1, DEFENSE_ACTION.eDR_NONE);
					}
				} else {
					ReachTime = StartTime + (distTBase - 0.5f) / DefenseRunSpeed;

					AddValueDelegate(DefenseValueType.Run, true);
					BodyRotation_TargetPos();
					StartRunAndStop(ReachTime, 1, false);
					MotionStartTime = ReachTime - 0.3f;
					PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 0.1f, false);
				}
				// The move delegate is set in both cases; in the tag case ReachTime is still the
				// incoming value.
				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				break;
			}
			case DEFENSE_ACTION.eDR_BASE_STEP: {
				// Positions are flattened to y = 0 so distances and rotations ignore height; Stop
				// is registered as false and the catch wait is queued 0.5 later.
				m_vOrigPos = m_Player.GetFootStepPos();
				m_vOrigPos.y = 0;
				m_TargetPos = Utility.GetBasePos((int)ActionBase);
				m_TargetPos.y = 0;
				MyBase = ActionBase;
				Rotator.SetRotate(m_TargetPos - m_vOrigPos, 0.2f);
				AddValueDelegate(DefenseValueType.Stop, false);
				PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 0.5f, false);

				break;
			}
			case DEFENSE_ACTION.eDR_BASE_RUN_AND_STEP: {
				// After a jump catch on a throwing error, the player steps on the base instead,
				// after the self-cover delay counted from now; break leaves the outer switch, so
				// nothing else runs for this action.
				if ( BeforeAction == DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL ) {
					SetAction(	DEFENSE_ACTION.eDR_BASE_STEP, Vector3.zero,	DefenseConst_No_TBL.Base_Self_Cover_Delay + m_Manager.CurTime,	DEFENSE_ACTION.eDR_NONE	);
					break;
				}

				m_vOrigPos = m_Player.GetFootStepPos();
				m_vOrigPos.y = 0;
				m_TargetPos = Utility.GetBasePos((int)ActionBase);
				m_TargetPos.y = 0;
				MyBase = ActionBase;
				Rotator.SetRotate(m_TargetPos - m_vOrigPos, 0.2f);
				float t_Dist = Vector3.Distance(m_vOrigPos, m_TargetPos);

				// A base within 2.5 units, when not coming from a run-catch-throw, is touched from
				// where the player stands: the target stops 0.75 short, touch type 1 plays, and
				// arrival and motion are fixed at 0.55 after StartTime.
				if (t_Dist < 2.5f && BeforeAction != DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL) {
					m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.75f);
					AddValueDelegate(DefenseValueType.Stop, true);
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TouchBaseType.ToString(), 1);
					m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.TouchBase.ToString(), true, 0);

					ReachTime = 0.55f + StartTime;
					MotionStartTime = ReachTime;
				} else {
					//잡아서 달려서 베이스에 태그 ( RunCatchThrow ) 할때는 2에서 5로 바꿔서 처리
					int type = 2;
					if (BeforeAction == DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL) {
						if (t_Dist < 1.0f) // RunCatchThrow에서 바로 RunAndStep(2)으로 가면 마지막 프레임에서 제자리 스파인이 남는데 5로 처리하면 제자리 스파인이 처리되지 않음
						{
							type = 5;
							MotionStartTime = StartTime;
							ReachTime = MotionStartTime + 0.5f;
						}
					} else {
						StartRunAndStop(ReachTime, 100, false);
					}

					if (type == 2) {
						// Type 2 stops 0.45 short and times the run at constant speed; e.g. a base
						// 4.45 away gives a 4.0 run, which takes 0.5 seconds at speed 8, with the
						// motion from 0.3 before that.
						m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.45f);
						ReachTime = StartTime + Vector3.Distance(m_vOrigPos, m_TargetPos) / DefenseRunSpeed;
						MotionStartTime = ReachTime - 0.3f;
					}
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.TouchBaseType.ToString(), type);
					AddValueDelegate(DefenseValueType.Run, true);
				}

				// The catch wait is queued 0.3 before arrival with the true flag, and the linear
				// move covers StartTime to ReachTime on every path that reaches this point.
				PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, ReachTime - 0.3f, true);
				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				break;
			}
			case DEFENSE_ACTION.eDR_RUN_CATCH_THROW_BALL: {
				// The catch-throw motion starts 0.26 before arrival. The StopRun trigger is reset
				// so a pending stop does not cut the run animation, and the move starts from the
				// current foot position, not m_vOrigPos.
				MotionStartTime = ReachTime - 0.26f;
				RunTrigger(101);

				m_Player.parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString());
				SetupMoveDelegate(StartTime, ReachTime, m_Player.GetFootStepPos_YZero(), m_TargetPos);
				AddValueDelegate(DefenseValueType.RunThrowCatch, true);

				m_Player.parameter.SetParameterFLOAT(E_DEF_ANIMATOR_PARAM.RunBlend.ToString(), CalcRunBlendValue());
				break;
			}
			case DEFENSE_ACTION.eDR_HOME_CUT_MAN:
			{
				// ReachTime is first a span: the time until the catch plus 1 second, never
				// negative. For outfield catches the cut-off point is a third of the way from home
				// to the catch point; e.g. a catch 60 units out gives a point 20 out. If that
				// point cannot be reached in the span, it is pulled in to the reachable distance,
				// and ReachTime is then recomputed from the final distance. Other catch positions
				// keep m_TargetPos and the span value.
				ReachTime = m_Manager.CatchTargetTime - StartTime + 1.0f;
				ReachTime = (ReachTime < 0 ? 0 : ReachTime);

				Vector3 posDir = m_Manager.BallCatchTargetPosition;
				switch (m_Manager.CatchPlayerPosition) {
					case E_PLAYER_POSITION.ePP_LF:
					case E_PLAYER_POSITION.ePP_RF:
					case E_PLAYER_POSITION.ePP_CF:
					{
						m_TargetPos = Utility.SetVectorDist(Vector3.zero, posDir,
							Vector3.Distance(Vector3.zero, posDir) / 3f);
						float dir = Calc_ReachTime_WithAccelerate(Vector3.Distance(m_vOrigPos, m_TargetPos));
						if (dir - StartTime > ReachTime) {
							float reachDist = Calc_ReachDist_WithAccelerate(ReachTime);
							m_TargetPos = m_vOrigPos + Vector3.Normalize(m_TargetPos - m_vOrigPos) * reachDist;
						}
						ReachTime = Calc_ReachTime_WithAccelerate(Vector3.Distance(m_vOrigPos, m_TargetPos));
						break;
					}
				}
				// The run animation starts only when no Stop flag is registered; the motion leads
				// arrival by 0.1.
				if (!GetValueDelegate(DefenseValueType.Stop)) {
					StartRunAndStop(ReachTime, -1, false);
				}
				MotionStartTime = ReachTime - 0.1f;
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);

				break;
			}
			case DEFENSE_ACTION.eDR_RELAY: {
				// Run is registered as false first, and ReachTime is the clamped span until the
				// outfield catch.
				AddValueDelegate(DefenseValueType.Run, false);
				ReachTime = m_Manager.CatchTargetTime - StartTime;
				ReachTime = (ReachTime < 0 ? 0 : ReachTime);
				Vector3 posDir = m_Manager.BallCatchTargetPosition;

				// 각자 포지션에서 처리
				E_PLAYER_POSITION playerPos = m_Manager.CatchPlayerPosition;
				m_vOrigPos = m_Player.GetFootStepPos_YZero();
				switch (playerPos) {
					// With live runners the relay point is halfway between the catch point and a
					// reference point (the midpoint of bases 3 and 4 for CF and RF, base 4 for
					// LF), then capped at 35 units from that reference point, or 50 for LF. E.g. a
					// catch point 80 units from the reference gives a halfway point 40 away, which
					// is pulled to 35. Without runners, base 2 is the reference and the cap is 10.
					case E_PLAYER_POSITION.ePP_CF: {
						Vector3 usePos;
						if ( 0 < m_Manager.playerMgr.GetAliveRunnerCount() ) {
							usePos = ( Utility.GetBasePos(3)
								+ Utility.GetBasePos(4) ) / 2f;
							m_TargetPos = (usePos - posDir) * 0.5f + posDir;
							if (Vector3.Distance(usePos, m_TargetPos) > 35) {
								m_TargetPos = Utility.SetVectorDist(usePos, m_TargetPos, 35f);
							}
						} else {
							usePos = Utility.GetBasePos(2);
							m_TargetPos = (usePos - posDir) * 0.5f + posDir;
							if (Vector3.Distance(usePos, m_TargetPos) > 10) {
								m_TargetPos = Utility.SetVectorDist(usePos, m_TargetPos, 10f);
							}
						}

						break;
					}
					case E_PLAYER_POSITION.ePP_LF: {
						Vector3 usePos = Vector3.zero;
						if ( 0 < m_Manager.playerMgr.GetAliveRunnerCount() ) {
							usePos = Utility.GetBasePos(4);
							m_TargetPos = (usePos - posDir) * 0.5f + posDir;
							if (Vector3.Distance(usePos, m_TargetPos) > 50) {
								m_TargetPos = Utility.SetVectorDist(usePos, m_TargetPos, 50f);
							}
						} else {
							usePos = Utility.GetBasePos(2);
							m_TargetPos = (usePos - posDir) * 0.5f + posDir;
							if (Vector3.Distance(usePos, m_TargetPos) > 10) {
								m_TargetPos = Utility.SetVectorDist(usePos, m_TargetPos, 10f);
							}
						}

						break;
					}

					case E_PLAYER_POSITION.ePP_RF: {
						Vector3 usePos = Vector3.zero;
						if ( 0 < m_Manager.playerMgr.GetAliveRunnerCount() ) {
							usePos = ( Utility.GetBasePos(3)
								+ Utility.GetBasePos(4) ) / 2.0f;
							m_TargetPos = (usePos - posDir) * 0.5f + posDir;
							if (Vector3.Distance(usePos, m_TargetPos) > 35) {
								m_TargetPos = Utility.SetVectorDist(usePos, m_TargetPos, 35f);
							}
						} else {
							usePos = Utility.GetBasePos(2);
							m_TargetPos = (usePos - posDir) * 0.5f + posDir;
							if (Vector3.Distance(usePos, m_TargetPos) > 10) {
								m_TargetPos = Utility.SetVectorDist(usePos, m_TargetPos, 10f);
							}
						}
						break;
					}
					default: {
						// Infielders use the ball's time to reach the infielder distance limit
						// instead of the catch time. Their no-runner cap of 10 is measured from
						// the player's own position rather than from base 2.
						ReachTime = m_Manager.ballMgr.ballPhysics.GetZPosTime(AIDefenseConstTBL.GetData(AIDefenseConstantsType.Infielder_Distance_Limit)) - StartTime;
						ReachTime = ReachTime < 0 ? 0 : ReachTime;

						Vector3 usePos = Vector3.zero;
						if ( 0 < m_Manager.playerMgr.GetAliveRunnerCount() ) {
							usePos = ( Utility.GetBasePos(3)
								+ Utility.GetBasePos(4) ) / 2f;
							//1. 외야에 중간 지점으로 기본 경유지로 우선 잡고
							//2. 중계 타겟에서 중간 지점을 연장해 마무리하도록 한다.
							m_TargetPos = (usePos - posDir) * 0.5f + posDir;
							if (Vector3.Distance(usePos, m_TargetPos) > 35) {
								m_TargetPos = Utility.SetVectorDist(usePos, m_TargetPos, 35f); 
							}
						} else {
							usePos = Utility.GetBasePos(2);
							m_TargetPos = (usePos - posDir) * 0.5f + posDir;
							if (Vector3.Distance(m_vOrigPos, m_TargetPos) > 10) {
								m_TargetPos = Utility.SetVectorDist( m_vOrigPos, m_TargetPos, 10f ); 
							}
						}
						break;
					}
				}

				// 걷다가 달리기로 중계를 하려는 경우
				bool bUseWalk = false;
				// After a failed catch, the player first heads only 2 units toward the catch
				// point. If less than 1.5 seconds remain, or the catch point is already within the
				// relay throw minimum, the player instead stays, turns toward it, plays stop-run
				// type 20 and registers Stop.
				if (CheckCatchFailType(BeforeAction)) {
					bUseWalk = true;
					m_TargetPos = Vector3.Normalize(posDir - m_vOrigPos) * 2f + m_vOrigPos;
					if (ReachTime < 1.5f
						|| Vector3.Distance(m_TargetPos, posDir) <= DefenseConst_No_TBL.To_Realy_Throw_Min_Dist) {
						m_TargetPos = m_vOrigPos;
						Rotator.SetRotate(m_Manager.BallCatchTargetPosition, 0.2f, 0.8f);
						ResetMoveDelegate();
						m_Player.parameter.SetParameterINT(
							E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 20);
						m_Player.parameter.SetParameterTRIGGER(
							E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), true, 0);
						AddValueDelegate(DefenseValueType.Stop, true);
					} else {
						AddValueDelegate(DefenseValueType.Run, true);
					}
				}
				// The target is cut to the accelerated reach distance when the run would take
				// longer than the span; ReachTime then becomes the arrival time for the final
				// distance.
				float tempTime = Calc_ReachTime_WithAccelerate(Vector3.Distance(m_vOrigPos, m_TargetPos)) - StartTime;
				if (tempTime > ReachTime) {
					float reachDist = Calc_ReachDist_WithAccelerate(ReachTime);
					m_TargetPos = m_vOrigPos + Vector3.Normalize(m_TargetPos - m_vOrigPos) * reachDist;
				}
				ReachTime = Calc_ReachTime_WithAccelerate(Vector3.Distance(m_vOrigPos, m_TargetPos));

				// With Stop registered, no run or move delegate is set, so the player holds
				// position. Otherwise run type 100 is used after START_TOWARD_BALL or the walk-up,
				// and -1 otherwise.
				if (!GetValueDelegate(DefenseValueType.Stop)) {
					if (BeforeAction == DEFENSE_ACTION.eDR_START_TOWARD_BALL) {
						StartRunAndStop(ReachTime, 100, false);
					} else if (bUseWalk) {
						StartRunAndStop(ReachTime, 100, false);
					} else {
						StartRunAndStop(ReachTime, -1, false);
					}

					SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				}
				MotionStartTime = ReachTime - 0.1f;
				break;
			}
			case DEFENSE_ACTION.eDR_FUMBLE_TUNNEL:
			{
				// A tunnel fumble reuses the ground-catch setup but flags CatchFail and moves
				// linearly, while reaching before the ball clears CatchFail and uses the
				// accelerated move.
				SetUpGroundCatch();
				m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), 1);
				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				break;
			}
			case DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL:
			{
				SetUpGroundCatch();
				m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), 0);
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
				break;
			}
			case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL:
			{
				// ErrorCatch comes from the previous action's failure type, and is forced on when
				// this action was the forced next action, which also turns the player toward the
				// target.
				m_Player.parameter.DefenderResetAllTRIGGER();
				AddValueDelegate(DefenseValueType.ErrorCatch, CheckCatchFailType(BeforeAction));
				if (ForcedNextAction == CurAction) {
					AddValueDelegate(DefenseValueType.ErrorCatch, true);
					Rotator.SetRotate(m_TargetPos - m_vOrigPos, 0.2f);
				}
				// pick keeps the ball's pick-up time, while reachTime is the player's own
				// accelerated arrival. Bunts always arrive at pick. Otherwise an arrival before
				// 95% of pick with no error becomes the reach-before-ball action; e.g. pick 2.0
				// and arrival 1.8 switch, while arrival 1.95 stays a running catch timed to 1.95.
				float pick = ReachTime;
				Vector3 tempPos = m_Player.GetFootStepPos();
				tempPos.y = 0;
				float dist = Vector3.Distance(tempPos, m_TargetPos);
				float reachTime = Calc_ReachTime_WithAccelerate(dist);
				if (gameMgr.gameInfo.swingType == SwingType.BuntSwing) {
					reachTime = pick;
				} else if (reachTime < pick * 0.95f && !GetValueDelegate(DefenseValueType.ErrorCatch)) {
					SetAction(DEFENSE_ACTION.eDR_CATCH_GROUND_BALL_REACH_BEFORE_BALL, m_TargetPos, ReachTime, DEFENSE_ACTION.eDR_NONE);
					return;
				}
				ReachTime = reachTime;
				SetUpRunningGroundCatch(pick);
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
				break;
			}
			case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT:
			// m_ThrowCheckTick records the entry time for the wait.
			m_ThrowCheckTick = m_Manager.CurTime;
			break;
			case DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_STEP:
			{
				m_ThrowCheckTick = m_Manager.CurTime;
				Vector3 hitPos;
				// A point 0.5 past the target is tested for floor, and if there is none the step
				// ends 0.5 short of the target instead.
				Vector3 toDir = Utility.ExtendVector(m_vOrigPos, m_TargetPos, 0.5f);
				if (Utility.IsFloor_NotCheckFromSky(toDir, out hitPos) == false) {
					m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -0.5f);
				}
				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);

				break;
			}
			case DEFENSE_ACTION.eDR_OUTFIELDER_HOMERUN_FOLLOW:
			{
				// For a fair home run or ground-rule double, the target becomes the ball's first
				// impact point; otherwise the incoming target is kept.
				if (!m_Manager.gameInfo.isFoul && gameMgr.gameInfo.hitResult == Match.HitResult.Homerun) {
					m_TargetPos = ballMgr.ballPhysics.GetImpactPosition(0);
				} else if (!m_Manager.gameInfo.isFoul && gameMgr.gameInfo.hitResult == Match.HitResult.GroundDouble) {
					m_TargetPos = ballMgr.ballPhysics.GetImpactPosition(0);
				}
				Vector3 hitPos;
				// The follow stops 1 unit short, or 3 short of the floor hit point when the floor
				// check along the path fails, never below 0. It is then capped by SlowMoveSpeed;
				// e.g. 12 units at speed 4 with 2 seconds available gives a target 8 units out.
				float dist = Vector3.Distance(m_TargetPos, m_vOrigPos) - 1;
				if (dist < 0) {
					dist = 0;
				}
				if (Utility.IsFloor_NotCheckFromSky(m_vOrigPos, m_TargetPos, out hitPos) == false) {
					dist = Vector3.Distance(hitPos, m_vOrigPos) - 3;
					if (dist < 0) {
						dist = 0;
					}
					m_TargetPos = m_vOrigPos + Vector3.Normalize(hitPos - m_vOrigPos) * dist;
				}
				float temp = StartTime + dist / SlowMoveSpeed;
				if (temp > ReachTime) {
					m_TargetPos = m_vOrigPos + Vector3.Normalize(m_TargetPos - m_vOrigPos) *
						(ReachTime - StartTime) * SlowMoveSpeed;
				}
				StartRun(false);
				AddValueDelegate(DefenseValueType.Run, true);
				MotionStartTime = ReachTime - 0.8f;
				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				break;
			}
			case DEFENSE_ACTION.eDR_OUTFIELDER_FENSEPLAY_FOLLOW:
			{
				// If the catching fielder has no DefenseAI, this player only watches the ball.
				// Note that dist holds the catch target time, not a distance, and it later becomes
				// ReachTime.
				DefenseAI defenser = m_Manager.GetDefensePlayer(m_Manager.CatchPlayerPosition);
				if (defenser == null) {
					SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
					return;
				}
				float dist = m_Manager.CatchTargetTime;
				Vector3 pos = m_Manager.BallCatchTargetPosition;
				// Closer to the catch point than the minimum backup distance, the player only
				// turns to it, registers Ready, sets detail type 2 and fires Ready, returning
				// without any move.
				if (AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_BACKUP_DISTANCE_MIN)
					> Vector3.Distance(m_vOrigPos, pos)) {
					Rotator.SetRotate(pos, m_vOrigPos, 0.5f);
					AddValueDelegate(DefenseValueType.Ready, true);
					m_Player.parameter.SetParameterINT(
						E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 2);
					m_Player.parameter.SetParameterTRIGGER(
						E_DEF_ANIMATOR_TRIGGER.Ready.ToString(), false, 0);
					return;
				}
				// len is negative, so the target lies short of the catch point by a random amount
				// between the minimum and maximum backup distances.
				float len =
				   -1 *
					 UnityEngine.Random.Range(
						AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_BACKUP_DISTANCE_MIN),
						AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_BACKUP_DISTANCE_MAX));
				m_TargetPos = Utility.ExtendVector(m_vOrigPos, pos, len);
				float m_Dist = Vector3.Distance(m_vOrigPos, m_TargetPos);
				ReachTime = dist;
				// The run is slowed by the fence-play rate and capped to what that speed covers by
				// the catch time; e.g. speed 8 with rate 0.5 and 2 seconds available allows at
				// most 8 units.
				float tempSpeed = DefenseRunSpeed *
					AIDefenseConstTBL.GetData(AIDefenseConstantsType.FENCEPLAY_DECREASE_SPEED_RATE);
				if (StartTime + m_Dist / tempSpeed > dist) {
					m_TargetPos = tempSpeed * (ReachTime - StartTime) *
						Vector3.Normalize(m_TargetPos - m_vOrigPos) + m_vOrigPos;
				}
				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				RunTrigger(101);
				break;
			}
			case DEFENSE_ACTION.eDR_OUTFIELDER_JUST_FOLLOW:
			{
				m_Player.parameter.DefenderResetAllTRIGGER();
				// A missing catcher sends this player to watch the ball, and a catcher doing fence
				// tracking sends this player to the fence-play follow instead.
				DefenseAI fence = m_Manager.GetDefensePlayer(m_Manager.CatchPlayerPosition);
				if (fence == null) {
					SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
					return;
				}
				if (fence.CurAction == DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING) {
					SetAction(DEFENSE_ACTION.eDR_OUTFIELDER_FENSEPLAY_FOLLOW, Vector3.zero, -1, DEFENSE_ACTION.eDR_NONE);
					return;
				}
				// The follow point is pushed a random 2 to 4 units further out from Vector3.zero
				// past the incoming target, and a slow-down is queued as the next action.
				m_TargetPos = Utility.ExtendVector(Vector3.zero, m_TargetPos, UnityEngine.Random.Range(2f, 4f));
				PushNextAction(DEFENSE_ACTION.eDR_SLOW_DOWN, m_TargetPos, -1f, false);
				bool bDivingMiss = false;
				if (fence != null) {
					if (fence.CurAction == DEFENSE_ACTION.eDR_DIVING_CATCH_FLY_BALL
						|| fence.CurAction == DEFENSE_ACTION.eDR_DIVING_MISS
						|| BeforeAction == DEFENSE_ACTION.eDR_DIVING_MISS) {
						bDivingMiss = true;
					}
				}
				// Around a dive by the catcher, or a missed dive by this player, an arrival time
				// already before the current time means there is nothing to follow, so the player
				// watches the ball instead.
				if (bDivingMiss) {
					ReachTime = Calc_ReachTime_WithAccelerate(Vector3.Distance(m_vOrigPos, m_TargetPos));
					if (ReachTime < m_Manager.CurTime) {
						SetAction(DEFENSE_ACTION.eDR_JUST_LOOK_THE_BALL, m_vOrigPos, -1, DEFENSE_ACTION.eDR_NONE);
						return;
					}
				} else {
					ReachTime = Calc_ReachTime_WithAccelerate(Vector3.Distance(m_vOrigPos, m_TargetPos),
						DefenseRunSpeed);
				}
				// The target is capped at the accelerated reach distance for the span. After the
				// move is set up, ReachTime is cut to 70% of the span, so the action ends before
				// the move does; e.g. StartTime 1 and ReachTime 4 become 3.1.
				float reachDist = Calc_ReachDist_WithAccelerate(ReachTime - StartTime);
				m_TargetPos = m_vOrigPos + Vector3.Normalize(m_TargetPos - m_vOrigPos) * reachDist;

				StartRunAndStop(ReachTime, -1, false);
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
				ReachTime = (ReachTime - StartTime) * 0.7f + StartTime;
				break;
			}
			case DEFENSE_ACTION.eDR_SLOW_DOWN: {
				// Slowing down plays step type 1, and the stop variant plays stop-run type 1.
				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 1);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
				break;
			}
			case DEFENSE_ACTION.eDR_SLOW_DOWN_STOP: {
				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 1);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
				break;
			}
			case DEFENSE_ACTION.eDR_THROW_BALL_DELAY_STEP: break;
			case DEFENSE_ACTION.eDR_TAG:
			{
				// A tag clears value flags and snaps both the stored positions and the player onto
				// the base before the tag type is chosen.
				ResetValueDelegate();
				m_ThrowCheckTick = m_Manager.CurTime;
				m_TargetPos = m_vOrigPos = Utility.GetBasePos((int)ActionBase);
				m_Player.SetPosition(m_vOrigPos);
				Set_TagType();
				break;
			}
			case DEFENSE_ACTION.eDR_JUMP_CATCH_THROW_ERROR_BALL: {
				// The ball's position at time 0 and the base are flattened, and the target lies
				// 0.3 past the base on the side away from the ball.
				MyBase = ActionBase;
				Vector3 catchPos = m_Manager.ballMgr.ballPhysics.GetPosition(0.0f);
				Vector3 basePos = Utility.GetBasePos( (int)MyBase );
				catchPos.y = 0;
				basePos.y = 0;
				m_TargetPos = basePos + 0.3f * Vector3.Normalize( basePos - catchPos );
				Set_CatchType(E_DEF_CATCH_TYPE_NEW.JUMP, ReachTime, m_TargetPos);
				break;
			}
			case DEFENSE_ACTION.eDR_MOVE_CATCH_THROW_ERROR_BALL: {
				// The target is where the ball is after the action's span, then pulled back to the
				// fraction reached at motion start; e.g. a 1.0-second span with the motion at 0.6
				// puts the target 60% of the way there.
				m_TargetPos = m_Manager.ballMgr.ballPhysics.GetPosition(ReachTime - StartTime);
				MotionStartTime = ReachTime - 0.4f;
				//TargetPos 쪽으로 당겨서 처리
				m_TargetPos = Vector3.Lerp(m_vOrigPos, m_TargetPos, (MotionStartTime - StartTime) / (ReachTime - StartTime));
				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				// Backhand plays catch-throw type 4 with RunType 301, forehand plays type 5 with
				// 300, and the run starts with trigger 0.
				switch (Is_Forehand_Or_BackHand(m_TargetPos - m_vOrigPos)) //~RunCatchThrowType
				{
					case BALL_CATCH_DIRECTION.BackHand:
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.RunCatchThrowType.ToString(), 4); RunType = 301; break;
					case BALL_CATCH_DIRECTION.ForeHand:
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.RunCatchThrowType.ToString(), 5); RunType = 300; break;
				}

				RunTrigger(0);
				break;
			}
			case DEFENSE_ACTION.eDR_CATCH_THROW_BALL: {
				// A catch on a real base aims at the base; relay, cut-man and off-base catches are
				// made in place. Base1 uses its own tough-catch margin.
				if (OnBaseCatch && ActionBase != DEFENSE_ACTION_BASE.Relay && ActionBase != DEFENSE_ACTION_BASE.CutMan) {
					m_TargetPos = Utility.GetBasePos((int)ActionBase);
				} else {
					m_TargetPos = m_vOrigPos;
				}

				float difference = DefenseConst_No_TBL.Base_Tough_Catch_Margin;
				if (ActionBase == DEFENSE_ACTION_BASE.Base1) {
					difference = DefenseConst_No_TBL.Base1_Tough_Catch_Margin;
				}

				Vector3 startPos = ballMgr.ballPhysics.GetStartPos();
				startPos.y = 0;
				CatchType = 0;
				//포구 타입 + 시점 체크는 같은 조건으로 처리,목표 체크.
				if (ActionBase == DEFENSE_ACTION_BASE.Relay || ActionBase == DEFENSE_ACTION_BASE.CutMan
					|| !OnBaseCatch) {
					// For catches in place, the catch time is when the ball comes within 0.2 of
					// the fielder's distance from the throw start. Ball height there picks the
					// catch type: over 1.0 gives 0 for relay or cut-man and 12 otherwise, and
					// anything else gives 13.
					MyBase = ActionBase;
					MotionStartTime = ReachTime - 0.3f;
					float distTBase = Vector3.Distance(startPos, m_Player.GetFootStepPos_YZero());
					float tempZTime = ballMgr.ballPhysics.GetZPosTime(distTBase - 0.2f);
					m_Manager.CatchTargetTime = m_Manager.ThrowStartTime + tempZTime;
					float height = ballMgr.ballPhysics.GetPosition(tempZTime).y;
					if (height > 1.0f) {
						if (ActionBase == DEFENSE_ACTION_BASE.Relay || ActionBase == DEFENSE_ACTION_BASE.CutMan) {
							m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.BaseCatchType.ToString(), 0);
						} else {
							m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.BaseCatchType.ToString(), 12);
						}
					} else {
						m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.BaseCatchType.ToString(), 13);
					}
				} else {
					// 베이스 포구 타입
					PlayerAIAttack attacker = null;
					// The runner compared is the one ahead of the base for bases 1 to 3, or the
					// one heading home for BaseH.
					switch (ActionBase) {
						case DEFENSE_ACTION_BASE.Base1:
						case DEFENSE_ACTION_BASE.Base2:
						case DEFENSE_ACTION_BASE.Base3:
						attacker = m_Manager.playerMgr.runnerMgr.GetRunner( m_Manager.playerMgr.runnerMgr.GetRunnerAheadToBase(
							(int)ActionBase ) );
						break;
						case DEFENSE_ACTION_BASE.BaseH:
						attacker = m_Manager.playerMgr.runnerMgr.GetRunnerByCurrentTargetBase(4, false);
						break;
					}

					// Catch height is read at the arrival time plus the ball's action time. Bands
					// are over 2.0, over 1.0, over 0.5 and the rest. A close play (runner not out,
					// not on the base, in catch-out state, and arriving within the margin) picks
					// 5, 3 or 7. A runner not in catch-out state picks 14 in the lower two bands.
					// No runner, or a motion start already past, picks the plain 2, 12 or 13. E.g.
					// height 1.4 with 1.2 left for the runner, 1.0 flight and margin 0.3 leaves
					// 0.2, under 0.3, so type 5.
					MotionStartTime = ReachTime - 0.5f;
					float catchHeight = ballMgr.ballPhysics.GetPosition(
						ReachTime - StartTime + ballMgr.ballPhysics.GetActionTime()).y;

					if (catchHeight > 2.0f) {
						CatchType = 8;
					} else if (catchHeight > 1.0f) {
						if (attacker == null || MotionStartTime < m_Manager.CurTime) {
							CatchType = 2;
						} else if (!attacker.isOut && !attacker.isBaseReach && attacker.isBaseCatchOutState &&
							attacker.RemainTime - (ReachTime - StartTime) < difference) {
							CatchType = 5;
						} else {
							CatchType = 2;
						}
					} else if (catchHeight > 0.5f) {
						if (attacker == null || MotionStartTime < m_Manager.CurTime) {
							CatchType = 12;
						} else if (!attacker.isOut && !attacker.isBaseReach && attacker.isBaseCatchOutState &&
							attacker.RemainTime - (ReachTime - StartTime) < difference) {
							CatchType = 3;
						} else if (!attacker.isOut && !attacker.isBaseReach && !attacker.isBaseCatchOutState) {
							CatchType = 14;
						} else {
							CatchType = 12;
						}
					} else {
						if (attacker == null || MotionStartTime < m_Manager.CurTime) {
							CatchType = 13;
						} else if (!attacker.isOut && !attacker.isBaseReach &&
							attacker.isBaseCatchOutState &&
							(attacker.RemainTime - (ReachTime - StartTime) < difference
							|| ActionBase == DEFENSE_ACTION_BASE.Base1)) {
							CatchType = 7;
						} else if (!attacker.isOut && !attacker.isBaseReach && !attacker.isBaseCatchOutState) {
							CatchType = 14;
						} else {
							CatchType = 13;
						}
					}

					// 강제 이벤트가 일어나는 경우 체크(강제 던지기)
					DefenseAI defender = m_Manager.GetDefensePlayer(m_Manager.ThrowPlayer);
					// Listed fast throw motions of the thrower override the height choice with
					// type 2.
					if (defender != null) {
						switch (defender.FastThrowMotion) {
							case 602:
							case 603:
							case 604:
							case 605:
							case 606:
							case 608:
							case 609:
							case 610:
							CatchType = 2;
							break;
						}
					}
					m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.BaseCatchType.ToString(), CatchType);

					// Each catch type sets its own distance short of the target for the catch time
					// and its own motion lead; e.g. type 12 with the base 20 units from the throw
					// start catches when the ball is 19.8 along and starts its motion 0.3 earlier.
					// Type 7 starts its motion from a point 2.5 short. Each type assigned above
					// has a case here.
					float temp = Vector3.Distance(startPos, m_TargetPos);
					float tempZTime = m_Manager.ThrowStartTime;
					switch (CatchType) {
						case 2:
						tempZTime = ballMgr.ballPhysics.GetZPosTime(temp - 0.8f);
						MotionStartTime = m_Manager.ThrowStartTime + tempZTime - 0.4f;
						break;
						case 3:
						tempZTime = ballMgr.ballPhysics.GetZPosTime(temp - 1.5f);
						MotionStartTime = m_Manager.ThrowStartTime + tempZTime - 0.5f;
						break;
						case 4:
						tempZTime = ballMgr.ballPhysics.GetZPosTime(temp - 1.5f);
						MotionStartTime = m_Manager.ThrowStartTime + tempZTime - 0.5f;
						break;
						case 5:
						tempZTime = ballMgr.ballPhysics.GetZPosTime(temp - 1.5f);
						MotionStartTime = m_Manager.ThrowStartTime + tempZTime - 0.5f;
						break;
						case 7:
						tempZTime = ballMgr.ballPhysics.GetZPosTime(temp - 1.5f);
						MotionStartTime = m_Manager.ThrowStartTime + ballMgr.ballPhysics.GetZPosTime(temp - 2.5f) - 0.4f;
						break;
						case 8:
						tempZTime = ballMgr.ballPhysics.GetZPosTime(temp);
						MotionStartTime = m_Manager.ThrowStartTime + tempZTime - 0.5f;
						break;
						case 11:
						tempZTime = ballMgr.ballPhysics.GetZPosTime(temp - 0.2f);
						MotionStartTime = m_Manager.ThrowStartTime + tempZTime - 0.5f;
						break;
						case 12:
						tempZTime = ballMgr.ballPhysics.GetZPosTime(temp - 0.2f);
						MotionStartTime = m_Manager.ThrowStartTime + tempZTime - 0.3f;
						break;
						case 13:
						tempZTime = ballMgr.ballPhysics.GetZPosTime(temp - 0.5f);
						MotionStartTime = m_Manager.ThrowStartTime + tempZTime - 0.5f;
						break;
						case 14:
						tempZTime = ballMgr.ballPhysics.GetZPosTime(temp - 1f);
						MotionStartTime = m_Manager.ThrowStartTime + tempZTime - 0.2f;
						break;
					}
					m_Manager.CatchTargetTime = m_Manager.ThrowStartTime + tempZTime;
				}
				// Waiting on the base, the player turns from the base toward the thrower during
				// play and fires WaitBaseCatch; Stop is registered.
				switch (BeforeAction) {
					case DEFENSE_ACTION.eDR_NONE:
					case DEFENSE_ACTION.eDR_ON_BASE:
					{
						m_Player.parameter.SetParameterBOOL(
							E_DEF_ANIMATOR_PARAM.FastBaseCatch.ToString(), 0);
						if (m_Manager.Situation == DEFENSE_SITUATION.In_Play) {
							DefenseAI throwPlayer = m_Manager.GetDefensePlayer(m_Manager.ThrowPlayer);
							Rotator.SetRotate(
								throwPlayer.m_Player.GetFootStepPos_YZero() -
								Utility.GetBasePos((int)MyBase), 0.25f);
							m_Player.parameter.SetParameterTRIGGER(
								E_DEF_ANIMATOR_TRIGGER.WaitBaseCatch.ToString(), false, 0);
						}
						AddValueDelegate(DefenseValueType.Stop, true);
						break;
					}
					case DEFENSE_ACTION.eDR_BASE_FAST_COVER_WITHOUT_DELAY:
					case DEFENSE_ACTION.eDR_BASE_REACHING:
					case DEFENSE_ACTION.eDR_BASE_REACH_END:
					// When covering or reaching, a motion start before BaseReachTime is moved to
					// 0.1 before the catch time, and the type folds to 12 (from 2, 3, 5 and 12) or
					// 13 (from 7 and 13); 8 stays. The move then runs until BaseReachTime.
					if (MotionStartTime > BaseReachTime) {
						m_Player.parameter.SetParameterBOOL(
							E_DEF_ANIMATOR_PARAM.FastBaseCatch.ToString(), 0);
					} else {
						MotionStartTime = m_Manager.CatchTargetTime - 0.1f;
						m_Player.parameter.SetParameterBOOL(
							E_DEF_ANIMATOR_PARAM.FastBaseCatch.ToString(), 0);
						switch (CatchType) {
							case 8: { break; }
							case 2:
							case 3:
							case 5:
							case 12:
							CatchType = 12;
							break;
							case 7:
							case 13:
							CatchType = 13;
							break;
						}
					}
					SetupMoveDelegate(StartTime, BaseReachTime, m_vOrigPos, m_TargetPos);

					break;
				}
				// The catch wait is queued 1f later on every path through this action.
				PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, Vector3.zero, 1f, false);

				break;
			}
			case DEFENSE_ACTION.eDR_GIVEUP:
			// Giving up stops the move and only records the point reachable at full speed by
			// ReachTime; e.g. 0.5 seconds at speed 8 gives a point 4 units out.
			ResetMoveDelegate();
			m_TargetPos = m_vOrigPos + Vector3.Normalize(m_TargetPos - m_vOrigPos) * (ReachTime - StartTime) *
				DefenseRunSpeed;
			break;
			case DEFENSE_ACTION.eDR_GIVEUP_BASE:
			{
				// Giving up at a base keeps Ready for 1.5 seconds, plays stop-run type 31 and
				// turns toward the catch point over 1 second.
				AddValueDelegate(DefenseValueType.Ready, true);
				ReachTime = StartTime + 1.5f;
				m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StopRunType.ToString(), 31);
				m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StopRun.ToString(), false, 0);
				Rotator.SetRotate(m_Manager.BallCatchTargetPosition - m_Player.GetFootStepPos_YZero(), 1f);
				break;
			}
			//펌블순간 포구불여의 동작
			case DEFENSE_ACTION.eDR_RUNNING_CATCH_GROUND_BALL_MISS:
			{
				// The miss run aims at the ball's position at ReachTime, capped to the accelerated
				// reach distance, with detail type 1 for forehand and 2 otherwise.
				m_TargetPos = ballMgr.ballPhysics.GetPosition(ReachTime);
				float dist = Calc_ReachDist_WithAccelerate(ReachTime - StartTime);
				m_TargetPos = Utility.SetVectorDist(m_vOrigPos, m_TargetPos, dist);
				m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(),
					Is_Forehand_Or_BackHand(m_TargetPos - m_vOrigPos) ==
					BALL_CATCH_DIRECTION.ForeHand
						? 1
						: 2);
				StartRunAndStop(ReachTime, -1, false);
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
				break;
			}
			//펌블순간 점프캐치늦음의 동작
			case DEFENSE_ACTION.eDR_JUMP_CATCH_MISS:
			{
				// The motion starts 0.65 before the ball time, and ReachTime becomes the player's
				// own arrival. If the motion would start before the player is within 1 unit,
				// arrival is cut to 0.2 after the motion start, the target is shortened to match,
				// and the type becomes 4 (forehand) or 5 (backhand). E.g. 5 units with 2.0 needed
				// for 4 units and the motion at 1.35 triggers the cut.
				m_TargetPos = ballMgr.ballPhysics.GetPosition(ReachTime);
				m_TargetPos.y = 0;
				CatchType = 3; //BackHand
				StartRun(false);
				MotionStartTime = ReachTime - 0.65f;
				float dist = Vector3.Distance(m_vOrigPos, m_TargetPos);
				ReachTime = Calc_ReachTime_WithAccelerate(dist);
				if (dist > 1.0f && MotionStartTime < Calc_ReachTime_WithAccelerate(dist - 1.0f)) {
					ReachTime = MotionStartTime + 0.2f;
					dist = Calc_ReachDist_WithAccelerate(ReachTime - StartTime);
					m_TargetPos = Utility.SetVectorDist(m_vOrigPos, m_TargetPos, dist);
					switch (Is_Forehand_Or_BackHand(m_TargetPos - m_vOrigPos)) {
						case BALL_CATCH_DIRECTION.BackHand: CatchType = 5; break;		//HandB	(최종 체크)		- Jump_CatchMiss
						case BALL_CATCH_DIRECTION.ForeHand: CatchType = 4; break;		//HandF	(최종 체크)		- Jump_CatchMiss
					}
				}
				m_Player.parameter.SetParameterINT(E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), CatchType);
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
				break;
			}
			//펌블순간 점프캐치성공의 동작
			case DEFENSE_ACTION.eDR_JUMP_CATCH:
			{
				SetUpJumpCatch();
				break;
			}
			//펜스 낮은 높이 팔로우
			case DEFENSE_ACTION.eDR_FENCE_PLAY_TRACKING:
			{
				// The target is the flattened point where the ball meets the fence, capped to the
				// reach distance; the run blend is maxed and the motion starts 0.7 before arrival.
				float time = ballMgr.ballPhysics.GetFenseImpactTime();
				m_TargetPos = ballMgr.ballPhysics.GetPosition(time);
				m_TargetPos.y = 0;
				float dist = Calc_ReachDist_WithAccelerate(ReachTime - StartTime);
				m_TargetPos = m_vOrigPos + Vector3.Normalize(m_TargetPos - m_vOrigPos) * dist;
				StartRun(false);
				m_Player.parameter.SetParameterFLOAT(E_DEF_ANIMATOR_PARAM.RunBlend.ToString(), DefenseConst_No_TBL.Run_Blend_Max_Value);
				AddValueDelegate(DefenseValueType.Run, true);
				MotionStartTime = ReachTime - 0.7f;
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
				break;
			}
			//펜스 낮은 높이 포구
			case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH:
			{
				// Triggers are cleared before the running ground catch is set up with the current
				// ReachTime, and the player turns toward the target.
				m_Player.parameter.DefenderResetAllTRIGGER();
				Rotator.SetRotate(m_TargetPos - m_Player.GetFootStepPos_YZero(), 0.2f);
				SetUpRunningGroundCatch(ReachTime);
				AddValueDelegate(DefenseValueType.Run, true);
				SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				break;
			}
			//펜스 낮은 높이 캐치타임 이전에 도착
			case DEFENSE_ACTION.eDR_FENCE_PLAY_CATCH_REACH_BEFORE_BALL:
			{
				m_Player.parameter.DefenderResetAllTRIGGER();
				m_vOrigPos = m_Player.GetFootStepPos();
				m_vOrigPos.y = 0;
				// pick keeps the original ball time for the catch type, while arrival uses the
				// player's acceleration time scaled by the fence-play reaction rate. A direct
				// fence play uses the curve move with run trigger 100; otherwise the accelerated
				// move, a turn and trigger 20 are used.
				float pick = ReachTime;
				float dist = Vector3.Distance(m_vOrigPos, m_TargetPos);
				ReachTime = Calc_ReachTime_WithAccelerate(dist, DefenseRunSpeed,
					AccelTime * DefenseConst_No_TBL.After_Fense_Play_Reaction_Rate);
				SetGroudCatchType(pick, true);
				m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), 0);
				if (GetValueDelegate(DefenseValueType.FensePlayDirect)) {
					SetupMoveCurveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
					RunTrigger(100);
				} else {
					SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos,
						AccelTime * DefenseConst_No_TBL.After_Fense_Play_Reaction_Rate);
					Rotator.SetRotate(m_TargetPos - m_vOrigPos, 0.2f);
					RunTrigger(20);
				}
				PushNextAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 1f, false);
				break;
			}
			case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH:
			case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_FAIL:
			case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_GIVEUP:
			{
				// The catch point is the flattened ball position at ReachTime, and 1302 is used
				// for forehand, 1301 otherwise.
				m_Player.parameter.DefenderResetAllTRIGGER();
				m_TargetPos = ballMgr.ballPhysics.GetPosition(
					ReachTime);
				m_TargetPos.y = 0;
				float dist = Vector3.Distance(m_vOrigPos, m_TargetPos);
				BALL_CATCH_DIRECTION catchLR = Is_Forehand_Or_BackHand(m_TargetPos - m_vOrigPos);
				if (catchLR == BALL_CATCH_DIRECTION.ForeHand)
					CatchType = 1302; //최종 체크		- EDR_FENCE_JUMP_CATCH; EDR_FENCE_JUMP_CATCH_FAIL; 
				else
					CatchType = 1301; //최종 체크		- EDR_FENCE_JUMP_CATCH; EDR_FENCE_JUMP_CATCH_FAIL; 
				ReachTime -= 0.8f; //RunStep을 Run으로 사용하기 위해서 도착 시간 보정			
				// Only a ball 1.5 units or more away makes the player run, stopping 1.5 short;
				// closer balls get no move delegate. MotionStartTime is the adjusted ReachTime in
				// both cases.
				if (dist >= 1.5f) {
					m_TargetPos = Utility.ExtendVector(m_vOrigPos, m_TargetPos, -1.50f);
					RunType = catchLR == BALL_CATCH_DIRECTION.ForeHand
					 ? 5		//HandF	(최종 체크)	- EDR_FENCE_JUMP_CATCH_FAIL
					 : 6;		//HandB	(최종 체크)	- EDR_FENCE_JUMP_CATCH_FAIL
					RunTrigger(RunType);
					m_Player.parameter.SetParameterFLOAT( E_DEF_ANIMATOR_PARAM.RunBlend.ToString(), CalcRunBlendValue() );
					SetupMoveDelegate(StartTime, ReachTime, m_vOrigPos, m_TargetPos);
				}

				MotionStartTime = ReachTime;

				// Only the successful jump uses the catch type; the failure maps 1301 to detail 9
				// and 1302 to 10, and the give-up always uses 11.
				switch (CurAction) {
					case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH: {
						Set_CatchType( (E_DEF_CATCH_TYPE_NEW)CatchType, ReachTime, m_TargetPos );
						//현재 코드가 없으면 잡기전 던질때 또는 과정에서 잡기모션이 실행되버림
						PushNextAction( DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, m_TargetPos, 1f, false );
						break;
					}
					case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_FAIL: {
						switch (CatchType) {
							case 1301:		//HandB	(최종 체크)														- EDR_FENCE_JUMP_CATCH_FAIL
							{
								m_Player.parameter.SetParameterINT( E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 9 );
								break;
							}
							case 1302:		//HandF	(최종 체크)														- EDR_FENCE_JUMP_CATCH_FAIL
							{
								m_Player.parameter.SetParameterINT( E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 10 );
								break;
							}
						}
						break;
					}
					case DEFENSE_ACTION.eDR_FENCE_JUMP_CATCH_GIVEUP: {
						m_Player.parameter.SetParameterINT( E_PARAMETER_DEFENDER.nCommonDetailType.ToString(), 11 );
						break;
					}
				}
				break;
			}
			case DEFENSE_ACTION.eDR_1B_SITUATION_END_THROW:
			{
				// The first baseman's end-of-situation throw only fires the SituationEnd trigger.
				m_Player.parameter.SetParameterTRIGGER(
					E_DEF_ANIMATOR_TRIGGER.SituationEnd.ToString(), false, 0);
				break;
			}
			case DEFENSE_ACTION.eDR_1B_CATCH_GO_DUGOUT:
			{
				// The reserved action is cleared and ReachTime is set after the inning-end delay;
				// only catch type 7 also sets a reserved start time for the dugout walk.
				ReserveDirectionAction = DEFENSE_ACTION.eDR_NONE;
				ReachTime = StartTime + DefenseConst_No_TBL.Base_Catch_Inning_End_Delay;
				if (CatchType == 7) {
					ReserveDirectionTime = StartTime + DefenseConst_No_TBL.Go_Dugout_Start_Max_Time;
				}
				break;
			}
			case DEFENSE_ACTION.eDR_BASE_ROAMING:
			{
				// Base roaming is set up like watching the ball, with Ready and a zero-length
				// span, but it does not clear the move delegate.
				AddValueDelegate(DefenseValueType.Ready, true);
				ReachTime = StartTime;
				SetupStandTurn(true);
				break;
			}
			case DEFENSE_ACTION.eDR_START_TOWARD_BALL: {
				// The run toward the ball is capped to the accelerated reach distance in the span
				// before the move delegate is built.
				StartRun(false);
				float dist = Calc_ReachDist_WithAccelerate(ReachTime - StartTime);
				m_TargetPos = Utility.SetVectorDist(m_vOrigPos, m_TargetPos, dist);
				SetupMoveAccelDelegate(DefenseRunSpeed, StartTime, ReachTime, m_vOrigPos, m_TargetPos, AccelTime);
				break;
			}
		}
	}
}
