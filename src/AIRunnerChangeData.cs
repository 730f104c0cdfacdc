/// <summary>
/// AI 대주자 조건 한 줄
/// </summary>
public class AIRunnerChangeData
{
	public int inning;		// 이 이닝부터
	public int runnerBase;		// 1, 2, 3 루 주자
	public int situationID;		// AISituationTBL
	public bool positionMatching;
	public int statType;		// -1 처음 선수, 1 주력이 더 좋은 선수
}
