/// <summary>
/// 팀 작성 - 지명선수 한 줄: 포지션과 슬롯에 고를 수 있는 선수들 (playerCount 개가 앞에 모여 있다).
/// </summary>
public class TeamCreatePlayerNormalData
{
	public const int maxPlayers = 5;

	public PlayerPosition	position;
	public int				slotIndex;
	public int[]			playerUIDs = new int[maxPlayers];
	public int				playerCount;
}
