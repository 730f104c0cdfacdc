/// <summary>
/// 스카우터 파견 때 고르는 특수 옵션 (선수, 리그, 디비전)
/// </summary>
public enum SCOUTER_OPTION_TYPE
{
    eSOT_NONE = -1,
    eSOT_PLAYER = 0,
    eSOT_LEAGUE,
    eSOT_DIVISION,
    eSOT_MAX
}
