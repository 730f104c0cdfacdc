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

	public void Cleanup()
	{
		rouletteIndex = 0;
		rouletteEventValue = 0;
		freeRemainTime = 0;
		freeRemainStartTime = 0f;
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
