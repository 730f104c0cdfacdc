/// <summary>
/// Actions offered on a club member, Detail at zero through Occupy_Cancel at nine.
/// </summary>
public enum ClubMemberControllMenuType
{
    Detail = 0,
    LineupView,
    Withdraw,
    ModifyAuth,
    FriendRequest,
    FriendVersus,
    Occupy_Change,
    Occupy_ChangeCancel,
    Occupy_Confirm,
    Occupy_Cancel
}
