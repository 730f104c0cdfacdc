/*
 * Fills one game-mode card on the mode selection screen from the server lobby data and relays its
 * button presses. Init hides the three description rows and the home run icon. Apply then picks a
 * Set...Mode method by button type, and that method writes the title, grade icons, description
 * rows and event badge. Rows are revealed only through SetDescInfo, so any row a mode method skips
 * keeps the hidden state from Init. Config.isCYVERA switches most rows to a single merged label,
 * and OnPress/OnRelease recolour the card.
 */
using UnityEngine;
using System;

using Manage;

public class GameModeItemUI : UIBase
{
    [SerializeField] UILabel label_Title;
    [SerializeField] UISprite sprite_Background;

    [SerializeField] UISprite sprite_GradeIcon;
    [SerializeField] UISprite sprite_GradeIcon_S;

    [SerializeField] UISprite sprite_HomerunIcon;
    [SerializeField] RankGradeIconUI uiRankGradeIcon;

    /// <summary>
    /// Parallel arrays of title and value labels, one pair per description row; the code indexes
    /// them 0 to 2 directly, so each needs at least DESC_COUNT entries.
    /// </summary>
    [SerializeField] UILabel[] label_DescTitle;
    [SerializeField] UILabel[] label_Desc;
    [SerializeField] GameObject go_EventGroup;

    const int DESC_COUNT = 3;

    /// <summary>
    /// Set by GameModeSelectUI.Apply and invoked by each button handler below with a fixed BTN
    /// value and null data.
    /// </summary>
    public Action<GameModeSelectUI.BTN, object> onClickAction;

    GameModeSelectUI.BTN btnType = GameModeSelectUI.BTN.MAX;

    [SerializeField] NoticeMarkUI ui_NoticeMark;
    [SerializeField] bool isVersus; //버서스 메뉴의 UI일 때 TRUE

    #region UIBase override

    /// <summary>
    /// GameModeSelectUI calls this from its own Init before any Apply, so every description row
    /// starts hidden until a mode method fills it.
    /// </summary>
    public override void Init()
    {
        for (int i = 0; i < DESC_COUNT; ++i)
        {
            UIUtil.SetActive(label_DescTitle[i], false);
            UIUtil.SetActive(label_Desc[i], false);
        }

        ActiveHomerunModeIcon(false);
    }
    #endregion

    /// <summary>
    /// Dispatches on type. Season reads from SeasonManager instead of info, and MAX or any other
    /// value leaves the card as Init set it.
    /// </summary>
    public void Apply(GameModeSelectUI.BTN type, Net.GameModeLobbyInfo info)
    {
        btnType = type;

		switch (type)
		{
		case GameModeSelectUI.BTN.TurnVersus:	SetTurnVersusMode(info.turnVersusInfo);	break;
		case GameModeSelectUI.BTN.VersusSimul:	SetVersusSimul(info.versusInfo);		break;
		case GameModeSelectUI.BTN.VersusAction:	SetVersusAction(info.versusInfo);		break;
        case GameModeSelectUI.BTN.Season: SetSeasonMode(); break;
        case GameModeSelectUI.BTN.Homerun: SetHomerunMode(info.homerunInfo); break;
        }
    }
    void SetSeasonMode()
    {
        // Returns early when the manager or its lobby info is missing, leaving the title and rows
        // untouched.
        SeasonManager manager = Singleton<SeasonManager>.Inst;

        if (manager == null)
            return;

        Season.SeasonLobbyInfo lobbyInfo = manager.lobbyInfo;
        if (lobbyInfo == null)
            return;

        SetTitle(901007);

        SeasonSettingDifficult setDifficult = null;

        // A btLevel of 0 skips the difficulty lookup. The row then falls back to string 901038
        // with the N_RANK_LIVE icon, the same text and icon used when the lookup returns null.
        if (0 < lobbyInfo.btLevel)
        {
            // 현재 선택시즌 상태에서 난이도가 N_RANK_LIVE인 경우가 있기 때문에 문자열과 아이콘을 처리함.
            setDifficult = Season.Utility.GetSeasonDifficultData(lobbyInfo.btLevel);
            if (setDifficult != null)
            {
                string difficultIconName = "N_RANK_LIVE"; // 아이콘이 없을 경우를 대비해 기본값 셋팅.

                // Series type 8 keeps the fallback text and the default icon even when difficulty
                // data exists; other series types show the difficulty name and its own icon.
                if (lobbyInfo.btSeriesType == 8)
                {
                    // Under CYVERA the title and value are merged into one label through format
                    // 913073 and the value label is left empty.
                    if (Config.isCYVERA)
                        SetDescInfo(0, Utility.GetStringFormat(913073, Utility.GetString(901014), Utility.GetString(901038)), string.Empty);
                    else
                        SetDescInfo(0, 901014, Utility.GetString(901038));

                }
                else
                {
                    if (Config.isCYVERA)
                        SetDescInfo(0, Utility.GetStringFormat(913073, Utility.GetString(901014), Utility.GetString(setDifficult.nameStringID)), string.Empty);
                    else
                        SetDescInfo(0, 901014, Utility.GetString(setDifficult.nameStringID));

                    difficultIconName = setDifficult.difficultIconName;
                }

                SetGradeIcon(difficultIconName);
                // The sub-grade sprite is set to "-" on every season path.
                SetGradeIcon_S("-");
            }
            else
            {
                if (Config.isCYVERA)
                    SetDescInfo(0, Utility.GetStringFormat(913073, Utility.GetString(901014), Utility.GetString(901038)), string.Empty);
                else
                    SetDescInfo(0, 901014, Utility.GetString(901038));
                SetGradeIcon("N_RANK_LIVE");
                SetGradeIcon_S("-");
            }
        }
        else
        {
            if (Config.isCYVERA)
                SetDescInfo(0, Utility.GetStringFormat(913073, Utility.GetString(901014), Utility.GetString(901038)), string.Empty);
            else
                SetDescInfo(0, 901014, Utility.GetString(901038));
            SetGradeIcon("N_RANK_LIVE");
            SetGradeIcon_S("-");
        }

        // Row 1 has three cases: series type 8 shows a zero record via GetRankInfo(0, 0, 0), types
        // 2 and up show a round summary, and lower values show the actual win/lose/draw record.
        if (lobbyInfo.btSeriesType == 8)
        {
            if (Config.isCYVERA)
                SetDescInfo(1, Utility.GetStringFormat(913073, Utility.GetString(901015), GetRankInfo(0, 0, 0)), string.Empty);
            else
                SetDescInfo(1, 901015, GetRankInfo(0, 0, 0));
        }
        else if (2 <= lobbyInfo.btSeriesType)
        {
            // btRound is passed plus one, so a stored round of 0 is formatted as 1. CYVERA and
            // non-CYVERA use different format IDs for the same arguments.
            string roundStringID = Season.App.Utility.GetPostSeasonSeriseTypeNameID((SeasonSeries)lobbyInfo.btSeriesType, Singleton<SeasonManager>.Inst.userTeamLeague);
            string titleString = Utility.GetStringFormat(Config.isCYVERA ? 901039 : 901058, roundStringID, lobbyInfo.btRound + 1, lobbyInfo.btWin, lobbyInfo.btLose, lobbyInfo.btDraw);

            if (Config.isCYVERA)
                SetDescInfo(1, Utility.GetStringFormat(913073, Utility.GetString(901015), titleString), string.Empty);
            else
                SetDescInfo(1, 901015, titleString);
        }
        else
        {
            if (Config.isCYVERA == false)
                SetDescInfo(1, 901015, GetRankInfo(lobbyInfo.btWin, lobbyInfo.btLose, lobbyInfo.btDraw));
            else
                SetDescInfo(1, Utility.GetStringFormat(913073, Utility.GetString(901015), GetRankInfo(lobbyInfo.btWin, lobbyInfo.btLose, lobbyInfo.btDraw)), string.Empty);
        }
        // Only an isEvent of exactly 1 shows the badge; any other value hides it.
        bool isEvent = lobbyInfo.isEvent == 1 ? true : false;
        SetEvnetInfo(isEvent);

    }
    /// <summary>
    /// The active point selects a grade row from TurnVersusActivePointGradeTBL, which drives both
    /// icons and the row 1 grade name.
    /// </summary>
    void SetTurnVersusMode(Net.TurnVersusLobbyInfo info)
    {
        SetTitle(901005);

        // 등급 아이콘
        TurnVersusActivePointGrade data = TurnVersusActivePointGradeTBL.GetDataByPoint(info.nActivePoint);
        // When no grade row matches the point, the main icon gets an empty name, the sub icon gets
        // "-", and row 1 gets an empty grade name.
        SetGradeIcon(data != null ? data.MainGradeIcon : string.Empty);
        SetGradeIcon_S(data != null ? data.SubGradeIcon : "-");

        
        // 시즌 수
        if (Config.isCYVERA)
            SetDescInfo(0, Utility.GetStringFormat(913073, Utility.GetString(901009), info.btTurnCount.ToString()), string.Empty);
        else
            SetDescInfo(0, 901009, info.btTurnCount.ToString());
        
        // 시즌 등급
        string gradeName = data != null ? Utility.GetString(data.GradeName) : string.Empty;
        if(Config.isCYVERA)
            SetDescInfo(1, Utility.GetStringFormat(913073, Utility.GetString(901010), gradeName), string.Empty);
        else
            SetDescInfo(1, 901010, gradeName);

        // Row 2 is made visible with both labels empty rather than left hidden.
        SetDescInfo(2, string.Empty, string.Empty);

        bool isEvent = info.isEvent == 1 ? true : false;
        SetEvnetInfo(isEvent);
    }

    /// <summary>
    /// Both versus cards share one lobby info. This one reads the simulation point, ranking and
    /// event flag, while SetVersusAction reads the action ones.
    /// </summary>
    void SetVersusSimul(Net.VersusLobbyInfo info)
    {
		SetTitle(901006);

        int point = info.nSimulRankPoint;

        VersusUserGroupPointData versusData
            = VersusUserGroupPointTBL.GetData(Versus.eModeType.Simulation, point);
        // Rows 0 and 1 and the rank icon are filled only when the point maps to a group; otherwise
        // they stay as Init left them, while row 2 is still filled below.
        if (versusData != null)
        {
            // 등급 정보
            uiRankGradeIcon.Apply(versusData);
            // 대결 대전 랭킹
            UIUtil.SetActive(label_DescTitle[0], true);
            UIUtil.SetLabel(label_DescTitle[0], 913043);
            //대전 중인 정보 이미지  
            bool isPlayingState = (info.isPlaying && info.modeType == Versus.eModeType.Simulation) ? true : false;
            UIUtil.SetActive(label_Desc[0], isPlayingState);
            UIUtil.SetLabel(label_Desc[0], isPlayingState ? Utility.GetString(913044) : string.Empty);
            // A ranking of 0 or less shows string 901067 instead of a formatted rank.
            if (0 < info.simulRanking)
            {                
                if (Config.isCYVERA)
                    SetDescInfo(1, Utility.GetStringFormat(913073, Utility.GetString(901016), Utility.GetStringFormat(913050, info.simulRanking)), string.Empty);
                else
                    SetDescInfo(1, 901016, Utility.GetStringFormat(913050, info.simulRanking));
            }
            else
            {
                if (Config.isCYVERA)
                    SetDescInfo(1, Utility.GetStringFormat(913073, Utility.GetString(901016), Utility.GetString(901067)), string.Empty);
                else
                    SetDescInfo(1, 901016, Utility.GetString(901067));
            }
        }

        // CYVERA uses format 913074 here, not the 913073 used on the other rows.
        if (Config.isCYVERA)
            SetDescInfo(2, Utility.GetStringFormat(913074, Utility.GetString(901017), Utility.GetStringFormat(913051, Utility.GetMoneyText(point))), string.Empty);
        else
            SetDescInfo(2, 901017, Utility.GetStringFormat(913051, Utility.GetMoneyText(point)));

        bool isEvent = info.isSimulEvent == 1 ? true : false;
        SetEvnetInfo(isEvent);
    }

    /// <summary>
    /// Mirror of SetVersusSimul using the action point, ranking and isActionEvent, with 913042 as
    /// the row 0 title.
    /// </summary>
    void SetVersusAction(Net.VersusLobbyInfo info)
    {
        SetTitle(901006);

        int point = info.nActionRankPoint;

        VersusUserGroupPointData versusData
            = VersusUserGroupPointTBL.GetData(Versus.eModeType.Action, point);
        if (versusData != null)
        {
            // 등급 정보
            uiRankGradeIcon.Apply(versusData);
            //대결 대전 랭킹
            UIUtil.SetActive(label_DescTitle[0], true);
            UIUtil.SetLabel(label_DescTitle[0], 913042);
            // 대전 중인 정보 이미지  
            bool isPlayingState = (info.isPlaying && info.modeType == Versus.eModeType.Action) ? true : false;
            UIUtil.SetActive(label_Desc[0], isPlayingState);
            UIUtil.SetLabel(label_Desc[0], isPlayingState ? Utility.GetString(913044) : string.Empty);
            if (0 < info.actionRanking)
            {
                if (Config.isCYVERA)
                    SetDescInfo(1, Utility.GetStringFormat(913073, Utility.GetString(901016), Utility.GetStringFormat(913050, info.actionRanking)), string.Empty);
                else
                    SetDescInfo(1, 901016, Utility.GetStringFormat(913050, info.actionRanking));
            }
            else
            {
                if (Config.isCYVERA)
                    SetDescInfo(1, Utility.GetStringFormat(913073, Utility.GetString(901016), Utility.GetString(901067)), string.Empty);
                else
                    SetDescInfo(1, 901016, Utility.GetString(901067));
            }
        }

        if (Config.isCYVERA)
            SetDescInfo(2, Utility.GetStringFormat(913074, Utility.GetString(901017), Utility.GetStringFormat(913051, Utility.GetMoneyText(point))),string.Empty);
        else
            SetDescInfo(2, 901017, Utility.GetStringFormat(913051, Utility.GetMoneyText(point)));

        bool isEvent = info.isActionEvent == 1 ? true : false;
        SetEvnetInfo(isEvent);
    }

    /// <summary>
    /// This card has no CYVERA variant, because GameModeSelectUI skips the home run card under CYVERA.
    /// </summary>
    void SetHomerunMode(Net.HomerunLobbyInfo info)
    {
        // Both grade sprites get "-" and the dedicated home run icon is shown instead; row 0 is
        // shown with empty labels.
        SetTitle(901008);

        SetGradeIcon("-");
        SetGradeIcon_S("-");
        ActiveHomerunModeIcon(true);

        SetDescInfo(0, string.Empty, string.Empty);

        // Same rank rule as the versus cards: positive ranks are formatted with 913050, others
        // show 901067.
        if (0 < info.nRank)
            SetDescInfo(1, 901016, Utility.GetStringFormat(913050, info.nRank));
        else
            SetDescInfo(1, 901016, Utility.GetString(901067));

        SetDescInfo(2, 901017, Utility.GetStringFormat(913051, Utility.GetMoneyText(info.nPoint)));

        bool isEvent = info.isEvent == 1 ? true : false;
        SetEvnetInfo(isEvent);
    }

    void SetTitle(int stringID)
    {
        UIUtil.SetLabel(label_Title, stringID);
    }

    /// <summary>
    /// Loads the main grade emblem at the 64 size; the name comes from table data or the
    /// "N_RANK_LIVE" / "-" fallbacks above.
    /// </summary>
    void SetGradeIcon(string gradeIconName)
    {
        Utility.SetGradeEmblemAtlas(sprite_GradeIcon, gradeIconName, UnitEnum.IconSize.IconSize_64);
    }

    /// <summary>
    /// Always re-activates the sub-grade sprite, so passing "-" still leaves it visible.
    /// </summary>
    void SetGradeIcon_S(string gradeIconName)
    {
        UIUtil.SetSprite(sprite_GradeIcon_S, gradeIconName);
        UIUtil.SetActive(sprite_GradeIcon_S, true);
    }

    /// <summary>
    /// Resolves the title from a string ID, then delegates to the string overload.
    /// </summary>
    void SetDescInfo(int index, int descTitleID, string desc)
    {
        SetDescInfo(index, Utility.GetString(descTitleID), desc);
    }

    /// <summary>
    /// Both labels of the row are activated even when their text is empty, which is how CYVERA rows
    /// leave an empty value label in place.
    /// </summary>
    void SetDescInfo(int index, string title, string desc)
    {
        UIUtil.SetActive(label_DescTitle[index], true);
        UIUtil.SetLabel(label_DescTitle[index], title);

        UIUtil.SetActive(label_Desc[index], true);
        UIUtil.SetLabel(label_Desc[index], desc);
    }

    void SetEvnetInfo(bool isActive)
    {
        UIUtil.SetActive(go_EventGroup, isActive);
    }

    void ActiveHomerunModeIcon(bool isActive)
    {
        UIUtil.SetActive(sprite_HomerunIcon, isActive);
    }

    /// <summary>
    /// Picks the largest non-zero unit. For example, 2 days and 5 hours gives format 901019 with 2;
    /// with no days, hours or minutes it returns "1".
    /// </summary>
    string GetExpireTime(ExpireTimer timer)
    {
        string retString = string.Empty;

        if (0 < timer.days)
            retString = Utility.GetStringFormat(901019, timer.days);
        else if (0 < timer.hours)
            retString = Utility.GetStringFormat(901020, timer.hours);
        else if (0 < timer.minutes)
            retString = Utility.GetStringFormat(901021, timer.minutes);
        else
            // 지금은 1 밖에 사용되지 않음.
            retString = "1";
        

        return retString;
    }

    /// <summary>
    /// Non-CYVERA shows win-lose-draw, while CYVERA shows win-lose only and drops draws.
    /// </summary>
    string GetRankInfo(int win, int lose, int draw)
    {
        string retString = string.Empty;
        // For example, 5 wins, 3 losses and 1 draw become format 901022 with 5, 3, 1, or format
        // 901023 with 5, 3 under CYVERA.
        if (!Config.isCYVERA)
            retString = Utility.GetStringFormat(901022, win, lose, draw);
        else
            retString = Utility.GetStringFormat(901023, win, lose);

        return retString;
    }

    /// <summary>
    /// The background sprite name becomes "PATTERN_003" when pressed and "PATTERN_002" when
    /// released, and every label turns Color_07 on press.
    /// </summary>
    void RefreshUIByMouseClickEvent(bool isPress)
    {
        UIUtil.SetSprite(sprite_Background, string.Format("PATTERN_00{0}", isPress ? 3 : 2));

        label_Title.color = isPress ? CustomColor.Color_07 : CustomColor.Color_08;

        // cnt walks the three rows in order; they are written out one by one so only row 0's
        // released value colour can depend on isVersus.
        int cnt = 0;

        // 배너에 따른 색상 다르게 변경.
        label_DescTitle[cnt].color = isPress ? CustomColor.Color_07 : CustomColor.Color_10;
        label_Desc[cnt++].color = isPress ? CustomColor.Color_07 : (isVersus ? CustomColor.Color_17 : CustomColor.Color_19);

        label_DescTitle[cnt].color = isPress ? CustomColor.Color_07 : CustomColor.Color_10;
        label_Desc[cnt++].color = isPress ? CustomColor.Color_07 : CustomColor.Color_19;
        
        label_DescTitle[cnt].color = isPress ? CustomColor.Color_07 : CustomColor.Color_10;
        label_Desc[cnt++].color = isPress ? CustomColor.Color_07 : CustomColor.Color_19;
    }

    #region 버튼 이벤트
    /// <summary>
    /// Pairs with OnRelease; the card keeps the pressed colours until the release call arrives.
    /// </summary>
    public void OnPress()
    {
        RefreshUIByMouseClickEvent(true);
    }

    public void OnRelease()
    {
        RefreshUIByMouseClickEvent(false);
    }

    /// <summary>
    /// Season 버튼
    /// </summary>
    public void OnSeason()
    {
        // Each handler reports its own fixed BTN, independent of the type given to Apply.
        AppSound.PlayUISound(UIEffectSound.Ok);
        onClickAction(GameModeSelectUI.BTN.Season, null);
    }

    /// <summary>
    /// 대결 대전 - 버스서스 시물레이션 버튼
    /// </summary>
    public void OnVersusSimul()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        onClickAction(GameModeSelectUI.BTN.VersusSimul, null);
    }

    /// <summary>
    /// 대결 대전 - 버전서스 액션 버튼
    /// </summary>
    public void OnVersusAction()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        onClickAction(GameModeSelectUI.BTN.VersusAction, null);
    }

    /// <summary>
    /// 실시간 벤신 버튼
    /// </summary>
    public void OnTurnVersus()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        onClickAction(GameModeSelectUI.BTN.TurnVersus, null);
    }

    /// <summary>
    /// 홈런더비 버튼
    /// </summary>
    public void OnHomerun()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        onClickAction(GameModeSelectUI.BTN.Homerun, null);
    }
    #endregion
}
