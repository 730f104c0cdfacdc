using UnityEngine;

/// <summary>
/// 선수의 몸을 주어진 방향으로 시간에 걸쳐 돌린다. SetRotate(방향, 걸리는 시간, 지연) : 지연이 지나면
/// 지금 방향에서 목표 방향까지 돌아간다. 음수 지연은 곧바로 시작.
/// </summary>
public class AIRotator
{
	Transform m_Target;
	Quaternion m_qFrom = Quaternion.identity;
	Quaternion m_qTo = Quaternion.identity;
	float m_fTime;
	float m_fDuration;
	float m_fDelay;
	bool m_bActive;

	public void SetTarget(Transform target)
	{
		m_Target = target;
		m_bActive = false;
	}

	public void SetRotate(Vector3 dir, float time, float delay = -1.0f)
	{
		dir.y = 0.0f;
		if (m_Target == null || dir.sqrMagnitude < 0.0001f)
			return;

		m_qFrom = m_Target.rotation;
		m_qTo = Quaternion.LookRotation(dir.normalized);
		m_fDuration = Mathf.Max(0.0f, time);
		m_fDelay = Mathf.Max(0.0f, delay);
		m_fTime = 0.0f;
		m_bActive = true;
		if (m_fDuration <= 0.0f && m_fDelay <= 0.0f)
			Finish();
	}

	/// <summary>
	/// from 에서 target 쪽을 보도록 돈다
	/// </summary>
	public void SetRotate(Vector3 target, Vector3 from, float time)
	{
		SetRotate(target - from, time, -1.0f);
	}

	/// <summary>
	/// qStart 에서 qEnd 로 time 동안 돈다
	/// </summary>
	public void SetRotate(Quaternion qStart, Quaternion qEnd, float time)
	{
		if (m_Target == null)
			return;
		m_Target.rotation = qStart;
		SetRotate(qEnd * Vector3.forward, time, -1.0f);
	}

	/// <summary>
	/// 던지는 자세로 돌기 : 글러브 쪽 어깨가 dir 을 향하도록 옆으로 선다 (오른손잡이는 dir 의 오른쪽을, 왼손잡이는 왼쪽을 본다).
	/// </summary>
	public void SetRotateThrow(Vector3 dir, float time, bool isLeftHand)
	{
		SetRotate(Quaternion.Euler(0.0f, isLeftHand ? -90.0f : 90.0f, 0.0f) * dir, time, -1.0f);
	}

	public bool IsStart { get { return m_bActive; } }

	public void ResetRotator()
	{
		m_bActive = false;
	}

	void Finish()
	{
		if (m_Target != null)
			m_Target.rotation = m_qTo;
		m_bActive = false;
	}

	public void Update()
	{
		if (!m_bActive || m_Target == null)
			return;

		m_fTime += Time.deltaTime;
		if (m_fTime < m_fDelay)
			return;

		if (m_fDelay > 0.0f && m_fTime - Time.deltaTime < m_fDelay)
			m_qFrom = m_Target.rotation;

		float t = (m_fDuration > 0.0f) ? Mathf.Clamp01((m_fTime - m_fDelay) / m_fDuration) : 1.0f;
		m_Target.rotation = Quaternion.Slerp(m_qFrom, m_qTo, t);
		if (t >= 1.0f)
			m_bActive = false;
	}
}
