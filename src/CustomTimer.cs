using UnityEngine;

/// <summary>
/// 경과 시간 타이머. Active 를 켜면 0 부터 다시 잰다; AddDeltaTime 은 켜져 있을 때만 시간을 더한다.
/// </summary>
public class CustomTimer
{
	bool m_bActive = false;

	public float Time { get; set; }

	public bool Active
	{
		get { return m_bActive; }
		set
		{
			if (value)
				Time = 0.0f;
			m_bActive = value;
		}
	}

	public void AddDeltaTime()
	{
		if (m_bActive)
			Time += UnityEngine.Time.deltaTime;
	}
}
