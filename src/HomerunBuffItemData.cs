/// <summary>
/// 홈런 모드에서 고른 특성 하나 : 번호 (0 은 파워), 아이콘, 효과 값
/// </summary>
public class HomerunBuffItemData
{
	public int buffID;
	public string buffIcon;
	public int buffEffect;
}
