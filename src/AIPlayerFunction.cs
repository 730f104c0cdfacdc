/*
 * Drives the computer-controlled side of a baseball match. It decides whether and when an AI
 * batter swings or bunts, where an AI pitcher throws and how the throw is released, and how long
 * the ball takes to reach the plate. It also decides when runners lead off, steal or get a pickoff
 * throw, and which pitcher, pinch hitter, pinch runner or defender comes in. Each method reads
 * live match state through the gameMgr, gameInfo and playerMgr properties and combines tuning
 * values from the constant, config, rule and AI condition tables, mostly by multiplying factors
 * and rolling with Utility.CheckRandomPer100. CalcPitching writes the release, position, pitch ID,
 * movement and flight time into gameInfo, and CalcAIContactMiss and HitPenalty read
 * gameInfo.pitchRelease and pitchID, so the pitch must be calculated before those batter-side
 * checks run. The class keeps no fields of its own, so every result depends only on the arguments,
 * the tables and the shared match state.
 */
using UnityEngine;
using System.Collections.Generic;

using Match;

/// <summary>
/// Holds no state: every call reads the match through the three accessors below and the static
/// tables, so one instance can serve both teams.
/// </summary>
public class AIPlayerFunction{

	/// <summary>
	/// Each accessor goes back to the shared Instance on every access instead of storing a
	/// reference, so a replaced game manager is picked up on the next call.
	/// </summary>
	public GameManager gameMgr
	{
		get { return Instance.gameMgr; }
	}

	public GameInfo gameInfo
	{
		get { return gameMgr.gameInfo; }
	}

	public PlayerManager playerMgr
	{
		get { return gameMgr.playerMgr; }
	}

	// 백타자 AI Hit To TIming
	private float BatterAI_GetHitTiming(float fRange)
	{
		// Builds a hit time inside the strike-zone timing window given by the begin and end config
		// values, narrowed around its midpoint by fRange.
		float fBegin = GameConfigTBL.GetData ((GameConfigType.StrikeZoneBeginPerone));
		float fEnd = GameConfigTBL.GetData ((GameConfigType.StrikeZoneEndPerone));

		// Half-width of the allowed window. Example: begin 0.2, end 0.8 and fRange 0.5 give fAbs =
		// (0.6 × 0.5) / 2 = 0.15, so the hit time is drawn from 0.35 to 0.65. fRange 1 gives the
		// full window and values above 1 reach past it.
		float fAbs = ((fEnd - fBegin) * fRange) / 2.0f;

		float fCenter = (fEnd + fBegin) / 2.0f;
		
		// Uniform draw, so any time in the narrowed window is equally likely; a poorer release
		// with a larger constant spreads AI timing wider.
		float fHitTime = Random.Range(fCenter - fAbs, fCenter + fAbs);

		return fHitTime;
	}

	/// <summary>
	/// Maps the pitcher's release quality to a window fraction from the constant table; a release
	/// outside the four listed cases, such as Max, keeps the default 1.0, the whole window.
	/// </summary>
	public float CalcAIHitTimming( PitchRelease pitchRelease )
	{
		float fRange = 1.0f;
		switch( pitchRelease )
		{
		case PitchRelease.Fail:		fRange = GlobalConstTBL.GetValue(GlobalConstType.Hit_Timming_FAIL);		break;
		case PitchRelease.Normal:	fRange = GlobalConstTBL.GetValue(GlobalConstType.Hit_Timming_NORMAL);	break;
		case PitchRelease.Power:	fRange = GlobalConstTBL.GetValue(GlobalConstType.Hit_Timming_POWER);	break;
		case PitchRelease.Best:		fRange = GlobalConstTBL.GetValue(GlobalConstType.Hit_Timming_BEST);		break;
		}

		return BatterAI_GetHitTiming( fRange );
	}

	/// <summary>
	/// Simulates what the batter sees: the real position is jittered by a random point in a unit
	/// circle whose radius comes from Utility.CalcStatus over the batting eye. The real and
	/// jittered positions are then each tested against the strike zone.
	/// </summary>
	AIHitCalc CalcAISwingCase( PitchRelease pitchRelease, Vector2 zeroPos, float battingEye )
	{
		Vector2 finalPos = zeroPos;
		switch( pitchRelease )
		{
		// Each release level pairs its own focus constant with the next level's constant as the
		// other bound (Fail with Normal, up to Best with Max), and the batting eye picks the
		// radius between them.
		case PitchRelease.Fail:		finalPos += Random.insideUnitCircle * Utility.CalcStatus(GlobalConstType.Hit_Focus_FAIL, GlobalConstType.Hit_Focus_NORMAL, battingEye); break;
		case PitchRelease.Normal:	finalPos += Random.insideUnitCircle * Utility.CalcStatus(GlobalConstType.Hit_Focus_NORMAL, GlobalConstType.Hit_Focus_POWER, battingEye); break;
		case PitchRelease.Power:	finalPos += Random.insideUnitCircle * Utility.CalcStatus(GlobalConstType.Hit_Focus_POWER, GlobalConstType.Hit_Focus_BEST, battingEye); break;
		case PitchRelease.Best:		finalPos += Random.insideUnitCircle * Utility.CalcStatus(GlobalConstType.Hit_Focus_BEST, GlobalConstType.Hit_Focus_MAX, battingEye); break;
		}

		// bPitchStrike tests the jittered position the batter perceives; bZeroPosStrike tests the
		// position passed in.
		bool bPitchStrike = Utility.CheckStrikeZone (finalPos);
		bool bZeroPosStrike = Utility.CheckStrikeZone (zeroPos);

		// Case1 means both positions are strikes, Case2 means only the given position is, Case3
		// means only the jittered one is, and Case4 means neither is. The four branches cover
		// every combination, so the default is always overwritten.
		AIHitCalc aiHitType = AIHitCalc.Case4;

		if (bZeroPosStrike && bPitchStrike) {			aiHitType = AIHitCalc.Case1;
		} else if (bZeroPosStrike && !bPitchStrike) {	aiHitType = AIHitCalc.Case2;
		} else if (!bZeroPosStrike && bPitchStrike) {	aiHitType = AIHitCalc.Case3;
		} else if (!bZeroPosStrike && !bPitchStrike) {	aiHitType = AIHitCalc.Case4;
		}

		return aiHitType;
	}

	/// <summary>
	/// Decides whether an AI batter swings by multiplying six factors that all start at 1.0; a
	/// factor keeps 1.0 when its condition does not apply, so only the relevant ones change the
	/// product. The product is scaled by 100 before the roll, so the table values act as fractions.
	/// Example: case 0.8, situation 1.2, pitching 0.9 and location 1.0 give 0.864, rolled as 86.4.
	/// </summary>
	public bool CalcAISwing( PitchRelease pitchRelease, Vector2 pitchPos , float battingEye, int ballCount, int strikeCount, bool bLeft)
	{
		float calcSwingCase   = 1.0f;
		float calcDistanceCnt = 1.0f;
		float calcSituaition  = 1.0f;
		float calcPitching    = 1.0f;
		float calcPitchingBall= 1.0f;
		float calcLocation    = 1.0f;

		// 케이스 계산
		AIHitCalc aiHitCalc = CalcAISwingCase(pitchRelease, pitchPos, battingEye);

		// Case1 and Case2 (the given position is in the zone) scale by the strike-eye constants;
		// Case3 and Case4 scale by the ball-eye constants, so the batting eye can make the batter
		// more or less willing to chase.
		switch (aiHitCalc) {
		case AIHitCalc.Case1: calcSwingCase = GlobalConstTBL.GetValue (GlobalConstType.Swing_CASE1) * Utility.CalcStatus(GlobalConstType.Swing_STRIKE_SWING_EYE_MAX, GlobalConstType.Swing_STRIKE_SWING_EYE_MIN, battingEye);    break;
		case AIHitCalc.Case2: calcSwingCase = GlobalConstTBL.GetValue (GlobalConstType.Swing_CASE2) * Utility.CalcStatus(GlobalConstType.Swing_STRIKE_SWING_EYE_MAX, GlobalConstType.Swing_STRIKE_SWING_EYE_MIN, battingEye);    break;
		case AIHitCalc.Case3: calcSwingCase = GlobalConstTBL.GetValue (GlobalConstType.Swing_CASE3) * Utility.CalcStatus(GlobalConstType.Swing_BALL_SWING_EYE_MAX,   GlobalConstType.Swing_BALL_SWING_EYE_MIN, battingEye);      break;
		case AIHitCalc.Case4: calcSwingCase = GlobalConstTBL.GetValue (GlobalConstType.Swing_CASE4) * Utility.CalcStatus(GlobalConstType.Swing_BALL_SWING_EYE_MAX,   GlobalConstType.Swing_BALL_SWING_EYE_MIN, battingEye);      break;
		}


		// 케이스가 볼일때
		if (aiHitCalc == AIHitCalc.Case3 || aiHitCalc == AIHitCalc.Case4) 
		{
			//  존에서 볼이 어느 거리에 위치하는지 계산
			float fBallinXLenght = Mathf.Abs (pitchPos.x - Utility.strikeZoneCenter.x) - Utility.strikeZoneSize.width * 0.5f;
			// Distance outside the zone on each axis: the absolute offset from the zone centre
			// minus half the zone size, negative when the ball is within the zone on that axis.
			// Example: zone width 0.5 centred at x 0 and pitch x 0.4 give 0.15. The larger axis
			// value picks the band.
			float fBallinYLenght = Mathf.Abs (pitchPos.y - Utility.strikeZoneCenter.y) - Utility.strikeZoneSize.height * 0.5f;
			float fMaxLenght = Mathf.Max (fBallinXLenght, fBallinYLenght);

			// Bands are tested in ascending order of the StrikeZoneDistance thresholds and the
			// first one the distance is below wins; anything at or past the fourth threshold uses
			// AREA5. Each area is only reachable when the thresholds increase.
			if (fMaxLenght < GameConfigTBL.GetData (GameConfigType.StrikeZoneDistance1)) {
				calcDistanceCnt = GlobalConstTBL.GetValue (GlobalConstType.Swing_BALL_DISTANCE_AREA1);
			} else if (fMaxLenght < GameConfigTBL.GetData (GameConfigType.StrikeZoneDistance2)) {
				calcDistanceCnt = GlobalConstTBL.GetValue (GlobalConstType.Swing_BALL_DISTANCE_AREA2);
			} else if (fMaxLenght < GameConfigTBL.GetData (GameConfigType.StrikeZoneDistance3)) {
				calcDistanceCnt = GlobalConstTBL.GetValue (GlobalConstType.Swing_BALL_DISTANCE_AREA3);
			} else if (fMaxLenght < GameConfigTBL.GetData (GameConfigType.StrikeZoneDistance4)) {
				calcDistanceCnt = GlobalConstTBL.GetValue (GlobalConstType.Swing_BALL_DISTANCE_AREA4);
			} else {
				calcDistanceCnt = GlobalConstTBL.GetValue (GlobalConstType.Swing_BALL_DISTANCE_AREA5);
			}
		}

		// 상황계산
		if (ballCount == 0 && strikeCount == 0) {
			// Only six counts have their own constant; any other count, such as one ball and one
			// strike, keeps the neutral 1.0.
			calcSituaition = GlobalConstTBL.GetValue (GlobalConstType.Swing_0B0S);
		} else if (ballCount == 0 && strikeCount == 2) {
			calcSituaition = GlobalConstTBL.GetValue (GlobalConstType.Swing_0B2S);
		} else if (ballCount == 3 && strikeCount == 1) {
			calcSituaition = GlobalConstTBL.GetValue (GlobalConstType.Swing_3B1S);
		} else if (ballCount == 3 && strikeCount == 2) {
			calcSituaition = GlobalConstTBL.GetValue (GlobalConstType.Swing_3B2S);
		} else if (ballCount == 2 && strikeCount == 0) {
			calcSituaition = GlobalConstTBL.GetValue (GlobalConstType.Swing_2B0S);
		} else if (ballCount == 3 && strikeCount == 0) {
			calcSituaition = GlobalConstTBL.GetValue (GlobalConstType.Swing_3B0S);
		}

		// 투구방식
		if (aiHitCalc == AIHitCalc.Case1 || aiHitCalc == AIHitCalc.Case3) 
		{
			// Case1 and Case3 (the batter perceives a strike) set calcPitching, while Case2 and
			// Case4 set the _BALL variant. Exactly one of the two ever leaves 1.0, so both can sit
			// in the product.
			switch( pitchRelease )
			{
			case PitchRelease.Fail:		calcPitching = GlobalConstTBL.GetValue (GlobalConstType.Swing_PITCHING_FAIL);	break;
			case PitchRelease.Normal:	calcPitching = GlobalConstTBL.GetValue (GlobalConstType.Swing_PITCHING_NORMAL);	break;
			case PitchRelease.Power:	calcPitching = GlobalConstTBL.GetValue (GlobalConstType.Swing_PITCHING_POWER);	break;
			case PitchRelease.Best:		calcPitching = GlobalConstTBL.GetValue (GlobalConstType.Swing_PITCHING_BEST);	break;
			}
		} 
		else 
		{
			// Release levels outside the four cases leave this factor at 1.0 as well.
			switch( pitchRelease )
			{
			case PitchRelease.Fail:		calcPitchingBall = GlobalConstTBL.GetValue (GlobalConstType.Swing_PITCHING_FAIL_BALL);		break;
			case PitchRelease.Normal:	calcPitchingBall = GlobalConstTBL.GetValue (GlobalConstType.Swing_PITCHING_NORMAL_BALL);	break;
			case PitchRelease.Power:	calcPitchingBall = GlobalConstTBL.GetValue (GlobalConstType.Swing_PITCHING_POWER_BALL);		break;
			case PitchRelease.Best:		calcPitchingBall = GlobalConstTBL.GetValue (GlobalConstType.Swing_PITCHING_BEST_BALL);		break;
			}
		}

		// 투구위치
		switch ( Utility.GetPitchCourse( pitchPos ) ) {
		// Side cells swap their left and right entries by batter hand: for a left-handed batter
		// LeftUp reads LEFT_H, for a right-handed batter it reads RIGHT_H. The middle column
		// ignores hand, and the H, C and L suffixes follow the top, middle and bottom rows.
		case PitchCourse.LeftUp:	calcLocation = GlobalConstTBL.GetValue ((bLeft == true) ? GlobalConstType.Swing_LOCATION_LEFT_H : GlobalConstType.Swing_LOCATION_RIGHT_H);		break;
		case PitchCourse.Up:		calcLocation = GlobalConstTBL.GetValue (GlobalConstType.Swing_LOCATION_CENTER_H);																	break;
		case PitchCourse.RightUp:	calcLocation = GlobalConstTBL.GetValue ((bLeft == true) ? GlobalConstType.Swing_LOCATION_RIGHT_H : GlobalConstType.Swing_LOCATION_LEFT_H);		break;
		case PitchCourse.Left:		calcLocation = GlobalConstTBL.GetValue ((bLeft == true) ? GlobalConstType.Swing_LOCATION_LEFT_C : GlobalConstType.Swing_LOCATION_RIGHT_C);		break;
		case PitchCourse.Center:	calcLocation = GlobalConstTBL.GetValue (GlobalConstType.Swing_LOCATION_CENTER_C);																	break;
		case PitchCourse.Right:		calcLocation = GlobalConstTBL.GetValue ((bLeft == true) ? GlobalConstType.Swing_LOCATION_RIGHT_C : GlobalConstType.Swing_LOCATION_LEFT_C);		break;
		case PitchCourse.LeftDown:	calcLocation = GlobalConstTBL.GetValue ((bLeft == true) ? GlobalConstType.Swing_LOCATION_LEFT_L : GlobalConstType.Swing_LOCATION_RIGHT_L);		break;
		case PitchCourse.Down:		calcLocation = GlobalConstTBL.GetValue (GlobalConstType.Swing_LOCATION_CENTER_L);																	break;
		case PitchCourse.RightDown:	calcLocation = GlobalConstTBL.GetValue ((bLeft == true) ? GlobalConstType.Swing_LOCATION_RIGHT_L : GlobalConstType.Swing_LOCATION_LEFT_L);		break;
		}

		// Any factor of zero makes the product zero, which rules out a swing unless forcing is
		// active.
		float per100 = (calcSwingCase * calcDistanceCnt * calcSituaition * calcPitching * calcPitchingBall * calcLocation);

		// The roll happens before the force check, so a random draw is consumed even in forced
		// mode.
		bool bSwing = Utility.CheckRandomPer100 (per100 * 100);

		// While forced play is active the AI swings on every pitch regardless of the roll.
		if (Instance.gameMgr.gameForce.isActive) 
			return true;

		return bSwing;
	}

	// 강제로 헛스윙을 하기 위한 계산
	public bool CalcAIContactMiss(Player pitcher)
	{
		// A pitch ID below 1 means no pitch has been chosen, so no forced miss is possible.
		if( gameInfo.pitchID < 1 )
			return false;

		// A pitcher who lacks the current pitch also returns false, before any table lookups.
		PlayerPitchStat pitchStat = pitcher.playerStatus.GetPitch( gameInfo.pitchID );
		if( pitchStat == null )
		{
			return false;
		}

		// The miss chance is a sum of four contributions from the pitch's speed, power, control
		// and movement, each mapped by Utility.CalcStatus between its MAX and MIN constants with
		// the default stat and maxStatusLimit as extra bounds.
		float correctHit = Utility.CalcStatus (GlobalConstType.MissSwing_SPD_MAX, GlobalConstType.MissSwing_SPD_MIN, pitchStat.speed, GlobalConstTBL.GetValue (GlobalConstType.MissSwing_Default_Stat), Singleton<GameGlobal>.Inst.maxStatusLimit);

		correctHit += Utility.CalcStatus (GlobalConstType.MissSwing_POW_MAX, GlobalConstType.MissSwing_POW_MIN, pitchStat.power, GlobalConstTBL.GetValue (GlobalConstType.MissSwing_Default_Stat), Singleton<GameGlobal>.Inst.maxStatusLimit);
		correctHit += Utility.CalcStatus (GlobalConstType.MissSwing_CON_MAX, GlobalConstType.MissSwing_CON_MIN, pitchStat.control, GlobalConstTBL.GetValue (GlobalConstType.MissSwing_Default_Stat), Singleton<GameGlobal>.Inst.maxStatusLimit);
		correctHit += Utility.CalcStatus (GlobalConstType.MissSwing_MOV_MAX, GlobalConstType.MissSwing_MOV_MIN, pitchStat.move, GlobalConstTBL.GetValue (GlobalConstType.MissSwing_Default_Stat), Singleton<GameGlobal>.Inst.maxStatusLimit);

		// The sum is then scaled by the release quality; a release outside these four leaves it
		// unscaled.
		switch (gameInfo.pitchRelease) {
		case PitchRelease.Fail: 	correctHit *= GlobalConstTBL.GetValue (GlobalConstType.AIPitchControl_FAIL); 	break;
		case PitchRelease.Normal: 	correctHit *= GlobalConstTBL.GetValue (GlobalConstType.AIPitchControl_Normal); 	break;
		case PitchRelease.Power: 	correctHit *= GlobalConstTBL.GetValue (GlobalConstType.AIPitchControl_Power); 	break;
		case PitchRelease.Best:  	correctHit *= GlobalConstTBL.GetValue (GlobalConstType.AIPitchControl_Best); 	break;
		}

		// Unlike CalcAISwing, the sum is passed without multiplying by 100, so these constants
		// must already be on the roll's percentage scale.
		if (Utility.CheckRandomPer100 (correctHit)) {
			return true;

		}

		return false;

	}

	// 현재 번트가 가능한 상황인지 체크
	public bool CalcAIBuntPossible1()
	{
		// 주자가 없으면 번트 안댐
		if( playerMgr.IsEmptyRunner() == true )
			return false;

		// 2 스트라이크면 번트 안댐
		if( gameInfo.strikeCount >= 2 )
			return false;

		// 2아웃이면 번트 안댐
		if( gameInfo.outCount >= 2 )
			return false;

		// 중심타순 배팅일 경우 번트안댐
		int batterPos = gameMgr.attackTeam.curBattingOrder;
		// Batting-order positions 2 to 4 by curBattingOrder never bunt. The filters before this
		// one reject no runners, two strikes and two outs.
		if( 2 <= batterPos && batterPos <= 4 )
			return false;


		// 5회 이전에는 번트 안댐
		if (gameInfo.inning <= 5)
			return false;


		// Absolute gap, so leading and trailing are treated alike: a tie or a one- or two-run game
		// passes, and three or more rejects.
		int nScoreGap = ((gameInfo.homeScore - gameInfo.awayScore ));
		nScoreGap = Mathf.Abs (nScoreGap);

		if (nScoreGap >= 3)
			return false;


		// 투수와 타자 능력치 비교
		if ( gameMgr.defenseTeam.pitcher.playerBase.overall < gameMgr.attackTeam.curBatter.playerBase.overall)
			return false;

		// Reached only when every filter passed: runners on, fewer than two strikes and outs, not
		// orders 2–4, inning 6 or later, a gap of at most two, and a pitcher overall at least the
		// batter's.
		return true;
	}

	/// 현재 진행중인 스코어를 보았을때 번트를 해야하는 상황인가? - 묻어서 번트하는 것도 포함
	public bool CalcAIBuntPossible2( Player pitcher, Player batter )
	{
		// Any of three conditions turns this on and none turns it off. The overall-gap test reads
		// the defense team's current pitcher and the attack team's current batter, while the
		// pitcher and batter arguments only feed the contact and power lookups.
		bool bBuntPossible = false;

		// 타자와 투수의 힘 차이 ( 타석이 강한놈을 쳐서 번트가 나간다 )
		if (  gameMgr.defenseTeam.pitcher.playerBase.overall - gameMgr.attackTeam.curBatter.playerBase.overall >= 20 )
		{
			bBuntPossible = true;
		}

		// 투수가 좌완인지 우완인지에 따른 컨택
		float fContect = batter.playerStatus.GetStatus( pitcher.isLeftHand ? PlayerStatusType.B_Cont_LHP : PlayerStatusType.B_Cont_RHP );
		float fPower   = batter.playerStatus.GetStatus( PlayerStatusType.B_Power );

		// With maxStatusLimit 100, an average of 60 or less always allows a bunt, and one up to 80
		// allows it only from inning 6 with a gap of at most one and at least one runner on base.
		float fAverage = (fContect + fPower) * 0.5f;

		if( fAverage <= Singleton<GameGlobal>.Inst.maxStatusLimit * 0.6f )	// 60% 이하는 번트 가능으로 합시다
		{
			bBuntPossible = true;
		}
		else if( fAverage <= Singleton<GameGlobal>.Inst.maxStatusLimit * 0.8f )	// 80% 이하는 후반 접전일 때만
		{
			if( gameInfo.inning >= 6 )
			{
				int nGap = (( gameInfo.homeScore - gameInfo.awayScore ));
				nGap = Mathf.Abs(nGap);

				if( nGap <= 1 && playerMgr.GetRunnerCount() >= 1 )
				{
					bBuntPossible = true;
				}
			}
		}

		return bBuntPossible;
	}

	// 번트를 실제로 스윙할 것인지 계산 ( 스탯 + 상황 조건에 따라 ) 
	public bool CalcActiveBunt(Player pitcher, Player batter)
	{
		// 투수가 좌완인지 우완인지에 따른 컨택
		float contect = batter.playerStatus.GetStatus( pitcher.isLeftHand ? PlayerStatusType.B_Cont_LHP : PlayerStatusType.B_Cont_RHP );

		// Power and speed come from playerBase.GetStat, while contact comes from playerStatus, so
		// bonuses applied to one source may not appear in the other.
		float power = batter.playerBase.GetStat (PlayerAddStat.B_Power);
		float speed = batter.playerBase.GetStat (PlayerAddStat.B_Speed);

		// Rows are walked in table order. The first row that passes every filter settles the
		// result with one roll, and later rows are never consulted even when that roll fails.
		List<AIBuntConditionData> condition = AIBuntConditionTBL.GetData ();

		// Gap from the attacking team's side: positive means the batting team leads.
		int scoreGap 		= ((gameMgr.attackTeam == gameMgr.homeTeam)? (gameInfo.homeScore - gameInfo.awayScore) : (gameInfo.awayScore - gameInfo.homeScore));


		// A row applies while the current inning is at most its inning, contact lies within its
		// contectMin and contectMax, power is at most its power, speed is at least its speed, and
		// its situation matches.
		foreach (AIBuntConditionData data in condition) 
		{
			if( data.inning < gameInfo.inning )
				continue;

			if( data.contectMax < contect )
				continue;

			if( contect < data.contectMin )
				continue;

			if( data.power < power )
				continue;

			if( speed < data.speed )
				continue;

			// Gap class passed with the raw gap: 0 for a tie, 1 when leading, 2 when trailing. The
			// change checks below use the same encoding.
			int nTargetGap = 0;
			if (scoreGap != 0)
				nTargetGap = (0 < scoreGap) ? 1 : 2;

			if (!gameMgr.IsEqualSituation (data.situationID, nTargetGap, scoreGap))
				continue;
			
			// Position of the contact stat between the row's bounds, as given by Utility.Ratio.
			float ratio		= Utility.Ratio( data.contectMin, data.contectMax, contect );
			// Lerping with 1 − ratio inverts the mapping: a ratio of 0 yields tryMax and a ratio
			// of 1 yields tryMin, so weaker contact bunts more often.
			float successPer100 = Mathf.Lerp( data.tryMin, data.tryMax, 1-ratio );	// 컨택이 높을 수록 낮은 값을 얻는다 

			// The chance is passed without scaling, so tryMin and tryMax are read on the roll's
			// percentage scale.
			if( Utility.CheckRandomPer100 ( successPer100 ) == true )
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		// No matching row means no bunt.
		return false;
	}

	// 번트 하는 방향을 분할 1루 주자 2루 주자 가 있는지를 체크
	public BuntType CalcAIBuntLR()
	{
		// Bunt direction depends only on first and second base; the runner on third is not looked
		// at.
		bool bFirstRunner	= (playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_1B ) != null);
		bool bSecondRunner	= (playerMgr.GetPlayer( E_PLAYER_POSITION.ePP_RUNNER_2B ) != null);

		// Right only with runners on both first and second; every other layout, including empty
		// bases, gives Left.
		if( bFirstRunner && bSecondRunner )
		{
			return BuntType.Right;
		}

		return BuntType.Left;
	}

	/// <summary>
	/// The three bands are stacked on a 0–100 scale and releaseRate is scaled to match. Example:
	/// Best 10, Power 20 and Normal 50 make rate 0.05 Best, 0.25 Power, 0.7 Normal and 0.9 Fail.
	/// </summary>
	public PitchRelease CalcAIPitchRelease( float pitchControl, float releaseRate )
	{
		float fMaxBest		= Utility.CalcStatus (GlobalConstType.AIPitcherControl_MAX_BEST, GlobalConstType.AIPitcherControl_MIN_BEST, pitchControl);
		float fMaxPower		= Utility.CalcStatus (GlobalConstType.AIPitcherControl_MAX_POWER, GlobalConstType.AIPitcherControl_MIN_POWER, pitchControl);
		float fMaxNormal	= Utility.CalcStatus (GlobalConstType.AIPitcherControl_MAX_NORMAL, GlobalConstType.AIPitcherControl_MIN_NORMAL, pitchControl);

		float percent = (releaseRate * 100.0f);

		// If the three bands add up to 100 or more, Fail cannot occur for rates in [0, 1).
		if (percent < fMaxBest) return PitchRelease.Best;
		else if (percent < fMaxBest + fMaxPower) return PitchRelease.Power;
		else if (percent < fMaxBest + fMaxPower + fMaxNormal) return PitchRelease.Normal;

		return PitchRelease.Fail;
	}

	/// <summary>
	/// Gives the scatter radius around the aim point, used by both the AI and the user branches of
	/// CalcPitching.
	/// </summary>
	public float CalcAIPitcherControlWidth( int ballID, Player pitcher, PitchRelease pitchRelease )
	{
		float fControlStat = pitcher.playerStatus.GetPitchStat( ballID, PlayerStatPitcherPitch.Control );
		// The upper error is the Normal_Control_Miss rule scaled by 0.72 × 0.1 = 0.072;
		// Utility.CalcStatus then places the width between 0 and that by the pitch's control stat.
		float fMaxError		= GameRuleTBL.GetData( GameRuleData.Normal_Control_Miss ) * 0.72f * 0.1f;	// 보정값
		float fMinError		= 0.0f;
		float fControlWidth = Utility.CalcStatus( fMinError, fMaxError, fControlStat );

		// A Power release multiplies the width by PowerPitching_Miss, trading accuracy for power.
		if (pitchRelease == PitchRelease.Power) fControlWidth *= GameRuleTBL.GetData(GameRuleData.PowerPitching_Miss);

		return fControlWidth;
	}

	// 던질 곳을 선정
	public AIPitchSideType CalcAIPitcherThrowSideType()
	{
		// Chooses the inside or outside edge by count: the count selects a constant, and that
		// constant is the chance of Inside.
		int strike = gameInfo.strikeCount;
		int ball   = gameInfo.ballCount;


		// GlobalConstType.Max stands for "no count-specific entry". Counts without one, such as 0
		// strikes and 1 ball or 1 strike and 2 balls, fall through to AIPitchingInside_def.
		GlobalConstType constType = GlobalConstType.Max;

		if (strike == 0)
		{
			if (ball == 0)
			{
				constType = GlobalConstType.AIPitchingInside_First;
			}
			else if( ball == 2 )
			{
				constType = GlobalConstType.AIPitchingInside_0S2B;
			}
			else if (ball == 3)
			{
				constType = GlobalConstType.AIPitchingInside_0S3B;
			}
		}
		else if( strike == 1 )
		{
			if (ball == 3)
			{
				constType = GlobalConstType.AIPitchingInside_1S3B;
			}
		}
		else if( strike == 2 )
		{
			if (ball == 0)
			{
				constType = GlobalConstType.AIPitchingInside_2S0B;
			}
			else if (ball == 3)
			{
				constType = GlobalConstType.AIPitchingInside_2S3B;
			}
		}

		if (constType == GlobalConstType.Max)
			constType = GlobalConstType.AIPitchingInside_def;

		// A successful roll gives Inside, a failed one Outside.
		if (Utility.CheckRandomPer100(GlobalConstTBL.GetValue(constType)))
			return AIPitchSideType.Inside;

		return AIPitchSideType.Outside;
	}

	
	/// <summary>
	/// Picks a target inside one cell of a 3×3 grid over the strike zone, and near corners and
	/// edges nudges it across or inside that edge by up to fControlWidth. The grid is measured from
	/// the zone's lower-left corner and shifted back to zone coordinates at the end.
	/// </summary>
	public Vector3 CalcAIPitchingPositionByConner(PitchCourse selectedCourse, float fControlWidth, AIPitchSideType sideType)
	{
		float fzoneW = Utility.strikeZoneSize.width;
		float fzoneH = Utility.strikeZoneSize.height;
		float fzoneMinY = Utility.strikeZoneSize.yMin;

		// Cell column and row for each course, indexed by (int)selectedCourse, so the PitchCourse
		// order must match this array order and stay within 0–8. Row 2 is the top.
		Vector2[] v4SelectStart = {	 new Vector2(0f, 2f),	// left up
			new Vector2(1f, 2f),	// up
			new Vector2(2f, 2f),	// right up
			new Vector2(0f, 1f),	// left
			new Vector2(1f, 1f),	// center
			new Vector2(2f, 1f),	// right
			new Vector2(0f, 0f),	// left down
			new Vector2(1f, 0f),	// down
			new Vector2(2f, 0f)	// right down
		};
		// Example: width 0.6, height 0.9 and course Up give cells of 0.2 × 0.3, a start of (0.2,
		// 0.6) and an end of (0.4, 0.9).
		float fUnit_W = fzoneW / 3f;
		float fUnit_H = fzoneH / 3f;

		float fStart_X = fUnit_W * v4SelectStart [(int)selectedCourse].x;
		float fStart_Y = fUnit_H * v4SelectStart [(int)selectedCourse].y;
		float fEnd_X = fStart_X + fUnit_W;
		float fEnd_Y = fStart_Y + fUnit_H;

		// Every case overwrites both coordinates, so this default matters only for a course
		// outside the nine cases.
		Vector2 desPos = Vector2.zero;

		switch ( selectedCourse )
		{
		case PitchCourse.LeftUp:
			desPos = new Vector2 (fStart_X, fEnd_Y);

			// Corner cells first pick one of the two outer edges with a 50/50 roll: the side edge
			// or the top edge. Inside puts the point in a band of width fControlWidth beyond that
			// edge, and Outside puts it in the band just within the edge.
			if( Utility.CheckRandomPer100(50.0f ) )
			{
				if ( sideType == AIPitchSideType.Inside )
				{
					desPos.x = Random.Range (fStart_X - fControlWidth, fStart_X);
					desPos.y = Random.Range (fStart_Y, fEnd_Y);
				}
				else
				{
					desPos.x = Random.Range (fStart_X, fStart_X + fControlWidth);
					desPos.y = Random.Range (fStart_Y, fEnd_Y);
				}
			}
			else
			{
				// On the top edge Inside draws between the edge and fControlWidth above it, and
				// Outside draws between the edge and fControlWidth below it; x spans the whole
				// cell.
				if( sideType == AIPitchSideType.Inside )
				{
					desPos.x = Random.Range (fStart_X, fEnd_X);
					desPos.y = Random.Range (fEnd_Y + fControlWidth, fEnd_Y);
				}
				else
				{
					desPos.x = Random.Range (fStart_X, fEnd_X);
					desPos.y = Random.Range (fEnd_Y, fEnd_Y - fControlWidth);
				}
			}
			break;
		case PitchCourse.Up:

			// Edge cells have a single outer edge, so no 50/50 roll is made and only sideType
			// chooses beyond or within it.
			desPos = new Vector2 (fStart_X, fEnd_Y);

			if( sideType == AIPitchSideType.Inside )
			{
				desPos.x = Random.Range (fStart_X, fEnd_X);
				desPos.y = Random.Range (fEnd_Y + fControlWidth, fEnd_Y);
			}
			else
			{
				desPos.x = Random.Range (fStart_X, fEnd_X);
				desPos.y = Random.Range (fEnd_Y, fEnd_Y - fControlWidth);
			}

			break;
		case PitchCourse.RightUp:

			// The right column measures from fEnd_X, so Inside lies to the right of the zone and
			// Outside to the left of the edge.
			desPos = new Vector2 (fEnd_X, fEnd_Y);

			if( Utility.CheckRandomPer100(50.0f ) )
			{
				if ( sideType == AIPitchSideType.Inside )
				{
					desPos.x = Random.Range (fEnd_X, fEnd_X + fControlWidth);
					desPos.y = Random.Range (fStart_Y, fEnd_Y);
				}
				else
				{
					desPos.x = Random.Range (fEnd_X, fEnd_X - fControlWidth);
					desPos.y = Random.Range (fStart_Y, fEnd_Y);
				}
			}
			else
			{
				if( sideType == AIPitchSideType.Inside )
				{
					desPos.x = Random.Range (fStart_X, fEnd_X);
					desPos.y = Random.Range (fEnd_Y + fControlWidth, fEnd_Y);
				}
				else
				{
					desPos.x = Random.Range (fStart_X, fEnd_X);
					desPos.y = Random.Range (fEnd_Y, fEnd_Y - fControlWidth);
				}
			}
			break;
		case PitchCourse.Left:

			// The left cell uses its left edge fStart_X, and y spans the full cell height.
			desPos = new Vector2 (fStart_X, fStart_Y);

			if( sideType == AIPitchSideType.Inside )
			{
				desPos.x = Random.Range (fStart_X - fControlWidth, fStart_X);
				desPos.y = Random.Range (fStart_Y, fEnd_Y);
			}
			else
			{
				desPos.x = Random.Range (fStart_X, fStart_X + fControlWidth);
				desPos.y = Random.Range (fStart_Y, fEnd_Y);
			}

			break;
		case PitchCourse.Center:
			// The centre cell ignores both sideType and the control width and picks uniformly
			// anywhere in the middle cell.
			desPos.x = Random.Range (fStart_X, fEnd_X);
			desPos.y = Random.Range (fStart_Y, fEnd_Y);
			break;
		case PitchCourse.Right:

			desPos = new Vector2 (fEnd_X, fStart_Y);

			if( sideType == AIPitchSideType.Inside )
			{
				desPos.x = Random.Range (fEnd_X, fEnd_X + fControlWidth);
				desPos.y = Random.Range (fStart_Y, fEnd_Y);
			}
			else
			{
				desPos.x = Random.Range (fEnd_X, fEnd_X - fControlWidth);
				desPos.y = Random.Range (fStart_Y, fEnd_Y);
			}
			break;
		case PitchCourse.LeftDown:

			desPos = new Vector2 (fStart_X, fStart_Y);

			if( Utility.CheckRandomPer100(50.0f ) )
			{
				if ( sideType == AIPitchSideType.Inside )
				{
					desPos.x = Random.Range (fStart_X - fControlWidth, fStart_X);
					desPos.y = Random.Range (fStart_Y, fEnd_Y);
				}
				else
				{
					desPos.x = Random.Range (fStart_X, fStart_X + fControlWidth);
					desPos.y = Random.Range (fStart_Y, fEnd_Y);
				}
			}
			else
			{
				if( sideType == AIPitchSideType.Inside )
				{
					desPos.x = Random.Range (fStart_X, fEnd_X);
					desPos.y = Random.Range (fStart_Y - fControlWidth, fStart_Y);
				}
				else
				{
					desPos.x = Random.Range (fStart_X, fEnd_X);
					desPos.y = Random.Range (fStart_Y, fStart_Y + fControlWidth);
				}
			}
			break;
		case PitchCourse.Down:

			desPos = new Vector2 (fStart_X, fStart_Y);

			if( sideType == AIPitchSideType.Inside )
			{
				desPos.x = Random.Range (fStart_X, fEnd_X);
				desPos.y = Random.Range (fStart_Y - fControlWidth, fStart_Y);
			}
			else
			{
				desPos.x = Random.Range (fStart_X, fEnd_X);
				desPos.y = Random.Range (fStart_Y, fStart_Y + fControlWidth);
			}

			break;
		case PitchCourse.RightDown:

			// The bottom row measures its horizontal band from fStart_Y, with Inside below the
			// zone and Outside above the bottom edge.
			desPos = new Vector2 (fStart_X, fStart_Y);

			if( Utility.CheckRandomPer100(50.0f ) )
			{
				if ( sideType == AIPitchSideType.Inside )
				{
					desPos.x = Random.Range (fEnd_X, fEnd_X + fControlWidth);
					desPos.y = Random.Range (fStart_Y, fEnd_Y);
				}
				else
				{
					desPos.x = Random.Range (fEnd_X, fEnd_X - fControlWidth);
					desPos.y = Random.Range (fStart_Y, fEnd_Y);
				}
			}
			else
			{
				if( sideType == AIPitchSideType.Inside )
				{
					desPos.x = Random.Range (fStart_X, fEnd_X);
					desPos.y = Random.Range (fStart_Y - fControlWidth, fStart_Y);
				}
				else
				{
					desPos.x = Random.Range (fStart_X, fEnd_X);
					desPos.y = Random.Range (fStart_Y, fStart_Y + fControlWidth);
				}
			}
			break;
		}

		// Converts corner-relative coordinates to zone coordinates: the grid's left edge maps to
		// minus half the zone width and its bottom maps to the zone's yMin.
		desPos.x -= fzoneW / 2f;
		desPos.y += fzoneMinY;


		// A fixed z of −1; CalcPitching casts the result to Vector2, which drops it.
		Vector3 pos = new Vector3 (desPos.x, desPos.y, -1f);

		return pos;
	}

	// 볼속도
	public float CalcBallSpeed( Player pitcher, int ballID, float speedRate, bool bAI )
	{
		// Returns a flight time in seconds, not a speed. The ball data is looked up with the bAI
		// flag, and the pitcher stats use that record's uID instead of the ballID argument.
		BallData ballData = BallDataTBL.GetBallData (ballID, bAI);

		float speed = pitcher.playerStatus.GetPitchStat( ballData.uID, PlayerStatPitcherPitch.Speed );
		float controlStatus = pitcher.playerStatus.GetPitchStat( ballData.uID, PlayerStatPitcherPitch.Control );


		// The speed stat's place between the global min and max status limits chooses the top
		// speed between the ball's minSpeed and maxSpeed.
		float fRatio = Utility.Ratio (Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, speed);

		float fSpeedkmh = Mathf.Lerp (ballData.minSpeed, ballData.maxSpeed, fRatio);	// 스피드업 스탯이 적용된 공 스탯
		// Floor speed: the top speed minus the Gauge_Charging_Speed rule × 1000 scaled by control
		// over the max limit, so higher control widens the range that speedRate can move through.
		float fMinSpeedkmh = fSpeedkmh - (GameRuleTBL.GetData(GameRuleData.Gauge_Charging_Speed) * 1000.0f * (controlStatus / Singleton<GameGlobal>.Inst.maxStatusLimit));
		// speedRate 0 throws at the floor and 1 at the top. Example: top 140 and floor 130 with
		// speedRate 0.5 give 135 km/h.
		float fRealspeedkmh = Mathf.Lerp (fMinSpeedkmh, fSpeedkmh, speedRate);	// 화면에서 초기 게임에서 사용하는 스피드 스탯

		float fRealSpeedms = fRealspeedkmh / ballData.throwViewThrowRatio;	// 화면에서 초기 게임에서 사용하는 스피드 스탯

		// Dividing by 3.6 turns km/h into m/s, and distance over speed gives seconds. Example: 135
		// km/h with a view ratio of 1 is 37.5 m/s, so a distance of 18.44 takes about 0.49 s.
		float fDeltaSec = GameConfigTBL.GetData(GameConfigType.ThrowDistance) / (fRealSpeedms / 3.6f);

		return fDeltaSec;
	}

	public void CalcPitching( Player pitcher, bool bAI )
	{
		// With no chosen pitch the method returns before touching gameInfo, leaving the previous
		// pitch's values in place.
		if( gameInfo.pitchID < 1 )
			return;
		
		if( bAI )	// AI는 구질을 정해버리는 가능성이 있다
		{
			// A control stat of exactly 0 is treated as the pitcher lacking this pitch: an error
			// is logged, the release becomes Fail, and ballSpeedRate and releaseRate keep their
			// previous values.
			float fPitchControl = pitcher.playerStatus.GetPitchStat( gameInfo.pitchID, PlayerStatPitcherPitch.Control );

			if ( fPitchControl != 0)
			{
				// 현재 피처의 체력 비율 0 ~ 100 

				float maxStamina = pitcher.StaminaRate;

				// 텐션
				if (Utility.IsTense())
				{
					// Under tension the upper bound of the speed roll drops by an amount
					// Utility.CalcStatus derives from the Mental_Tension_Const rule (scaled by
					// 0.01) and the pitcher's spirit stat.
					maxStamina -= (Utility.CalcStatus(0, GameRuleTBL.GetData(GameRuleData.Mental_Tension_Const) * 0.01f, pitcher.playerStatus.GetStatus( PlayerStatusType.P_Spirit )));
				}
				
				// 투구 속도 - Stamina 수치에 따라 결정됨
				gameInfo.ballSpeedRate = Random.Range(0f, maxStamina);


				// 투구 타이밍
				gameInfo.releaseRate = Random.Range (0f, 1f);

				// The uniform releaseRate is fed to CalcAIPitchRelease, where control decides how
				// much of the 0–100 scale belongs to each release level.
				gameInfo.pitchRelease = CalcAIPitchRelease(fPitchControl, gameInfo.releaseRate);
			}
			else
			{
				// The Fail set here is later turned into a centre-of-zone pitch with the pitcher's
				// first pitch ID.
				Debug.LogErrorFormat("not exist pitch ID : {0}", gameInfo.pitchID);

				gameInfo.pitchRelease = PitchRelease.Fail;
			}
		
			// 투구 좌표

			PitchCourse course = pitcher.playerStatus.GetRandomPitchCourse();

			// 충분히 힘이 있는 팀이라면 가운데에 던지지 않는다 ( 홈팀은 타선일때 가운데 던질 수도 있다 )
			if( gameMgr.defenseTeam.isMyTeam == false && Utility.CheckRandomPer100(GlobalConstTBL.GetValue(GlobalConstType.CenterPitchingRatio)) == true )
				course = PitchCourse.Center;

			// This runs after the centre-pitch override above, which applies only when the defense
			// team is not the player's own. The width depends on the release just chosen, so Power
			// releases scatter more.
			float fPitchControlWidth = CalcAIPitcherControlWidth(gameInfo.pitchID, pitcher, gameInfo.pitchRelease);		// 실제로 존에서 얼마만큼의 폭에서 공을 던질 것인지

			// Centre pitches skip side selection, so this Inside default is never read for them.
			AIPitchSideType sideType = AIPitchSideType.Inside;

			// The count-based side can flip once: Inside turns Outside with a chance from the
			// STRIKE constants, and Outside turns Inside with a chance from the BALL constants,
			// both scaled by pitch control.
			if( course != PitchCourse.Center )
			{
				sideType = CalcAIPitcherThrowSideType();

				if( sideType == AIPitchSideType.Inside )
				{
					if( Utility.CheckRandomPer100( Utility.CalcStatus( GlobalConstType.AIPitchingInside_STRIKE_MAX, GlobalConstType.AIPitchingInside_STRIKE_MIN, fPitchControl) ) == true )
						sideType = AIPitchSideType.Outside;		// 스트라이크 투구는 인사이드가 적다
				}
				else
				{
					if( Utility.CheckRandomPer100( Utility.CalcStatus( GlobalConstType.AIPitchingInside_BALL_MAX, GlobalConstType.AIPitchingInside_BALL_MIN, fPitchControl) ) == true )
						sideType = AIPitchSideType.Inside;		// 볼 투구는 인사이드가 많다
				}
			}

			// The returned z is dropped here, so only x and y reach gameInfo.pitchPos.
			gameInfo.pitchPos = (Vector2)CalcAIPitchingPositionByConner(course, fPitchControlWidth, sideType);
		}
		else		// 실제 유져
		{
			// A user pitch scatters around the player's aim point gameInfo.pitchIndicatorPos by a
			// random point in a unit circle scaled by the control width.
			float fPitchControlWidth = CalcAIPitcherControlWidth(gameInfo.pitchID, pitcher, gameInfo.pitchRelease);

			Vector2 pitchWidth = Random.insideUnitCircle;

			// For a Power release whose width is below the PowerPitching_Miss_Min rule × 0.01, the
			// direction is kept but the distance is fixed at that minimum, so a powered pitch
			// always misses by at least that amount.
			if ( (gameInfo.pitchRelease == PitchRelease.Power) && (fPitchControlWidth < GameRuleTBL.GetData(GameRuleData.PowerPitching_Miss_Min) * 0.01f) )
			{
				pitchWidth = pitchWidth.normalized * GameRuleTBL.GetData(GameRuleData.PowerPitching_Miss_Min) * 0.01f;
			}
			else
			{
				pitchWidth *= fPitchControlWidth;
			}

			gameInfo.pitchPos = gameInfo.pitchIndicatorPos + pitchWidth;
			// The indicator is moved to where the ball landed, so the next aim starts from the
			// scattered position.
			gameInfo.pitchIndicatorPos = gameInfo.pitchPos;
		}

		// Applies to both branches: a failed release always goes to the zone centre as the
		// pitcher's first pitch.
		if (gameInfo.pitchRelease == PitchRelease.Fail)
		{
			gameInfo.pitchPos = (Vector2)Utility.strikeZoneCenter;
			gameInfo.pitchID  = pitcher.playerStatus.GetFirstPitchID();
		}

		// 강제로 구종 / 스윙등을 변경
		if( gameMgr.gameForce.isActive )
		{
			// Forced play can override the release; Max is mapped to Best so a real release value
			// is always stored.
			if( gameMgr.gameForce.pitchForce.isForceRelease )
			{
				gameInfo.pitchRelease = gameMgr.gameForce.pitchForce.pitchRelease;

				if( gameInfo.pitchRelease == PitchRelease.Max )
					gameInfo.pitchRelease = PitchRelease.Best;
			}

			if( gameMgr.gameForce.pitchForce.isForcePitch )
			{
				// A forced pitch type the pitcher lacks (ID 0 or below) falls back to the first
				// pitch, and the forced position overrides both the target and the indicator.
				gameInfo.pitchID = pitcher.playerStatus.GetPitchID( gameMgr.gameForce.pitchForce.pitchType );
				if( gameInfo.pitchID <= 0 )
					gameInfo.pitchID = pitcher.playerStatus.GetFirstPitchID();

				gameInfo.pitchPos = gameMgr.gameForce.pitchForce.pitchPosition;
				gameInfo.pitchIndicatorPos = gameMgr.gameForce.pitchForce.pitchPosition;
			}
		}

		// Movement and flight time are computed last, so they use the final pitch ID after any
		// Fail or forced substitution.
		float movement		= pitcher.playerStatus.GetPitchStat (gameInfo.pitchID, PlayerStatPitcherPitch.Movement);

		gameInfo.ballMovement	= Utility.Ratio (Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, movement);
		// gameInfo.ballSpeed receives CalcBallSpeed's result, which is a flight time in seconds.
		gameInfo.ballSpeed = CalcBallSpeed(pitcher, gameInfo.pitchID, gameInfo.ballSpeedRate, bAI);
	}


	// 견제할 1루 주자가 있는지 -> 대상 주자 발견
	public BaseType FindRunnerHoldTarget(out Player runner)
	{
		// 카운터 최대 상태일때엔 견제 불가
		if( gameInfo.outCount == 2 && gameInfo.strikeCount == 2 && gameInfo.ballCount == 3 )
		{
			// With two outs and a full count no pickoff target is returned, and runner is set to
			// null.
			runner = null;
			return BaseType.Max;
		}

		Player run1B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
		Player run2B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
		Player run3B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

		// A runner on second is the target only when third is empty. When second and third are
		// both occupied, no target is returned even with first occupied, because the first-base
		// check sits in the else branch. A lone runner on third is never chosen.
		if (run2B != null) {
			if (run3B == null) {
				runner = run2B;
				return BaseType.Base_2;
			}
		}
		else if ( run1B != null ) {
			runner = run1B;
			return BaseType.Base_1;
		}

		// Every path assigns runner, as the out parameter requires; it is null whenever
		// BaseType.Max is returned.
		runner = null;
		return BaseType.Max;
	}

	public bool CalcExecuteAIRunnerHold(Player runner)
	{
		// The runner's speed stat sets where the pickoff chance falls between that base's MAX and
		// MIN constants.
		float speed = runner.playerStatus.GetStatus (PlayerStatusType.C_Speed);

		float maxHold = 0;
		float minHold = 0;

		// A role other than the three base runners leaves both bounds at 0.
		if (runner.playerRole == E_PLAYER_POSITION.ePP_RUNNER_1B) {
			maxHold = GlobalConstTBL.GetValue (GlobalConstType.AI_1BRunner_Hold_PROTAGE_MAX);
			minHold = GlobalConstTBL.GetValue (GlobalConstType.AI_1BRunner_Hold_PROTAGE_MIN);
		} else if (runner.playerRole == E_PLAYER_POSITION.ePP_RUNNER_2B ) {
			maxHold = GlobalConstTBL.GetValue (GlobalConstType.AI_2BRunner_Hold_PROTAGE_MAX);
			minHold = GlobalConstTBL.GetValue (GlobalConstType.AI_2BRunner_Hold_PROTAGE_MIN);
		} else if( runner.playerRole == E_PLAYER_POSITION.ePP_RUNNER_3B ) {
			maxHold = GlobalConstTBL.GetValue (GlobalConstType.AI_3BRunner_Hold_PROTAGE_MAX);
			minHold = GlobalConstTBL.GetValue (GlobalConstType.AI_3BRunner_Hold_PROTAGE_MIN);
		}

		float holdRatio = Utility.CalcStatus (maxHold, minHold, speed);

		if ( Utility.CheckRandomPer100 (holdRatio) )
		{
			return true;
		}

		return false;
	}


	// 견제 대상을 찾아서 Query
	public BaseType CalcAIPitcherRunnerHold()
	{
		// Finds a target and then rolls for the throw. The && short-circuit keeps
		// CalcExecuteAIRunnerHold from running with a null runner when the target is BaseType.Max.
		Player runner 		= null;
		BaseType baseType 	= FindRunnerHoldTarget (out runner);

		if (baseType != BaseType.Max && 
			CalcExecuteAIRunnerHold (runner) == true )
		{
			return baseType;
		}

		return BaseType.Max;
	}


	// 주루플레이 도루
	public void CalcRunnerSteal()
	{
		// Runners are checked from the lead runner back: a runner tries only when the base ahead
		// is empty or its runner has decided to steal. Results are reported through
		// SetStealToggle, and nothing is returned.
		Player playerR1B 	= gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
		Player playerR2B 	= gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
		Player playerR3B 	= gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

		bool bSteal1st		= false;
		bool bSteal2nd		= false;
		bool bSteal3rd		= false;

		// The assignment inside the if stores the decision so the trailing runner can read it.
		if (playerR3B != null) {
			if (bSteal3rd = StealAICheck (E_PLAYER_POSITION.ePP_RUNNER_3B)) {
				gameMgr.SetStealToggle (E_PLAYER_POSITION.ePP_RUNNER_3B, true);
			}
		}

		if (playerR2B != null) {
			// Example: with runners on first and second, if the second-base runner declines, the
			// first-base runner is never checked.
			if ( playerR3B == null || bSteal3rd ) {
				if (bSteal2nd = StealAICheck (E_PLAYER_POSITION.ePP_RUNNER_2B)) {
					gameMgr.SetStealToggle (E_PLAYER_POSITION.ePP_RUNNER_2B, true);
				}
			}
		}

		if (playerR1B != null) {
			if( playerR2B == null || bSteal2nd ) {
				if (bSteal1st = StealAICheck (E_PLAYER_POSITION.ePP_RUNNER_1B)) {
					gameMgr.SetStealToggle (E_PLAYER_POSITION.ePP_RUNNER_1B, true);
				}
			}
		}
	}

	private bool StealAICheck( E_PLAYER_POSITION position )
	{
		// Estimates a race between the runner and the defense and classifies it, then uses that
		// class with the situation tables to look up a steal chance.
		PlayerAIAttack runner = gameMgr.playerMgr.runnerMgr.GetRunner(position);
		if( runner == null )
			return false;

		int bResult = 1;	// 성공 예측

		// Runner's expected time from the current position to the base after currentBase.
		float fExpectedRunTime = gameMgr.playerMgr.runnerMgr.GetExpectedRunTime( runner, 
			runner.m_Player.GetPosition (), 
			Match.Utility.GetBasePos( runner.currentBase+1 ), 
			false, false );


		// The defense time starts with the length of the pitcher's throw animation.
		float fExpectHoldThrowingTime = Match.Utility.GetPlayerAnimationPlayTime ( E_PLAYER_POSITION.ePP_P, "P_throw_1" );	// 견제 송구

		float fBallspeedTime = 0.0f;
		Player pPitcher = gameMgr.playerMgr.pitcher;
		if (pPitcher != null)
		{
			int ballID = pPitcher.playerStatus.GetFirstPitchID();
			// Flight time of the pitcher's first pitch at the current ballSpeedRate, padded by
			// 10%.
			fExpectHoldThrowingTime += CalcBallSpeed (pPitcher, ballID, gameInfo.ballSpeedRate, true) * 1.1f;
		}


		float fExpecteCatchingTime = 0.0f;
		// The variable is reused for the catcher. The catcher's throw goes to the base after
		// startBase and adds the default tag timing.
		pPitcher = gameMgr.playerMgr.GetPlayer ( E_PLAYER_POSITION.ePP_C );
		if (pPitcher != null) 
		{
			fExpecteCatchingTime = Match.Utility.GetExpectedThrowTime (pPitcher.GetFootStepPos_YZero(), Match.Utility.GetBasePos(runner.startBase+1), pPitcher.aiDefense.fThrowSpeed, -1.0f);
			fExpecteCatchingTime += DefenseConst_No_TBL.Default_Tag_Timing;
		}


		float fGlobalTime = AIRunnerConstTBL.GetData( AIRunnerConstType.STEAL_SUCCESS_PROTAGE );
		// Runner margin: a negative value means the runner arrives before the defense can tag.
		float fExpectRest = fExpectedRunTime - (fExpectHoldThrowingTime + fExpecteCatchingTime);

		// Example: margin constant 0.2, run time 3.0 and defense time 3.3 give −0.3, class 1
		// (runner clearly ahead); results within ±0.2 are class 0 and later arrivals are class 2.
		if( fExpectRest <= -fGlobalTime )
			bResult = 1;
		else if( -fGlobalTime < fExpectRest && fExpectRest < fGlobalTime )
			bResult = 0;
		else
			bResult = 2;



		int nCaseType = 0;

		// Gap from the runner's team side, encoded as 0 tied, 1 leading, 2 trailing.
		int nScoreGap 		= ((runner.m_Player.isHomeTeam)? (gameMgr.gameInfo.homeScore - gameMgr.gameInfo.awayScore) : (gameMgr.gameInfo.awayScore - gameMgr.gameInfo.homeScore ));
		if (nScoreGap != 0)
			nCaseType = (0 < nScoreGap) ? 1 : 2;

		// With two outs and a full count the case, gap and race class are all set to −1, so the
		// tables' rows for that special situation are selected.
		if (gameInfo.outCount == 2 && gameInfo.ballCount == 3 && gameInfo.strikeCount == 2)
		{
			nCaseType = -1;
			nScoreGap = -1;
			bResult = -1;
		}

		// No matching situation row, or no steal row for this base, class and situation, means no
		// steal.
		var r_situationTbl = AISituationTBL.GetData (playerMgr.runnerMgr.GetBaseRunnerState (), gameInfo.outCount, gameInfo.ballCount, gameInfo.strikeCount, nCaseType, nScoreGap);

		if (r_situationTbl != null)
		{
			var r_stealTbl = AIRunnerConditionTBL.GetData (runner.startBase, bResult, r_situationTbl.id);

			if (r_stealTbl != null) {
				// The runner's speed places the chance between stealTryMin and stealTryMax.
				float fValue			= Match.Utility.Ratio (Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, runner.m_Player.playerStatus.GetStatus( PlayerStatusType.C_Speed ));
				float fSuccessPercent	= Mathf.Lerp (r_stealTbl.stealTryMin,r_stealTbl.stealTryMax, fValue);

				// Scaled by 100 before the roll, so the steal table stores fractions.
				bool bSteal = Utility.CheckRandomPer100( fSuccessPercent * 100 );
				return bSteal;
			}
		}

		return false;
	}

	// 2루주자
	private bool StealAICheck2NDRunner(float fRunnerSpeed )
	{
		return false;
	}

	// 1루주자
	private bool StealAICheck1STRunner(float fRunnerSpeed )
	{
		return false;
	}

	// 구역 밖의 타구를 만들어냄 - 상하 타구각
	public float CalcContactZoneOutLHHitAngle( int hitParamID, Vector3 hitPos, float battingEye, float contact, float ratio )
	{
		// Vertical launch angle. AI batters, or any batter under auto-tracking, draw randomly
		// between two contact-scaled bounds, each shifted by a fixed config offset; manual hits
		// start from the aim ratio.
		float angle = 0.0f;

		if (gameMgr.isAutoTracking || gameMgr.attackTeam.isAI)
		{
			float contectDegreeMax	= Utility.CalcStatus( GameConfigType.Hit_Zone_Contect_Degree_H_Min, GameConfigType.Hit_Zone_Contect_Degree_H_Max, contact) +
				GameConfigTBL.GetData(GameConfigType.Hit_Zone_Contect_Degree_Ran_H);

			float contectDegreeMin  = Utility.CalcStatus( GameConfigType.Hit_Zone_Contect_Degree_L_Min, GameConfigType.Hit_Zone_Contect_Degree_L_Max, contact) +
				GameConfigTBL.GetData(GameConfigType.Hit_Zone_Contect_Degree_Ran_L);

			angle = Random.Range(contectDegreeMin,contectDegreeMax);
		}
		else 
		{
			// 타구 각도
			if (ratio < 0){
				// A negative ratio moves from the Mid angle toward Min by its magnitude, and a
				// positive one moves toward Max; Mathf.Lerp clamps, so ratios beyond ±1 give Min
				// or Max.
				angle = Mathf.Lerp (GameConfigTBL.GetData(GameConfigType.Hit_Positon_LH_Degree_Mid), GameConfigTBL.GetData(GameConfigType.Hit_Positon_LH_Degree_Min), -(ratio));
			}else {
				angle = Mathf.Lerp (GameConfigTBL.GetData(GameConfigType.Hit_Positon_LH_Degree_Mid), GameConfigTBL.GetData(GameConfigType.Hit_Positon_LH_Degree_Max), ratio);
			}

			float contectDegree = 0.0f;
			// The manual hit loses a random amount between two contact-scaled limits, each derived
			// from the angle divided by a config constant.
			float maxContectDegree  = Utility.CalcStatus(angle / GameConfigTBL.GetData(GameConfigType.Hit_Manual_Contect_Degree_LH_Max), 0, contact);
			float minContectDegree  = Utility.CalcStatus(angle / GameConfigTBL.GetData(GameConfigType.Hit_Manual_Contect_Degree_LH_Min), 0, contact);

			contectDegree = Random.Range (minContectDegree, maxContectDegree);
			angle -= contectDegree;
		}

		float eyeCorrect = 0.0f;

		// The batting-eye bonus applies only when the angle lies strictly inside the config
		// window. Example: eye 60 with a correction divisor of 20 adds 3.
		if( GameConfigTBL.GetData(GameConfigType.Hit_Zone_BattingEye_Degree_LH_Min) < angle && angle < GameConfigTBL.GetData(GameConfigType.Hit_Zone_BattingEye_Degree_LH_Max) )
			eyeCorrect = battingEye / GameConfigTBL.GetData(GameConfigType.Hit_Zone_BattingEye_Degree_LH_Correct);

		angle += eyeCorrect;

		return angle;
	}

	// 구역 밖의 타구를 만들어냄 - 좌우 타구각
	public float CalcContactZoneOutLRHitAngle( int hitParamID, Vector3 hitPos, float hitTiming, float contact, float ratio, bool isLeftHand )
	{
		// Horizontal spray angle. It uses the same ratio-to-angle mapping as the vertical one,
		// then subtracts a contact-scaled random reduction whose constants depend on AI or
		// auto-tracking versus manual play.
		float angle = 0.0f;

		// 타구 각도
		if (ratio < 0){
			angle = Mathf.Lerp (GameConfigTBL.GetData(GameConfigType.Hit_Positon_LR_Degree_Mid), GameConfigTBL.GetData(GameConfigType.Hit_Positon_LR_Degree_Min), -(ratio));
		}else {
			angle = Mathf.Lerp (GameConfigTBL.GetData(GameConfigType.Hit_Positon_LR_Degree_Mid), GameConfigTBL.GetData(GameConfigType.Hit_Positon_LR_Degree_Max), ratio);
		}

		float contectDegree = 0.0f;

		if (gameMgr.isAutoTracking || gameMgr.attackTeam.isAI)
		{
			float maxContectDegree  = Utility.CalcStatus(angle / GameConfigTBL.GetData(GameConfigType.Hit_Zone_Contect_Degree_LR_Max), 0, contact);
			float minContectDegree  = Utility.CalcStatus(angle / GameConfigTBL.GetData(GameConfigType.Hit_Zone_Contect_Degree_LR_Min), 0, contact);

			contectDegree = Random.Range (minContectDegree, maxContectDegree);
		}
		else
		{
			float maxContectDegree  = Utility.CalcStatus(angle / GameConfigTBL.GetData(GameConfigType.Hit_Manual_Contect_Degree_LR_Max), 0, contact);
			float minContectDegree  = Utility.CalcStatus(angle / GameConfigTBL.GetData(GameConfigType.Hit_Manual_Contect_Degree_LR_Min), 0, contact);

			contectDegree = Random.Range (minContectDegree, maxContectDegree);
		}

		angle -= contectDegree;

		float hitTimingCorrect = 0.0f;
		bool isLeftBatter = isLeftHand;
		// Timing error bends the angle: positive hitTiming uses the Slow constant, and zero or
		// negative uses Fast. The sign is flipped for left-handed batters, so the same timing
		// error pulls the ball to the opposite side.
		if (isLeftBatter) {
			if (0 < hitTiming) {
				hitTimingCorrect = Mathf.Abs (hitTiming) * -GameConfigTBL.GetData(GameConfigType.Hit_Timing_Degree_Slow_Max);
			} else {
				hitTimingCorrect = Mathf.Abs (hitTiming) * -GameConfigTBL.GetData(GameConfigType.Hit_Timing_Degree_Fast_Max);
			}
		} else {
			if (0 < hitTiming) {
				hitTimingCorrect = Mathf.Abs (hitTiming) * GameConfigTBL.GetData(GameConfigType.Hit_Timing_Degree_Slow_Max);
			} else {
				hitTimingCorrect = Mathf.Abs (hitTiming) * GameConfigTBL.GetData(GameConfigType.Hit_Timing_Degree_Fast_Max);
			}
		}

		// Example: a right-handed batter with hitTiming 0.5 and Slow_Max 20 gains +10, while a
		// left-handed batter gets −10.
		angle += hitTimingCorrect;

		return angle;
	}

	public float CalcHitPower( int hitParamID, float pitchPower, float hitPower, Vector3 hitPos, float contact )
	{
		// A faster-thrown ball (higher ballSpeedRate) adds more, lerped between the pitcher-speed
		// config values.
		float hitPowerPitcherSpeed = Mathf.Lerp( GameConfigTBL.GetData( GameConfigType.Hit_Pitcher_Speed_Min ), GameConfigTBL.GetData( GameConfigType.Hit_Pitcher_Speed_Max ), gameInfo.ballSpeedRate );

		// Pitch power above Variable2 reduces the hit power and below it increases it. Example:
		// Variable1 5, Variable2 50, Variable3 10 and pitch power 70 subtract 10.
		float ballSpeedControlCorrect = GameConfigTBL.GetData(GameConfigType.Hit_Pitcher_Power_Variable1)
			* ((pitchPower - GameConfigTBL.GetData(GameConfigType.Hit_Pitcher_Power_Variable2)) / GameConfigTBL.GetData(GameConfigType.Hit_Pitcher_Power_Variable3));
		// The result is hitPower plus the speed bonus minus the power correction, with no
		// clamping.
		float hitPowerSpeedCorrection = hitPower + hitPowerPitcherSpeed - ballSpeedControlCorrect;

		return hitPowerSpeedCorrection;
	}

	public bool HitPenalty(PlayerPitchStat pitchStat, Vector2 splineZeroPos, float batterForce , float battingEye, out float penaltyPower, out float penaltyLHValue, out float penaltyLRValue)
	{
		// Out-of-zone distance per axis, measured as in CalcAISwing; negative values mean inside
		// the zone on that axis.
		float xRangeOut = Mathf.Abs (splineZeroPos.x - Utility.strikeZoneCenter.x) - Utility.strikeZoneSize.width * 0.5f;
		float yRangeOut = Mathf.Abs (splineZeroPos.y - Utility.strikeZoneCenter.y) - Utility.strikeZoneSize.height * 0.5f;
		float maxRange = Mathf.Max (xRangeOut, yRangeOut);


		// A release outside the four cases keeps the factor at 1.0.
		float fPitchResultPer = 1.0f;
		switch ( gameInfo.pitchRelease )
		{
		case PitchRelease.Best:		fPitchResultPer = GameConfigTBL.GetData(GameConfigType.Pitching_Control_Best) ;		break;
		case PitchRelease.Power:	fPitchResultPer = GameConfigTBL.GetData(GameConfigType.Pitching_Control_Power) ;	break;
		case PitchRelease.Normal:	fPitchResultPer = GameConfigTBL.GetData(GameConfigType.Pitching_Control_Normal) ;	break;
		case PitchRelease.Fail:		fPitchResultPer = GameConfigTBL.GetData(GameConfigType.Pitching_Control_Fail) ;		break;
		}

		// The base power penalty is the pitch's power as a fraction of maxStatusLimit, scaled by
		// the release factor.
		penaltyPower = (pitchStat.power / Singleton<GameGlobal>.Inst.maxStatusLimit) * fPitchResultPer;

		float penaltyPowerRatio = 0f;
		// Same distance bands as the swing chance; the band's value removes that fraction of the
		// penalty, so a value of 1 cancels it.
		if ( maxRange < GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance1) ) {
			penaltyPowerRatio = GameConfigTBL.GetData( GameConfigType.PenaltyPower1 );
		} else if ( maxRange < GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance2) ) {
			penaltyPowerRatio = GameConfigTBL.GetData( GameConfigType.PenaltyPower2 );
		} else if ( maxRange < GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance3) ) {
			penaltyPowerRatio = GameConfigTBL.GetData( GameConfigType.PenaltyPower3 );
		} else if ( maxRange < GameConfigTBL.GetData(GameConfigType.StrikeZoneDistance4) ) {
			penaltyPowerRatio = GameConfigTBL.GetData( GameConfigType.PenaltyPower4 );
		} else {
			penaltyPowerRatio = GameConfigTBL.GetData( GameConfigType.PenaltyPower5 );
		}

		// Example: a base penalty of 0.6 with a band value of 0.25 leaves 0.45.
		penaltyPower = penaltyPower * (1f - penaltyPowerRatio);

		penaltyLHValue = 0f;
		penaltyLRValue = 0f;

		// Movement penalty: a constant times the share of movement missing from the maximum,
		// scaled by the release factor, so a pitch with top movement gives 0.
		float penaltyMoveRatio = GameConfigTBL.GetData(GameConfigType.PenaltyPowerConstMove) * (1f - (pitchStat.move / Singleton<GameGlobal>.Inst.maxStatusLimit)) * fPitchResultPer;

		// The sideways penalty applies only when the ball is outside the zone horizontally, and is
		// negative left of centre.
		if ( 0 < xRangeOut ) {
			if (splineZeroPos.x - Utility.strikeZoneCenter.x < 0) {
				penaltyLRValue = -penaltyMoveRatio;
			} else {
				penaltyLRValue = penaltyMoveRatio;
			}
		}

		// The vertical penalty is negative below centre and is additionally scaled by the batting
		// eye through the Ball_Penalty_Decreas_Eye constants.
		if ( 0 < yRangeOut ) {
			if (splineZeroPos.y - Utility.strikeZoneCenter.y < 0) {
				penaltyLHValue = -penaltyMoveRatio * Utility.CalcStatus(GameConfigType.Ball_Penalty_Decreas_Eye_Max, GameConfigType.Ball_Penalty_Decreas_Eye_Min, battingEye);
			} else {
				penaltyLHValue = penaltyMoveRatio * Utility.CalcStatus(GameConfigType.Ball_Penalty_Decreas_Eye_Max, GameConfigType.Ball_Penalty_Decreas_Eye_Min, battingEye);
			}
		}

		// Every path returns true; the results travel through the three out parameters.
		return true;
	}

	// checkPos가 ContactBox 안에 있나
	public bool CheckBoxInside( Vector2 checkPos, Vector2 boxCenterPos, float fBoxSize )
	{
		// Square test: the point must be within half the box size of the centre on both axes,
		// edges included. Example: size 0.2 accepts an offset of (0.1, −0.05) and rejects an x
		// offset of 0.11.
		float fSizeAdjust = (fBoxSize * 0.5f);

		float deltaPosY = checkPos.y - boxCenterPos.y;
		float deltaY = (deltaPosY > 0f)? deltaPosY : -deltaPosY;

		float deltaPosX =  checkPos.x - boxCenterPos.x;
		float deltaX = (deltaPosX > 0f)? deltaPosX : -deltaPosX;

		if( deltaX <= fSizeAdjust && deltaY <= fSizeAdjust)
			return true;

		return false;
	}

	// 데이터 테이블에 있는 Box안에 들어가는지 체크
	public bool CheckContactBoxExtInside( float contact, Vector2 HitPos, Vector2 centerPos )
	{
		// The contact stat's place between the status limits grows the box side from
		// ContactBoxExtMin to ContactBoxExtMax.
		float value			= Utility.Ratio (Singleton<GameGlobal>.Inst.minStatusLimit, Singleton<GameGlobal>.Inst.maxStatusLimit, contact);
		float distanceMax	= GameConfigTBL.GetData (GameConfigType.ContactBoxExtMax);
		float distanceMin	= GameConfigTBL.GetData (GameConfigType.ContactBoxExtMin);

		float distance = Mathf.Lerp (distanceMin, distanceMax, value);

		return CheckBoxInside( HitPos, centerPos, distance );
	}

	// 투수 교체 대상 인덱스 ( 없으면 -1 )
	public int CheckPitcherChange()
	{
		// Returns a slot in defenseTeam.pitchers, or −1. A real pitcher who has not yet thrown is
		// kept; a non-pitcher on the mound skips this guard.
		Player curPitcher = gameMgr.defenseTeam.pitcher;
		if( curPitcher.playerBase.isPitcher && curPitcher.playerBase.pitchCount < 1 )
			return -1;

		int pitcherIndex = curPitcher.playerBase.pitcherIndex;

		// Gap from the defending team's side: positive means the fielding team leads.
		int scoreGap = 0;
		if( gameMgr.defenseTeam == gameMgr.homeTeam )
			scoreGap = gameInfo.homeScore - gameInfo.awayScore;
		else
			scoreGap = gameInfo.awayScore - gameInfo.homeScore;

		Player runner1B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
		Player runner2B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
		Player runner3B = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

		bool bOn1B = (runner1B != null);
		bool bOn2B = (runner2B != null);
		bool bOn3B = (runner3B != null);

		List<AIPlayerChangeData> changeList = AIPlayerChangeConstTBL.GetData();

		Player nextPitcher = null;
		int nextIndex = -1;

		// Rows are scanned in table order and −1 in any field is a wildcard. The first row that
		// passes every filter ends the scan, whether or not a replacement is found for it.
		foreach( AIPlayerChangeData data in changeList )
		{
			// 게임 모드
			if( data.mode != -1 )
			{
				// Mode 1 rows apply only to local games and mode 2 rows only to network games.
				if( data.mode == 1 && !gameMgr.isLocalGame )
					continue;
				if( data.mode == 2 && !gameMgr.isNetworkGame )
					continue;
			}

			// 현재 투수의 보직
			if( data.position != -1 )
			{
				// Role codes: 13 for a non-pitcher on the mound, 10 for slots 0–4, 11 for slots
				// 5–9 and 12 for slot 10. A slot above 10 matches rows of any role.
				if( !curPitcher.playerBase.isPitcher )
				{
					if( data.position != 13 )
						continue;
				}
				else if( pitcherIndex < 5 )
				{
					if( data.position != 10 )
						continue;
				}
				else if( pitcherIndex < 10 )
				{
					if( data.position != 11 )
						continue;
				}
				else if( pitcherIndex == 10 && data.position != 12 )
				{
					continue;
				}
			}

			// Inning, outs, strikes and balls must equal the row exactly when the row sets them.
			if( data.inning != -1 && data.inning != gameInfo.inning )
				continue;
			if( data.outCount != -1 && data.outCount != gameInfo.outCount )
				continue;
			if( data.strikeCount != -1 && data.strikeCount != gameInfo.strikeCount )
				continue;
			if( data.ballCount != -1 && data.ballCount != gameInfo.ballCount )
				continue;

			// 주자 상황
			if( data.runnerState != -1 )
			{
				// Runner codes: 0 empty, 1 first only, 2 second only, 3 third only, 4 loaded, 5
				// first and second, 6 first and third, 7 second and third. Any other code matches
				// every layout.
				if( data.runnerState == 0 && (bOn1B || bOn2B || bOn3B) )
					continue;
				if( data.runnerState == 1 && (!bOn1B || bOn2B || bOn3B) )
					continue;
				if( data.runnerState == 2 && (bOn1B || !bOn2B || bOn3B) )
					continue;
				if( data.runnerState == 3 && (bOn1B || bOn2B || !bOn3B) )
					continue;
				if( data.runnerState == 4 && (!bOn1B || !bOn2B || !bOn3B) )
					continue;
				if( data.runnerState == 5 && (!bOn1B || !bOn2B || bOn3B) )
					continue;
				if( data.runnerState == 6 && (!bOn1B || bOn2B || !bOn3B) )
					continue;
				if( data.runnerState == 7 && (bOn1B || !bOn2B || !bOn3B) )
					continue;
			}

			// 점수 상황
			if( data.lead != -1 )
			{
				// Lead codes: 0 tied, 1 ahead, 2 behind.
				if( data.lead == 0 && scoreGap != 0 )
					continue;
				if( data.lead == 1 && scoreGap <= 0 )
					continue;
				if( data.lead == 2 && scoreGap >= 0 )
					continue;
			}

			// The row's scoreGap is a maximum absolute difference.
			if( data.scoreGap != -1 && data.scoreGap < Mathf.Abs(scoreGap) )
				continue;

			// 투수 기록
			if( data.hits != -1 && data.hits > GameRecorder.InningPitcherRecord().GetRecord(PitcherRecord.Type.PHit) )
				continue;
			// Record fields are minimums: the row applies only once the pitcher reaches them.
			// Hits, home runs, BSD and inning runs come from the current inning record, while runs
			// and outs come from the pitcher's game record.
			if( data.homerun != -1 && data.homerun > GameRecorder.InningPitcherRecord().GetRecord(PitcherRecord.Type.PHomerun) )
				continue;
			if( data.BSD != -1 && data.BSD > GameRecorder.InningPitcherRecord().BSD )
				continue;
			// Stamina is a ceiling: the row applies only when StaminaRate is at or below it.
			if( data.stamina != -1f && data.stamina < curPitcher.StaminaRate )
				continue;
			if( data.inningRuns != -1 && data.inningRuns > GameRecorder.InningPitcherRecord().GetRecord(PitcherRecord.Type.PRuns) )
				continue;
			if( data.runs != -1 && data.runs > curPitcher.recorder.GetRecord(PitcherRecord.Type.PRuns) )
				continue;
			if( data.outs != -1 && data.outs > curPitcher.recorder.GetRecord(PitcherRecord.Type.Outs) )
				continue;

			// 교체할 투수 선택
			for( int i = 0; i < 6; ++i )
			{
				// Up to six preferred types, 1-based, map to slots 5–10 (type 1 to slot 5, type 6
				// to slot 10). The first out-of-range type stops the search with no replacement.
				nextIndex = data.pitcherType[i] - 1 + 5;
				if( nextIndex < 5 || 10 < nextIndex )
				{
					nextPitcher = null;
					nextIndex = -1;
					break;
				}

				// A pitcher who cannot be changed in, or whose stamina is below the
				// ChangePitcherStamina rule, is skipped for the next preference.
				nextPitcher = gameMgr.defenseTeam.pitchers[nextIndex];
				if( !nextPitcher.isChangable || nextPitcher.StaminaRate < GameRuleTBL.GetData(GameRuleData.ChangePitcherStamina) )
				{
					nextPitcher = null;
					nextIndex = -1;
					continue;
				}

				break;
			}

			// Ends the scan at the first fully matching row.
			break;
		}

		return nextIndex;
	}

	// 올스타전 투수 교체 대상 인덱스 ( 없으면 -1 )
	public int CheckPitcherChange_AllStar()
	{
		// All-star rule: the current pitcher stays until stamina falls to the ChangePitcherStamina
		// threshold or he has recorded at least three outs.
		Player curPitcher = gameMgr.defenseTeam.pitcher;
		if( curPitcher.playerBase.isPitcher && curPitcher.playerBase.pitchCount < 1 )
			return -1;

		if( GameRuleTBL.GetData(GameRuleData.ChangePitcherStamina) < curPitcher.StaminaRate && curPitcher.pitcherRec.GetRecord(PitcherRecord.Type.Outs) < 3 )
			return -1;

		// Slot 10 is checked first and, in the ninth inning, returned when that pitcher is present
		// and changeable.
		Player nextPitcher = gameMgr.defenseTeam.pitchers[10];
		int nextIndex = -1;

		// 9회에는 마무리 투수
		if( gameInfo.inning == 9 && nextPitcher != null && nextPitcher.isChangable )
			return 10;

		// Otherwise the first changeable pitcher in slots 1–10 is chosen, so slot 10 can still be
		// picked in other innings; slot 0 is never chosen.
		for( int i = 0; i < 10; ++i )
		{
			nextPitcher = gameMgr.defenseTeam.pitchers[i + 1];
			if( nextPitcher == null || !nextPitcher.isChangable )
			{
				nextPitcher = null;
				nextIndex = -1;
			}
			else
			{
				nextIndex = i + 1;
				break;
			}
		}

		return nextIndex;
	}

	// 대타 교체 대상 인덱스 ( 없으면 -1 )
	public int CheckBatterChange()
	{
		// Returns a bench player's batterIndex, or −1. A batter with no recorded at-bats is not
		// replaced.
		Player pitcher = gameMgr.defenseTeam.pitcher;
		Player batter = gameMgr.attackTeam.curBatter;

		// The check uses BatterRecord.Type.Bat being zero.
		if( batter.recorder.GetRecord(BatterRecord.Type.Bat) == 0 )
			return -1;

		List<AIBatterChangeData> changeList = AIBatterChangeConstTBL.GetData();

		Player candidate = null;
		int changeIndex = -1;

		// Gap from the attacking team's side, encoded like CalcActiveBunt.
		int scoreGap = ((gameMgr.attackTeam == gameMgr.homeTeam)? (gameInfo.homeScore - gameInfo.awayScore) : (gameInfo.awayScore - gameInfo.homeScore));

		int nTargetGap = 0;
		if( scoreGap != 0 )
			nTargetGap = (0 < scoreGap) ? 1 : 2;

		foreach( AIBatterChangeData data in changeList )
		{
			// A row is skipped when its batter flag equals whether the current batter is a
			// pitcher.
			if( data.batter == batter.playerBase.isPitcher )
				continue;

			// The row's inning is a minimum.
			if( gameInfo.inning < data.inning )
				continue;

			// 무안타 조건
			if( data.hitCondition != -1 )
			{
				// Any hit code requires a hitless batter; code 1 also needs exactly 3 at-bats,
				// code 2 exactly 4, and code 3 at least 5.
				if( batter.recorder.batterRecord.HIT != 0 )
					continue;
				if( data.hitCondition == 1 && batter.recorder.batterRecord.AB != 3 )
					continue;
				if( data.hitCondition == 2 && batter.recorder.batterRecord.AB != 4 )
					continue;
				if( data.hitCondition == 3 && batter.recorder.batterRecord.AB < 5 )
					continue;
			}

			if( !gameMgr.IsEqualSituation( data.situationID, nTargetGap, scoreGap ) )
				continue;

			PlayerPosition position = batter.batterPos;

			for( int i = 0; i < 6; ++i )
			{
				// Bench slots 9 to 14 are scanned.
				candidate = gameMgr.attackTeam.batters[9 + i];
				if( candidate == null || !candidate.isChangable )
					continue;

				// With positionMatching on, a candidate whose stat at the batter's position is
				// below minStatusLimit is skipped.
				if( data.positionMatching && candidate.playerBase.GetPositionStat(position) < Singleton<GameGlobal>.Inst.minStatusLimit )
					continue;

				// statType −1 takes the first eligible candidate.
				if( data.statType == -1 )
				{
					changeIndex = candidate.playerBase.batterIndex;
					break;
				}

				if( data.statType == 0 )
				{
					// statType 0 compares contact against this pitcher's hand and statType 1
					// compares power. batter is replaced by each better candidate, so the last
					// pick is the strongest bench player who beats the starter, and any other
					// statType never picks.
					PlayerStatusType contactType = pitcher.isLeftHand ? PlayerStatusType.B_Cont_LHP : PlayerStatusType.B_Cont_RHP;
					if( batter.playerStatus.GetStatus(contactType) < candidate.playerStatus.GetStatus(contactType) )
					{
						changeIndex = candidate.playerBase.batterIndex;
						batter = candidate;
					}
				}
				else if( data.statType == 1 )
				{
					if( batter.playerStatus.GetStatus(PlayerStatusType.B_Power) < candidate.playerStatus.GetStatus(PlayerStatusType.B_Power) )
					{
						changeIndex = candidate.playerBase.batterIndex;
						batter = candidate;
					}
				}
			}

			// The first row that produces a pick ends the search.
			if( changeIndex != -1 )
				break;
		}

		return changeIndex;
	}

	// 대주자 교체 대상 인덱스 ( 없으면 -1 )
	public int CheckRunnerChange(out Player runner)
	{
		// runner starts null and stays null when −1 is returned with no row matching.
		runner = null;

		Player runner1B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B);
		Player runner2B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B);
		Player runner3B = playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B);

		// Returns −1 immediately when the bases are empty.
		if( runner1B == null && runner2B == null && runner3B == null )
			return -1;

		List<AIRunnerChangeData> changeList = AIRunnerChangeConstTBL.GetData();

		Player candidate = null;
		int changeIndex = -1;

		int scoreGap = ((gameMgr.attackTeam == gameMgr.homeTeam)? (gameInfo.homeScore - gameInfo.awayScore) : (gameInfo.awayScore - gameInfo.homeScore));

		int nTargetGap = 0;
		if( scoreGap != 0 )
			nTargetGap = (0 < scoreGap) ? 1 : 2;

		// The row's inning is a minimum, and its runnerBase must name an occupied base.
		foreach( AIRunnerChangeData data in changeList )
		{
			if( gameInfo.inning < data.inning )
				continue;

			if( data.runnerBase == 1 && runner1B == null )
				continue;
			if( data.runnerBase == 2 && runner2B == null )
				continue;
			if( data.runnerBase == 3 && runner3B == null )
				continue;

			if( !gameMgr.IsEqualSituation( data.situationID, nTargetGap, scoreGap ) )
				continue;

			// A runnerBase outside 1–3 leaves runner as it was, possibly from an earlier row.
			if( data.runnerBase == 1 )
				runner = runner1B;
			else if( data.runnerBase == 2 )
				runner = runner2B;
			else if( data.runnerBase == 3 )
				runner = runner3B;

			if( runner == null )
				continue;

			PlayerPosition position = runner.batterPos;

			for( int i = 0; i < 6; ++i )
			{
				// Bench slots 9 to 14, filtered like the pinch-hitter search.
				candidate = gameMgr.attackTeam.batters[9 + i];
				if( candidate == null || !candidate.isChangable )
					continue;

				if( data.positionMatching && candidate.playerBase.GetPositionStat(position) < Singleton<GameGlobal>.Inst.minStatusLimit )
					continue;

				if( data.statType == -1 )
				{
					changeIndex = candidate.playerBase.batterIndex;
					break;
				}

				if( data.statType == 1 )
				{
					// With statType 1, runner is replaced by each faster candidate, so the out
					// parameter ends up holding the chosen substitute; with −1 it still holds the
					// runner on base.
					if( runner.playerStatus.GetStatus(PlayerStatusType.C_Speed) < candidate.playerStatus.GetStatus(PlayerStatusType.C_Speed) )
					{
						changeIndex = candidate.playerBase.batterIndex;
						runner = candidate;
					}
				}
			}

			if( changeIndex != -1 )
				break;
		}

		return changeIndex;
	}

	// 수비수 교체 대상 인덱스 ( 없으면 -1 )
	public int CheckDefenderChange(out PlayerPosition position)
	{
		// Returns a bench player's batterIndex for the fielding team, or −1. position reports the
		// batting position of the last defender examined.
		List<AIDefenseChangeData> changeList = AIDefenseChangeConstTBL.GetData();

		position = PlayerPosition.Max;

		Player candidate = null;
		int changeIndex = -1;

		// Gap from the defending team's side.
		int scoreGap = ((gameMgr.defenseTeam == gameMgr.homeTeam)? (gameInfo.homeScore - gameInfo.awayScore) : (gameInfo.awayScore - gameInfo.homeScore));

		int nTargetGap = 0;
		if( scoreGap != 0 )
			nTargetGap = (0 < scoreGap) ? 1 : 2;

		foreach( AIDefenseChangeData data in changeList )
		{
			if( gameInfo.inning < data.inning )
				continue;

			if( !gameMgr.IsEqualSituation( data.situationID, nTargetGap, scoreGap ) )
				continue;

			Player defender = null;
			// Only the eight field positions from catcher to right field are looked up; any other
			// row position leaves defender null, and the row is skipped.
			switch( (PlayerPosition)data.position )
			{
			case PlayerPosition.C:
			case PlayerPosition.FB:
			case PlayerPosition.SB:
			case PlayerPosition.TB:
			case PlayerPosition.SS:
			case PlayerPosition.LF:
			case PlayerPosition.CF:
			case PlayerPosition.RF:
				defender = gameMgr.defenseTeam.defender[(PlayerPosition)data.position];
				break;
			}

			// A defender without a recorded at-bat is not replaced.
			if( defender == null || defender.recorder.GetRecord(BatterRecord.Type.Bat) == 0 )
				continue;

			// position is set before a candidate is found, so it can be left from a row that
			// produced no pick.
			position = defender.batterPos;

			for( int i = 0; i < 6; ++i )
			{
				// Bench slots 9 to 14 of the defense team. statType 1 keeps the candidate with the
				// best defense stat above the current one.
				candidate = gameMgr.defenseTeam.batters[9 + i];
				if( candidate == null || !candidate.isChangable )
					continue;

				if( data.positionMatching && candidate.playerBase.GetPositionStat(position) < Singleton<GameGlobal>.Inst.minStatusLimit )
					continue;

				if( data.statType == -1 )
				{
					changeIndex = candidate.playerBase.batterIndex;
					break;
				}

				if( data.statType == 1 )
				{
					// defender is replaced by each better candidate, so later ones must beat the
					// best so far.
					if( defender.playerStatus.GetStatus(PlayerStatusType.C_Defense) < candidate.playerStatus.GetStatus(PlayerStatusType.C_Defense) )
					{
						changeIndex = candidate.playerBase.batterIndex;
						defender = candidate;
					}
				}
			}

			// The first row that produces a pick ends the search.
			if( changeIndex != -1 )
				break;
		}

		return changeIndex;
	}

	/// <summary>
	/// Sets a lead for each base's runner first, then reads the lead distances back, so the message
	/// carries this call's values.
	/// </summary>
	public void CalcRunnerLead () {
		// Bases 1 to 3; CalcRunnerLeadDistance returns early for an empty base, leaving that
		// base's distance at 0.
		for ( int i = 1; i < 4; ++ i ) {
			CalcRunnerLeadDistance( i );
		}

		float distance1B = 0f;
		float distance2B = 0f;
		float distance3B = 0f;

		PlayerAIAttack r_runner = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_1B);
		if (r_runner != null) {
			distance1B = r_runner.leadEndPosition;
		}

		r_runner = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_2B);
		if (r_runner != null) {
			distance2B = r_runner.leadEndPosition;
		}

		r_runner = gameMgr.playerMgr.runnerMgr.GetRunner(E_PLAYER_POSITION.ePP_RUNNER_3B);
		if (r_runner != null) {
			distance3B = r_runner.leadEndPosition;
		}

		// Nothing is sent when all three distances are zero.
		if (distance1B == 0f && distance2B == 0f && distance3B == 0f) {
			return;
		}

		// One message carries all three distances, in base order.
		Instance.matchProtocol.OnSend_N_MATCH_LEAD (distance1B, distance2B, distance3B);
	}

	public void CalcRunnerLeadDistance (int nBase) {
		// Adding 10 converts base 1, 2 or 3 to role value 11, 12 or 13.
		PlayerAIAttack r_runner = gameMgr.playerMgr.runnerMgr.GetRunner((E_PLAYER_POSITION)(10+nBase));
		if (r_runner == null) {
			return;
		}

		// Time the runner has to get back: the defense's expected pickoff time plus the lead tag
		// motion time and the default tag timing.
		float r_expectedTime = gameMgr.defenseAIMgr.GetExpectedHoldTime (nBase);

		// The added constants make the lead more generous than the bare throw time.
		r_expectedTime = r_expectedTime + AIRunnerConstTBL.GetData (AIRunnerConstType.LEAD_TAGMOTION_TIME) + DefenseConst_No_TBL.Default_Tag_Timing;

		// The runner's speed places a return value between the Best and Worst leadoff constants.
		float r_return1bBaseSpeed = Utility.CalcStatus(AIRunnerConstTBL.GetData (AIRunnerConstType.Best_LeadOff_Return_Speed), AIRunnerConstTBL.GetData (AIRunnerConstType.Worst_LeadOff_Return_Speed), 
			r_runner.m_Player.playerStatus.GetStatus (PlayerStatusType.C_Speed));

		// Inverting by 100 turns that value into a rate. Example: 5 becomes 20, and a return rate
		// of 0.9 makes it 18.
		r_return1bBaseSpeed = 100f / r_return1bBaseSpeed;

		r_return1bBaseSpeed = r_return1bBaseSpeed * Utility.CalcStatus ( AIRunnerConstTBL.GetData (AIRunnerConstType.LEAD_RETURN_RATE_BEST) , AIRunnerConstTBL.GetData (AIRunnerConstType.LEAD_RETURN_RATE_WORST),
			r_runner.m_Player.playerStatus.GetStatus (PlayerStatusType.C_Speed) );

		// Lead distance is rate × time; continuing the example with 0.5 seconds gives 9.
		float r_output = r_return1bBaseSpeed * r_expectedTime;

		// Random adjustment bounds, both placed between the best and worst decrease constants by
		// speed.
		float r_max = Utility.CalcStatus (AIRunnerConstTBL.GetData (AIRunnerConstType.LEAD_DECREASE_BEST_MAX), AIRunnerConstTBL.GetData (AIRunnerConstType.LEAD_DECREASE_WORST_MAX), 
			r_runner.m_Player.playerStatus.GetStatus (PlayerStatusType.C_Speed));

		float r_min = Utility.CalcStatus (AIRunnerConstTBL.GetData (AIRunnerConstType.LEAD_DECREASE_BEST_MIN), AIRunnerConstTBL.GetData (AIRunnerConstType.LEAD_DECREASE_WORST_MIN), 
			r_runner.m_Player.playerStatus.GetStatus (PlayerStatusType.C_Speed));

		// Uniform draw between the two bounds, added to the computed lead.
		float r_roundOff = Random.Range (r_min, r_max);

		// The runner's lead position is set from this sum; CalcRunnerLead later reads it back
		// through leadEndPosition.
		r_runner.SetLeadPosition ( r_output + r_roundOff );
	}
}
