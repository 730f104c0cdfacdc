/// <summary>
/// 선수 파츠 그룹. Common ~ Catcher 까지 PlayerParts.listParts 의 인덱스이고,
/// total 은 바지(pantsObject) 슬롯으로 쓰인다.
/// </summary>
public enum PartsType
{
    Common = 0,
    Atk,
    Def,
    Foot,
    Mask,
    Catcher,
    total
}
