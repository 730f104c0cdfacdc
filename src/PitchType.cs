/// <summary>
/// 투수가 가진 구종 슬롯
/// </summary>
public enum PitchType
{
    Pitch1 = 0,
    Pitch2,
    Pitch3,
    Pitch4,
    Max,
}
