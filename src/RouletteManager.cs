using UnityEngine;

/// <summary>
/// Singleton holding the roulette state that the server sends: the current roulette, its event
/// type, the free spins left and the time until the next free spin.
/// </summary>
public class RouletteManager : Singleton<RouletteManager>
{
	public int rouletteIndex { get; private set; }			//^ 현재 룰렛 인덱스
	public byte rouletteEventValue { get; private set; }	//^ 룰렛 이벤트 타입
	public int freeRouletteCount { get; private set; }		//^ 무료 룰렛 남은 횟수
	public int freeRemainTime { get; private set; }			//^ 다음 무료 룰렛까지 남은 시간(초)
	public float freeRemainStartTime { get; private set; }	//^ 남은 시간을 받은 시점

	//^ 룰렛 종류별 판 (골드, 캐시)
	Roulette.RouletteData[] m_rouletteData = new Roulette.RouletteData[] {
		new Roulette.RouletteData(Roulette.eType.GOLD),
		new Roulette.RouletteData(Roulette.eType.CASH),
	};

	public void Cleanup()
	{
		rouletteIndex = 0;
		rouletteEventValue = 0;
		freeRemainTime = 0;
		freeRemainStartTime = 0f;
		foreach (Roulette.RouletteData data in m_rouletteData)
			data.Clear();
	}

	/// <summary>
	/// 알 수 없는 타입이면 null.
	/// </summary>
	public Roulette.RouletteData GetRouletteData(Roulette.eType type)
	{
		int index = (int)type;
		if (index < 0 || index >= m_rouletteData.Length)
			return null;
		return m_rouletteData[index];
	}

	public void SetRouletteEventInfo(Roulette.eType type, float rate)
	{
		Roulette.RouletteData data = GetRouletteData(type);
		if (data != null)
			data.eventRate = rate;
	}

	public void SetRouletteIndex(int index)
	{
		rouletteIndex = index;
	}

	public void SetRouletteEventValue(byte value)
	{
		rouletteEventValue = value;
	}

	public void SetFreeRouletteCount(int count)
	{
		freeRouletteCount = count;
	}

	public void SetFreeRemainTime(int remainTime)
	{
		freeRemainTime = remainTime;
		freeRemainStartTime = Time.realtimeSinceStartup;
	}
}
