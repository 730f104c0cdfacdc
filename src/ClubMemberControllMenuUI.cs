/*
 * The member action menu that holds a fixed set of item buttons. Init sets up each item and wires
 * its click to OnControll, which plays the confirm sound and passes the action type to onControll.
 * Apply sets each item's visibility for a viewer and target pair and leaves the menu closed.
 * OnOpen shows it and lays out the grid again.
 */
using System;
using UnityEngine;

public class ClubMemberControllMenuUI : UIBase
{
    [SerializeField] UIGrid uiGrid;
    [SerializeField] ClubMemberControllMenuItemUI[] controllMenuItems;
    public Action<ClubMemberControllMenuType> onControll;

    public void Init()
    {
        if (null != controllMenuItems && 0 < controllMenuItems.Length)
        {
            foreach (ClubMemberControllMenuItemUI item in controllMenuItems)
            {
                item.Init();
                item.onControll = OnControll;
            }
        }
    }

    // 클럽 회원 관리 메뉴
    public void Apply(Club.User baseInfo, Club.User user)
    {
        if (null != controllMenuItems && 0 < controllMenuItems.Length)
        {
            foreach (ClubMemberControllMenuItemUI item in controllMenuItems)
            {
                // Each item hides or shows itself before the callback is set again, so items are
                // wired even if Init was not called.
                item.Apply(baseInfo, user);
                item.onControll = OnControll;
            }
        }

        // Every Apply leaves the menu closed; it opens only through OnOpen.
        SetActive(false);
    }

    public void OnOpen()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        SetActive(true);

        // Lays out the grid again after showing, so items hidden by Apply leave no gaps between
        // the visible buttons.
        uiGrid.Reposition();
    }

    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        SetActive(false);
    }

    public void OnClickOpenControllMenu()
    {
        
    }

    void OnControll(ClubMemberControllMenuType type)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onControll != null)
        {
            onControll(type);
        }
    }
}
