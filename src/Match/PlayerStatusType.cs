namespace Match
{
    /// <summary>
    /// 경기용 선수 능력치 종류. P_ 투수, B_ 타자, C_ 공통, R_ 주루, D_ 수비
    /// </summary>
    public enum PlayerStatusType
    {
        P_Stamina = 0,
        P_Recovery,
        P_Spirit,
        B_ContactL,
        B_ContactR,
        B_Power,
        B_BattingEye,
        B_Cont_LHP,
        B_Cont_RHP,
        B_TrackingOK,
        B_TrackingNG,
        C_Speed,
        C_Defense,
        C_Throw,
        R_SpeedTime,
        D_Position,
        D_ReactionTime,
        D_ReactionTimeOutField,
        D_MoveSpeedTime,
        D_ThrowPower,
        D_DirectThrowLimit,
        Max
    }
}
