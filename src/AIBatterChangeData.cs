/// <summary>
/// AI 대타 조건 한 줄 : batter 가 true 면 야수 타석, false 면 투수 타석에 쓰는 줄
/// </summary>
public class AIBatterChangeData
{
	public bool batter;		// 지금 타자의 투수 여부와 달라야 쓰인다
	public int inning;		// 이 이닝부터
	public int hitCondition;		// 무안타 조건 : 1 세 타수, 2 네 타수, 3 다섯 타수 이상, -1 없음
	public int situationID;		// AISituationTBL
	public bool positionMatching;		// 대타가 그 수비 위치를 볼 수 있어야 한다
	public int statType;		// -1 처음 선수, 0 컨택, 1 파워가 더 좋은 선수
}
