/// <summary>
/// 게임 공통 설정 (교환 골드, 교체 제한, 초보 배려 경기 수, 켜기/끄기...).
/// 한 줄에 항목 이름과 값 하나 (이름은 GameCommonData 의 이름).
/// 없는 항목은 0
/// </summary>
public class GameCommonTBL : ConstTBL<GameCommonTBL, GameCommonData>
{
	static public int GetData(GameCommonData type)
	{
		return (int)Value(type);
	}
}
