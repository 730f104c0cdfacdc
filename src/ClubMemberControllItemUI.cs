/*
 * Draws one row of the club member list and hosts that member's action menu. Init runs once,
 * guarded by isInit; it sets up the menu and routes its choices to OnMenuControll. Apply stores
 * the member as currUser and fills the profile, experience, rank, login time and menu visibility.
 * A chosen menu action is passed to onControll together with currUser's userKey, so Apply must run
 * before any menu choice.
 */
using System;
using UnityEngine;

public class ClubMemberControllItemUI : UIBase
{
    /// <summary>
    /// Receives the chosen action and the target member's userKey.
    /// </summary>
    public Action<ClubMemberControllMenuType, int> onControll;

    public Unit.ClubMemberUI unit_ClubMember;
    public ClubMemberControllMenuUI uiControllMenu;

    [SerializeField] UILabel label_memberRanking; // 랭킹
    [SerializeField] UILabel label_LoginDate; // 로그인 날 

    private bool isInit = false; // 초기화 했는지.

    private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }

    public Club.User currUser { get; private set; } 

    public override void Init()
    {
        if (isInit == false)
        {
            base.Init();

            if (null != uiControllMenu)
            {
                uiControllMenu.Init();
                uiControllMenu.onControll = OnMenuControll;
            }

            SetStaticUI();

            isInit = true;
        }
    }

    public void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_OverallDesc", 970300);
        UIUtil.SetLabel(transform, "Label_PointDesc", 970301);
    }

    public void Apply(Club.User myInfo, Club.User user)
    {
        currUser = user;

        unit_ClubMember.Apply(user);
        // Shows weekly and accumulated experience.
        unit_ClubMember.SetUserExp(user.weekEXP, user.accExp);

        // The menu needs both the viewer and the target, because item visibility depends on their
        // authority levels and identity.
        uiControllMenu.Apply(myInfo, user);

        SetMemberRanking(user);

        SetLoginDate(user);
    }

    /// <summary>
    /// Uses the local player's member info from ClubManager as the viewer.
    /// </summary>
    public void Apply(Club.User user)
    {
        Apply(clubMgr.myMemberInfo, user);
    }

    // 클럽 멤버 등수
    private void SetMemberRanking(Club.User user)
    {
        // A rank of 0 or less shows "-".
        UIUtil.SetLabel(label_memberRanking, user.rank <= 0 ? "-" : user.rank.ToString());
    }

    // 로그인 중이거나 만료 시간이 음수이면 접속 중으로 표시
    private void SetLoginDate(Club.User user)
    {
        if (user.isLogin || user.lastExpireTime.seconds < 0)
        {
            UIUtil.SetLabel(label_LoginDate, 970066);
        }
        else
        {
            SetLoginDate(user.lastExpireTime);
        }

        // Repeats the online test from above to choose the label colour: one colour for online
        // members, another for everyone else.
        UIUtil.SetColor(label_LoginDate, (user.isLogin || user.lastExpireTime.seconds < 0 ? new UIColor(0, 166.0f / 255.0f, 81.0f / 255.0f) : new UIColor(130.0f / 255.0f, 135.0f / 255.0f, 154.0f / 255.0f)));
    }
    /// <summary>
    /// Picks the largest unit that fits: under one hour shows minutes, under one day shows hours,
    /// otherwise days. For example, 5 hours shows the hour format with 5.
    /// </summary>
    private void SetLoginDate(ExpireTimer expireTime)
    {
        if (expireTime.hours < 1)
        {
            UIUtil.SetLabel(label_LoginDate, Manage.Utility.GetStringFormat(970064, expireTime.minutes));
        }
        else if (expireTime.days < 1)
        {
            UIUtil.SetLabel(label_LoginDate, Manage.Utility.GetStringFormat(970063, expireTime.hours));
        }
        else
        {
            UIUtil.SetLabel(label_LoginDate, Manage.Utility.GetStringFormat(970062, expireTime.days));
        }
    }

    public void OnOpenControllMenu()
    {
        if (null != uiControllMenu) uiControllMenu.OnOpen();
    }

    public void OnCloseControllMenu()
    {
        if (null != uiControllMenu) uiControllMenu.OnClose();
    }

    //클럽멤버관리
    void OnMenuControll(ClubMemberControllMenuType menuType)
    {
        if (onControll != null)
        {
            onControll(menuType, currUser.userKey);
        }
    }
}
