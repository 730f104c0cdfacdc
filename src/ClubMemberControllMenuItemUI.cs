/*
 * One button in a member action menu. Its controllType decides both its label and whether it is
 * shown. For club members, Apply shows or hides the button from the viewer's and target's
 * authority, friend state and identity; for occupation users, from the viewer's player and
 * change-request state alone. Clicking it sends controllType to onControll, which the owning menu
 * wires up.
 */
using System;
using UnityEngine;

public class ClubMemberControllMenuItemUI : UIBase
{
    [SerializeField] UILabel label_Name;

    /// <summary>
    /// Set on each instance; it decides the label, the visibility rule and the value passed on
    /// click.
    /// </summary>
    public ClubMemberControllMenuType controllType;
    public Action<ClubMemberControllMenuType> onControll;

    Club.User myInfo { get { return Singleton<ClubManager>.Inst.myMemberInfo; } }

    public override void Init()
    {
        base.Init();

        SetName();

        // The button's click list is cleared before OnControll is added, so calling Init again
        // does not register it twice.
        UIButtonEx btn = GameObjectUtil.FindChildInComponent<UIButtonEx>(transform);
        if (null != btn)
        {
            btn.onClick.Clear();
            EventDelegate.Add(btn.onClick, OnControll);
        }
    }

    public void Apply(Club.User baseInfo, Club.User user)
    {
        SetActive(IsCheckActive(baseInfo, user));
    }
    bool IsCheckActive(Club.User baseInfo, Club.User user)
    {
        // Detail and LineupView are shown for every pair. Types not listed here, including the
        // occupation types, are hidden.
        switch (controllType)
        {
            case ClubMemberControllMenuType.Detail: return true;
            case ClubMemberControllMenuType.LineupView: return true;
            case ClubMemberControllMenuType.Withdraw: return IsWithdraw(baseInfo, user);
            case ClubMemberControllMenuType.ModifyAuth: return IsModifyAuth(baseInfo, user);
            case ClubMemberControllMenuType.FriendRequest: return IsFriendRequest(baseInfo, user);
            case ClubMemberControllMenuType.FriendVersus: return IsFriendVersus(baseInfo, user);
        }

        return false;
    }

    bool IsWithdraw(Club.User baseInfo, Club.User user)
    {
        if (IsEqualsInfo(baseInfo, user)) return false;

        // Shown only when the viewer is not the target, has a nonzero authority level strictly
        // smaller than the target's, and that level grants withdraw authority. For example, viewer
        // 1 and target 3 pass the comparison; viewer 3 and target 3 do not.
        if (null != baseInfo && 0 != baseInfo.authLevel && baseInfo.authLevel < user.authLevel && Club.Utility.IsAuth(ClubAuthority.isWithdraw, baseInfo.authLevel)) return true;

        return false;
    }

    bool IsModifyAuth(Club.User baseInfo, Club.User user)
    {
        if (IsEqualsInfo(baseInfo, user)) return false;

        // Same level rules as withdraw, but checked against the modify-authority permission.
        if (null != baseInfo && 0 != baseInfo.authLevel && baseInfo.authLevel < user.authLevel && Club.Utility.IsAuth(ClubAuthority.isModifyAuth, baseInfo.authLevel)) return true;

        return false;
    }

    bool IsFriendRequest(Club.User baseInfo, Club.User user)
    {
        if (IsEqualsInfo(baseInfo, user)) return false;

        // Shown for a target who is not yet a friend.
        if (null != user) return (user.isFriend ? false : true);

        return false;
    }

    bool IsFriendVersus(Club.User baseInfo, Club.User user)
    {
        if (IsEqualsInfo(baseInfo, user)) return false;

        // Shown only for a friend who is logged in.
        if (null != user) return (user.isFriend && user.isLogin ? true : false);

        return false;
    }

    bool IsEqualsInfo(Club.User baseInfo, Club.User user)
    {
        // If either side is null they do not count as the same user, so the other checks still
        // run.
        if (null != baseInfo && null != user) return (baseInfo.userKey == user.userKey);

        return false;
    }

    // 점령전
    public void Apply(Club.OccupyUser baseInfo, Club.OccupyUser user)
    {
        SetActive(IsCheckActive(baseInfo, user));
    }
    /// <summary>
    /// Only baseInfo decides the occupation buttons; user is passed along but not read. As a
    /// player, Confirm shows with a pending change request and Cancel without one. As a non-player,
    /// Change shows without a request and ChangeCancel shows when the viewer made the request.
    /// </summary>
    bool IsCheckActive(Club.OccupyUser baseInfo, Club.OccupyUser user)
    {
        switch (controllType)
        {
            case ClubMemberControllMenuType.Detail: return true;
            case ClubMemberControllMenuType.LineupView: return true;// 라인업 보기
            case ClubMemberControllMenuType.Occupy_Change: return IsReqChange(baseInfo, user);// 외교
            case ClubMemberControllMenuType.Occupy_Confirm: return IsConfirm(baseInfo, user);// 승인
            case ClubMemberControllMenuType.Occupy_Cancel: return IsCancel(baseInfo, user);// 취소
            case ClubMemberControllMenuType.Occupy_ChangeCancel: return IsReqChangeCancel(baseInfo, user);// 교체신청취소
        }

        return false;
    }

    bool IsReqChange(Club.OccupyUser baseInfo, Club.OccupyUser user)
    {
        // 내가 n+1이라 해당 플레이어는 항상 false
        if (baseInfo.IsPlayer()) return false;
        // 교체 신청을 했으면 항상 false
        return (baseInfo.IsReqChange() ? false : true);
    }

    bool IsReqChangeCancel(Club.OccupyUser baseInfo, Club.OccupyUser user)
    {
        if (baseInfo.IsPlayer()) return false;
        //내가 신청 했으면 true, 다른 사람이 신청했으면 false
        return (baseInfo.IsMyReqChange() ? true : false);
    }

    bool IsConfirm(Club.OccupyUser baseInfo, Club.OccupyUser user)
    {
        if (baseInfo.IsPlayer())
            return (baseInfo.IsReqChange() ? true : false);
        return false;
    }

    bool IsCancel(Club.OccupyUser baseInfo, Club.OccupyUser user)
    {
        if (baseInfo.IsPlayer())
            return (baseInfo.IsReqChange() ? false : true);
        return false;
    }

    // 디테일, 탈퇴, 권한 임명, 친구 요청, 친구 대전
    void SetName()
    {
        // Sets the label from controllType; types not listed keep their current label text.
        switch (controllType)
        {
            case ClubMemberControllMenuType.Detail: UIUtil.SetLabel(label_Name, 970302); break;
            case ClubMemberControllMenuType.LineupView: UIUtil.SetLabel(label_Name, 970303); break;
            case ClubMemberControllMenuType.Withdraw: UIUtil.SetLabel(label_Name, 970304); break;
            case ClubMemberControllMenuType.ModifyAuth: UIUtil.SetLabel(label_Name, 970305); break;
            case ClubMemberControllMenuType.FriendRequest: UIUtil.SetLabel(label_Name, 970306); break;
            case ClubMemberControllMenuType.FriendVersus: UIUtil.SetLabel(label_Name, 970307); break;
            // 점령전
            case ClubMemberControllMenuType.Occupy_Change: UIUtil.SetLabel(label_Name, 970641); break;
            case ClubMemberControllMenuType.Occupy_Confirm: UIUtil.SetLabel(label_Name, 970642); break;
            case ClubMemberControllMenuType.Occupy_ChangeCancel: UIUtil.SetLabel(label_Name, 970643); break;
            case ClubMemberControllMenuType.Occupy_Cancel: UIUtil.SetLabel(label_Name, 970678); break;        }
    }

    public void OnControll()
    {
        if (onControll != null)
        {
            onControll(controllType);
        }
    }
}
