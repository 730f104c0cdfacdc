/// <summary>
/// 타구 휘어짐 상수 (타구 속도/상하각/좌우각에 따른 비율).
/// 한 줄에 항목 이름과 값 하나 (이름은 SliceBattedBallData 의 이름).
/// 없는 항목은 0
/// </summary>
public class SliceBattedBallTBL : ConstTBL<SliceBattedBallTBL, SliceBattedBallData>
{
	static public float GetData(SliceBattedBallData type)
	{
		return Value(type);
	}
}
