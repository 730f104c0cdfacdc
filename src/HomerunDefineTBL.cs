/// <summary>
/// 홈런 모드 상수 (버닝 시간 초...)
/// 한 줄에 항목 이름(eHomerunDefine)과 값 하나.
/// 없는 항목은 0
/// </summary>
public class HomerunDefineTBL : ConstTBL<HomerunDefineTBL, eHomerunDefine>
{
	static public float GetData(eHomerunDefine type)
	{
		return Value(type);
	}
}
