/// <summary>
/// 태그 모션
/// </summary>
public enum TAG_MOTION_TYPE
{
    TAG_1 = 1,
    TAG_2,
    TAG_3,
    TAG_4,
    TAG_5,
    TAG_6,
}
