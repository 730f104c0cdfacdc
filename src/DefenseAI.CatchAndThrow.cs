/*
 * Drives a fielder's fly-ball approach and catch from per-frame timing, chooses run, step and
 * throw animations by sorting directions into front, back, forehand and backhand, and launches the
 * throw. The per-frame updates compare the manager's clock with MotionStartTime and ReachTime.
 * They raise one-shot Catch, Stop and SlowDown flags through AddValueDelegate, so each guarded
 * animator step fires once while its flag stays set. The Start* methods pick RunType from the
 * direction of m_TargetPos relative to m_vOrigPos, and that RunType later selects the StepType
 * played when the fielder slows. SetupThrow stores angle, speed and error for ThrowBall to read,
 * and Decide_Throw_Motion sets ThrowType from distance, role and catch type.
 */
using UnityEngine;

public partial class DefenseAI : PlayerAI
{
	/// <summary>
	/// Per-frame update for a fly ball the fielder does not catch. Once MotionStartTime passes it
	/// fires StartCatch and sets Catch. Until then it turns the fielder toward the origin in the
	/// last second before ReachTime, plays stop step 7 after ReachTime, and within 3 units of
	/// m_TargetPos plays a slow-down step chosen by RunType and re-plans the move. Catch is set
	/// before the second block is checked, so the frame that starts the catch skips the approach
	/// steps.
	/// </summary>
	private void UpdateFlyCatchFail()
	{
		if (this.MotionStartTime < this.m_Manager.CurTime && !this.GetValueDelegate(DefenseValueType.Catch))
		{
			this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0);
			this.AddValueDelegate(DefenseValueType.Catch, true);
		}
		if (!this.GetValueDelegate(DefenseValueType.Catch))
		{
			// Starts one Rotator turn once ReachTime is within 1 second; the IsStart check keeps
			// it from restarting every frame. The direction runs from the flattened foot position
			// to the origin, the same point BodyRotation_Home faces.
			if (this.m_Manager.CurTime + 1f >= this.ReachTime && !this.Rotator.IsStart)
			{
				Vector3 footStepPos = this.m_Player.GetFootStepPos();
				footStepPos.y = 0f;
				this.m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - footStepPos, 1.3f, -1f);
			}
			// After ReachTime, plays step type 7 once; the Stop flag prevents repeats.
			if (this.m_Manager.CurTime > this.ReachTime && !this.GetValueDelegate(DefenseValueType.Stop))
			{
				this.AddValueDelegate(DefenseValueType.Stop, true);
				this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 7);
				this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
			}
			if (!this.GetValueDelegate(DefenseValueType.SlowDown) && Vector3.Distance(this.Position, this.m_TargetPos) < 3f)
			{
				this.AddValueDelegate(DefenseValueType.SlowDown, true);
				// RunType maps to StepType: 1 to 1, 3 to 8, 4 to 10, 5 to 2 and 6 to 3. Any other
				// RunType, including the values above 10 from StartRunAndStop, leaves StepType as
				// it was, but StartStep still fires.
				switch (this.RunType)
				{
				case 1:
					this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 1);
					break;
				case 3:
					this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 8);
					break;
				case 4:
					this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 10);
					break;
				case 5:
					this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 2);
					break;
				case 6:
					this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 3);
					break;
				}
				this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
				if (this.IsInFielder)
				{
					this.m_Manager.Event_BaseCoverSlowDown(DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN);
				}
				// Passes the current time and position together with the unchanged ReachTime and
				// target, so the rest of the move is re-planned from where the slow-down began.
				this.SetupMoveDelegate(this.m_Manager.CurTime, this.ReachTime, this.Position, this.m_TargetPos);
			}
		}
	}

	/// <summary>
	/// Per-frame update for a fly ball the fielder catches. Before StartTime the player is held at
	/// m_vOrigPos. After that, the approach runs in one of two modes chosen by BallCatchMoveType,
	/// and the StartCatch trigger fires once MotionStartTime passes.
	/// </summary>
	private void UpdateFlyCatch()
	{
		if (this.m_Manager.CurTime <= this.StartTime)
		{
			// Pins the player to the starting spot each frame until StartTime, so none of the
			// later steps run early.
			this.m_Player.SetPosition(this.m_vOrigPos, true, false);
			return;
		}
		// Between stopping and starting the catch, keeps the idle wait running and re-arms it
		// whenever FlyRandomWaitTime is reached.
		if (this.GetValueDelegate(DefenseValueType.Stop) && !this.GetValueDelegate(DefenseValueType.Catch))
		{
			this.UpdateRadomFlyBallWait();
			if (this.FlyRandomWaitTime < this.m_Manager.CurTime)
			{
				this.SetupRandomFlyBallWait(false);
			}
		}
		if (this.MotionStartTime < this.m_Manager.CurTime && !this.GetValueDelegate(DefenseValueType.Catch))
		{
			// The listed catch types keep their current facing. Every other type turns toward the
			// origin over 0.2, unless the player's role is ePP_C.
			switch (this.CatchType)
			{
			case 205:
			case 206:
			case 307:
			case 308:
			case 802:
				break;
			default:
				if (this.m_Player.playerRole != E_PLAYER_POSITION.ePP_C)
				{
					this.Rotator.SetRotate(Vector3.zero - this.Position, 0.2f, -1f);
				}
				break;
			}
			this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartCatch.ToString(), true, 0);
			this.AddValueDelegate(DefenseValueType.Catch, true);
		}
		// Within this method only the Normal path below sets SlowDown, so this block performs that
		// path's final turn and its stop at ReachTime. Once Catch is set, the stop is skipped.
		if (this.GetValueDelegate(DefenseValueType.SlowDown))
		{
			if (this.m_Manager.CurTime + 1f >= this.ReachTime && !this.Rotator.IsStart)
			{
				Vector3 footStepPos = this.m_Player.GetFootStepPos();
				footStepPos.y = 0f;
				this.m_Player.aiDefense.Rotator.SetRotate(Vector3.zero - footStepPos, 1f, -1f);
			}
			if (this.m_Manager.CurTime > this.ReachTime && !this.GetValueDelegate(DefenseValueType.Stop) && !this.GetValueDelegate(DefenseValueType.Catch))
			{
				this.AddValueDelegate(DefenseValueType.Stop, true);
				this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 7);
				this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
				// Starts the wait that the Stop-and-not-Catch block above keeps updating.
				this.SetupRandomFlyBallWait(true);
			}
		}
		// Approach phase: the fielder has neither slowed nor stopped yet.
		if (!this.GetValueDelegate(DefenseValueType.SlowDown) && !this.GetValueDelegate(DefenseValueType.Stop))
		{
			if (this.BallCatchMoveType == BALL_CATCH_MOVE_TYPE.Normal && !this.GetValueDelegate(DefenseValueType.Catch) && !this.GetValueDelegate(DefenseValueType.Stop))
			{
				// Normal mode slows once within 3 units, for example at 2.5 units away. Any
				// pending StartRun trigger is cleared so it cannot fire after the step.
				if (Vector3.Distance(this.Position, this.m_TargetPos) < 3f)
				{
					this.AddValueDelegate(DefenseValueType.SlowDown, true);
					switch (this.RunType)
					{
					case 1:
						this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 1);
						break;
					case 3:
						this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 8);
						break;
					case 4:
						this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 10);
						break;
					case 5:
						this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 2);
						break;
					case 6:
						this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 3);
						break;
					}
					this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
					this.m_Player.parameter.ResetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartRun.ToString());
					if (this.IsInFielder)
					{
						this.m_Manager.Event_BaseCoverSlowDown(DEFENSE_ACTION.eDR_BASE_COVER_SLOW_DOWN);
					}
					this.SetupMoveDelegate(this.m_Manager.CurTime, this.ReachTime, this.Position, this.m_TargetPos);
				}
			}
			else if (this.BallCatchMoveType == BALL_CATCH_MOVE_TYPE.FullSpeedStop && !this.GetValueDelegate(DefenseValueType.Catch))
			{
				// FullSpeedStop runs in at full speed and stops within 2 units, but only while the
				// catch motion is more than 0.5 seconds away. For example, with MotionStartTime
				// 4.0 the stop can start only while CurTime is below 3.5. The step type is 5 for
				// RunType 5, 6 for RunType 6 and 4 otherwise. This branch sets Stop without
				// SlowDown, so it never reaches the turn and ReachTime stop in the SlowDown block.
				switch (this.RunType)
				{
				case 5:
				{
					if (!this.GetValueDelegate(DefenseValueType.Stop) && Vector3.Distance(this.Position, this.m_TargetPos) < 2f && this.MotionStartTime > this.m_Manager.CurTime + 0.5f)
					{
						this.AddValueDelegate(DefenseValueType.Stop, true);
						this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 5);
						this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
					}
					break;
				}
				case 6:
				{
					if (!this.GetValueDelegate(DefenseValueType.Stop) && Vector3.Distance(this.Position, this.m_TargetPos) < 2f && this.MotionStartTime > this.m_Manager.CurTime + 0.5f)
					{
						this.AddValueDelegate(DefenseValueType.Stop, true);
						this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 6);
						this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
					}
					break;
				}
				default:
				{
					if (!this.GetValueDelegate(DefenseValueType.Stop) && Vector3.Distance(this.Position, this.m_TargetPos) < 2f && this.MotionStartTime > this.m_Manager.CurTime + 0.5f)
					{
						this.AddValueDelegate(DefenseValueType.Stop, true);
						this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.StepType.ToString(), 4);
						this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.StartStep.ToString(), false, 0);
					}
					break;
				}
				}
			}
		}
	}

	/// <summary>
	/// Snaps the body toward the flattened ball position until the manager reports BallCatchDone,
	/// then toward CatcherPos. ResetRotator first cancels any Rotator turn in progress, so the
	/// instant LookAt is not competing with it.
	/// </summary>
	public void BodyRotation_BallOrCatcher()
	{
		this.Rotator.ResetRotator();
		if (!this.m_Manager.BallCatchDone)
		{
			Vector3 ballPos = this.ballMgr.GetBallPos();
			ballPos.y = 0f;
			this.m_Player.LookAt(ballPos);
		}
		else
		{
			this.m_Player.LookAt(this.m_Manager.CatcherPos);
		}
	}

	public void BodyRotation_TargetPos()
	{
		this.Rotator.ResetRotator();
		this.m_Player.LookAt(this.m_TargetPos);
	}

	/// <summary>
	/// Faces directly away from m_TargetPos by looking at the target mirrored through the foot
	/// position. For example, foot (2,0,2) and target (5,0,2) give a look point of (-1,0,2).
	/// </summary>
	public void BodyRotation_180TargetPos()
	{
		this.Rotator.ResetRotator();
		Vector3 footStepPos = this.m_Player.GetFootStepPos();
		footStepPos.y = 0f;
		this.m_Player.LookAt(footStepPos + (footStepPos - this.m_TargetPos));
	}

	public void BodyRotation_Home()
	{
		this.Rotator.ResetRotator();
		this.m_Player.LookAt(Vector3.zero);
	}

	/// <summary>
	/// Stores the throw parameters that ThrowBall reads later. ThrowError also makes
	/// Decide_Throw_Motion choose 203 for a High error in its 10 to 20 band, so call this before
	/// either method.
	/// </summary>
	public void SetupThrow(float fAngle, float fSpeed, THROW_ERROR_TYPE Error = THROW_ERROR_TYPE.none)
	{
		this.m_fThrowAngle = fAngle;
		this.m_fThrowSpeed = fSpeed;
		this.ThrowError = Error;
	}

	/// <summary>
	/// Takes RunType from the coarse direction unless runType is given, and adds 10 when
	/// bNormalSpeed is set. The catch motion starts 0.8 seconds before fTime, so fTime 3.0 gives
	/// MotionStartTime 2.2. Players who are not infielders also get the maximum RunBlend.
	/// </summary>
	private void StartRunAndStop(float fTime, int runType = -1, bool bNormalSpeed = false)
	{
		BALL_CATCH_DIRECTION direction = this.Is_Forehand_Or_BackHand_Or_Front_Or_Back(this.m_TargetPos - this.m_vOrigPos);
		if (runType == -1)
		{
			runType = (int)direction;
		}
		if (bNormalSpeed)
		{
			runType += 10;
		}
		this.MotionStartTime = fTime - 0.8f;
		this.RunType = runType;
		this.RunTrigger(0);
		if (!this.IsInFielder)
		{
			this.m_Player.parameter.SetParameterFLOAT(E_DEF_ANIMATOR_PARAM.RunBlend.ToString(), DefenseConst_No_TBL.Run_Blend_Max_Value);
		}
	}

	/// <summary>
	/// Triggers run code 201 and starts a 0.4 turn along m_vOrigPos minus TargetPosition, the
	/// reverse of the line from start to target.
	/// </summary>
	private void StartWalk(float fTime, int runType = -1)
	{
		this.RunTrigger(201);
		this.Rotator.SetRotate(this.m_vOrigPos - this.TargetPosition, 0.4f, -1f);
	}

	/// <summary>
	/// Uses dir when one is given, otherwise the coarse direction from m_vOrigPos to m_TargetPos.
	/// Front, ForeHand and BackHand become RunType directly. Back becomes 5 when the target lies on
	/// the forehand side and 6 otherwise. Any other dir leaves RunType unchanged. The CatchFail
	/// flag is cleared before the run starts.
	/// </summary>
	private void StartRunAndCatch_GoFirst(BALL_CATCH_DIRECTION dir = BALL_CATCH_DIRECTION.None)
	{
		if (dir == BALL_CATCH_DIRECTION.None)
		{
			dir = this.Is_Forehand_Or_BackHand_Or_Front_Or_Back(this.m_TargetPos - this.m_vOrigPos);
		}
		BALL_CATCH_DIRECTION sideDirection = this.Is_Forehand_Or_BackHand(this.m_TargetPos - this.m_vOrigPos);
		switch (dir)
		{
		case BALL_CATCH_DIRECTION.Front:
		case BALL_CATCH_DIRECTION.ForeHand:
		case BALL_CATCH_DIRECTION.BackHand:
			this.RunType = (int)dir;
			break;
		case BALL_CATCH_DIRECTION.Back:
			if (sideDirection == BALL_CATCH_DIRECTION.ForeHand)
			{
				this.RunType = 5;
			}
			else
			{
				this.RunType = 6;
			}
			break;
		}
		this.RunTrigger(0);
		this.m_Player.parameter.SetParameterBOOL(E_DEF_ANIMATOR_PARAM.CatchFail.ToString(), 0);
		if (!this.IsInFielder)
		{
			this.m_Player.parameter.SetParameterFLOAT(E_DEF_ANIMATOR_PARAM.RunBlend.ToString(), DefenseConst_No_TBL.Run_Blend_Max_Value);
		}
	}

	/// <summary>
	/// Starts from the coarse direction as RunType. If the eight-way direction falls in a back
	/// sector, the side test replaces it with 5 for the forehand side or 6 for the backhand side.
	/// bFrontRun forces RunType 1 in every case.
	/// </summary>
	private void StartRun(bool bFrontRun = false)
	{
		BALL_CATCH_DIRECTION direction = this.Is_Forehand_Or_BackHand_Or_Front_Or_Back(this.m_TargetPos - this.m_vOrigPos);
		BALL_CATCH_DIRECTION fineDirection = this.Is_Forehand_Or_BackHand_Or_Front_Or_Back_New(this.m_TargetPos - this.m_vOrigPos);
		this.RunType = (int)direction;
		if (!bFrontRun)
		{
			if (fineDirection == BALL_CATCH_DIRECTION.Back || fineDirection == BALL_CATCH_DIRECTION.Back_BackHand || fineDirection == BALL_CATCH_DIRECTION.Back_ForeHand)
			{
				BALL_CATCH_DIRECTION sideDirection = this.Is_Forehand_Or_BackHand(this.m_TargetPos - this.m_vOrigPos);
				if (sideDirection != BALL_CATCH_DIRECTION.ForeHand)
				{
					if (sideDirection == BALL_CATCH_DIRECTION.BackHand)
					{
						this.RunType = 6;
					}
				}
				else
				{
					this.RunType = 5;
				}
			}
		}
		else
		{
			this.RunType = 1;
		}
		this.RunTrigger(0);
		if (!this.IsInFielder)
		{
			this.m_Player.parameter.SetParameterFLOAT(E_DEF_ANIMATOR_PARAM.RunBlend.ToString(), DefenseConst_No_TBL.Run_Blend_Max_Value);
		}
	}

	/// <summary>
	/// Launches the ball toward the current throw target through m_Manager.ThrowBall, using the
	/// angle, speed and error stored by SetupThrow. It returns without throwing if there is no
	/// player or player object. With no ThrowTargetPlayer, it plays Wait and switches to the
	/// delayed catch-wait action at the current position.
	/// </summary>
	public void ThrowBall(float fForceTimeDiff = 0f)
	{
		if (this.m_Player == null)
		{
			return;
		}
		if (this.m_Player.playerObject == null)
		{
			return;
		}
		if (this.m_Manager.ThrowTargetPlayer == E_PLAYER_POSITION.ePP_NONE)
		{
			this.m_Player.parameter.SetParameterTRIGGER(E_DEF_ANIMATOR_TRIGGER.Wait.ToString(), false, 0);
			this.SetAction(DEFENSE_ACTION.eDR_CATCH_BALL_DELAY_WAIT, this.Position, 1f, DEFENSE_ACTION.eDR_NONE);
			return;
		}
		Vector3 throwTarget = this.TargetPosition;
		throwTarget.y = 0f;
		// Relay and cut-man throws aim at the receiving player's flattened foot position rather
		// than at TargetPosition.
		if (this.ActionBase == DEFENSE_ACTION_BASE.Relay || this.ActionBase == DEFENSE_ACTION_BASE.CutMan)
		{
			throwTarget = this.m_Manager.GetDefensePlayer(this.m_Manager.ThrowTargetPlayer).m_Player.GetFootStepPos_YZero();
		}
		this.gameMgr.gameSound.PlaySound(EffectSoundType.DefenseThrow);
		if (this.m_Player.playerThrowHand != null)
		{
			Vector3 handPos = this.m_Player.playerThrowHand.transform.position;
			Vector3 handPosFlat = this.m_Player.playerThrowHand.transform.position;
			handPosFlat.y = 0f;
			// The release point starts at the hand, and motions 610 and 611 lower it to 1.6. In
			// SIMULATION_TIME_BASE mode a fixed height per motion replaces it: 1 for 1001 and
			// 1002, 1.6 for the listed group, and 2.1 for all others.
			if (this.FastThrowMotion == 610 || this.FastThrowMotion == 611)
			{
				handPos.y = 1.6f;
			}
			if (this.m_Manager.SIMULATION_TIME_BASE)
			{
				switch (this.FastThrowMotion)
				{
				case 1001:
				case 1002:
					handPos.y = 1f;
					break;
				case 602:
				case 603:
				case 604:
				case 605:
				case 606:
				case 608:
				case 609:
				case 610:
				case 611:
				case 1101:
					handPos.y = 1.6f;
					break;
				default:
					handPos.y = 2.1f;
					break;
				}
			}
			// The direction runs from the flattened hand position to the flattened target, and
			// speed is multiplied by 0.145 before it is handed over.
			this.m_Manager.ThrowBall(handPos, throwTarget - handPosFlat, this.m_fThrowAngle, this.m_fThrowSpeed * 0.145f, this.ThrowError, this.m_Player.playerRole, fForceTimeDiff);
		}
		else
		{
			// Without a throw hand, the ball leaves from 1.8 above the player's position.
			this.m_Manager.ThrowBall(this.m_Player.GetPosition() + new Vector3(0f, 1.8f, 0f), throwTarget - this.m_Player.GetPosition(), this.m_fThrowAngle, this.m_fThrowSpeed * 0.145f, this.ThrowError, this.m_Player.playerRole, fForceTimeDiff);
		}
	}

	/// <summary>
	/// Classifies the ball's height at time fTime from ballPhysics: above 2.1 is TooHigh, above 1.7
	/// High, above 1 Front, above 0.5 Low, and anything else Ground. The bounds are exclusive, so y
	/// = 1.7 gives Front and a negative height gives Ground.
	/// </summary>
	public BALL_CATCH_HEIGHT GetBallCatchHeight(float fTime)
	{
		float y = this.ballMgr.ballPhysics.GetPosition(fTime).y;
		if (y > 2.1f)
		{
			return BALL_CATCH_HEIGHT.TooHigh;
		}
		if (y > 1.7f)
		{
			return BALL_CATCH_HEIGHT.High;
		}
		if (y > 1f)
		{
			return BALL_CATCH_HEIGHT.Front;
		}
		if (y > 0.5f)
		{
			return BALL_CATCH_HEIGHT.Low;
		}
		return BALL_CATCH_HEIGHT.Ground;
	}

	/// <summary>
	/// Compares the ball's x at fTime with the starting x. For a right-hander the greater-x side is
	/// ForeHand, and a left-hander swaps the result. An equal x counts as the smaller-x side.
	/// </summary>
	public BALL_CATCH_DIRECTION GetBallCatchLR(float fTime)
	{
		float x = this.ballMgr.ballPhysics.GetPosition(fTime).x;
		if (x > this.m_vOrigPos.x)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
	}

	/// <summary>
	/// Same split, but with a Front band 0.8 wide centred on the starting x. An offset of 0.3 gives
	/// Front, while 0.5 gives the greater-x side.
	/// </summary>
	public BALL_CATCH_DIRECTION GetBallCatchLRCenter(float fTime)
	{
		float x = this.ballMgr.ballPhysics.GetPosition(fTime).x;
		if (x > this.m_vOrigPos.x + 0.4f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		if (x < this.m_vOrigPos.x - 0.4f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		return BALL_CATCH_DIRECTION.Front;
	}

	/// <summary>
	/// Classifies a direction by the signed XZ angle in degrees from the player's facing to
	/// targetPos, and also returns that angle in fAngle. Within ±40 is Front, 40 to 140 on either
	/// side is ForeHand or BackHand (swapped for left-handers), and anything beyond is Back. For a
	/// right-hander, 90 gives ForeHand, -90 gives BackHand and 150 gives Back.
	/// </summary>
	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back(Vector3 targetPos, out float fAngle)
	{
		Vector3 backward = -1f * this.m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		fAngle = PhysicsUtil.GetAngleXZ(Vector3.zero - backward, targetPos);
		if ((double)fAngle > -40.0 && (double)fAngle < 40.0)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		if ((double)fAngle <= -40.0 && (double)fAngle > -140.0)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		if ((double)fAngle >= 40.0 && (double)fAngle < 140.0)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	/// <summary>
	/// Same 40/140 bands without returning the angle; StartRun, StartRunAndStop and
	/// StartRunAndCatch_GoFirst all use this overload.
	/// </summary>
	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back(Vector3 targetPos)
	{
		Vector3 backward = -1f * this.m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		float angleXZ = PhysicsUtil.GetAngleXZ(Vector3.zero - backward, targetPos);
		if ((double)angleXZ > -40.0 && (double)angleXZ < 40.0)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		if ((double)angleXZ <= -40.0 && (double)angleXZ > -140.0)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		if ((double)angleXZ >= 40.0 && (double)angleXZ < 140.0)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	/// <summary>
	/// Same bands, but measured against a supplied frontVector, normalized here, instead of the
	/// player's facing.
	/// </summary>
	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back(Vector3 targetPos, Vector3 frontVector)
	{
		Vector3 backward = -1f * Vector3.Normalize(frontVector);
		targetPos.Normalize();
		float angleXZ = PhysicsUtil.GetAngleXZ(Vector3.zero - backward, targetPos);
		if ((double)angleXZ > -40.0 && (double)angleXZ < 40.0)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		if ((double)angleXZ <= -40.0 && (double)angleXZ > -140.0)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		if ((double)angleXZ >= 40.0 && (double)angleXZ < 140.0)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	/// <summary>
	/// Wider 45/135 bands: an angle of 42 is Front here but ForeHand or BackHand in the 40-degree
	/// version.
	/// </summary>
	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back2(Vector3 targetPos, out float fAngle)
	{
		Vector3 backward = -1f * this.m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		fAngle = PhysicsUtil.GetAngleXZ(Vector3.zero - backward, targetPos);
		if ((double)fAngle > -45.0 && (double)fAngle < 45.0)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		if ((double)fAngle <= -45.0 && (double)fAngle > -135.0)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		if ((double)fAngle >= 45.0 && (double)fAngle < 135.0)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back2(Vector3 targetPos)
	{
		Vector3 backward = -1f * this.m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		float angleXZ = PhysicsUtil.GetAngleXZ(Vector3.zero - backward, targetPos);
		if ((double)angleXZ > -45.0 && (double)angleXZ < 45.0)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		if ((double)angleXZ <= -45.0 && (double)angleXZ > -135.0)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		if ((double)angleXZ >= 45.0 && (double)angleXZ < 135.0)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	/// <summary>
	/// Bands follow frontAngle: Front lies within ±frontAngle/2, and the sides extend to 180 minus
	/// that half. The default of 90 matches the 45/135 version, while 60 gives ±30 and sides out to
	/// ±150.
	/// </summary>
	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back_Angle(Vector3 targetPos, float frontAngle = 90f)
	{
		Vector3 backward = -1f * this.m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		float angleXZ = PhysicsUtil.GetAngleXZ(Vector3.zero - backward, targetPos);
		if (angleXZ > -0.5f * frontAngle && angleXZ < 0.5f * frontAngle)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		if (angleXZ <= -0.5f * frontAngle && angleXZ > -180f + 0.5f * frontAngle)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		if (angleXZ >= 0.5f * frontAngle && angleXZ < 180f - 0.5f * frontAngle)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	/// <summary>
	/// Same frontAngle bands, but the reference direction is BallCatchTargetPosition taken as a
	/// vector from the origin rather than the player's facing.
	/// </summary>
	public BALL_CATCH_DIRECTION Is_ForeBackHand_FrontBack_From_Ball_Catch_Pos(Vector3 targetPos, float frontAngle = 90f)
	{
		Vector3 backward = this.m_Manager.BallCatchTargetPosition * -1f;
		targetPos.Normalize();
		float angleXZ = PhysicsUtil.GetAngleXZ(Vector3.zero - backward, targetPos);
		if (angleXZ > -0.5f * frontAngle && angleXZ < 0.5f * frontAngle)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		if (angleXZ <= -0.5f * frontAngle && angleXZ > -180f + 0.5f * frontAngle)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		if (angleXZ >= 0.5f * frontAngle && angleXZ < 180f - 0.5f * frontAngle)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	/// <summary>
	/// Eight-way version in 45-degree sectors. Front is within ±22.5. The High, plain and Low side
	/// variants cover 22.5 to 67.5, 67.5 to 112.5 and 112.5 to 157.5, and Back lies beyond.
	/// Positive angles are the forehand side for a right-hander and negative angles the backhand
	/// side; left-handers swap them.
	/// </summary>
	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand_Or_Front_Or_Back_New(Vector3 targetPos)
	{
		Vector3 backward = -1f * this.m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		float angleXZ = PhysicsUtil.GetAngleXZ(Vector3.zero - backward, targetPos);
		if ((double)angleXZ > -22.5 && (double)angleXZ < 22.5)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		if ((double)angleXZ >= 22.5 && (double)angleXZ < 67.5)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHandHigh : BALL_CATCH_DIRECTION.BackHandHigh;
		}
		if ((double)angleXZ >= 67.5 && (double)angleXZ < 112.5)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		if ((double)angleXZ >= 112.5 && (double)angleXZ < 157.5)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHandLow : BALL_CATCH_DIRECTION.BackHandLow;
		}
		if ((double)angleXZ <= -22.5 && (double)angleXZ > -67.5)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHandHigh : BALL_CATCH_DIRECTION.ForeHandHigh;
		}
		if ((double)angleXZ <= -67.5 && (double)angleXZ > -112.5)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
		}
		if ((double)angleXZ <= -112.5 && (double)angleXZ > -157.5)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHandLow : BALL_CATCH_DIRECTION.ForeHandLow;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	/// <summary>
	/// Compares the facing with the normalized target plus the facing, not with the target alone,
	/// and then splits at ±90.
	/// </summary>
	public BALL_CATCH_DIRECTION Is_Front_Or_Back(Vector3 targetPos)
	{
		Vector3 backward = -1f * this.m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		float angleXZ = PhysicsUtil.GetAngleXZ(Vector3.zero - backward, targetPos - backward);
		if ((double)angleXZ > -90.0 && (double)angleXZ < 90.0)
		{
			return BALL_CATCH_DIRECTION.Front;
		}
		return BALL_CATCH_DIRECTION.Back;
	}

	/// <summary>
	/// The second vector is the normalized target plus the facing, which lies between the two, so
	/// its angle has the same sign as the target's and only that sign is used. Positive is ForeHand
	/// for a right-hander, and an angle of exactly zero goes to the other side.
	/// </summary>
	public BALL_CATCH_DIRECTION Is_Forehand_Or_BackHand(Vector3 targetPos)
	{
		Vector3 backward = -1f * this.m_Player.playerObject.transform.forward;
		targetPos.Normalize();
		float angleXZ = PhysicsUtil.GetAngleXZ(Vector3.zero - backward, targetPos - backward);
		if (angleXZ > 0f)
		{
			return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.ForeHand : BALL_CATCH_DIRECTION.BackHand;
		}
		return (!this.m_Player.isLeftHand) ? BALL_CATCH_DIRECTION.BackHand : BALL_CATCH_DIRECTION.ForeHand;
	}

	/// <summary>
	/// Chooses the throw animation code from the distance between Position and m_TargetPos, writes
	/// it to the ThrowType parameter and returns it. Infielders use 10-unit bands up to 40, with
	/// random choices in the 10 to 30 range on Hitball catches. Other fielders get 303 up to 45,
	/// 306 up to 60 and 305 beyond. For example, an infielder 35 away on a Hitball catch for Base1
	/// gets 304, which SIMULATION_TIME_BASE turns into 306.
	/// </summary>
	private int Decide_Throw_Motion()
	{
		int throwType = 302;
		float distance = Vector3.Distance(this.Position, this.m_TargetPos);
		BALL_CATCH_DIRECTION direction = this.Is_Front_Or_Back(this.m_TargetPos - this.m_vOrigPos);
		if (this.IsInFielder)
		{
			if (distance > 40f)
			{
				if (this.MyBase == DEFENSE_ACTION_BASE.Relay)
				{
					throwType = 306;
				}
				else if (this.ActionBase == DEFENSE_ACTION_BASE.Base1)
				{
					throwType = 304;
				}
				else
				{
					throwType = 306;
				}
			}
			else if (distance > 30f)
			{
				if (this.m_Manager.m_CatchType_ForJudge == BALL_CATCH_TYPE.Hitball)
				{
					if (this.ActionBase == DEFENSE_ACTION_BASE.Base1)
					{
						throwType = 304;
					}
					else
					{
						throwType = 306;
					}
				}
				else
				{
					throwType = 302;
				}
			}
			else if (distance > 20f)
			{
				if (this.m_Manager.m_CatchType_ForJudge == BALL_CATCH_TYPE.Hitball)
				{
					// Range(0, 2) above 1 splits the Hitball case roughly evenly between 302 and
					// 203.
					if ((double)UnityEngine.Random.Range(0f, 2f) > 1.0)
					{
						throwType = 302;
					}
					else
					{
						throwType = 203;
					}
				}
				else
				{
					throwType = 302;
				}
			}
			else if (distance > 10f)
			{
				if (this.m_Manager.m_CatchType_ForJudge == BALL_CATCH_TYPE.Hitball)
				{
					if ((double)UnityEngine.Random.Range(0f, 2f) > 1.0)
					{
						throwType = 301;
					}
					else
					{
						throwType = 202;
					}
					// A High throw error overrides the random pick with 203.
					if (this.ThrowError == THROW_ERROR_TYPE.High)
					{
						throwType = 203;
					}
				}
				else
				{
					throwType = 203;
				}
			}
			else if ((double)UnityEngine.Random.Range(0f, 1f) > 1.0)
			{
				throwType = 101;
			}
			else
			{
				throwType = 204;
			}
		}
		else if (distance > 60f)
		{
			throwType = 305;
		}
		else if (distance > 45f)
		{
			throwType = 306;
		}
		else
		{
			throwType = 303;
		}
		// In SIMULATION_TIME_BASE mode, 304 is replaced by 306 whichever branch chose it.
		if (this.m_Manager.SIMULATION_TIME_BASE && throwType == 304)
		{
			throwType = 306;
		}
		this.m_Player.parameter.SetParameterINT(E_DEF_ANIMATOR_PARAM.ThrowType.ToString(), throwType);
		return throwType;
	}
}
