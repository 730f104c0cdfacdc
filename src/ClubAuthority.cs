/// <summary>
/// Club permission kinds numbered 0 to 9, with Max as the count ten.
/// </summary>
public enum ClubAuthority
{
    IsJoinCondition = 0,
    isJoinConfirm,
    isWithdraw,
    isNotice,
    isUseBoard,
    isDescription,
    isModifyAuth,
    isModifyName,
    isModifyEmblem,
    isModifyBuff,
    Max
}
