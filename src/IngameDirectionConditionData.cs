/// <summary>
/// 경기 중 연출 조건 한 줄. 같은 type 의 같은 group 줄이 함께 연출된다.
/// </summary>
public class IngameDirectionConditionData
{
	public IngameDirectionType type;
	public int group;
	public int situationID;					// 0 이면 상황 검사 없음 (AISituationTBL id)
	public int[] condition = new int[3];	// 0 없음, 1/2 타구 거리 하한/상한, 3/4 LRValue 하한/상한
	public int[] conditionValue = new int[3];
	public int probability;					// 그룹 첫 줄의 확률만 쓴다
	public float directionTime;
	public int camTarget;					// 11 투수, 12 포수, 13 타자, 14/15 지정 포지션, 99 공
	public string camType;					// CameraType 이름 (한 글자 이하면 없음)
	public int motionPlayer;
	public string motion;					// 상황 이름 (E_PITCHER_SITUATION, E_CATCHER_SITUATION, E_BATTER_SITUATION...)
	public int motionMin;
	public int motionMax;
	public IngameDirectionType nextDirection = IngameDirectionType.Max;
}
