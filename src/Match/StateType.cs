/*
 * Lists the states of the match flow, which IGameStateUI handlers such as MatchPitchPointUI
 * receive in OnEnter, OnUpdate and OnExit. None is 0, so a default StateType reads as None; Max
 * follows every real state.
 */
namespace Match
{
    /// <summary>
    /// 경기 진행 상태. 한 타석은 Wait -> Control -> PitchAndSteal/Throw... -> Hit/ThrowEnd -> Score/OutAnimation -> TurnEnd 순으로 돈다.
    /// </summary>
    public enum StateType
    {
        None = 0,

        StartWait,
        MatchInfo,
        AttackLineupInfo,
        DefenseLineupInfo,
        NormalGame,
        Tutorial,

        PitcherAdmission,
        BatterAdmission,
        Wait,
        Control,
        ControlEnd,
        ViewControl,
        PitchAndSteal,
        ThrowStart,
        Throw,
        ThrowWait,
        ThrowEnd,
        Hit,
        Hold,
        HomeRun,

        Score,
        OutAnimation,
        ChangePlayer,
        PlayerStatusView,
        ChangeInning,
        ChangeInningEnd,
        TurnEnd,
        GameEnd,

        GameExit,
        Pause,
        BenchClearing_Test,

        Max,
    }
}
