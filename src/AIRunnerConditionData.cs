/// <summary>
/// AI 도루 조건 한 줄 : 출발 베이스, 예측(1 세이프, 0 접전, 2 아웃, -1 아무거나), 상황에서 주력에 따라 시도 확률 (0~1)
/// </summary>
public class AIRunnerConditionData
{
	public int startBase;
	public int result;
	public int situationID;		// AISituationTBL
	public float stealTryMin;
	public float stealTryMax;
}
