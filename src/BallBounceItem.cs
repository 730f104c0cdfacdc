using UnityEngine;

/// <summary>
/// 공의 한 비행 구간 (타구/송구의 첫 비행, 또는 바운드 뒤의 포물선). 시간은 공이 출발한 뒤의 초.
/// 진행 방향(회전)의 수평 성분은 공기 저항으로 지수 감쇠하고, 높이는 중력과 저항을 함께 받는다.
/// 구간은 땅(y = 0)에 닿거나 펜스에 부딪히면 끝난다.
/// </summary>
public class BallBounceItem
{
	// 공기 저항 계수 (1/s)
	public const float cfDrag = 0.12f;

	public Vector3 m_v3StartPos;
	public bool m_bIsThrowNoBoundBall = false;

	float m_fStartTime;
	float m_fEndTime = float.MaxValue;
	float m_fMass = PhysicsUtil.cfBallMass;
	float m_fLHDegree;
	float m_fLRDegree;
	Quaternion m_qRotate = Quaternion.identity;
	float m_fDrag = cfDrag;
	float m_fGravity = PhysicsUtil.cfGravity;

	float m_fVelH;			// 수평 초속
	float m_fVelY;			// 수직 초속
	float m_fDuration;		// 구간 길이 (착지 또는 펜스까지)
	bool m_bUse = false;

	bool m_bFenceCollision = false;
	bool m_bOverFence = false;
	float m_fOverFenceTime = -1.0f;

	public void Initialize()
	{
		m_v3StartPos = new Vector3(float.NaN, float.NaN, float.NaN);
		m_bIsThrowNoBoundBall = false;
		m_fStartTime = 0.0f;
		m_fEndTime = float.MaxValue;
		m_fMass = PhysicsUtil.cfBallMass;
		m_fLHDegree = 0.0f;
		m_fLRDegree = 0.0f;
		m_qRotate = Quaternion.identity;
		m_fVelH = m_fVelY = m_fDuration = 0.0f;
		m_bUse = false;
		m_bFenceCollision = false;
		m_bOverFence = false;
		m_fOverFenceTime = -1.0f;
	}

	public void SetMass(float mass) { m_fMass = mass; }
	public void SetLHDegree(float degree) { m_fLHDegree = degree; }
	public void SetLRDegree(float degree) { m_fLRDegree = degree; }
	public void SetRotate(Quaternion rotate) { m_qRotate = rotate; }
	public void SetStartPos(Vector3 pos) { m_v3StartPos = pos; }
	public void SetStartTime(float time) { m_fStartTime = time; }
	public void SetEndTime(float time) { m_fEndTime = time; }

	public bool GetUseItem() { return m_bUse; }
	public Vector3 GetStartPos() { return m_v3StartPos; }
	public float GetStartTime() { return m_fStartTime; }
	public float GetEndTime() { return Mathf.Min(m_fEndTime, m_fStartTime + m_fDuration); }
	public Quaternion GetRotate() { return m_qRotate; }
	public float GetLHDegree() { return m_fLHDegree; }
	public float GetLRDegree() { return m_fLRDegree; }

	/// <summary>
	/// 구간의 길이 (출발부터 착지/펜스까지 걸린 시간)
	/// </summary>
	public float GetImpactTime() { return m_fDuration; }
	public bool GetFenceCollision() { return m_bFenceCollision; }
	public bool IsOverFence() { return m_bOverFence; }
	public float GetOverFenceTime() { return m_fOverFenceTime; }

	/// <summary>
	/// force 를 질량으로 나눈 속도로 LH(위아래), 진행 방향으로 출발한다. bAirResist 가 꺼지면 저항 없음,
	/// bFullGravity 가 꺼지면 송구용 중력(절반). index 는 몇 번째 구간인지 (0 = 첫 비행).
	/// </summary>
	public bool AddForce(float force, bool bAirResist, bool bFullGravity, int index)
	{
		float vel = force / Mathf.Max(0.0001f, m_fMass);
		m_fVelH = vel * Mathf.Cos(m_fLHDegree * PhysicsUtil.cfRadian);
		m_fVelY = vel * Mathf.Sin(m_fLHDegree * PhysicsUtil.cfRadian);
		m_fDrag = bAirResist ? cfDrag : 0.0f;
		m_fGravity = bFullGravity ? PhysicsUtil.cfGravity : PhysicsUtil.cfGravity_ThrowBall;
		m_bUse = true;
		m_bFenceCollision = false;
		m_bOverFence = false;
		m_fOverFenceTime = -1.0f;

		// 땅에 닿는 시간
		m_fDuration = SolveHeightTime(0.0f, true);
		if (float.IsNaN(m_fDuration))
		{
			m_bUse = false;
			m_fDuration = 0.0f;
			return false;
		}

		// 펜스 : 펜스 거리를 지나는 시점의 높이로 넘어감 / 부딪힘을 가른다
		float fFence = FieldShape.GetFenceDistance(m_fLRDegree);
		Vector3 start = m_v3StartPos; start.y = 0.0f;
		float fStartDist = start.magnitude;
		if (fStartDist < fFence && FieldShape.IsFair(m_fLRDegree))
		{
			float tFence = SolveFlatDistanceTime(fFence);
			if (!float.IsNaN(tFence) && tFence < m_fDuration)
			{
				float y = LocalY(tFence);
				m_fOverFenceTime = m_fStartTime + tFence;
				if (y > FieldShape.cfFenceHeight)
				{
					m_bOverFence = true;
				}
				else
				{
					m_bFenceCollision = true;
					m_fDuration = tFence;
				}
			}
		}
		return true;
	}

	float Decay(float t)
	{
		return (m_fDrag > 0.0f) ? (1.0f - Mathf.Exp(-m_fDrag * t)) / m_fDrag : t;
	}

	float LocalH(float t) { return m_fVelH * Decay(t); }

	float LocalY(float t)
	{
		if (m_fDrag > 0.0f)
			return m_v3StartPos.y + (m_fVelY + m_fGravity / m_fDrag) * Decay(t) - m_fGravity * t / m_fDrag;
		return m_v3StartPos.y + m_fVelY * t - 0.5f * m_fGravity * t * t;
	}

	float LocalVelY(float t)
	{
		if (m_fDrag > 0.0f)
			return (m_fVelY + m_fGravity / m_fDrag) * Mathf.Exp(-m_fDrag * t) - m_fGravity / m_fDrag;
		return m_fVelY - m_fGravity * t;
	}

	float LocalVelH(float t) { return m_fVelH * ((m_fDrag > 0.0f) ? Mathf.Exp(-m_fDrag * t) : 1.0f); }

	/// <summary>
	/// 높이가 height 가 되는 (구간 안의) 시간. bDescent 면 내려오면서 지나는 시점. 없으면 NaN.
	/// </summary>
	public float SolveHeightTime(float height, bool bDescent)
	{
		// 최고점 시간
		float tTop = 0.0f;
		if (m_fVelY > 0.0f)
		{
			tTop = (m_fDrag > 0.0f)
				? Mathf.Log((m_fVelY + m_fGravity / m_fDrag) / (m_fGravity / m_fDrag)) / m_fDrag
				: m_fVelY / m_fGravity;
		}
		float lo, hi;
		if (bDescent)
		{
			if (LocalY(tTop) < height) return float.NaN;
			lo = tTop; hi = tTop + 1.0f;
			int guard = 0;
			while (LocalY(hi) > height && guard++ < 60) hi += hi - lo + 1.0f;
			if (LocalY(hi) > height) return float.NaN;
		}
		else
		{
			if (m_v3StartPos.y > height || LocalY(tTop) < height) return float.NaN;
			lo = 0.0f; hi = tTop;
		}
		for (int i = 0; i < 50; ++i)
		{
			float mid = (lo + hi) * 0.5f;
			bool above = LocalY(mid) > height;
			if (bDescent == above) lo = mid; else hi = mid;
		}
		return (lo + hi) * 0.5f;
	}

	/// <summary>
	/// 원점(홈)에서의 수평 거리가 dist 가 되는 구간 시간. 못 가면 NaN.
	/// </summary>
	float SolveFlatDistanceTime(float dist)
	{
		float lo = 0.0f, hi = m_fDuration;
		if (FlatDistance(hi) < dist) return float.NaN;
		for (int i = 0; i < 50; ++i)
		{
			float mid = (lo + hi) * 0.5f;
			if (FlatDistance(mid) < dist) lo = mid; else hi = mid;
		}
		return (lo + hi) * 0.5f;
	}

	float FlatDistance(float t)
	{
		Vector3 p = LocalPosition(t); p.y = 0.0f;
		return p.magnitude;
	}

	Vector3 LocalPosition(float t)
	{
		Vector3 dir = m_qRotate * Vector3.forward;
		dir.y = 0.0f;
		dir.Normalize();
		Vector3 pos = m_v3StartPos + dir * LocalH(t);
		pos.y = LocalY(t);
		return pos;
	}

	/// <summary>
	/// 공 시간 time 의 위치 (구간 밖이면 가까운 끝)
	/// </summary>
	public Vector3 CalcPosition(float time)
	{
		float t = Mathf.Clamp(time - m_fStartTime, 0.0f, GetEndTime() - m_fStartTime);
		return LocalPosition(t);
	}

	/// <summary>
	/// 출발점에서 진행 방향으로 dist 만큼 간 시간 (공 시간). 못 가면 NaN.
	/// </summary>
	public float CalcDistanceTime(float dist)
	{
		if (m_fVelH <= 0.0f) return float.NaN;
		float t;
		if (m_fDrag > 0.0f)
		{
			float r = 1.0f - dist * m_fDrag / m_fVelH;
			if (r <= 0.0f) return float.NaN;
			t = -Mathf.Log(r) / m_fDrag;
		}
		else
		{
			t = dist / m_fVelH;
		}
		return m_fStartTime + t;
	}

	/// <summary>
	/// 출발점에서 dist 만큼 간 구간 시간 (구간 출발 뒤의 초). 못 가면 NaN.
	/// </summary>
	public float GetZPosTime(float dist)
	{
		return CalcDistanceTime(dist) - m_fStartTime;
	}

	/// <summary>
	/// 펜스 뒤(관중석 쪽)에서 시작한 바운드
	/// </summary>
	public bool AfterFence { get { return m_bUse && FieldShape.IsOutSideFence(m_v3StartPos); } }

	public float GetSpeed(float time)
	{
		float t = Mathf.Clamp(time - m_fStartTime, 0.0f, m_fDuration);
		float h = LocalVelH(t), y = LocalVelY(t);
		return Mathf.Sqrt(h * h + y * y);
	}

	public Vector3 GetImpactPos() { return LocalPosition(m_fDuration); }

	/// <summary>
	/// 착지 때 내려오는 각도 (양수)
	/// </summary>
	public float GetImpactLHDegree()
	{
		return Mathf.Atan2(-LocalVelY(m_fDuration), Mathf.Max(0.0001f, LocalVelH(m_fDuration))) * PhysicsUtil.cfRad2Angle;
	}

	public float GetImpactLRDegree() { return m_fLRDegree; }

	public float GetImpactSpeed() { return GetSpeed(m_fStartTime + m_fDuration); }

	public float GetImpactVelH() { return LocalVelH(m_fDuration); }
	public float GetImpactVelY() { return -LocalVelY(m_fDuration); }

	public float GetMaxY()
	{
		float tTop = SolveTopTime();
		return LocalY(Mathf.Min(tTop, m_fDuration));
	}

	float SolveTopTime()
	{
		if (m_fVelY <= 0.0f) return 0.0f;
		return (m_fDrag > 0.0f)
			? Mathf.Log((m_fVelY + m_fGravity / m_fDrag) / (m_fGravity / m_fDrag)) / m_fDrag
			: m_fVelY / m_fGravity;
	}

	public MeshAttribute GetImapctMeshAttribute()
	{
		if (m_bFenceCollision) return MeshAttribute.FS_Fence;
		return FieldShape.GetGroundAttribute(GetImpactPos());
	}

	/// <summary>
	/// 높이 height 아래에 있어 잡을 수 있는 시간 구간 둘 : 출발 직후(올라가는 동안)와 내려온 뒤(착지까지). 공 시간.
	/// </summary>
	public bool GetCatchableRange(float height, out float groundStart, out float groundEnd, out float airStart, out float airEnd)
	{
		groundStart = groundEnd = airStart = airEnd = m_fStartTime;
		if (!m_bUse) return false;

		float end = GetEndTime();
		float tUp = SolveHeightTime(height, false);
		float tDown = SolveHeightTime(height, true);
		if (float.IsNaN(tDown))
		{
			// 끝까지 height 아래
			groundStart = airStart = m_fStartTime;
			groundEnd = airEnd = end;
			return true;
		}
		groundStart = m_fStartTime;
		groundEnd = float.IsNaN(tUp) ? m_fStartTime : Mathf.Min(end, m_fStartTime + tUp);
		airStart = Mathf.Min(end, m_fStartTime + tDown);
		airEnd = end;
		return airStart < airEnd || groundStart < groundEnd;
	}
}
