/*
 * Moves a point linearly between two positions over a time window and reports each point through
 * SetPos. The caller drives it by calling Update with the current clock. The type field tells the
 * controller which subclass Update to call.
 */
using UnityEngine;

public class DefenseMove
{
	public SetPosDelegate SetPos;

	public int type = 1;

	protected float m_StartTime;

	protected float m_EndTime;

	protected Vector3 m_StartPos = Vector3.zero;

	protected Vector3 m_EndPos = Vector3.zero;

	protected bool m_End;

	public void Setup(float StartTime, float EndTime, Vector3 startPos, Vector3 endPos)
	{
		m_StartTime = StartTime;
		m_EndTime = EndTime;
		m_StartPos = startPos;
		m_EndPos = endPos;
		m_End = false;
	}

	public void End()
	{
		if (SetPos != null && !m_End)
		{
			SetPos(m_EndPos);
			m_End = true;
		}
	}

	public void Update(float fTime)
	{
		if (SetPos == null)
		{
			return;
		}
		// A clock at or past the end, or an empty or reversed window, snaps to the end position.
		// m_End makes that snap happen only once.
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
		else
		{
			UpdateMoveLinear(fTime);
		}
	}

	private void UpdateMoveLinear(float fTime)
	{
		if (SetPos != null)
		{
			Vector3 delta = m_EndPos - m_StartPos;
			float elapsed = fTime - m_StartTime;
			float duration = m_EndTime - m_StartTime;
			// Example: start (0,0,0), end (10,0,0), window 1 to 3. At time 2 the fraction is 0.5,
			// giving (5,0,0).
			Vector3 pos = m_StartPos + delta * (elapsed / duration);
			SetPos(pos);
		}
	}
}
