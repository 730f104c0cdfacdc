/// <summary>
/// 구종 정의 한 줄 : 구종 번호, 이름, 공의 회전 방향, 구속 구간별 회전 수 (투구 방향 표시에 쓴다)
/// </summary>
public class PlayerDefinePitch
{
	public int pitchID;
	public string name;
	public byte pitchTurn;				// 0 역회전(백스핀) 1 정회전(탑스핀) 2 옆회전
	public byte pitchTurnCount4055;		// 구속 능력치 40~55
	public byte pitchTurnCount5670;
	public byte pitchTurnCount7185;
	public byte pitchTurnCount86100;
	public byte pitchTurnCount101120;
	public byte pitchTurnCount121150;
}
