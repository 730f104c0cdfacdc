using UnityEngine;

/// <summary>
/// 공이 땅을 구르는 구간. 진행 방향으로 일정한 감속(가속도 음수)으로 멈출 때까지 구르며, 펜스에 닿으면 끝난다.
/// 시간은 공이 출발한 뒤의 초.
/// </summary>
public class BallRollItem
{
	// 잔디 위 구름 감속 (m/s^2)
	public const float cfAccel = -6.0f;

	public Vector3 m_v3StartPos;

	float m_fStartTime;
	float m_fEndTime = float.MaxValue;
	float m_fMass = PhysicsUtil.cfBallMass;
	float m_fLRDegree;
	Quaternion m_qRotate = Quaternion.identity;
	float m_fVel;
	float m_fAccel = cfAccel;
	float m_fDuration;
	bool m_bUse = false;
	bool m_bCollision = false;

	public void Initialize()
	{
		m_v3StartPos = new Vector3(float.NaN, float.NaN, float.NaN);
		m_fStartTime = 0.0f;
		m_fEndTime = float.MaxValue;
		m_fMass = PhysicsUtil.cfBallMass;
		m_fLRDegree = 0.0f;
		m_qRotate = Quaternion.identity;
		m_fVel = 0.0f;
		m_fAccel = cfAccel;
		m_fDuration = 0.0f;
		m_bUse = false;
		m_bCollision = false;
	}

	public void SetMass(float mass) { m_fMass = mass; }
	public void SetLRDegree(float degree) { m_fLRDegree = degree; }
	public void SetRotate(Quaternion rotate) { m_qRotate = rotate; }
	public void SetStartPos(Vector3 pos) { m_v3StartPos = pos; }
	public void SetStartTime(float time) { m_fStartTime = time; }
	public void SetEndTime(float time) { m_fEndTime = time; }

	/// <summary>
	/// 구르는 속도를 정한다. 음수를 주면 감속 크기로 쓰인다 (속도가 그만큼의 가속도로 줄어든다).
	/// </summary>
	public void SetAcceleration(float accel)
	{
		if (accel < 0.0f)
			m_fVel = -accel;
		m_bUse = true;
		Build();
	}

	/// <summary>
	/// 초속 vel 로 굴러가기 시작한다.
	/// </summary>
	public void SetVelocity(float vel)
	{
		m_fVel = Mathf.Max(0.0f, vel);
		m_bUse = true;
		Build();
	}

	void Build()
	{
		m_bCollision = false;
		m_fDuration = (m_fVel > 0.0f) ? m_fVel / -m_fAccel : 0.0f;

		// 펜스에 닿으면 그 자리에서 멈춘다
		if (FieldShape.IsFair(m_v3StartPos) && !FieldShape.IsOutSideFence(m_v3StartPos))
		{
			Vector3 end = LocalPosition(m_fDuration);
			if (FieldShape.IsOutSideFence(end))
			{
				float lo = 0.0f, hi = m_fDuration;
				for (int i = 0; i < 40; ++i)
				{
					float mid = (lo + hi) * 0.5f;
					if (FieldShape.IsOutSideFence(LocalPosition(mid))) hi = mid; else lo = mid;
				}
				m_fDuration = lo;
				m_bCollision = true;
			}
		}
	}

	Vector3 LocalPosition(float t)
	{
		t = Mathf.Clamp(t, 0.0f, (m_fVel > 0.0f) ? m_fVel / -m_fAccel : 0.0f);
		Vector3 dir = m_qRotate * Vector3.forward;
		dir.y = 0.0f;
		dir.Normalize();
		Vector3 pos = m_v3StartPos + dir * (m_fVel * t + 0.5f * m_fAccel * t * t);
		pos.y = PhysicsUtil.cfBallImpactY;
		return pos;
	}

	public bool GetUseItem() { return m_bUse; }
	public bool GetCollision() { return m_bCollision; }
	public Vector3 GetStartPos() { return m_v3StartPos; }
	public float GetStartTime() { return m_fStartTime; }
	public float GetEndTime() { return Mathf.Min(m_fEndTime, m_fStartTime + m_fDuration); }

	/// <summary>
	/// 구간 길이 (멈추거나 펜스에 닿을 때까지)
	/// </summary>
	public float GetImpactTime() { return m_fDuration; }
	public Vector3 GetImpactPos() { return LocalPosition(m_fDuration); }
	public float GetImpactLRDegree() { return m_bCollision ? -m_fLRDegree : m_fLRDegree; }

	/// <summary>
	/// 구간 끝에서의 속도 (펜스에 닿을 때 남은 속도)
	/// </summary>
	public float GetImpactForce() { return Mathf.Max(0.0f, m_fVel + m_fAccel * m_fDuration); }

	public MeshAttribute GetImpactMeshAttribute()
	{
		return m_bCollision ? MeshAttribute.FS_Fence : FieldShape.GetGroundAttribute(GetImpactPos());
	}

	public float GetSpeed(float time)
	{
		float t = Mathf.Clamp(time - m_fStartTime, 0.0f, m_fDuration);
		return Mathf.Max(0.0f, m_fVel + m_fAccel * t);
	}

	/// <summary>
	/// 구간 출발 뒤 time 초의 위치 (구간 시간)
	/// </summary>
	public Vector3 CalcPosition(float time)
	{
		return LocalPosition(Mathf.Min(time, GetEndTime() - m_fStartTime));
	}

	/// <summary>
	/// 출발점에서 dist 만큼 구른 구간 시간. 못 가면 NaN.
	/// </summary>
	public float CalcZPosTime(float dist)
	{
		return CalcDistanceTime(dist) - m_fStartTime;
	}

	/// <summary>
	/// 펜스 뒤(관중석 쪽)에서 구르는 구간
	/// </summary>
	public bool AfterFence { get { return m_bUse && FieldShape.IsOutSideFence(m_v3StartPos); } }

	/// <summary>
	/// force 의 빠르기로 구르기 시작한다. 구를 힘이 남아 있으면 true.
	/// </summary>
	public bool AddConvertForce(float force)
	{
		SetVelocity(force);
		return m_fDuration > 0.0f;
	}

	public float CalcDistanceTime(float dist)
	{
		// dist = v t + a t^2 / 2
		float disc = m_fVel * m_fVel + 2.0f * m_fAccel * dist;
		if (disc < 0.0f) return float.NaN;
		return m_fStartTime + (-m_fVel + Mathf.Sqrt(disc)) / m_fAccel;
	}
}
