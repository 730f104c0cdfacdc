/*
 * Works out which fielder can field a batted or thrown ball, and how. The checks cover running
 * catches of a ball that has stopped, rolled or bounced, line drives, jump catches, wait-and-catch
 * plays and plays off the outfield fence. Each check writes a time into a per-play dictionary
 * keyed by fielding position. Several checks return at once when a catch dictionary is already
 * filled, so the order in which they are called matters. The file also sets up the pitcher's
 * pickoff (hold) throw and the arc for a throw to a fielder who is still running to a base.
 */
using UnityEngine;
using System.Collections.Generic;
using Match;

public partial class DefenseAIManager
{
	/// <summary>
	/// Puts the three base fielders on their bases and the catcher at home, all facing the pitcher.
	/// It then checks that a runner is on the chosen base; if so, it starts the tag-wait and
	/// pitcher-hold animations and sets up the pitcher's throw. When no runner is on that base, it
	/// clears ThrowTargetPlayer and returns before any throw is set up.
	/// </summary>
	public void Excute_RunnerHold( DEFENSE_ACTION_BASE userButtonBase = DEFENSE_ACTION_BASE.None )
	{
		Situation=DEFENSE_SITUATION.Pitcher_Hold;

		SetPlay(true);
		CurrentThrowError = THROW_ERROR_TYPE.none;
		CurMoveCatchType = MOVE_CATCH_TYPE.None;
		DefenseAI pPitcherAI = GetDefensePlayer( E_PLAYER_POSITION.ePP_P );

		// Relies on ePP_1B..ePP_3B and Base1..Base3 being in matching, contiguous order: the
		// offset from ePP_1B is added to Base1, so ePP_2B gives Base1 + 1.
		for( E_PLAYER_POSITION pp = E_PLAYER_POSITION.ePP_1B; pp <= E_PLAYER_POSITION.ePP_3B; ++pp )
		{
			DefenseAI pTargetAI = GetDefensePlayer( pp );					
			pTargetAI.ActionBase = (DEFENSE_ACTION_BASE)((int)(pp) - (int)(E_PLAYER_POSITION.ePP_1B) + (int)(DEFENSE_ACTION_BASE.Base1) );
			pTargetAI.m_Player.SetPosition( Match.Utility.GetBasePos((int)(pTargetAI.ActionBase)) );
			pTargetAI.m_Player.LookAt( pPitcherAI.Position );
			pTargetAI.SetAction( DEFENSE_ACTION.eDR_ON_BASE, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE );	
			pTargetAI.OnBaseCatch = true;
		}

		DefenseAI pCatcherAI = GetDefensePlayer( E_PLAYER_POSITION.ePP_C );
		pCatcherAI.ActionBase = DEFENSE_ACTION_BASE.BaseH;
		pCatcherAI.m_Player.SetPosition( Match.Utility.GetBasePos((int)(pCatcherAI.ActionBase)) );
		pCatcherAI.m_Player.LookAt( pPitcherAI.Position );
		pCatcherAI.SetAction( DEFENSE_ACTION.eDR_ON_BASE, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE );
		
		// 1. 유저가 방어시 명령 한 놈이 있는지?
		if(userButtonBase != DEFENSE_ACTION_BASE.None)
		{
			// 임시로 유저가 선택한 주자상황을 강제로 적용하는 코드.
			PlayerAIAttack playerai= null;
			// A user button other than Base1..Base3 matches no case, leaving playerai null, so the
			// method clears the target and returns.
			switch(userButtonBase)
			{
			case DEFENSE_ACTION_BASE.Base1:
				playerai = Singleton<PlayerManager>.Inst.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
				ThrowTargetPlayer = E_PLAYER_POSITION.ePP_1B;
				break;
			case DEFENSE_ACTION_BASE.Base2:
				playerai = Singleton<PlayerManager>.Inst.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
				ThrowTargetPlayer = E_PLAYER_POSITION.ePP_2B;
				break;
			case DEFENSE_ACTION_BASE.Base3:
				playerai = Singleton<PlayerManager>.Inst.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
				ThrowTargetPlayer = E_PLAYER_POSITION.ePP_3B;
				break;
			}
			if( playerai == null )
			{
				ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
				return;
			}
		}

		// With no user button, the target comes from whatever ThrowTargetPlayer already holds. The
		// null and ePP_NONE checks below guard the lookup.
		DefenseAI pTargetDefenseAI = GetDefensePlayer( ThrowTargetPlayer );
		if(ThrowTargetPlayer != E_PLAYER_POSITION.ePP_NONE&&pTargetDefenseAI !=null)
		{
			PlayerAIAttack playerai= null;
			// The base is taken again from the target's role, not from the user button, so a
			// ThrowTargetPlayer set elsewhere still gets a matching ActionBase and runner check.
			switch(pTargetDefenseAI.m_Player.playerRole)
			{
			case E_PLAYER_POSITION.ePP_1B:
				playerai = Singleton<PlayerManager>.Inst.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
				pTargetDefenseAI.ActionBase = DEFENSE_ACTION_BASE.Base1;
				break;
			case E_PLAYER_POSITION.ePP_2B:
				playerai = Singleton<PlayerManager>.Inst.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
				pTargetDefenseAI.ActionBase = DEFENSE_ACTION_BASE.Base2;
				break;
			case E_PLAYER_POSITION.ePP_3B:
				playerai = Singleton<PlayerManager>.Inst.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
				pTargetDefenseAI.ActionBase = DEFENSE_ACTION_BASE.Base3;
				break;
			}
			if( playerai == null )
			{
				ThrowTargetPlayer = E_PLAYER_POSITION.ePP_NONE;
				return;
			}
			
			pTargetDefenseAI.m_Player.parameter.SetParameterINT( E_DEF_ANIMATOR_PARAM.TagCatchWaitType.ToString(), (int)(E_TAG_CATCH_TYPE.Base));
			pTargetDefenseAI.m_Player.parameter.SetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.StartTagCatchWait.ToString(), false, 0);
			Singleton<PlayerManager>.Inst.runnerMgr.SetHold();

			Vector3 v3BasePos = Match.Utility.GetBasePos((int)(pTargetDefenseAI.ActionBase));
			// The pitcher-hold animation reads the target base as an int, so it plays toward the
			// same base the throw below aims at.
			pPitcherAI.m_Player.parameter.SetParameterINT( E_PARAMETER_DEFENDER.nCommonType.ToString(), (int)(pTargetDefenseAI.ActionBase));
			pPitcherAI.m_Player.parameter.SetParameterTRIGGER( E_DEF_ANIMATOR_TRIGGER.StartPitcherHold.ToString(), true, 0 );			
			pTargetDefenseAI.m_Player.SetPosition( v3BasePos );
			pTargetDefenseAI.m_Player.LookAt( pPitcherAI.m_Player.GetPosition() );
			pTargetDefenseAI.SetAction( DEFENSE_ACTION.eDR_ON_BASE, Vector3.zero, -1.0f, DEFENSE_ACTION.eDR_NONE );
			Vector3 v3TargetPos = Vector3.zero;
			float vTargetSpeed = pPitcherAI.fThrowSpeed;
			float vOffset = DefenseConst_No_TBL.Default_Throw_Height;
			float fTime = 0.0f;
			float fSpeed = 0.0f;
			float fAngle = 0.0f;
			float fRealTime = 0.0f;
			bool bIs3D = false;
		
			DefenseAIUtility.CalculateThrow( E_PLAYER_POSITION.ePP_P, pTargetDefenseAI.m_Player.playerRole, v3BasePos, vTargetSpeed, vOffset, out v3TargetPos, out fAngle, out fRealTime, out fSpeed, out fTime, out bIs3D );
			// One second is added to the computed flight time before SetupThrow, so the throw is
			// timed to start later than the raw flight calculation alone.
			fRealTime += 1.0f;
			pPitcherAI.SetupThrow( fRealTime, fAngle, THROW_ERROR_TYPE.none );
			pPitcherAI.TargetPosition = v3TargetPos;
		}
	}

	/// <summary>
	/// Returns how long a throw of the given force and angle takes to cover the ground distance to
	/// the target. It uses the shared ballCalculator BallPhysics component as a scratch simulator
	/// and resets it again before returning.
	/// </summary>
	public float CalcRealThrowTime( Vector3 throwPos, Vector3 targetPos, float force, float fAngle )
	{
		float fRealTime = 0.0f;
		Vector3 v3TempStart = throwPos;
		Vector3 v3TempEnd = targetPos;
		// The distance and direction are measured on the ground plane. The release height is only
		// set on throwPos after the copies are taken, so it affects the start of the flight but
		// not the distance.
		v3TempStart.y = v3TempEnd.y = 0.0f;
		throwPos.y = 1.8f;
		float fDist = Vector3.Distance(v3TempStart, v3TempEnd);
		Vector3 v3Dir = v3TempEnd - v3TempStart;
		v3Dir.Normalize();

		BallPhysics ballPhysics = ballCalculator.GetComponent<BallPhysics>();
		ballPhysics.Initialize();
		ballPhysics.SetRotation( Quaternion.LookRotation( v3Dir ) );
		ballPhysics.SetMass( 0.145f );
		ballPhysics.SetLHDegree( fAngle );
		ballPhysics.SetStartPos( throwPos );
		bool bResult = false;
		// When AddForce reports failure, the launch angle is raised one degree at a time and the
		// force is retried. The loop only ends once AddForce succeeds.
		do 
		{
			bResult = ballPhysics.AddForce( force*0.145f, true, true, true );
			if( bResult == false )
			{
				fAngle += 1.0f;
				ballPhysics.SetLHDegree( fAngle );
			}
		}
		while( bResult == false );

		fRealTime = ballPhysics.GetZPosTime( fDist );

		ballPhysics.Initialize();

		return fRealTime;
	}

	/// <summary>
	/// Looks for the point on the line from the target fielder to the base where a moving fielder
	/// and the thrown ball arrive together. It tests fractions 5/20..19/20 of that line, for
	/// example 0.25, then 0.30, up to 0.95. It returns true with the first point where the two
	/// arrival times differ by under 0.1 s. On the last point it always returns true with an
	/// adjusted throw, unless that point was skipped.
	/// </summary>
	bool CalculateMoveThrow( E_PLAYER_POSITION CatchPlayer, E_PLAYER_POSITION TargetPlayer, Vector3 vBasePos, float fActionDelay, PlayerAIAttack runner, out Vector3 vTargetPos, out float fTime, out float Speed, out float Angle )
	{
		float fThrowPower = DefenseConst_No_TBL.Move_Target_Throw_Power;
		vTargetPos = vBasePos;
		fTime = 0.0f;
		Speed = 0.0f;
		Angle = 0.0f;
		Vector3 v3CatchPlayerPos = GetDefensePlayer( CatchPlayer ).m_Player.GetFootStepPos_YZero();
		Vector3 v3TargetPlayerPos = GetDefensePlayer( TargetPlayer ).m_Player.GetFootStepPos_YZero();

		bool bToss = false;
		for( int iter = 5 ; iter <= 19 ; ++iter )
		{
			Vector3 v3TargetingPoint = Vector3.Lerp ( v3TargetPlayerPos, vBasePos, (float)(iter) / 20.0f );
			// With a runner who is not in the base-catch-out state, only points within 1 m of the
			// base count. For example, with the fielder 10 m away, only t = 0.95 (0.5 m) passes.
			// If even iter 19 is skipped, the fallback block never runs and the method returns
			// false.
			if(runner != null && runner.isBaseCatchOutState == false && Vector3.Distance (v3TargetingPoint, vBasePos) > 1.0f)
			{
				continue;
			}
			// Base_Catch_Dist is taken off the thrower-to-point distance. The result picks a toss
			// when it is within Move_Target_Toss_Dist_Max, or a long throw when it is beyond.
			float fPlayerDist = Vector3.Distance( v3CatchPlayerPos, v3TargetingPoint ) - DefenseConst_No_TBL.Base_Catch_Dist;
			if( fPlayerDist <= DefenseConst_No_TBL.Move_Target_Toss_Dist_Max )
			{
				GetDefensePlayer( CatchPlayer ).FastThrowMotion = (int)(E_DEF_FAST_THROW_TYPE.Toss_Best);
			}
			else if( fPlayerDist > DefenseConst_No_TBL.Move_Target_Toss_Dist_Max )
			{
				GetDefensePlayer( CatchPlayer ).FastThrowMotion = (int)(E_DEF_FAST_THROW_TYPE.Fast_Th_Fly);
			}

			float fPower = 0.0f;
			float fAngle = 0.0f;
			float fBallTime = 0.0f;
			switch( GetDefensePlayer( CatchPlayer ).FastThrowMotion )
			{
			case (int)(E_DEF_FAST_THROW_TYPE.Fast_Toss2):
			case (int)(E_DEF_FAST_THROW_TYPE.Fast_Toss3):
			case (int)(E_DEF_FAST_THROW_TYPE.Fast_Toss):
			case (int)(E_DEF_FAST_THROW_TYPE.Fast_Toss_Under_Glove):
			case (int)(E_DEF_FAST_THROW_TYPE.Fast_Toss_Under_RFoot):
			case (int)(E_DEF_FAST_THROW_TYPE.Fast_Toss_Under_LFoot):
			case (int)(E_DEF_FAST_THROW_TYPE.Fast_Toss_Turn_Under):
			case (int)(E_DEF_FAST_THROW_TYPE.Toss_Best):
				{
					bToss = true;
					// Mathf.Lerp clamps its factor, so distances beyond Toss_Dist_New all use
					// Toss_Fly_Time_Max. Flight time grows from Toss_Fly_Time_Min with distance.
					float fActionTime = Mathf.Lerp( DefenseConst_No_TBL.Toss_Fly_Time_Min, DefenseConst_No_TBL.Toss_Fly_Time_Max, fPlayerDist/DefenseConst_No_TBL.Toss_Dist_New );

					PhysicsUtil.CalcDegreeAndVel_ByTime2( fPlayerDist, fActionTime, out fPower, out fAngle );					
					fBallTime = fActionTime + fActionDelay + DefenseConst_No_TBL.Toss_Action_Time;	
					GetDefensePlayer( CatchPlayer ).FastThrowMotion = (int)(E_DEF_FAST_THROW_TYPE.Toss_Best);
				}
				break;
			default:
				{
					bToss = false;
					fPower = fThrowPower;
					// This first guesses the launch angle from the fixed throw power. The Asin
					// argument must stay within -1..1 for a number to come out. The resulting
					// impact time is then fed back through CalcDegreeAndVel_ByTime2 to get the
					// final power and angle.
					float fASIN = (4.905f * fPlayerDist) / (2f * fPower * fPower);
					float fAngle_Radian = Mathf.Asin(fASIN);
					fAngle = fAngle_Radian * Mathf.Rad2Deg;
					float fActionTime = PhysicsUtil.CalcImpactTime( fPower, fAngle, 2.0f, 1.5f );
					PhysicsUtil.CalcDegreeAndVel_ByTime2( fPlayerDist, fActionTime, out fPower, out fAngle );					
					fBallTime = fActionTime + fActionDelay + DefenseConst_No_TBL.Normal_Throw_Action_Time;	
					GetDefensePlayer( CatchPlayer ).FastThrowMotion = (int)(E_DEF_FAST_THROW_TYPE.Fast_Th_Fly);
				}
				break;
			}

			float fTargetDist = Vector3.Distance( v3TargetPlayerPos, v3TargetingPoint );
			// This is when the target fielder reaches the point at his own run speed, counted from
			// CurTime.
			float fAbleTime = (float)(fTargetDist/GetDefensePlayer( TargetPlayer ).DefenseRunSpeed) + CurTime;

			if( Mathf.Abs( fBallTime - fAbleTime ) < 0.1f )
			{
				vTargetPos = v3TargetingPoint;
				fTime = fBallTime;
				Angle = fAngle;
				Speed = fPower;
				return true;
			}
			
			// On the last sample with no match, the ball and fielder times are reconciled using
			// the table's best and worst run speeds instead of the fielder's own speed.
			if( iter == 19 )
			{
				if( fBallTime > fAbleTime )
				{
					// This converts a 100 m time into metres per second. For example, a 14 s time
					// with offset 1 gives 100 / 14 ≈ 7.14 m/s.
					float fHolderRunSpeed = (AIDefenseConstTBL.GetData( AIDefenseConstantsType.Worst_Run_100Meter_Time )/AIDefenseConstTBL.GetData( AIDefenseConstantsType.Worst_Run_Offset ));
					float fHolderDistPerSec = 100.0f/fHolderRunSpeed;
					// If the fielder would need more than the worst-case speed to meet the late
					// ball, the throw is kept as computed.
					if(fTargetDist/(fBallTime-CurTime) > fHolderDistPerSec)
					{
						vTargetPos = v3TargetingPoint;
						fTime = fBallTime;
						Angle = fAngle;
						Speed = fPower;
						return true;
					}

					// Otherwise the throw is shortened so the ball meets a fielder running at the
					// worst-case speed. Its flight time is not allowed below Toss_Fly_Time_Min.
					// The motion is switched to the matching runner variant.
					fAbleTime = fTargetDist/fHolderDistPerSec+CurTime;
					float fFastestActionTime = fAbleTime - fActionDelay - DefenseConst_No_TBL.Fast_Throw_Action_Time;
					if(fFastestActionTime < DefenseConst_No_TBL.Toss_Fly_Time_Min)
					{
						fFastestActionTime = DefenseConst_No_TBL.Toss_Fly_Time_Min;
					}							
					PhysicsUtil.CalcDegreeAndVel_ByTime2( fPlayerDist, fFastestActionTime, out fPower, out fAngle );
					fBallTime = fFastestActionTime + fActionDelay + DefenseConst_No_TBL.Fast_Throw_Action_Time;
					if(bToss)
					{
						GetDefensePlayer( CatchPlayer ).FastThrowMotion = (int)E_DEF_FAST_THROW_TYPE.Fast_Toss_Runner;
					}
					else
					{
						GetDefensePlayer( CatchPlayer ).FastThrowMotion = (int)E_DEF_FAST_THROW_TYPE.Fast_Throw_Runner;
					}							
					vTargetPos = v3TargetingPoint;
					fTime = fBallTime;
					Angle = fAngle;
					Speed = fPower;
					return true;
				}

				// The ball arrives early here. If even a fielder at the best-case speed arrives
				// before the ball, the throw is kept.
				float fBaseHolderRunSpeed = (AIDefenseConstTBL.GetData( AIDefenseConstantsType.Best_Run_100Meter_Time )/AIDefenseConstTBL.GetData( AIDefenseConstantsType.Best_Run_Offset ));
				float fBaseHolderDistPerSec = 100.0f/fBaseHolderRunSpeed;
				fAbleTime = fTargetDist/fBaseHolderDistPerSec+CurTime;
				if(fBallTime > fAbleTime)
				{
					vTargetPos = v3TargetingPoint;
					fTime = fBallTime;
					Angle = fAngle;
					Speed = fPower;
					return true;
				}

				// Otherwise the throw is slowed so its flight ends exactly at the best-case
				// arrival time. The action time stripped out depends on whether it was a toss or a
				// normal throw.
				if( bToss )
				{
					float ActionTime = fAbleTime - fActionDelay - DefenseConst_No_TBL.Toss_Action_Time;
					PhysicsUtil.CalcDegreeAndVel_ByTime2( fPlayerDist, ActionTime, out fPower, out fAngle );
					fBallTime = fAbleTime;
				}
				else
				{
					float ActionTime = fAbleTime - fActionDelay - DefenseConst_No_TBL.Normal_Throw_Action_Time;
					PhysicsUtil.CalcDegreeAndVel_ByTime2( fPlayerDist, ActionTime, out fPower, out fAngle );
					fBallTime = fAbleTime;
				}
				vTargetPos = v3TargetingPoint;
				fTime = fBallTime;
				Angle = fAngle;
				Speed = fPower;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Records, for each eligible fielder, the time to run to where the ball finally stops.
	/// Fielders already present in RunningBoundCatchDictionary keep their earlier entry, so Add
	/// never meets a duplicate key.
	/// </summary>
	void CheckStopBallCatch( BallPhysics Ball, bool bOnlyOutfielder = false, bool bForceAfterFense = false, bool bForceNotFloor = false )
	{
		if( FlyCatchDictionary.Count > 0 )
		{
			return;
		}

		// GetLiveTime is used as the end of the ball's motion, so this position is where the ball
		// comes to rest.
		Vector3 v3ImpactPosition = Ball.GetPosition( Ball.GetLiveTime() );
		if( Match.Utility.IsFloor_NotCheckFromSky( v3ImpactPosition ) == false && bForceNotFloor == false )
		{
			return;
		}

		if( Ball.CheckFenseImpact() && bForceAfterFense == false )
		{
			return;
		}

		for( int iter = 0 ; iter < m_DefensePlayerList.Length ; ++iter )
		{
			if( bOnlyOutfielder && m_DefensePlayerList[iter].IsInFielder )
			{
				continue;
			}
			// Dictionary keys are list index + 1 cast to E_PLAYER_POSITION.
			if( RunningBoundCatchDictionary.ContainsKey( (E_PLAYER_POSITION)(iter + 1) ) )
			{
				continue;
			}

			// The first six list entries are ignored when the ball rests farther from the origin
			// than Infielder_Distance_Limit.
			if( iter < 6 && Vector3.Distance( Vector3.zero, v3ImpactPosition ) > AIDefenseConstTBL.GetData( AIDefenseConstantsType.Infielder_Distance_Limit ) )
			{
				continue;
			}
			
			// The first two entries are also skipped when the ball stops at a larger z than entry
			// 0's feet. These two entries always get Default_CatcherPitcher_Delay added to their
			// time.
			if( iter < 2 )
			{
				if( v3ImpactPosition.z > m_DefensePlayerList[0].m_Player.GetFootStepPos_YZero().z )
				{
					continue;
				}
			}
			
			// Bound_Catch_Possible_Distance is subtracted because the fielder only needs to get
			// within that reach of the ball.
			float fDistance = Vector3.Distance( v3ImpactPosition, m_DefensePlayerList[iter].m_Player.GetFootStepPos_YZero() ) - AIDefenseConstTBL.GetData( AIDefenseConstantsType.Bound_Catch_Possible_Distance );
			float fTime = m_DefensePlayerList[iter].Calc_ReachTime_WithAccelerate( fDistance, -1.0f, -1.0f );
			if( iter < 2 )
			{
				fTime += DefenseConst_No_TBL.Default_CatcherPitcher_Delay;
			}
			RunningBoundCatchDictionary.Add( (E_PLAYER_POSITION)( iter + 1 ), fTime );
		}
	}

	/// <summary>
	/// Handles a ball that reaches the outfield fence, but only when none of the nine other catch
	/// dictionaries has an entry. For each outfielder it picks a waiting point near the fence and a
	/// time he is there. It then records the first moment after the fence impact at which the ball
	/// is low and reachable from that point.
	/// </summary>
	void CheckFencePlayCatch( BallPhysics Ball )
	{
		if( FlyCatchDictionary.Count > 0 )
		{
			return;
		}
		if( DivingFlyCatchDictionary.Count > 0 )
		{
			return;
		}
		if( LineDriveFlyCatchDictionary.Count > 0 )
		{
			return;
		}
		if( JumpFlyCatchDictionary.Count > 0 )
		{
			return;
		}
		if( LineDriveBoundCatchDictionary.Count > 0 )
		{
			return;
		}
		if( StopAndBoundCatchDictionary.Count > 0 )
		{
			return;
		}
		if( DivingBoundCatchDictionary.Count > 0 )
		{
			return;
		}
		if( JumpBoundCatchDictionary.Count > 0 )
		{
			return;
		}
		if( RunningBoundCatchDictionary.Count > 0 )
		{
			return;
		}

		float fImpactTime = Ball.GetFenseImpactTime();
		float fImpactForce = PhysicsUtil.RevertForce( Ball.GetFenseImpactForce() );
		Vector3 v3ImpactPosition = Ball.GetPosition( fImpactTime );
		v3ImpactPosition.y = 0.0f;
		for( E_PLAYER_POSITION iter = E_PLAYER_POSITION.ePP_LF ; iter <= E_PLAYER_POSITION.ePP_RF ; ++iter )
		{	
			// The force test does not depend on the fielder, so a weak fence impact skips every
			// outfielder.
			if( fImpactForce < AIDefenseConstTBL.GetData( AIDefenseConstantsType.FENCEPLAY_MIN_IMPACT_FORCE ) )
			{
				continue;
			}
			DefenseAI Defender = GetDefensePlayer( iter );
			// The point this fielder can reach by impact time, on the straight line from his feet
			// toward the impact.
			float fDefenderReachDist = Defender.Calc_ReachDist_WithAccelerate( fImpactTime, -1.0f );
			Vector3 v3ImpactPositionInDefenderDist = Vector3.Normalize( v3ImpactPosition - Defender.m_Player.GetFootStepPos_YZero() ) * fDefenderReachDist + Defender.m_Player.GetFootStepPos_YZero();		
			float fPredictedFencePlayTime = 0.0f;
			float fTrustedFencePlayTime = 0.0f;
			bool bDirectCatch = false;
			float fDefense = Defender.m_Player.playerStatus.CalcBaseStatus( Defender.m_Player.playerStatus.GetStatus( PlayerStatusType.C_Defense ), 0.0f, Defender.m_Player.playerStatus.GetStatus( PlayerStatusType.D_Position ) * 0.01f );
			float fFencePlayRate = Utility.CalcStatus( AIDefenseConstTBL.GetData( AIDefenseConstantsType.FENCEPLAY_TOFENCE_TIME_RATE_MIN ), AIDefenseConstTBL.GetData( AIDefenseConstantsType.FENCEPLAY_TOFENCE_TIME_RATE_MAX ), fDefense );
			float fFencePlayDelay = Utility.CalcStatus( AIDefenseConstTBL.GetData( AIDefenseConstantsType.FENCEPLAY_DELAY_MIN ), AIDefenseConstTBL.GetData( AIDefenseConstantsType.FENCEPLAY_DELAY_MAX ), fDefense );
			// A direct catch is when that point stops short of the fence, nearer the origin, and
			// still more than FENCEPLAY_FENCEDISTANCE away from the impact. The fielder then plays
			// at the impact time with no extra delay.
			if( Vector3.Distance( Vector3.zero, v3ImpactPositionInDefenderDist ) < Vector3.Distance( Vector3.zero, v3ImpactPosition ) &&
				Vector3.Distance( v3ImpactPositionInDefenderDist, v3ImpactPosition ) > AIDefenseConstTBL.GetData( AIDefenseConstantsType.FENCEPLAY_FENCEDISTANCE ) )
			{
				fPredictedFencePlayTime = fImpactTime;
				fTrustedFencePlayTime = fImpactTime;
				bDirectCatch = true;
			}
			else
			{
				// Otherwise the fielder gets to the fence later, based on his defense stat. For
				// example, impact at 3.0 s with rate 80 gives 2.4 s; a 0.5 s delay then makes him
				// ready at 2.9 s.
				fPredictedFencePlayTime = fImpactTime * fFencePlayRate / 100.0f;
				fTrustedFencePlayTime = fPredictedFencePlayTime + fFencePlayDelay;
			}

			fDefenderReachDist = Defender.Calc_ReachDist_WithAccelerate( fPredictedFencePlayTime, -1.0f );
			Vector3 v3PredictedImpactPositionInDefenderDist = Vector3.Normalize( v3ImpactPosition - Defender.m_Player.GetFootStepPos_YZero() ) * fDefenderReachDist + Defender.m_Player.GetFootStepPos_YZero();

			if( Vector3.Distance( Vector3.zero, v3ImpactPositionInDefenderDist ) > Vector3.Distance( Vector3.zero, v3ImpactPosition ) ||
				Vector3.Distance( v3PredictedImpactPositionInDefenderDist, v3ImpactPosition ) < AIDefenseConstTBL.GetData( AIDefenseConstantsType.FENCEPLAY_SAFE_DISTANCE ) )// 어쩌다 펜스를 뚫거나 펜스 직선거리 안에 예상이 없으면 펜스 직선거리 만큼 내 위치에서 바깥으로 긋는다.
			{
				// The waiting point is moved to SAFE_DISTANCE from the impact, toward the
				// fielder's original position. The predicted time is recomputed as the run time
				// from there.
				v3PredictedImpactPositionInDefenderDist = v3ImpactPosition + AIDefenseConstTBL.GetData( AIDefenseConstantsType.FENCEPLAY_SAFE_DISTANCE ) * Vector3.Normalize( Defender.OrigPosition - v3ImpactPosition );
				fPredictedFencePlayTime = Defender.Calc_ReachTime_WithAccelerate( Vector3.Distance( Defender.OrigPosition, v3PredictedImpactPositionInDefenderDist ), Defender.DefenseRunSpeed, Defender.AccelTime );
				fTrustedFencePlayTime = fPredictedFencePlayTime + fFencePlayDelay;
			}
			
			float fLiveTime = Ball.GetLiveTime();
			// The ball's remaining life after the fence hit is split into 50 equal steps. For
			// example, a 2 s remainder gives 0.04 s per sample.
			float fInterval = ( fLiveTime - fImpactTime ) / 50.0f;
			
			for( int i = 0 ; i < 50.0f ; ++i )
			{
				// Once a fielder has an entry, the remaining samples are skipped, so only the
				// earliest reachable sample is kept.
				if( FencePlayDictionary.ContainsKey( iter ) )
				{
					continue;
				}
				float fCheckBallTime = fImpactTime + fInterval * i;
				Vector3 v3CheckBallPosition = Ball.GetPosition( fCheckBallTime );

				if( v3CheckBallPosition.y > DefenseConst_No_TBL.After_Fense_Play_Catch_Heght_Limit )
				{
					continue;
				}

				v3CheckBallPosition.y = 0.0f;
				if( Vector3.Distance( Vector3.zero, v3CheckBallPosition ) <= AIDefenseConstTBL.GetData( AIDefenseConstantsType.Infielder_Distance_Limit ) )
				{
					continue;
				}

				// The reaction time used here is the fielder's AccelTime scaled by
				// After_Fense_Play_Reaction_Rate, not his plain AccelTime.
				float fReachTIme = Defender.Calc_ReachTime_WithAccelerate( Vector3.Distance( v3PredictedImpactPositionInDefenderDist, v3CheckBallPosition ), Defender.DefenseRunSpeed, Defender.AccelTime * DefenseConst_No_TBL.After_Fense_Play_Reaction_Rate );
				if( fReachTIme + fTrustedFencePlayTime < fCheckBallTime )
				{
					BALL_CATCH_DIRECTION eDir = Defender.Is_Forehand_Or_BackHand_Or_Front_Or_Back( v3CheckBallPosition - v3PredictedImpactPositionInDefenderDist, v3PredictedImpactPositionInDefenderDist - Defender.m_Player.GetFootStepPos_YZero() );
					DefenseFencePlay data = new DefenseFencePlay();
				
					data.FirstStopTime = fPredictedFencePlayTime;
					data.CatchStartTime = fTrustedFencePlayTime;
					data.CatchReachTime = fReachTIme + fTrustedFencePlayTime;
					data.CatchTime = fCheckBallTime;
					data.DirectCatch = bDirectCatch;
					FencePlayDictionary.Add( iter, data );
				}
			}
		}

		//펜스를 넘도록 수비가 잡지 못했을 가능성이 있을 시 공이 바운드 잡을 수 있는지 확인 한다.
		if( FencePlayDictionary.Count == 0 )
		{
			CheckBoundCatch( Ball, true, true );
			CheckRollCatch( Ball, true, true );
		}
	}

	/// <summary>
	/// Refines a bounce-catch time found on a coarse grid. It walks from vPos - vDiff toward vPos
	/// in 0.1 m steps and returns the earliest landing time the fielder can beat. fTime is the
	/// fallback when no step qualifies.
	/// </summary>
	void CheckDetailBoundCatch( DefenseAI player, BallBounceItem Ball, Vector3 vPos, Vector3 vDiff, float fTime, float fDelay, out float fDetailTime )
	{
		Vector3 v3PlayerPos = player.m_Player.GetFootStepPos_YZero();
		v3PlayerPos.y = 0.0f;
		// If reaching vPos already needs 90% or more of the fielder's run speed on average, no
		// earlier point can help, so fTime is kept.
		if( Vector3.Distance( vPos, v3PlayerPos ) / fTime >= player.DefenseRunSpeed * 0.9f )
		{
			fDetailTime = fTime;
			return;
		}
		// The step count is one per 0.1 m of vDiff, so a 1.0 m vDiff gives 100 / 10 = 10 steps.
		// Under 0.1 m it is 0, the loop does not run and fTime stands.
		int iDetailCheck = (int)( Vector3.Distance( Vector3.zero, vDiff ) * 100.0f ) / 10;
		Vector3 vDetailDiff = vDiff / (float)iDetailCheck;
		fDetailTime = fTime;
		
		for( int detail_iter = 0 ; detail_iter < iDetailCheck ; ++detail_iter )
		{
			Vector3 vDetailLand = vPos - vDiff + vDetailDiff * (float)detail_iter;				
			Vector3 vStartPos = Ball.GetStartPos();
			vStartPos.y = 0.0f;
			float fDist = Vector3.Distance( vStartPos, vDetailLand );
			float fImpactTime = Ball.GetZPosTime( fDist ) + Ball.GetStartTime();

			// Times almost at the bounce's own start are skipped.
			if( fImpactTime < Ball.GetStartTime() + 0.05f )
			{
				// 시간 체크가 이상할때,( 샌드백 사이에서 또는 한칸 이동하지 않았을 때 )
				continue;
			}
			if( fImpactTime - fDelay < 0.0f )
			{
				continue;
			}
			float fDetailDist = Vector3.Distance( v3PlayerPos, vDetailLand ) - AIDefenseConstTBL.GetData( AIDefenseConstantsType.Bound_Catch_Possible_Distance );				
			if( player.Calc_ReachTime_WithAccelerate( fDetailDist, -1.0f, -1.0f ) < fImpactTime - fDelay )
			{
				fDetailTime = fImpactTime;					
				return;
			}
		}
	}

	/// <summary>
	/// Same refinement for a rolling ball. It samples the roll every 0.1 m from its start out to
	/// vPos and returns the first time the fielder can beat. fTime is the fallback.
	/// </summary>
	void CheckDetailRollCatch( DefenseAI player, BallRollItem Ball, Vector3 vPos, Vector3 vDiff, float fTime, float fDelay, out float fDetailTime )
	{
		Vector3 v3PlayerPos = player.m_Player.GetFootStepPos_YZero();
		v3PlayerPos.y = 0.0f;
		if( Vector3.Distance( vPos, v3PlayerPos ) / fTime >= player.DefenseRunSpeed * 0.9f )
		{
			fDetailTime = fTime;
			return;
		}
		// Steps are one per 0.1 m of the start-to-vPos distance. For example, 3.0 m gives 30
		// samples at 0.0, 0.1, … 2.9 m.
		int iDetailCheck = (int)( Vector3.Distance( Ball.GetStartPos(), vPos ) * 100.0f ) / 10;
		fDetailTime = fTime;
		
		for( int detail_iter = 0 ; detail_iter < iDetailCheck ; ++detail_iter )
		{
			// CalcZPosTime gives time from the roll's start, so the item's start time is added
			// before comparing against the delay-adjusted reach time.
			float fImpactTime = Ball.CalcZPosTime( 0.1f * detail_iter );
			float fCheckTime = fImpactTime + Ball.GetStartTime();
			Vector3 vDetailLand = Ball.CalcPosition( fImpactTime );
			if( fCheckTime - fDelay < 0.0f )
			{
				continue;
			}
			float fDetailDist = Vector3.Distance( v3PlayerPos, vDetailLand ) - AIDefenseConstTBL.GetData( AIDefenseConstantsType.Bound_Catch_Possible_Distance );				
			if( player.Calc_ReachTime_WithAccelerate( fDetailDist, -1.0f, -1.0f ) < fCheckTime - fDelay )
			{
				fDetailTime = fCheckTime;					
				return;
			}
		}
	}
	
	/// <summary>
	/// Finds, per fielder, the first reachable point along the ball's roll segments and stores its
	/// refined time in RunningBoundCatchDictionary. Infielders past index 1 who can get within the
	/// wider try distance, but not the catch distance, are logged in RunningCatch_Fail_Dictionary
	/// instead.
	/// </summary>
	void CheckRollCatch( BallPhysics Ball, bool bOnlyOutfielder = false, bool bForceAfterFense = false )
	{
		if( FlyCatchDictionary.Count > 0 )
		{
			return;
		}
		List<Vector3> v3StartPosList = new List<Vector3>();
		List<Vector3> v3EndPosList = new List<Vector3>();
		for( int i = 0 ; i < PhysicsUtil.cfBallRollCount ; ++i )
		{
			BallRollItem RollItem = Ball.GetBallRollItem( i );
			if( RollItem == null || RollItem.GetUseItem() == false )
			{
				continue;
			}
			// Roll segments past the fence are left out unless bForceAfterFense is set, as the
			// fence check does.
			if( RollItem.AfterFence && bForceAfterFense == false )
			{
				continue;
			}
			float fStarttime = RollItem.GetStartTime();
			float fEndTime = RollItem.GetEndTime();
			Vector3 v3StartPos = RollItem.GetStartPos();
			v3StartPosList.Add( v3StartPos );
			// CalcPosition takes time relative to the item, so the item's duration is passed to
			// get its end point.
			Vector3 v3EndPos = RollItem.CalcPosition( fEndTime - fStarttime );
			v3EndPosList.Add( v3EndPos );
		}

		for( int iter = 0 ; iter < m_DefensePlayerList.Length ; ++iter )
		{
			if( bOnlyOutfielder && m_DefensePlayerList[iter].IsInFielder )
			{
				continue;
			}
			float fDelay = 0.0f;
			Vector3 v3PlayerPos = m_DefensePlayerList[iter].m_Player.GetFootStepPos_YZero();
			v3PlayerPos.y = 0.0f;
			if( iter < 2 )
			{
				fDelay = DefenseConst_No_TBL.Default_CatcherPitcher_Delay;
			}
			for( int ball = 0 ; ball < v3StartPosList.Count ; ++ball )
			{
				Vector3 v3StartPos = new Vector3( v3StartPosList[ball].x, 0.0f, v3StartPosList[ball].z );
				Vector3 v3EndPos = new Vector3( v3EndPosList[ball].x, 0.0f, v3EndPosList[ball].z );
				// Each segment is checked at 11 evenly spaced points, from 0/10 to 10/10 of the
				// way from start to end.
				Vector3 v3Diff = ( v3EndPos - v3StartPos ) / 10.0f;
				for( int detail_iter = 0 ; detail_iter <= 10 ; ++detail_iter )
				{
					Vector3 v3BallLand = v3StartPos + v3Diff * detail_iter;
					float fDist = Vector3.Distance( Ball.GetBallRollItem( ball ).GetStartPos(), v3BallLand );
					float fTime = Ball.GetBallRollItem( ball ).CalcZPosTime( fDist ) + Ball.GetBallRollItem( ball ).GetStartTime();
					
					// Balls reached sooner than Min_Normal_Catch_Time are not treated as roll
					// catches.
					if( fTime < DefenseConst_No_TBL.Min_Normal_Catch_Time )
					{
						continue;
					}

					float fDistToPlayer = Vector3.Distance( v3PlayerPos, v3BallLand );
					if( m_DefensePlayerList[iter].IsInFielder == true && Vector3.Distance( Vector3.zero, v3BallLand ) > AIDefenseConstTBL.GetData( AIDefenseConstantsType.Infielder_Distance_Limit ) )
					{
						continue;
					}
					if( fTime - fDelay < 0.0f )
					{
						continue;
					}
					if( m_DefensePlayerList[iter].Calc_ReachTime_WithAccelerate( fDistToPlayer - AIDefenseConstTBL.GetData( AIDefenseConstantsType.Bound_Catch_Possible_Distance ), -1.0f, -1.0f ) < fTime - fDelay )
					{
						if( RunningBoundCatchDictionary.ContainsKey( (E_PLAYER_POSITION)( iter + 1 ) ) == false )
						{// 구르는 타구는 첫 타구만 찾도록 함
							float fDetailTime = 0.0f;
							CheckDetailRollCatch( m_DefensePlayerList[iter], Ball.GetBallRollItem( ball ), v3BallLand, v3Diff, fTime, fDelay, out fDetailTime );
							RunningBoundCatchDictionary.Add( (E_PLAYER_POSITION)( iter + 1 ), fDetailTime );
						}
					}
					else if( m_DefensePlayerList[iter].IsInFielder == true && iter >= 2 )
					{
						if( m_DefensePlayerList[iter].Calc_ReachTime_WithAccelerate( fDistToPlayer - AIDefenseConstTBL.GetData( AIDefenseConstantsType.Bound_Catch_Try_Distance ), -1.0f, -1.0f ) < fTime - fDelay )
						{
							if( RunningCatch_Fail_Dictionary.ContainsKey( (E_PLAYER_POSITION)( iter + 1 ) ) == false )
							{
								RunningCatch_Fail_Dictionary.Add( (E_PLAYER_POSITION)( iter + 1 ), fTime );
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Checks the first six list entries, except index 1, for a line drive passing close by. It
	/// records a catch (fly or bounce), a failed catch or nothing for each.
	/// </summary>
	void CheckLineDriveCatch( BallPhysics Ball )
	{
		for( int iter = 0 ; iter < 6 ; ++iter )
		{
			if( iter == 1 )
			{
				continue;
			}
			// The ball is taken to reach the fielder when it has travelled as far from its start
			// as the fielder is farther from the origin than the start point. A negative or zero
			// time means it never gets there.
			float fDist = Vector3.Distance( Vector3.zero, m_DefensePlayerList[iter].m_Player.GetFootStepPos_YZero() ) - Vector3.Distance( Vector3.zero, Ball.GetStartPos() );
			float fTime = Ball.GetZPosTime( fDist );
			
			if( fTime > 0.0f )
			{
				Vector3 vImpactPoint = Ball.GetPosition( fTime );
				Vector3 vTruePos = vImpactPoint;
				vTruePos.y = 0.0f;
				float fDistToTruePos = Vector3.Distance( m_DefensePlayerList[iter].m_Player.GetFootStepPos_YZero(), vTruePos );
				// A catch needs the ball near the fielder, inside the arrival-time window and
				// below Max_Catch_Height.
				if( fDistToTruePos < AIDefenseConstTBL.GetData( AIDefenseConstantsType.LineDrive_Possible_Distance ) && fTime <= AIDefenseConstTBL.GetData( AIDefenseConstantsType.LineDrive_Arrival_Time_Max ) && fTime >= AIDefenseConstTBL.GetData( AIDefenseConstantsType.LineDrive_Arrival_Time_Min ) && vImpactPoint.y < DefenseConst_No_TBL.Max_Catch_Height )
				{
					float fRatio = Match.Utility.Ratio( Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, m_DefensePlayerList[iter].m_Player.playerStatus.GetStatus( PlayerStatusType.C_Defense ) );
					// Better defense lowers the limit from Arrival_Time_Max toward Min. For
					// example, with Max 0.8, Min 0.3 and ratio 0.6, the limit is 0.5 s. A ball
					// arriving at or after the limit is caught; a faster one goes into
					// LineDriveFailDictionary.
					float fLimitTime = Mathf.Lerp( AIDefenseConstTBL.GetData( AIDefenseConstantsType.LineDrive_Arrival_Time_Max ), AIDefenseConstTBL.GetData( AIDefenseConstantsType.LineDrive_Arrival_Time_Min ), fRatio );
					if( fLimitTime <= fTime )
					{
						if( Ball.GetBallBounceItem( Definition.ZERO ).GetImpactTime() > fTime )// 라인드라이브가 %바운드가 나면 펀치아웃으로 결정되어 버린다.
						{
							LineDriveFlyCatchDictionary.Add( (E_PLAYER_POSITION)( iter + 1 ), fTime );
						}
						else
						{
							LineDriveBoundCatchDictionary.Add( (E_PLAYER_POSITION)( iter + 1 ), fTime );
						}					
					}
					else
					{
						LineDriveFailDictionary.Add( (E_PLAYER_POSITION)( iter + 1 ), fTime );
					}
				}
				else
				{
					// A near miss within the wider try distance and try height logs an attempted,
					// failed catch. The ContainsKey check keeps the entry from being added twice.
					float fDistToTruePos2 = Vector3.Distance( m_DefensePlayerList[iter].m_Player.GetFootStepPos_YZero(), vTruePos );
					if( fDistToTruePos2 < AIDefenseConstTBL.GetData( AIDefenseConstantsType.LineDrive_Try_Distance ) && fTime < AIDefenseConstTBL.GetData( AIDefenseConstantsType.LineDrive_Arrival_Time_Max ) &&
					    vImpactPoint.y < DefenseConst_No_TBL.Max_Catch_Try_Height && LineDriveFailDictionary.ContainsKey( (E_PLAYER_POSITION)( iter + 1 ) ) == false )
					{
						LineDriveFailDictionary.Add((E_PLAYER_POSITION)( iter + 1 ), fTime);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Checks list entries 2..5, other than the one already set as CatchPlayerPosition, for a
	/// leaping catch. It uses the trajectory point closest to each fielder. The catch is recorded
	/// only if he can run there in time and the ball is no higher than his stat-based jump reach.
	/// </summary>
	void CheckJumpCatch( BallPhysics Ball )
	{
		for( int iter = 2 ; iter < 6 ; ++iter )
		{
			if( CatchPlayerPosition == (E_PLAYER_POSITION)( iter + 1 ) )
			{
				continue;
			}
			Vector3 vTruePos;
			float fTime;
			if( PhysicsUtil.GetNearestPosition( Ball, m_DefensePlayerList[iter].Position, out vTruePos, out fTime ) == true )
			{
				vTruePos.y = 0.0f;
				float fDistToTruePos = Vector3.Distance( m_DefensePlayerList[iter].Position, vTruePos );
				if( m_DefensePlayerList[iter].Calc_ReachTime_WithAccelerate( fDistToTruePos, -1.0f, -1.0f ) < fTime )
				{// 가까운지 확인후 제자리에서 도약하여 캐치할 수 있는지 확인한다
					float fJumpCatchHeight = Match.Utility.CalcStatus( AIDefenseConstTBL.GetData( AIDefenseConstantsType.Best_Jump_Catch_Height ), AIDefenseConstTBL.GetData( AIDefenseConstantsType.Worst_Jump_Catch_Height ), m_DefensePlayerList[iter].m_Player.playerStatus.GetStatus( PlayerStatusType.C_Defense ) );
					Vector3 vImpactPoint = Ball.GetPosition( fTime );
					float fImpactHeight = vImpactPoint.y;
					if( fImpactHeight <= fJumpCatchHeight )
					{
						E_PLAYER_POSITION ePos = (E_PLAYER_POSITION)( iter + 1 );
						// Only counts when the ball gets there before its first bounce; otherwise
						// no entry is made.
						if( Ball.GetBallBounceItem( Definition.ZERO ).GetImpactTime() > fTime )
						{
							JumpFlyCatchDictionary.Add( ePos, fTime );						
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Finds infielders, other than the catcher and pitcher, who can run to the ball's nearest
	/// point and wait for it. The nearest point must come after bounce item ONE starts, before
	/// Wait_and_Catch_Max_Time and at most 1.8 high. Each fielder gets one entry.
	/// </summary>
	void CheckStopAndBoundCatch( BallPhysics Ball )
	{
		if( FlyCatchDictionary.Count > 0 )
		{
			return;
		}
		for( int iter = 0 ; iter < m_DefensePlayerList.Length ; ++iter )
		{
			if( m_DefensePlayerList[iter].IsInFielder )
			{
				if( m_DefensePlayerList[iter].m_Player.playerRole != E_PLAYER_POSITION.ePP_C && m_DefensePlayerList[iter].m_Player.playerRole != E_PLAYER_POSITION.ePP_P)
				{
					// The nearest point must come after this bounce item starts, so a catch before
					// it lands is not counted here.
					float fStartTime = Ball.GetBallBounceItem( Definition.ONE ).GetStartTime();
					Vector3 vTruePos;
					float fTime;
					if( PhysicsUtil.GetNearestPosition( Ball, m_DefensePlayerList[iter].Position, out vTruePos, out fTime ) == true )
					{
						vTruePos.y = 0.0f;
						float fDistToTruePos = Vector3.Distance( m_DefensePlayerList[iter].Position, vTruePos );
						if( m_DefensePlayerList[iter].Calc_ReachTime_WithAccelerate( fDistToTruePos, -1.0f, -1.0f ) < fTime && fTime < DefenseConst_No_TBL.Wait_and_Catch_Max_Time && fTime > fStartTime )
						{// 지켜본 뒤 캐칭할 수 있는지 확인한다
							Vector3 vImpactPoint = Ball.GetPosition( fTime );
							if( vImpactPoint.y <= 1.8f && false == StopAndBoundCatchDictionary.ContainsKey( (E_PLAYER_POSITION)( iter + 1 ) ) )
							{
								StopAndBoundCatchDictionary.Add( (E_PLAYER_POSITION)( iter + 1 ), fTime );
							}
						}
					}
				}
			}
		}
	}
}
