/// <summary>
/// Setting slots for club occupation, Occupy_On at zero through MatchPlayerInfoOpenMoney at 12, Max
/// 13.
/// </summary>
public enum ClubOccupyDefine
{
    Occupy_On = 0,
    Apply_CP,
    Apply_Level,
    TeamMemberMin,
    TeamMemberMax,
    TeamShiftTime,
    PlayStartPoint,
    PlayCount,
    PlayActionCount,
    NewMatchTime,
    NewMatchPlayCount,
    MatchPlayerInfoOpenMoneyType,
    MatchPlayerInfoOpenMoney,
    Max
}
