/*
 * List entry for one turn versus match. Apply stores the MatchInfo and shows one of two groups.
 * The live group shows the inning, both scores with a marker on the user's side, the match state,
 * a play or push button, and the reward for the next turn. The history group shows the final
 * score, the user's side and a result icon. While it is the opponent's turn and the push window is
 * open, Update refreshes the buttons every frame. The click handlers pass the stored info to the
 * OnPlay, OnInfo and OnPush callbacks.
 */
using System;
using UnityEngine;


public class TurnVersusMatchItemUI : UIDragScrollView
{
    /// <summary>
    /// Indices into stringUIs; Awake sets each label once.
    /// </summary>
    enum StringUI
    {
        talktome = 0,
        lookingforachallenger,
        push,
    }

    /// <summary>
    /// Callbacks set by the owner; each click handler passes the stored MatchInfo to one of them.
    /// </summary>
    public Action<TurnVersus.MatchInfo> OnPlay;
    public Action<TurnVersus.MatchInfo> OnInfo;
    public Action<TurnVersus.MatchInfo> OnPush;

    #region inspector
    [SerializeField] Unit.StringUIs stringUIs;
    //
    [SerializeField] UITexture texture_TeamEmblem;
    [SerializeField] UISprite  sprite_Nation;
    [SerializeField] UILabel   label_TeamName;
    [SerializeField] UILabel   label_TurnRewardValue;
    [SerializeField] GameObject go_MatchGroup;
    [SerializeField] UILabel   label_AwayScore;
    [SerializeField] UILabel   label_HomeScore;
    [SerializeField] UILabel   label_MatchInning;
    [SerializeField] UISprite  sprite_TopInning;
    [SerializeField] UISprite  sprite_BotInning;
    [SerializeField] UILabel   Label_MatchState;
    [SerializeField] ToolTip   tooltip_MatchState;
    [SerializeField] UIButton  button_Play;
    [SerializeField] UIButton  button_Push;
    //
    [SerializeField] GameObject go_HistoryGroup;
    [SerializeField] UILabel   label_HistoryScore;
    [SerializeField] UISprite  sprite_AwayTeam;
    [SerializeField] UISprite  sprite_HomeTeam;
    [SerializeField] UISprite  sprite_ResultImage;
    #endregion inspector

    TurnVersus.MatchInfo info;

    /// <summary>
    /// Read from the define table on every access, not cached.
    /// </summary>
    float pushActivateTime { get { return TurnVersusDefineTBL.GetData(TurnVersusDefineTBL.Type.Push_Activation_Time); } }
    /// <summary>
    /// Worked out again on each read, because the push timer keeps changing.
    /// </summary>
    bool isPushActivate { get { return GetIsPushAcivate(); } }

    #region UnityFunc
    public void Awake()
    {
        Unit.StringUIs.SetLabel(stringUIs, (int)StringUI.talktome, 915062);
        Unit.StringUIs.SetLabel(stringUIs, (int)StringUI.lookingforachallenger, 915013);
        Unit.StringUIs.SetLabel(stringUIs, (int)StringUI.push, 915007);
    }

    void Update()
    {
        // Before the push window opens, the button keeps the state set in Apply, and Update
        // changes nothing.
        if (!info.isMyTurn && isPushActivate)
        {
            SetItemButton();
        }
    }
    #endregion UnityFunc


    public void Apply(TurnVersus.MatchInfo _info, bool bPlay)
    {
        // A null info leaves the item showing whatever it displayed before.
        if (_info == null)
        {
            return;
        }

        info = _info;
        SetTeamInfo(bPlay);
        SetMatchInfo(bPlay);
    }

    void SetTeamInfo(bool isPlay)
    {
        if (Config.isCYVERA)
        {
            Manage.Utility.SetNationIcon(sprite_Nation, info.countryCode);
        }
        else
        {
            sprite_Nation.gameObject.SetActive(false);
        }

        var tmTBL = TeamListTBL.GetData(Manage.Utility.GetTeamIDFromTeamNO(info.otherTeamID));
        if (tmTBL != null)
        {
            UIUtil.SetTexture(texture_TeamEmblem, Manage.Utility.GetTeamEmblemTexture(tmTBL.teamLogo_Temp02));
        }
        UIUtil.SetLabel(label_TeamName, info.otherTeamName);

        var reward = "-";
        if (isPlay)
        {
            // On the user's turn the reward is for the current inning; otherwise it is for the
            // next one. For example, waiting in inning 3 looks up inning 4.
            var tblData = TurnVersusInningResultItemTBL.GetData(info.isMyTurn ? info.inning : info.inning+1);
            if (tblData != null)
            {
                // Gold comes first: when the row has gold, its item reward is not shown.
                if (0 < tblData.RewardGold)
                {
                    int item_number = Manage.App.Utility.GetDefaultGoldItemID();
                    reward = Manage.Utility.GetItemName(new ItemUnit(item_number, tblData.RewardGold));
                }
                else
                {
                    reward = Manage.Utility.GetItemName(new ItemUnit(tblData.RewardItem, tblData.RewardItemValue));
                }
            }
        }
        UIUtil.SetLabel(label_TurnRewardValue, reward);
        // In history mode the label is hidden, and reward stays "-".
        UIUtil.SetActive(label_TurnRewardValue, isPlay);
    }

    void SetMatchInfo(bool isPlay)
    {
        // 경기 정보
        SetMatchGroup(isPlay);

        // 경기 한판씩하기 정보
        SetHistoryGroup(!isPlay);
    }

    void SetMatchGroup(bool isActive)
    {
        UIUtil.SetActive(go_MatchGroup, isActive);

        if (! isActive)
        {
            return;
        }

        SetInningInfo();

        // IsMyHome decides which score gets the user's marker: the home score if the user is home,
        // the away score otherwise.
        bool bUser = TurnVersus.Utility.IsMyHome(info.awayUserIDx, info.homeUserIDx);
        SetScore(label_AwayScore, info.awayTeamScore, bUser ? false : true);
        SetScore(label_HomeScore, info.homeTeamScore, bUser ? true : false);

        SetMatchState();
        SetItemButton();
    }

    void SetItemButton()
    {
        UIUtil.SetActive(button_Play, info.isMyTurn);
        UIUtil.SetActive(button_Push, !info.isMyTurn);

        // The push button was just hidden because it is the user's turn, so there is nothing more
        // to set up.
        if (!button_Push.gameObject.activeSelf)
        {
            return;
        }
        if (isPushActivate)
        {
            // Inside the push window, the button is enabled only while info.isPushed is false.
            UIUtil.SetButton(button_Push, info.isPushed ? false : true, Manage.Utility.GetString(915087));
        }
        else
        {
            // Before the window opens, the button stays disabled and shows a different string.
            UIUtil.SetButton(button_Push, false, Manage.Utility.GetString(915004));
        }
    }

    void SetScore(UILabel ui, int score, bool isUserTeam)
    {
        UIUtil.SetLabel(ui, score);
        // The turn marker is a UISprite child found under the score label. A label with no such
        // child only shows the score.
        var uiTurn = GameObjectUtil.FindChildInComponent<UISprite>(ui.transform);
        if (uiTurn != null)
        {
            UIUtil.SetActive(uiTurn, isUserTeam);
        }
    }

    void SetInningInfo()
    {
        UIUtil.SetLabel(label_MatchInning, info.inning.ToString());
        // The active half-inning gets Color_07 and the other half gets Color_09.
        UIUtil.SetColor(sprite_TopInning, Match.InningType.Top == info.inningType ? CustomColor.Color_07 : CustomColor.Color_09);
        UIUtil.SetColor(sprite_BotInning, Match.InningType.Bottom == info.inningType ? CustomColor.Color_07 : CustomColor.Color_09);
    }

    void SetMatchState()
    {
        string outStr;
        string outTooltipStr;
        // If no state string is produced, both the state label and its tooltip are hidden.
        if (false == TurnVersus.Utility.GetStringByMatchState(info, out outStr, out outTooltipStr))
        {
            UIUtil.SetActive(Label_MatchState, false);
            UIUtil.SetActive(tooltip_MatchState, false);
            return;
        }

        UIUtil.SetActive(Label_MatchState, true);
        UIUtil.SetLabel(Label_MatchState, outStr);

        if (null != tooltip_MatchState)
        {
            UIUtil.SetActive(tooltip_MatchState, info !=  null);
            tooltip_MatchState.SetString(outTooltipStr);
        }
    }

    void SetHistoryGroup(bool isActive)
    {
        UIUtil.SetActive(go_HistoryGroup, isActive);

        if (! isActive)
        {
            return;
        }

        UIUtil.SetLabel(label_HistoryScore, info.awayTeamScore + " : " + info.homeTeamScore);

        bool bUser = TurnVersus.Utility.IsMyHome(info.awayUserIDx, info.homeUserIDx);
        UIUtil.SetActive(sprite_AwayTeam, bUser ? false : true);
        UIUtil.SetActive(sprite_HomeTeam, bUser ? true : false);

        string resultStr = string.Empty;
        // The icon is chosen from the user's side via isMyHome. For example, away 5 : home 3 with
        // the user at home picks TV_ICON_002, the same icon an away user gets for a lower score.
        if (info.awayTeamScore > info.homeTeamScore) // 승리
        {
            resultStr = info.isMyHome ? "TV_ICON_002" : "TV_ICON_001";
        }
        else if (info.awayTeamScore < info.homeTeamScore) // 패배
        {
            resultStr = info.isMyHome ? "TV_ICON_001" : "TV_ICON_002";
        }
        else // 무승부
        {
            resultStr = "TV_ICON_003";
        }

        UIUtil.SetSprite(sprite_ResultImage, resultStr);
    }

    public void OnClick_Play()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        OnPlay( info );
    }

    public void OnClick_Info()
    {
        OnInfo( info );
    }

    public void OnClick_Push()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        OnPush( info );
    }

    bool GetIsPushAcivate()
    {
        if (info == null)
        {
            return false;
        }

        // Push opens when the timer's totalSeconds is at or below pushActivateTime. For example,
        // with a limit of 60, 45 seconds gives true and 90 gives false.
        return info.pushTimer.totalSeconds <= pushActivateTime ? true : false;
    }
}
