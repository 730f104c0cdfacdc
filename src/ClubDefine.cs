/// <summary>
/// Named slots for club settings such as costs, member limits and wait times, valued 0 to 17 with
/// Max at 18; the members carry no setting values themselves.
/// </summary>
public enum ClubDefine
{
    Found_Cash = 0,
    Found_Gold,
    Min_Members,
    Max_Members,
    Reentrance_Time,
    Buff_ChangeTIme,
    Buff_ChangeCash,
    Buff_ChangeGold,
    Buff_ChangeClubGold,
    Donate_CashMax,
    Donate_GoldMax,
    MaxSignUp,
    MaxSignUpTime,
    DonateWaitTime,
    LeaveWaitTime,
    ApplyJoinMax,
    DailyKickMax,
    DailyKick_CP,
    Max
}
