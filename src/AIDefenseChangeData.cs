/// <summary>
/// AI 수비 교체 조건 한 줄
/// </summary>
public class AIDefenseChangeData
{
	public int inning;		// 이 이닝부터
	public int situationID;		// AISituationTBL
	public int position;		// PlayerPosition
	public bool positionMatching;
	public int statType;		// -1 처음 선수, 1 수비가 더 좋은 선수
}
