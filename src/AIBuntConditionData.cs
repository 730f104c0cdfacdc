/// <summary>
/// AI 번트 조건 한 줄 : 이닝까지, 컨택 범위, 파워 이하, 주력 이상, 상황에서 시도 확률(%, 컨택이 높을수록 min 쪽)
/// </summary>
public class AIBuntConditionData
{
	public int inning;		// 이 이닝까지
	public float contectMin;
	public float contectMax;
	public float power;		// 이 파워 이하
	public float speed;		// 이 주력 이상
	public int situationID;		// AISituationTBL
	public float tryMin;
	public float tryMax;
}
