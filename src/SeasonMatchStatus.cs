/// <summary>
/// 시즌 경기 진행 상태. 서버가 보내는 state 값(0, 1)을 그대로 캐스팅한다: 0 = 대기, 1 = 경기 중.
/// </summary>
public enum SeasonMatchStatus
{
    Waiting = 0,
    Playing = 1,
}
