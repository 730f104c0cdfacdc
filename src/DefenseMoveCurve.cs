using UnityEngine;

/// <summary>
/// Curved move: the fielder leaves along the way he is facing (GetFront) and bends toward the end
/// point, facing along the path. Type 3 tells the controller which Update to call.
/// </summary>
public class DefenseMoveCurve : DefenseMove
{
	public LookAtDelegate LookAt;

	public GetFrontDelegate GetFront;

	protected Vector3 m_CtrlPos = Vector3.zero;

	public new void Setup(float StartTime, float EndTime, Vector3 startPos, Vector3 endPos)
	{
		base.Setup(StartTime, EndTime, startPos, endPos);
		type = 3;
		// The control point lies half the way out along the current facing, so the path starts
		// tangent to it.
		Vector3 front = (GetFront != null) ? GetFront() : (endPos - startPos);
		front.y = 0f;
		if (front.sqrMagnitude < 0.0001f)
		{
			front = endPos - startPos;
		}
		m_CtrlPos = startPos + front.normalized * (Vector3.Distance(startPos, endPos) * 0.5f);
	}

	Vector3 CurvePos(float t)
	{
		float u = 1f - t;
		return u * u * m_StartPos + 2f * u * t * m_CtrlPos + t * t * m_EndPos;
	}

	public new void Update(float fTime)
	{
		if (SetPos == null)
		{
			return;
		}
		if (m_EndTime <= fTime || m_EndTime <= m_StartTime)
		{
			End();
		}
		else if (fTime <= m_StartTime)
		{
			SetPos(m_StartPos);
		}
		else
		{
			float t = (fTime - m_StartTime) / (m_EndTime - m_StartTime);
			Vector3 pos = CurvePos(t);
			SetPos(pos);
			if (LookAt != null)
			{
				LookAt(pos + (CurvePos(Mathf.Min(1f, t + 0.05f)) - pos));
			}
		}
	}
}
