/// <summary>
/// 스카우터 종류 (1 부터)
/// </summary>
public enum SCOUTER_KIND_TYPE
{
    eSCOUTER_NONE = 0,
    eSCOUTER_EASY,
    eSCOUTER_NORMAL,
    eSCOUTER_HARD,
    eSCOUTER_LIMITED,
}
