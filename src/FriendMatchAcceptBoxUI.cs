/*
 * Popup that asks the player to accept or decline a friend match invite, showing the inviter's
 * name and the team's symbol and color. Open activates the box and fills it, and the caller sets
 * onConfirm to get the answer.
 */
using UnityEngine;

public class FriendMatchAcceptBoxUI : UIBase
{
    [SerializeField]
    UILabel[] label;
    [SerializeField]
    UILabel label_invite;
    [SerializeField]
    UISprite sprite_logo;
    [SerializeField]
    UISprite sprite_teamcolor;

    /// <summary>
    /// Called with true by OnAccept and with false by OnCancel. OnClose hides the box without
    /// calling it.
    /// </summary>
    public System.Action<bool> onConfirm = null;

    public static FriendMatchAcceptBoxUI Open(string name, int TeamNo)
    {
        FriendMatchAcceptBoxUI ui = MainUI.ActiveUI<FriendMatchAcceptBoxUI>(UI.FriendMatchAcceptBoxUI, new UIResc("BoxUI/FriendMatchAcceptBoxUI"));

        if (ui != null)
        {
            ui.Apply(name, TeamNo);
        }

        return ui;
    }

    public override void Init()
    {
        base.Init();
        UIUtil.SetLabel(label[0], 912214);
        UIUtil.SetLabel(label[1], 912215);
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// The shut path goes through OnClose, so it hides the box without calling onConfirm.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    /// <summary>
    /// The name is filled into a format string.
    /// </summary>
    void Apply(string name, int TeamNo)
    {
        UIUtil.SetLabel(label_invite, Manage.Utility.GetStringFormat(912216, new object[] { name }));

        var teamListData = TeamListTBL.GetData(TeamNo);
        //팀 심볼
        if(teamListData != null)
        {
            // The symbol sprite is set only when TeamListTBL has a row for TeamNo. The color below
            // is applied either way, after converting TeamNo through GetTeamNoFromTeamID.
            UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas_64(sprite_logo), teamListData.teamLogo_Temp01, true);
        }
        //팀 심볼 컬러
        sprite_teamcolor.color = Manage.Utility.GetTeamSymbolColor(Manage.Utility.GetTeamNoFromTeamID(TeamNo));
    }

    public void OnClose()
    {
        SetActive(false);
    }

    public void OnCancel()
    {
        onConfirm(false);
        SetActive(false);
    }

    public void OnAccept()
    {
        onConfirm(true);
        SetActive(false);
    }
}
