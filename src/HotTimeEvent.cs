/// <summary>
/// 핫타임 / API 보상 이벤트 하나 (A_HOTTIME_INFO). 핫타임은 nSeq 없이 모드, 세부, 만료, 종류, 값만 오고,
/// API 보상 이벤트는 순번, 플레이 종류와 횟수, 보상 아이템까지 온다.
/// </summary>
public class HotTimeEvent
{
	public int	nSeq;			// API 이벤트 순번 (핫타임은 0)
	public byte	btMode;
	public byte	btDetail;
	public int	nExpireTime;	// 남은 시간 (초)
	public byte	btType;
	public int	nValue;
	public byte	btPlayType;
	public int	nPlayCount;
	public int	nMaxCount;
	public int	nItemUID;
	public int	nItemCount;
}
