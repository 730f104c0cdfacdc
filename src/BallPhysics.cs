using UnityEngine;

/// <summary>
/// 공의 궤적 계산 : 출발(AddForce) 때 첫 비행, 땅에 닿은 뒤의 바운드들, 그리고 구르기까지 한 번에 만든다.
/// 시간은 공이 출발한 뒤의 초 (action time 이 지금 시각, live time 은 공이 멈추는 때). 수비 AI 는 이 궤적으로 착지점, 도달 시간, 펜스 플레이를 계산하고,
/// 타구 판정(홈런, 인정 2루타)은 펜스를 넘는 구간으로 정해진다.
/// </summary>
public class BallPhysics : MonoBehaviour
{
	BallBounceItem[] m_BounceItems;
	BallRollItem[] m_RollItems;

	Vector3 m_v3StartPos = Vector3.zero;
	Quaternion m_qRotation = Quaternion.identity;
	float m_fLHDegree = 0.0f;
	float m_fLRDegree = 0.0f;
	float m_fMass = PhysicsUtil.cfBallMass;
	float m_fOrigVel = 0.0f;

	float m_fStartTime = 0.0f;
	float m_fActionTime = 0.0f;
	float m_fLiveTime = 0.0f;

	public BallPhysics()
	{
		m_BounceItems = new BallBounceItem[PhysicsUtil.cfBallImpactCount];
		m_RollItems = new BallRollItem[PhysicsUtil.cfBallRollCount];
		for (int i = 0; i < m_BounceItems.Length; ++i) m_BounceItems[i] = new BallBounceItem();
		for (int i = 0; i < m_RollItems.Length; ++i) m_RollItems[i] = new BallRollItem();
		Initialize();
	}

	public void Initialize()
	{
		foreach (BallBounceItem item in m_BounceItems) item.Initialize();
		foreach (BallRollItem item in m_RollItems) item.Initialize();
		m_v3StartPos = Vector3.zero;
		m_qRotation = Quaternion.identity;
		m_fLHDegree = m_fLRDegree = 0.0f;
		m_fMass = PhysicsUtil.cfBallMass;
		m_fOrigVel = 0.0f;
		m_fStartTime = m_fActionTime = m_fLiveTime = 0.0f;
	}

	#region 설정
	public void SetStartPos(Vector3 pos) { m_v3StartPos = pos; }
	public Vector3 GetStartPos() { return m_v3StartPos; }
	public void SetMass(float mass) { m_fMass = mass; }
	public float GetMass() { return m_fMass; }
	public void SetLHDegree(float degree) { m_fLHDegree = degree; }
	public float GetLHDegree() { return m_fLHDegree; }
	public float GetLRDegree() { return m_fLRDegree; }

	public void SetLRDegree(float degree)
	{
		m_fLRDegree = degree;
		m_qRotation = Quaternion.Euler(0.0f, degree, 0.0f);
	}

	public void SetRotation(Quaternion rotation)
	{
		m_qRotation = rotation;
		Vector3 dir = rotation * Vector3.forward;
		m_fLRDegree = Mathf.Atan2(dir.x, dir.z) * PhysicsUtil.cfRad2Angle;
	}

	public Quaternion GetRotation() { return m_qRotation; }

	public float GetStartTime() { return m_fStartTime; }
	public void SetActionTime(float time) { m_fActionTime = time; }
	public float GetActionTime() { return m_fActionTime; }
	// 공의 수명 (멈추는 시간, 실책이 궤적을 바꾸면 SetLiveTime) : 정하지 않았으면 (음수) 마지막 구간의 끝
	public float GetLiveTime() { return m_fLiveTime < 0.0f ? GetEndTime() : m_fLiveTime; }
	public void SetLiveTime(float time) { m_fLiveTime = time; }
	// 출발한 뒤 지난 시간 (지금) 은 action time
	public void SetAliveTime(float time) { m_fActionTime = time; }
	#endregion

	/// <summary>
	/// force/질량 의 초속으로 출발시킨다 (SetStartPos, SetRotation 또는 SetLRDegree, SetLHDegree 를 먼저).
	/// bBounce 가 꺼지면 첫 착지에서, bRoll 이 꺼지면 마지막 바운드에서 끝난다.
	/// </summary>
	public bool AddForce(float force, bool bAirResist, bool bBounce, bool bRoll)
	{
		foreach (BallBounceItem item in m_BounceItems) item.Initialize();
		foreach (BallRollItem item in m_RollItems) item.Initialize();

		m_fOrigVel = force / Mathf.Max(0.0001f, m_fMass);
		m_fActionTime = 0.0f;
		m_fLiveTime = -1.0f;

		BallBounceItem first = m_BounceItems[0];
		first.SetMass(m_fMass);
		first.SetLHDegree(m_fLHDegree);
		first.SetLRDegree(m_fLRDegree);
		first.SetRotate(m_qRotation);
		first.SetStartPos(m_v3StartPos);
		first.SetStartTime(0.0f);
		if (first.AddForce(force, bAirResist, true, 0) == false)
			return false;

		if (first.IsOverFence() || !bBounce)
			return true;

		BallBounceItem prev = first;
		bool bFenceHandled = false;
		float lr = m_fLRDegree;
		Quaternion rotate = m_qRotation;
		float rollVel = 0.0f;
		for (int i = 1; i < m_BounceItems.Length; ++i)
		{
			float velH = prev.GetImpactVelH();
			float velY = prev.GetImpactVelY();
			float lhIn = prev.GetImpactLHDegree();
			Vector3 pos = prev.GetImpactPos();

			if (prev.GetFenceCollision())
			{
				// 펜스에 맞고 되튄다 : 수평 속도는 줄고 방향은 반대, 떨어지던 속도는 그대로
				lr = lr + 180.0f;
				rotate = Quaternion.Euler(0.0f, lr, 0.0f);
				velH *= PhysicsUtil.cfBoundFence * PhysicsUtil.cfBallCOR;
				velY = -velY;
			}
			else
			{
				// 땅 : 수직은 반발 계수, 수평은 닿는 각도에 따른 감쇠
				float bound = (prev.GetImapctMeshAttribute() == MeshAttribute.MD_Mound) ? PhysicsUtil.cfBoundMound : PhysicsUtil.cfBoundNormal;
				velY = velY * PhysicsUtil.cfBallCOR * bound;
				velH = velH * CalcAttenValue(lhIn, PhysicsUtil.cfRollingNormal);
			}
			pos.y = Mathf.Max(pos.y, PhysicsUtil.cfBallImpactY);

			float speed = Mathf.Sqrt(velH * velH + velY * velY);
			if (velY < 1.0f || speed < 1.0f)
			{
				rollVel = velH;
				bFenceHandled = prev.GetFenceCollision();
				break;
			}

			BallBounceItem item = m_BounceItems[i];
			item.SetMass(m_fMass);
			item.SetLHDegree(Mathf.Atan2(velY, velH) * PhysicsUtil.cfRad2Angle);
			item.SetLRDegree(lr);
			item.SetRotate(rotate);
			item.SetStartPos(pos);
			item.SetStartTime(prev.GetEndTime());
			item.AddForce(speed * m_fMass, bAirResist, true, i);
			prev = item;
			rollVel = item.GetImpactVelH();
			if (item.IsOverFence())
				return true;
		}

		if (!bRoll)
			return true;

		// 구르기
		Vector3 rollPos = prev.GetImpactPos();
		float rollTime = prev.GetEndTime();
		if (prev.GetFenceCollision() && !bFenceHandled)
		{
			lr += 180.0f;
			rotate = Quaternion.Euler(0.0f, lr, 0.0f);
			rollVel *= PhysicsUtil.cfRollingFence;
		}
		for (int i = 0; i < m_RollItems.Length && rollVel > 0.1f; ++i)
		{
			BallRollItem roll = m_RollItems[i];
			roll.SetMass(m_fMass);
			roll.SetLRDegree(lr);
			roll.SetRotate(rotate);
			roll.SetStartPos(rollPos);
			roll.SetStartTime(rollTime);
			roll.SetVelocity(rollVel);
			if (!roll.GetCollision())
				break;
			// 펜스에 맞고 되굴러 나온다
			rollVel = roll.GetImpactForce() * PhysicsUtil.cfRollingFence;
			rollPos = roll.GetImpactPos();
			rollTime = roll.GetEndTime();
			lr += 180.0f;
			rotate = Quaternion.Euler(0.0f, lr, 0.0f);
		}
		return true;
	}

	/// <summary>
	/// 닿는 각도(LH)에 따른 수평 속도 감쇠 x 면의 튀는 정도. 낮게 닿을수록 덜 준다.
	/// </summary>
	public float CalcAttenValue(float lh, float bound)
	{
		float a = Mathf.Abs(lh);
		float atten;
		if (a < 22.5f) atten = PhysicsUtil.cfBoundAtten1;
		else if (a < 45.0f) atten = PhysicsUtil.cfBoundAtten2;
		else if (a < 67.5f) atten = PhysicsUtil.cfBoundAtten3;
		else atten = PhysicsUtil.cfBoundAtten4;
		return atten * bound;
	}

	#region 구간
	public BallBounceItem GetBallBounceItem() { return m_BounceItems[0]; }

	public BallBounceItem GetBallBounceItem(int index)
	{
		return (0 <= index && index < m_BounceItems.Length) ? m_BounceItems[index] : null;
	}

	public BallRollItem GetBallRollItem(int index)
	{
		return (0 <= index && index < m_RollItems.Length) ? m_RollItems[index] : null;
	}

	int LastBounce()
	{
		int last = 0;
		for (int i = 0; i < m_BounceItems.Length; ++i)
			if (m_BounceItems[i].GetUseItem()) last = i;
		return last;
	}

	int LastRoll()
	{
		int last = -1;
		for (int i = 0; i < m_RollItems.Length; ++i)
			if (m_RollItems[i].GetUseItem()) last = i;
		return last;
	}

	/// <summary>
	/// 공이 멈추는 (마지막 구간이 끝나는) 시간
	/// </summary>
	public float GetEndTime()
	{
		int roll = LastRoll();
		if (roll >= 0) return m_RollItems[roll].GetEndTime();
		return m_BounceItems[LastBounce()].GetEndTime();
	}

	public bool IsBounce(float time, out int index)
	{
		for (int i = 0; i < m_BounceItems.Length; ++i)
		{
			BallBounceItem item = m_BounceItems[i];
			if (item.GetUseItem() && item.GetStartTime() <= time && time < item.GetEndTime())
			{
				index = i;
				return true;
			}
		}
		index = -1;
		return false;
	}

	public bool IsRoll(float time, out int index)
	{
		for (int i = 0; i < m_RollItems.Length; ++i)
		{
			BallRollItem item = m_RollItems[i];
			if (item.GetUseItem() && item.GetStartTime() <= time && time < item.GetEndTime())
			{
				index = i;
				return true;
			}
		}
		index = -1;
		return false;
	}

	public bool IsImpacted()
	{
		return m_BounceItems[0].GetUseItem() && m_fActionTime >= m_BounceItems[0].GetEndTime();
	}
	#endregion

	#region 위치와 시간
	public Vector3 GetPosition(float time)
	{
		if (!m_BounceItems[0].GetUseItem())
			return m_v3StartPos;

		int index;
		if (IsBounce(time, out index))
			return m_BounceItems[index].CalcPosition(time);
		if (IsRoll(time, out index))
			return m_RollItems[index].CalcPosition(time - m_RollItems[index].GetStartTime());
		if (time < 0.0f)
			return m_v3StartPos;

		int roll = LastRoll();
		if (roll >= 0) return m_RollItems[roll].CalcPosition(time - m_RollItems[roll].GetStartTime());
		return m_BounceItems[LastBounce()].CalcPosition(time);
	}

	public Vector3 CalcPosition(float time) { return GetPosition(time); }

	/// <summary>
	/// 지금(action time) 공의 위치
	/// </summary>
	public Vector3 GetPosition() { return GetPosition(m_fActionTime); }

	public float GetImpactTime(int index)
	{
		BallBounceItem item = GetBallBounceItem(index);
		if (item == null || !item.GetUseItem())
			return GetEndTime();
		return item.GetEndTime();
	}

	public float GetImpactTime(BALL_IMPACT impact) { return GetImpactTime((int)impact); }

	public Vector3 GetImpactPosition(int index)
	{
		BallBounceItem item = GetBallBounceItem(index);
		if (item == null || !item.GetUseItem())
			return GetPosition(GetEndTime());
		return item.GetImpactPos();
	}

	/// <summary>
	/// 첫 착지(또는 펜스를 넘는) 위치
	/// </summary>
	public Vector3 GetImpactPosition() { return GetImpactPosition(0); }

	public Vector3 GetImpactPosition(BALL_IMPACT impact) { return GetImpactPosition((int)impact); }

	/// <summary>
	/// 첫 비행에서 출발점으로부터 수평 거리 dist 에 닿는 시간 (못 가면 NaN)
	/// </summary>
	public float CalcZPosTime(float dist)
	{
		return m_BounceItems[0].CalcDistanceTime(dist);
	}

	/// <summary>
	/// 출발점에서 수평 거리 dist 만큼 간 시간. 거기까지 못 가면 공이 멈추는 시간.
	/// </summary>
	public float GetZPosTime(float dist)
	{
		float start = 0.0f, end = GetEndTime();
		if (FlatDistance(end) < dist)
			return end;
		// 펜스에 맞고 돌아오는 공은 거리가 줄어들 수 있으므로 처음 지나는 시점을 구간 단위로 찾는다
		const int steps = 64;
		float prevT = start;
		for (int s = 1; s <= steps; ++s)
		{
			float t = Mathf.Lerp(start, end, (float)s / steps);
			if (FlatDistance(t) >= dist)
			{
				float lo = prevT, hi = t;
				for (int i = 0; i < 40; ++i)
				{
					float mid = (lo + hi) * 0.5f;
					if (FlatDistance(mid) < dist) lo = mid; else hi = mid;
				}
				return (lo + hi) * 0.5f;
			}
			prevT = t;
		}
		return end;
	}

	/// <summary>
	/// 바운드 구간 index 안에서 수평 거리 dist 에 닿는 시간
	/// </summary>
	public float GetZPosTime(int index, float dist)
	{
		BallBounceItem item = GetBallBounceItem(index);
		if (item == null || !item.GetUseItem())
			return GetZPosTime(dist);
		float t = item.CalcDistanceTime(Mathf.Max(0.0f, dist - FlatDistance(item.GetStartTime())));
		if (float.IsNaN(t) || t > item.GetEndTime())
			return item.GetEndTime();
		return t;
	}

	float FlatDistance(float time)
	{
		Vector3 d = GetPosition(time) - m_v3StartPos;
		d.y = 0.0f;
		return d.magnitude;
	}

	/// <summary>
	/// 바운드 구간 index 에서 내려오며 높이 y 를 지나는 위치와 시간
	/// </summary>
	public Vector3 GetYPos(int index, float y, out float time)
	{
		BallBounceItem item = GetBallBounceItem(index);
		if (item == null || !item.GetUseItem())
		{
			time = GetEndTime();
			return GetPosition(time);
		}
		float t = item.SolveHeightTime(y, true);
		time = float.IsNaN(t) ? item.GetEndTime() : Mathf.Min(item.GetEndTime(), item.GetStartTime() + t);
		return item.CalcPosition(time);
	}

	/// <summary>
	/// 출발 속도를 타구 힘 단위로 (질량을 곱한 값)
	/// </summary>
	public float GetOrigForce()
	{
		return PhysicsUtil.RevertForce(m_fOrigVel) * m_fMass;
	}

	/// <summary>
	/// time 의 공 빠르기 (초속)
	/// </summary>
	public float GetRevertForce(float time)
	{
		int index;
		if (IsBounce(time, out index))
			return m_BounceItems[index].GetSpeed(time);
		if (IsRoll(time, out index))
			return m_RollItems[index].GetSpeed(time);
		return 0.0f;
	}
	#endregion

	#region 펜스
	/// <summary>
	/// 펜스를 넘어가는 구간이 있으면 그 번호 (0 이면 노바운드 = 홈런)
	/// </summary>
	public bool IsOverFence(out int index)
	{
		for (int i = 0; i < m_BounceItems.Length; ++i)
		{
			if (m_BounceItems[i].GetUseItem() && m_BounceItems[i].IsOverFence())
			{
				index = i;
				return true;
			}
		}
		index = -1;
		return false;
	}

	/// <summary>
	/// 페어 지역에 떨어진 뒤 튀어서 펜스 밖(관중석)에 닿은 바운드가 있으면 그 번호
	/// </summary>
	public bool IsOutSideFenceAfterFair(out int index)
	{
		index = -1;
		if (!m_BounceItems[0].GetUseItem() || !FieldShape.IsFair(m_BounceItems[0].GetImpactPos()))
			return false;
		for (int i = 1; i < m_BounceItems.Length; ++i)
		{
			BallBounceItem item = m_BounceItems[i];
			if (!item.GetUseItem()) break;
			Vector3 pos = item.GetImpactPos();
			if (FieldShape.IsFair(pos) && FieldShape.IsOutSideFence(pos))
			{
				index = i;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 날아가다 펜스에 부딪힌 구간의 부딪힌 점과 번호
	/// </summary>
	public bool IsCollision(out Vector3 point, out int index)
	{
		for (int i = 0; i < m_BounceItems.Length; ++i)
		{
			if (m_BounceItems[i].GetUseItem() && m_BounceItems[i].GetFenceCollision())
			{
				point = m_BounceItems[i].GetImpactPos();
				index = i;
				return true;
			}
		}
		point = Vector3.zero;
		index = -1;
		return false;
	}

	/// <summary>
	/// 펜스에 닿는 시간 (날아서든 굴러서든). 닿지 않으면 -1
	/// </summary>
	public float GetFenseImpactTime()
	{
		for (int i = 0; i < m_BounceItems.Length; ++i)
			if (m_BounceItems[i].GetUseItem() && m_BounceItems[i].GetFenceCollision())
				return m_BounceItems[i].GetEndTime();
		for (int i = 0; i < m_RollItems.Length; ++i)
			if (m_RollItems[i].GetUseItem() && m_RollItems[i].GetCollision())
				return m_RollItems[i].GetEndTime();
		return -1.0f;
	}

	/// <summary>
	/// 날아서든 굴러서든 펜스에 닿는 공인가
	/// </summary>
	public bool CheckFenseImpact() { return GetFenseImpactTime() >= 0.0f; }

	public bool CheckFenseImpact(float time)
	{
		float fence = GetFenseImpactTime();
		return fence >= 0.0f && time >= fence;
	}

	/// <summary>
	/// 펜스에 닿을 때의 빠르기 (힘 단위 : RevertForce 하면 초속)
	/// </summary>
	public float GetFenseImpactForce()
	{
		for (int i = 0; i < m_BounceItems.Length; ++i)
			if (m_BounceItems[i].GetUseItem() && m_BounceItems[i].GetFenceCollision())
				return PhysicsUtil.ConvertForce(m_BounceItems[i].GetImpactSpeed());
		for (int i = 0; i < m_RollItems.Length; ++i)
			if (m_RollItems[i].GetUseItem() && m_RollItems[i].GetCollision())
				return PhysicsUtil.ConvertForce(m_RollItems[i].GetImpactForce());
		return 0.0f;
	}
	#endregion
}
