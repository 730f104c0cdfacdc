/*
 * Extends the linear move with an even acceleration from rest to m_Speed over AccelTime, followed
 * by a linear run to the end position. Both ends are flattened to y = 0. Setup precomputes where
 * and when acceleration ends. Update hides the base method with new, so it runs only through a
 * DefenseMoveAccel reference. That is why the controller casts on type 2.
 */
using Match;
using UnityEngine;

public class DefenseMoveAccel : DefenseMove
{
	protected float m_Speed;

	protected float m_AccelEndTime;

	protected Vector3 m_AccelEndPos = Vector3.zero;

	public void Setup(float Speed, float StartTime, float EndTime, Vector3 startPos, Vector3 endPos, float AccelTime)
	{
		type = 2;
		m_Speed = Speed;
		m_StartTime = StartTime;
		m_EndTime = EndTime;
		m_StartPos = startPos;
		m_EndPos = endPos;
		// Heights are zeroed so both the acceleration distance and the interpolation are measured
		// on the ground plane.
		m_StartPos.y = 0f;
		m_EndPos.y = 0f;
		m_AccelEndTime = StartTime + AccelTime;
		if (AccelTime <= 0f)
		{
			m_AccelEndPos = m_StartPos;
		}
		else
		{
			float accel = m_Speed / AccelTime;
			float time = AccelTime;
			// The acceleration distance equals speed times AccelTime over 2. Example: speed 6 and
			// AccelTime 1 give 3 units toward the end.
			float dist = 0.5f * accel * time * time;
			m_AccelEndPos = Utility.SetVectorDist(m_StartPos, m_EndPos, dist);
			// When the window is shorter than AccelTime, the end position is pulled back to the
			// distance reached when the window closes. Example: a window of 0.5 with accel 6 gives
			// 0.75.
			if (AccelTime > EndTime - StartTime)
			{
				time = EndTime - StartTime;
				dist = 0.5f * accel * time * time;
				Vector3 reachPos = Utility.SetVectorDist(m_StartPos, m_AccelEndPos, dist);
				m_EndPos = reachPos;
			}
		}
		m_End = false;
	}

	public new void Update(float fTime)
	{
		if (SetPos == null)
		{
			return;
		}
		if (m_EndTime <= fTime)
		{
			End();
		}
		else if (m_EndTime <= m_StartTime)
		{
			End();
		}
		else if (fTime <= m_StartTime)
		{
			SetPos(m_StartPos);
		}
		else if (m_AccelEndTime > fTime && m_AccelEndTime > m_StartTime)
		{
			UpdateAcceleration(fTime);
		}
		else
		{
			UpdateMoveLinear_AfterAccel(fTime);
		}
	}

	private void UpdateMoveLinear_AfterAccel(float fTime)
	{
		if (SetPos != null)
		{
			Vector3 delta = m_EndPos - m_AccelEndPos;
			float elapsed = fTime - m_AccelEndTime;
			float duration = m_EndTime - m_AccelEndTime;
			Vector3 pos = m_AccelEndPos + delta * (elapsed / duration);
			SetPos(pos);
		}
	}

	private void UpdateAcceleration(float fTime)
	{
		if (SetPos != null)
		{
			Vector3 delta = m_AccelEndPos - m_StartPos;
			float accelDuration = m_AccelEndTime - m_StartTime;
			// Acceleration is recomputed from the stored times, matching Setup's speed /
			// AccelTime.
			float accel = m_Speed / accelDuration;
			float elapsed = fTime - m_StartTime;
			float dist = 0.5f * accel * elapsed * elapsed;
			Vector3 pos = Utility.SetVectorDist(m_StartPos, m_AccelEndPos, dist);
			SetPos(pos);
		}
	}
}
