namespace LineupView
{
    /// <summary>
    /// 라인업 박스의 한 줄: 선수, 타순(투수 순서) 이름, 기록, 체력
    /// </summary>
    public interface IPlayerInfo
    {
        PlayerBase playerBase { get; }
        string orderName { get; }
        string record { get; }
        float stamina { get; }
    }
}
