/// <summary>
/// 경기 연출 상수 (카메라 시점 확률 %...)
/// 한 줄에 항목 이름(eIngameDirectionConst)과 값 하나.
/// 없는 항목은 0
/// </summary>
public class IngameDirectionConstTBL : ConstTBL<IngameDirectionConstTBL, eIngameDirectionConst>
{
	static public float GetData(eIngameDirectionConst type)
	{
		return Value(type);
	}
}
