/*
 * Physics helpers for the match code: tuning constants, force-unit conversion, yaw and XZ-plane
 * vector math, trajectory solvers for thrown and batted balls, layer-mask building, and a
 * slice-angle formula read from SliceBattedBallTBL. Every member is static, so the class keeps no
 * per-instance state. The only shared state is the public static tuning fields; any caller can
 * change them, and every later call sees the change. The nearest-position helpers read a
 * BallPhysics object's impact points, rotation and timed positions. The slice methods turn hit
 * speed and launch angles into a final angle through piecewise linear interpolation between table
 * entries.
 */
using UnityEngine;

/// <summary>
/// MakeLayer passes each member's name through ToString to LayerMask.NameToLayer, so every name
/// here must match a layer defined in the project exactly. This class never uses the enum's integer
/// values as layer indices.
/// </summary>
public enum GameObjectLayer
{
    Default,
    Ball,
    Glove,
    GloveJoint,
    GloveJoint2,
    Bat,
    Bat2,
    BatHit,
    Stadium_Debug,
    Stadium_Map,
    Stadium_LowGround,
    Stadium_Face,
    Stadium_SideFace,
    Stadium_Electric,
    Fence,
    LowWall,
    Stand,
    Standard_Field,
    Grass,
    Dirt,
    PitchingMesh,
    Strike,
    StrikeBackSide,
    HomeRunGuide,
    Umpire,
    Player,
    Hit_Player,
    Hit_Teammate,
    Hit_Teammate2,
    Hit_OpportFoot,
    Hit_OpportFoot_RayCast,
    Base,
    BattingBoxStatic,
    TransBoard,
    Transparent,
    PlayerCheckStatic,
    DefenceRotCenter,
    Board,
    PolyBase,
    TeeObject,
    MinimapField,
    Floor,
    VisCollision,
}

public class PhysicsUtil
{
	/// <summary>
	/// cfGravity_ThrowBall is exactly half of cfGravity. The throw solvers below use it as the
	/// whole g in their equations, while the batted-ball solver uses cfGravity.
	/// </summary>
	public const float cfGravity = 9.81f;
    public const float cfGravity_ThrowBall = 4.905f;
	public const float cfAirResist = 3f; 
	/// <summary>
	/// Multiply degrees by cfRadian to get radians, and radians by cfRad2Angle to get degrees; for
	/// example 180 * cfRadian is π.
	/// </summary>
	public const float cfRadian = Mathf.PI / 180f;
	public const float cfRad2Angle = 180f / Mathf.PI;

	public const float cfBallMass = 0.145f;
	public const float cfBallDiameter = 0.72f; 
    /// <summary>
    /// These two constants feed only ConvertForce and RevertForce, which scale by their ratio in
    /// opposite directions.
    /// </summary>
    private const float cfUnitForce = 160f;
    private const float cfUnitConvertForce = 2.71f; 

    /// <summary>
    /// The fields from here down are static but not const, so code elsewhere can retune them at run
    /// time, and every reader of the class then sees the new value.
    /// </summary>
    public static int cfBallImpactCount = 5;
    public static int cfBallRollCount = 3;

    public const float cfBallImpactY = 0.02f;
	public const float cfBallCOR = 0.62f;

	public static float cfBoundNormal = 0.7f;
	public static float cfBoundWire = 0.3f;
	public static float cfBoundCement = 0.3f;
	public static float cfBoundStand = 0.3f;
	public static float cfBoundFence = 0.8f;
	public static float cfBoundWeb = 0.4f;
	public static float cfBoundMound = 0.7f;
	public static float cfThrowFirstBound = 0.8f;

	public static float cfRollingNormal = 0.85f;
	public static float cfRollingFence = 0.55f;

	public static float cfBoundAtten1 = 0.98f;
	public static float cfBoundAtten2 = 0.84f;
	public static float cfBoundAtten3 = 0.56f;
	public static float cfBoundAtten4 = 0.28f;

	public static float cfVelocity80PerTime = 3f;
	public static float cfVelocity0PerTime = 0.7f;
	public static float cfTimeAdjustValue = 0.6f;

    /// <summary>
    /// Scales by 2.71 / 160, so ConvertForce(160) is 2.71. RevertForce undoes it:
    /// RevertForce(ConvertForce(x)) gives x back, up to float rounding.
    /// </summary>
    public static float ConvertForce(float fForce)
    {
        return (cfUnitConvertForce * fForce) / (cfUnitForce);
    }

    public static float RevertForce(float fForce)
    {
        return (fForce * cfUnitForce) / (cfUnitConvertForce );
    }

    /// <summary>
    /// If the ball's position where it stops (its live time) is already nearer the world origin than the
    /// player, that position is returned as is. Otherwise the player is projected onto the ball's
    /// direction line from the origin.
    /// </summary>
    public static Vector3 GetNearestPosition2(BallPhysics ball, Vector3 playerPos)
    {
        // Live time is passed as the time argument, so this is the ball's position at the end of
        // its live span. If that point is closer to the origin than the player, the method returns
        // it here.
        Vector3 v3BallPos = ball.GetPosition(ball.GetLiveTime());

        if (Vector3.Distance(Vector3.zero, v3BallPos) < Vector3.Distance(Vector3.zero, playerPos))
            return v3BallPos;

        // Only the first impact point, index 0, sets the direction that the player is projected
        // onto.
        Vector3 v3BallImpactPos = ball.GetImpactPosition(0);

        float fPlayAngle = Match.Utility.Vector2Angle(new Vector2(0f, 0f), new Vector2(playerPos.x, playerPos.z));
        float fBallAngle = Match.Utility.Vector2Angle(new Vector2(0f, 0f), new Vector2(v3BallImpactPos.x, v3BallImpactPos.z));
        // An absolute gap is enough because cosine is even and repeats every 360 degrees; a gap of
        // 350 gives the same cosine as 10.
        float fGapAngle = Mathf.Abs(fPlayAngle - fBallAngle);

        float fPlayerDist = Vector2.Distance(Vector2.zero, new Vector2(playerPos.x, playerPos.z));

        // Projects the player's horizontal distance onto the ball's direction; a player 10 m out
        // at a 60 degree gap gives 10 * cos 60 = 5. Abs keeps the length positive when the gap
        // passes 90 degrees, so the point stays on the ball's side of the origin.
        float fDistZ = Mathf.Abs(fPlayerDist * Mathf.Cos(fGapAngle * PhysicsUtil.cfRadian));

        Vector3 v3TargetPos = new Vector3(0, 0, fDistZ);
        // The length is laid along local +Z and then turned by the ball's rotation, so the
        // returned point lies wherever GetRotation points forward.
        v3TargetPos = ball.GetRotation() * v3TargetPos;

        return v3TargetPos;
    }

	/// <summary>
	/// Same projection as GetNearestPosition2, but against the impact point at index and with no
	/// early return. It also reports, through fballTime, when the ball reaches that length along
	/// its own Z, as looked up by GetZPosTime.
	/// </summary>
	public static Vector3 GetNearestPosition(BallPhysics ball, int index, Vector3 playerPos, out float fballTime)
    {
        Vector3 v3BallImpactPos = ball.GetImpactPosition(index);

        float fPlayAngle = Match.Utility.Vector2Angle(new Vector2(0f, 0f), new Vector2(playerPos.x, playerPos.z));
        float fBallAngle = Match.Utility.Vector2Angle(new Vector2(0f, 0f), new Vector2(v3BallImpactPos.x, v3BallImpactPos.z));
        float fGapAngle = Mathf.Abs(fPlayAngle - fBallAngle);

        float fPlayerDist = Vector2.Distance(Vector2.zero, new Vector2(playerPos.x, playerPos.z));

        float fDistZ = Mathf.Abs(fPlayerDist * Mathf.Cos(fGapAngle * PhysicsUtil.cfRadian));

        Vector3 v3TargetPos = new Vector3(0, 0, fDistZ);
        // The time is looked up with the unrotated length, so GetZPosTime receives a distance in
        // the ball's own frame, before the rotation below is applied.
        fballTime = ball.GetZPosTime(index, fDistZ);

        v3TargetPos = ball.GetRotation() * v3TargetPos;

        return v3TargetPos;
    }

    /// <summary>
    /// 지금(action time)부터 첫 착지까지 날아가는 공이 선수에게 가장 가까이 지나는 점과 그 공 시간.
    /// 공이 움직이지 않거나 이미 착지했으면 false.
    /// </summary>
    public static bool GetNearestPosition(BallPhysics ball, Vector3 playerPos, out Vector3 vNearestPos, out float fballTime)
    {
        vNearestPos = Vector3.zero;
        fballTime = -1.0f;
        // Only the flight up to the first bounce item's end time is searched. A missing or unused
        // first item means there is no flight to search.
        BallBounceItem first = ball.GetBallBounceItem(0);
        if (first == null || first.GetUseItem() == false)
            return false;

        float start = ball.GetActionTime();
        float end = first.GetEndTime();
        // A ball whose action time has already reached the first end time counts as landed, and
        // the outputs stay at the zero vector and -1.
        if (start >= end)
            return false;

        Vector2 player = new Vector2(playerPos.x, playerPos.z);
        float best = float.MaxValue;
        // The flight is sampled at 65 evenly spaced times, both ends included; start 1.0 and end
        // 2.28 give a step of 0.02 s. The answer is only as fine as that step.
        const int steps = 64;
        for (int i = 0; i <= steps; ++i)
        {
            float t = Mathf.Lerp(start, end, (float)i / steps);
            Vector3 pos = ball.GetPosition(t);
            // Height is ignored: distance is measured on the XZ plane, while vNearestPos keeps the
            // full sampled position, y included.
            float d = Vector2.Distance(player, new Vector2(pos.x, pos.z));
            // Strict less-than keeps the earliest sample when two samples are equally close.
            if (d < best)
            {
                best = d;
                vNearestPos = pos;
                fballTime = t;
            }
        }
        return true;
    }

    /// <summary>
    /// hitPos 에서 좌우 각도 fAngleLR 로 날아가는 공이 펜스에 닿는 수평 거리와 그 펜스 위의 점.
    /// 파울 방향이면 0.
    /// </summary>
    public static float GetFenceImpactDistance(Vector3 hitPos, float fAngleLR, out Vector3 vFencePos)
    {
        vFencePos = Vector3.zero;
        if (FieldShape.IsFair(fAngleLR) == false)
            return 0.0f;

        // The yaw fAngleLR turns world forward around Y. The ray starts at hitPos dropped to y =
        // 0, so distances are horizontal and measured from hitPos, not from the field origin.
        Vector3 dir = Quaternion.Euler(0.0f, fAngleLR, 0.0f) * Vector3.forward;
        Vector3 start = new Vector3(hitPos.x, 0.0f, hitPos.z);
        // Bisection on the ray length: lo stays inside the fence and hi outside, which works as
        // long as IsOutSideFence flips only once along the ray. The upper bound is twice the fence
        // distance at angle 0. If no point up to that bound is outside, hi never moves and the
        // bound itself is returned.
        float lo = 0.0f, hi = FieldShape.GetFenceDistance(0.0f) * 2.0f;
        // Forty halvings shrink the bracket by a factor of 2^40, far below float precision at
        // field scale.
        for (int i = 0; i < 40; ++i)
        {
            float mid = (lo + hi) * 0.5f;
            if (FieldShape.IsOutSideFence(start + dir * mid)) hi = mid; else lo = mid;
        }
        // hi is used rather than lo, so the returned point lies on the outside of the boundary,
        // off by at most the final bracket width.
        vFencePos = start + dir * hi;
        return hi;
    }

    /// <summary>
    /// Projects the ball onto the bat line. Angles and the distance are taken in the XY plane from
    /// BatStart, and the length along the bat is that distance times the cosine of the angle gap.
    /// That length is then laid along the full 3D bat direction, so the ball's z does not change
    /// the result.
    /// </summary>
    public static Vector3 GetMeetPos(Vector3 BatStart, Vector3 BatEnd, Vector3 Ball)
    {
        float fPlayAngle = Match.Utility.Vector2Angle(new Vector2(BatStart.x, BatStart.y), new Vector2(Ball.x, Ball.y));
        float fBallAngle = Match.Utility.Vector2Angle(new Vector2(BatStart.x, BatStart.y), new Vector2(BatEnd.x, BatEnd.y));
        float fGapAngle = Mathf.Abs(fPlayAngle - fBallAngle);
        float fPlayerDist = Vector2.Distance(new Vector2(BatStart.x, BatStart.y), new Vector2(Ball.x, Ball.y));
        float fDistZ = Mathf.Abs(fPlayerDist * Mathf.Cos(fGapAngle * PhysicsUtil.cfRadian));

        // If BatStart equals BatEnd, Vector3.Normalize returns the zero vector, and the result
        // collapses to BatStart.
        Vector3 vec = Vector3.Normalize(BatEnd - BatStart);
        Vector3 rtnVec = vec * fDistZ + BatStart;

        return rtnVec;
    }

	public static int MakeLayer (GameObjectLayer eGO1Layer)
    {
        // A name with no matching layer makes NameToLayer return -1. C# masks the shift count, so
        // 1 << -1 sets bit 31. The two- and three-layer overloads OR their bits together, so
        // passing the same layer twice sets only one bit.
        int mask = 1 << LayerMask.NameToLayer(eGO1Layer.ToString());
        return mask;
    }

    public static int MakeLayer(GameObjectLayer eGO1Layer, GameObjectLayer eGO2Layer)
    {
        int first = 1 << LayerMask.NameToLayer(eGO1Layer.ToString());
        int second = 1 << LayerMask.NameToLayer(eGO2Layer.ToString());
        int mask = first | second;
        return mask;
    }

    public static int MakeLayer(GameObjectLayer eGO1Layer, GameObjectLayer eGO2Layer, GameObjectLayer eGO3Layer)
    {
        int first = 1 << LayerMask.NameToLayer(eGO1Layer.ToString());
        int second = 1 << LayerMask.NameToLayer(eGO2Layer.ToString());
        int third = 1 << LayerMask.NameToLayer(eGO3Layer.ToString());
        int mask = first | second | third;
        return mask;
    }

    /// <summary>
    /// Signed angle in degrees from v3Pos1 to v3Pos2 on the XZ plane, from -180 to 180.
    /// </summary>
    public static float GetAngleXZ(Vector3 v3Pos1, Vector3 v3Pos2)
	{
		Vector2 v2Vec1 = new Vector2(v3Pos1.x, v3Pos1.z);
		Vector2 v2Vec2 = new Vector2(v3Pos2.x, v3Pos2.z);
		v2Vec1.Normalize();
		v2Vec2.Normalize();

		// Both vectors are already normalized, so the denominator is 1 and Acos reads the dot
		// product directly.
		float fAngle = Mathf.Acos(Vector2.Dot(v2Vec1, v2Vec2) / (Vector2.Distance(v2Vec1, Vector2.zero) * Vector2.Distance(v2Vec1, Vector2.zero)));	
		fAngle *= PhysicsUtil.cfRad2Angle;

		// The sign comes from the 2D cross product, with z standing in for y. For (1,0,0) to
		// (0,0,1) the dot is 0, giving 90, and the cross is 1, so +90 is returned.
		return (v2Vec1.x * v2Vec2.y - v2Vec1.y * v2Vec2.x) > 0 ? fAngle: -fAngle;
	}

	public static float XZNormalAngle(Vector3 v3Pos1, Vector3 v3Pos2)
	{
		// Atan2 takes x first and z second, so the angle is measured from +Z toward +X, the same
		// sense as Unity's yaw. From the origin, (1,0,0) gives 90 and (0,0,-1) gives 180.
		float fAngle = Mathf.Atan2(v3Pos2.x - v3Pos1.x, v3Pos2.z - v3Pos1.z);

		return (fAngle * PhysicsUtil.cfRad2Angle);
	}

	/// <summary>
	/// Inverse of XZNormalAngle: 90 gives (1,0,0) and 0 gives (0,0,1), always a unit vector with y
	/// = 0.
	/// </summary>
	public static Vector3 AngleToXZNormal(float fAngle)
	{
		float fX = Mathf.Sin(fAngle * PhysicsUtil.cfRadian); 
		float fZ = Mathf.Cos(fAngle * PhysicsUtil.cfRadian); 

		return new Vector3(fX, 0, fZ);
	}

	/// <summary>
	/// Standard 2D rotation applied to x and z, with y dropped and the XZ length kept. Its sense is
	/// opposite to AngleToXZNormal and Unity's yaw: rotating (0,0,1) by 90 gives (-1,0,0).
	/// </summary>
	public static Vector3 RotateVectorToAngle(Vector3 vS, float fAngle)
	{
		float fcos = Mathf.Cos(fAngle * Mathf.PI / 180);
		float fsin = Mathf.Sin(fAngle * Mathf.PI / 180);

		float fvX = vS.x * fcos - vS.z * fsin;
		float fvZ = vS.x * fsin + vS.z * fcos;

		return new Vector3(fvX, 0, fvZ);
	}

	/// <summary>
	/// Plain absolute difference of the two yaws as Unity reports them (0 to 360), with no
	/// wrapping; 350 and 10 give 340, not 20.
	/// </summary>
	public static float CalcDgreeDiff(Quaternion qStart, Quaternion qEnd)
	{
		float fStartY = qStart.eulerAngles.y; // 0 ~ 360
		float fEndY = qEnd.eulerAngles.y; // 0 ~ 360

		float fOffsetDegree = Mathf.Abs(fStartY - fEndY);

		return fOffsetDegree; 
	}

	/// <summary>
	/// Returns a unit XZ direction along one of the two bisectors of the start and end yaws. Both
	/// yaws are first moved into -180 to 180. Four cases, split by the sign of each angle, then
	/// produce a bisector and the target 180 degrees opposite it. Quaternion.Euler about Y turns
	/// forward by the chosen yaw, so 90 gives (1,0,0).
	/// </summary>
	public static Vector3 CalcMidRotPosition(Quaternion qStart, Quaternion qEnd, bool bLeft)
	{
		float fStartY = qStart.eulerAngles.y; // 0 ~ 360
		float fEndY = qEnd.eulerAngles.y; // 0 ~ 360

		// eulerAngles.y lies in 0 to 360, so subtracting 360 from anything above 180 maps it onto
		// -180 to 180; 300 becomes -60.
		if(fStartY > 180f) fStartY = fStartY - 360f;
		if(fStartY < -180f) fStartY = fStartY + 360f;
		if(fEndY > 180f) fEndY = fEndY - 360f;
		if(fEndY < -180f) fEndY = fEndY + 360f;

		float fLeftDegreeTarget = 0f;
		float fRightDegreeTarget = 0f;

		// 두 각도 모두 제2상한면에서
		// 이전 각도가 다음 각도 보다 작은 경우
		if(fStartY < 0 && fStartY >= -180 && fEndY < 0 && fEndY >= -180)
		{
			// Both negative: the plain average is the bisector, and the smaller start angle
			// decides whether it becomes the right or the left target. From -60 to -20 the right
			// target is -40 and the left 140.
			if(fStartY < fEndY)
			{
				fRightDegreeTarget = (fStartY + fEndY) / 2f;
				fLeftDegreeTarget = fRightDegreeTarget + 180f;
			}
			else
			{
				fLeftDegreeTarget = (fStartY + fEndY) / 2f;
				fRightDegreeTarget = fLeftDegreeTarget + 180f;
			}
		}
		else if(fStartY < 0 && fStartY >= -180 && fEndY >= 0 && fEndY <= 180)
		{
			// Mixed signs: each angle's distance to 180 is averaged and added or subtracted. Start
			// -30 and end 40 give 150 and 140, averaging 145. Since 140 is not greater than 150,
			// the left target is -30 - 145 = -175 and the right target is 5, the bisector between
			// the two yaws.
			float fPreDeg = 180f + fStartY;
			float fNextDeg = 180f - fEndY;
			float fMidVal = (fPreDeg + fNextDeg) / 2f;

			if(fNextDeg > fPreDeg)
			{
				fLeftDegreeTarget = fEndY + fMidVal;
				fRightDegreeTarget = fLeftDegreeTarget - 180f;
			}
			else
			{
				fLeftDegreeTarget = fStartY - fMidVal;
				fRightDegreeTarget = fLeftDegreeTarget + 180f;
			}
		}
		else if(fStartY >= 0 && fStartY <= 180 && fEndY < 0 && fEndY >= -180)
		{
			float fPreDeg = 180f - fStartY;
			float fNextDeg = 180f + fEndY;
			float fMidVal = (fPreDeg + fNextDeg) / 2f;

			if(fNextDeg > fPreDeg)
			{
				fRightDegreeTarget = fEndY - fMidVal;
				fLeftDegreeTarget = fRightDegreeTarget + 180f;
			}
			else
			{
				fRightDegreeTarget = fStartY + fMidVal;
				fLeftDegreeTarget = fRightDegreeTarget - 180f;
			}
		}
		else if(fStartY >= 0 && fStartY <= 180 && fEndY >= 0 && fEndY <= 180)
		{
			// Both non-negative: from 20 to 60 the right target is 40 and the left -140; reversed,
			// the left is 40 and the right -140.
			if(fStartY < fEndY)
			{
				fRightDegreeTarget = (fStartY + fEndY) / 2f;
				fLeftDegreeTarget = fRightDegreeTarget - 180f;
			}
			else
			{
				fLeftDegreeTarget = (fStartY + fEndY) / 2f;
				fRightDegreeTarget = fLeftDegreeTarget - 180f;
			}
		}

		float fRotDegree = 0f;

		// bLeft true takes fRightDegreeTarget, and false takes fLeftDegreeTarget.
		if(bLeft == true)
		{
			fRotDegree = fRightDegreeTarget;
		}
		else
		{
			fRotDegree = fLeftDegreeTarget;
		}

		Vector3 v3Dir = new Vector3(0f, 0f, 1f);
		Vector3 v3NewDir = Quaternion.Euler(0f, fRotDegree, 0f) * v3Dir;

		return v3NewDir;
	}

	/// <summary>
	/// Solves startY + v·sinθ·t − ½g·t² = targetY for t, with g = cfGravity_ThrowBall, and returns
	/// the larger root: the time the ball passes targetY on the way down. Take v = 10, θ = 30,
	/// start 1, target 0: a = 2.4525, b = −5, c = −1, the square root is 5.9, and the result is
	/// about 2.22 s, while the other root is negative.
	/// </summary>
	public static float CalcImpactTime(float fVel, float fDegree, float fStartY, float fTargetY)
	{
		float fCa = 0.5f * cfGravity_ThrowBall;
		float fCb = -1 * (fVel * Mathf.Sin(fDegree * PhysicsUtil.cfRadian));
		float fCc = fTargetY - fStartY;

		// A negative discriminant means the arc never reaches targetY. Sqrt then gives NaN, and
		// the method returns float.MaxValue instead.
		float FirstStep = Mathf.Sqrt(Mathf.Pow(fCb, 2) - 4 * fCa * fCc);

		float fTimeA = (-fCb + FirstStep) / (2 * fCa);
		float fTimeB = (-fCb - FirstStep) / (2 * fCa);

		if(fTimeA > fTimeB)
		{
			if (float.IsNaN(fTimeA))
				return float.MaxValue;

			return fTimeA;
		}
		else
		{
			if (float.IsNaN(fTimeB))
				return float.MaxValue;

			return fTimeB;
		}
	}

    /// <summary>
    /// Launch speed and angle that carry the ball fDist horizontally in fTime and back to its
    /// starting height. The horizontal speed is d/t and the vertical speed is g·t/2. For d = 20 and
    /// t = 2 these are 10 and 4.905, giving about 26.1 degrees and a speed of 11.14.
    /// </summary>
    public static void CalcDegreeAndVel_ByTime2(float fDist, float fTime, out float fVel, out float fDegree)
	{
		float fX = fDist / fTime;
        float fY = (cfGravity_ThrowBall * fTime) / 2f;
		// atan(y/x) = theta radian
		float fRadian = Mathf.Atan2(fY , fX);
		fDegree = fRadian * PhysicsUtil.cfRad2Angle;
		fVel = fX / Mathf.Cos(fRadian);
	}

    public static void CalcDegreeAndVel_ByTime(float fHeigthDiff, float fDist, float fTime, out float fVel, out float fDegree)
    {
        float fX = fDist / fTime;
        // fDist / fX equals fTime, so this is g·t/2 plus the extra vertical speed needed to rise
        // fHeigthDiff over the same time; a negative height difference lowers the angle. An fDist
        // of zero makes that ratio 0/0, and both outputs become NaN.
        float fY = (fDist/fX) * cfGravity_ThrowBall * 0.5f + (fHeigthDiff / fTime);
        // atan(y/x) = theta radian
        float fRadian = Mathf.Atan2(fY, fX);
        fDegree = fRadian * PhysicsUtil.cfRad2Angle;
        fVel = fX / Mathf.Cos(fRadian);
    }

	/// <summary>
	/// Same solve as CalcDegreeAndVel_ByTime but with the full cfGravity. The speed is then passed
	/// through RevertForce and multiplied by cfBallMass, so the output is speed × 160 / 2.71 ×
	/// 0.145 rather than a plain speed.
	/// </summary>
	public static void CalcDegreeAndVel_ByTime_HitBall(float fHeigthDiff, float fDist, float fTime, out float fVel, out float fDegree)
	{
		float fX   = fDist / fTime;
		float fY   = (fDist/fX) * cfGravity * 0.5f + (fHeigthDiff / fTime);
		// atan(y/x) = theta radian
		float fRadian = Mathf.Atan2(fY , fX);
		fDegree = fRadian * PhysicsUtil.cfRad2Angle;
		fVel = fX / Mathf.Cos(fRadian);
		fVel = RevertForce(fVel) * cfBallMass; 
		
	}

    /// <summary>
    /// 타구 속도에 따른 기준 각도 변곡점의 값을 구한다.
    /// </summary>
    public static float CalculateHitBallSliceTimeRate(float hitForce)
    {
        // Stays 0 when hitForce falls in none of the three speed bands.
        float slieceRate = 0;

        // Each band includes its minimum and excludes its maximum. The three checks are separate
        // ifs, so where table bands overlap, a later band overwrites the earlier result.
        if (hitForce >= SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT1_MIN_SPEED) && hitForce < SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT1_MAX_SPEED))
        {
            // 속도비율에서 선형보간 속도 - 최저 속도 / 최대 속도 - 최저 속도
            float speedVelRate = (hitForce - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT1_MIN_SPEED)) / (SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT1_MAX_SPEED) - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT1_MIN_SPEED));
            // 변곡점 1의 비율값 = 선형보간 (SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT1_RATIO) SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT2_RATIO) 속도비율)
            slieceRate = Mathf.Lerp(SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT1_RATIO), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT2_RATIO), speedVelRate);

            Debug.LogFormat("1구간 타구 속도가 {0}이기 때문에 변곡점 1에 속한다.", hitForce);
            Debug.LogFormat("타구 속도에 의한 변곡점 값은 {0}이다. (속도{1} (속도 비율은 {2}), 최저 속도 : {3} ({4}) 최대 속도 : {5} ({6})",
                slieceRate, hitForce, speedVelRate, SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT1_MIN_SPEED), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT1_RATIO), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT1_MAX_SPEED), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT2_RATIO));
        }

        if (hitForce >= SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT2_MIN_SPEED) && hitForce < SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT2_MAX_SPEED))
        {
            // The middle band is flat: every speed in it gives POINT2_RATIO. Band 1 ends at that
            // ratio and band 3 starts from it, so the bands join into one continuous curve when
            // their speed limits meet in the table.
            slieceRate = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT2_RATIO);

            Debug.LogFormat("타구 속도가 {0}이기 때문에 변곡점 2구간에 속한다. 기준 변곡점값은 {1} 이다.", hitForce, slieceRate);
        }

        // Mathf.Lerp clamps its fraction to 0..1. For example, in a band from 100 to 140, a speed
        // of 120 gives a fraction of 0.5, the midpoint of POINT2_RATIO and POINT3_RATIO.
        if (hitForce >= SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT3_MIN_SPEED) && hitForce < SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT3_MAX_SPEED))
        {
            // 속도비율에서 선형보간 속도 - 최저 속도 / 최대 속도 - 최저 속도
            float speedVelRate = (hitForce - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT3_MIN_SPEED)) / (SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT3_MAX_SPEED) - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT3_MIN_SPEED));
            // 변곡점 3의 비율값 = 선형보간 (SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT2_RATIO) SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT3_RATIO)속도비율)
            slieceRate = Mathf.Lerp(SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT2_RATIO), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT3_RATIO), speedVelRate);

            Debug.LogFormat("타구 속도가 {0}이기 때문에 변곡점 3에 속한다.", hitForce);
            Debug.LogFormat("3구간 타구 속도에 의한 변곡점 값은 {0}이다. (속도{1} (속도 비율은 {2}), 최저 속도 : {3} ({4}) 최대 속도 : {5} ({6})",
                slieceRate, hitForce, speedVelRate, SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT3_MIN_SPEED), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT2_RATIO), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT3_MAX_SPEED), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_ANGLE_POINT3_RATIO));
        }

        return slieceRate;
    }

    /// <summary>
    /// 타구 속도 및 상하 각도에 따른 기준 각도에 곱해질 비율값을 구한다.
    /// </summary>
    public static float CalculateHitBallSliceValue(float LHValue, float LRValue, float hitForce, bool bLeftBatter)
    {
        // 상하각에 따른 가중치를 구한다.
        float lhRatioValue, hitRatioValue, lrRatioValue;

        // Three independent factors are built the same way: a piecewise linear map that breaks at
        // the table's base value. Above the base it lerps from the base ratio toward the max
        // ratio; below it, from the min ratio up to the base ratio. Lerp clamps, so values beyond
        // the table's min or max take the end ratio. If the base were 20, the max 40, the base
        // ratio 1 and the max ratio 2, an up-down angle of 30 would give 1.5.
        if (LHValue > SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_BASE))
        {
            // 각도비율에서 선형보간 상하각 - 기준각 / 최대각 - 기준각
            float lhdegreeRate = (LHValue - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_BASE)) / (SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_MAX) - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_BASE));
            // 상하각의 비율값 = 선형보간 (SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_BASE_RATIO) SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_MAX_RATIO) 각도비율)
            lhRatioValue = Mathf.Lerp(SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_BASE_RATIO), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_MAX_RATIO), lhdegreeRate);

            Debug.LogFormat("슬라이스 계산 1 / 상하 각도가 기준각보다 크다.");
            Debug.LogFormat("상하 각에 의한 비율값은 {0}이다. (각도{1} (각도 비율은 {2}), 기준각 : {3} ({4}) 최대각 : {5} ({6})",
                lhRatioValue, LHValue, lhdegreeRate, SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_BASE), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_BASE_RATIO), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_MAX), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_MAX_RATIO));
        }
        else
        {
            // 각도비율에서 선형보간 상하각 - 최소각 / 기준각 - 최소각
            float lhdegreeRate = (LHValue - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_MIN)) / (SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_BASE) - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_MIN));
            // 상하각의 비율값 = 선형보간 (SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_MIN_RATIO) SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_BASE_RATIO) 각도비율)
            lhRatioValue = Mathf.Lerp(SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_MIN_RATIO), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_BASE_RATIO), lhdegreeRate);

            Debug.LogFormat("슬라이스 계산 1 / 상하 각도가 기준각보다 작다.");
            Debug.LogFormat("상하 각에 의한 비율값은 {0}이다. (각도{1} (각도 비율은 {2}), 기준각 : {3} ({4}) 최소각 : {5} ({6})",
                lhRatioValue, LHValue, lhdegreeRate, SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_BASE), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_BASE_RATIO), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_MIN), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LH_ANGLE_MIN_RATIO));
        }

        // Same piecewise scheme for hit speed. A speed equal to the base takes the lower branch,
        // whose fraction is exactly 1 there, so it still yields the base ratio.
        if(hitForce > SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_BASE))
        {
            // 속도비율에서 선형보간 속도 - 기준 속도 / 최대 속도 - 기준 속도
            float speedVelRate = (hitForce - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_BASE)) / (SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_MAX) - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_BASE));
            // 속도의 비율값 = 선형보간 (SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_BASE_RATIO) SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_MAX_RATIO) 속도비율)
            hitRatioValue = Mathf.Lerp(SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_BASE_RATIO), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_MAX_RATIO), speedVelRate);

            Debug.LogFormat("슬라이스 계산 2 / 타구 속도가 기준 속도보다 빠르다.");
            Debug.LogFormat("타구 속도에 의한 비율값은 {0}이다. (속도{1} (속도 비율은 {2}), 기준 속도 : {3} ({4}) 최대 속도 : {5} ({6})",
                hitRatioValue, hitForce, speedVelRate, SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_BASE), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_BASE_RATIO), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_MAX), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_MAX_RATIO));
        }
        else
        {
            // 속도비율에서 선형보간 속도 - 최소 속도 / 기준 속도 - 최소 속도
            float speedVelRate = (hitForce - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_MIN)) / (SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_BASE) - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_MIN));
            // 속도의 비율값 = 선형보간 (SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_MIN_RATIO) SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_BASE_RATIO) 속도비율)
            hitRatioValue = Mathf.Lerp(SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_MIN_RATIO), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_BASE_RATIO), speedVelRate);

            Debug.LogFormat("슬라이스 계산 2 / 타구 속도가 기준 속도보다 느리다.");
            Debug.LogFormat("타구 속도에 의한 비율값은 {0}이다. (속도{1} (속도 비율은 {2}), 기준 속도 : {3} ({4}) 최소 속도 : {5} ({6})",
                hitRatioValue, hitForce, speedVelRate, SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_BASE), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_BASE_RATIO), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_MIN), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_SPEED_MIN_RATIO));
        }

        // For left-handed batters the left-right angles are mirrored by sign. Despite the local
        // names, pullAngle holds the table's push angle and pushAngle its pull angle. Each branch
        // below divides by the angle that belongs with the ratio it lerps to: the pull angle with
        // PULL_ANGLE_RATIO, the push angle with PUSH_ANGLE_RATIO.
        float pullAngle = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_PUSH_ANGLE) * ((bLeftBatter) ? -1 : 1);
        float pushAngle = SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_PULL_ANGLE) * ((bLeftBatter) ? -1 : 1);

        // The side of the base angle that counts as pulling flips with the batter: above the base
        // for left-handers, below it for right-handers. Any fraction below 0 is clamped to 0 by
        // Lerp and yields the base ratio.
        if (bLeftBatter)
        {
            if (LRValue > SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE))
            {
                float lrdegreeRate = (LRValue - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE)) / (pushAngle - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE));
                lrRatioValue = Mathf.Lerp(SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE_RATIO), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_PULL_ANGLE_RATIO), lrdegreeRate);

                Debug.LogFormat("슬라이스 계산 3 / 좌타 당겨치기 각도다.");
                Debug.LogFormat("당겨치기 각도 의한 비율값은 {0}이다. (타구 각도{1} (각도 비율은 {2}), 기준 각도 : {3} ({4}) 최대 각도 : {5} ({6})",
                    lrRatioValue, LRValue, lrdegreeRate, SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE_RATIO), pushAngle, SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_PULL_ANGLE_RATIO));
            }
            else
            {
                float lrdegreeRate = (LRValue - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE)) / (pullAngle - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE));
                lrRatioValue = Mathf.Lerp(SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE_RATIO), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_PUSH_ANGLE_RATIO), lrdegreeRate);

                Debug.LogFormat("슬라이스 계산 3 / 좌타 밀어치기 각도다.");
                Debug.LogFormat("밀어치기 각도 의한 비율값은 {0}이다. (타구 각도{1} (각도 비율은 {2}), 기준 각도 : {3} ({4}) 최대 각도 : {5} ({6})",
                    lrRatioValue, LRValue, lrdegreeRate, SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE_RATIO), pullAngle, SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_PUSH_ANGLE_RATIO));
            }
        }
        else
        {
            if (LRValue < SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE))
            {
                float lrdegreeRate = (LRValue - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE)) / (pushAngle - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE));
                lrRatioValue = Mathf.Lerp(SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE_RATIO), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_PULL_ANGLE_RATIO), lrdegreeRate);

                Debug.LogFormat("슬라이스 계산 3 / 우타 당겨치기 각도다.");
                Debug.LogFormat("당겨치기 각도 의한 비율값은 {0}이다. (타구 각도{1} (각도 비율은 {2}), 기준 각도 : {3} ({4}) 최대 각도 : {5} ({6})",
                    lrRatioValue, LRValue, lrdegreeRate, SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE_RATIO), pushAngle, SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_PULL_ANGLE_RATIO));
            }
            else
            {
                float lrdegreeRate = (LRValue - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE)) / (pullAngle - SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE));
                lrRatioValue = Mathf.Lerp(SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE_RATIO), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_PUSH_ANGLE_RATIO), lrdegreeRate);

                Debug.LogFormat("슬라이스 계산 3 / 우타 밀어치기 각도다.");
                Debug.LogFormat("밀어치기 각도 의한 비율값은 {0}이다. (타구 각도{1} (각도 비율은 {2}), 기준 각도 : {3} ({4}) 최대 각도 : {5} ({6})",
                    lrRatioValue, LRValue, lrdegreeRate, SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE), SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_LR_ANGLE_BASE_RATIO), pullAngle, SliceBattedBallTBL.GetData(SliceBattedBallData.BATTING_PUSH_ANGLE_RATIO));
            }
        }

        // The final slice angle is the table's base angle scaled by all three ratios; a base of 10
        // with ratios 1.5, 0.8 and 1.2 gives 14.4.
        float slieceBallAngle = SliceBattedBallTBL.GetData(SliceBattedBallData.SLICE_BALL_BASE_ANGLE) * lhRatioValue * hitRatioValue * lrRatioValue;

        Debug.LogFormat("최종 타구 슬라스 각도값은 {0}이다. 기준 각도 : {1} * 상하각에 의한 비율 : {2} * 타구 속도에 의한 비율 : {3}*  좌우각에 의한 비율 : {4}",
            slieceBallAngle, SliceBattedBallTBL.GetData(SliceBattedBallData.SLICE_BALL_BASE_ANGLE), lhRatioValue, hitRatioValue, lrRatioValue);
        return slieceBallAngle;
    }

}
