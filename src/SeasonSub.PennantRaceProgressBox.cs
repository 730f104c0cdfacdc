/*
 * Shows one round of season matches as a scrollable popup with one row per match.
 * MatchTeamBoxUI.Open activates the popup. Its Apply titles it from the first match's round number
 * and the season phase, refills the pooled grid with one MatchTeamBoxItemUI per match, then resets
 * scroll and layout. Each row classifies its match as unplayed, away win, home win or draw from
 * the scores, and fills an away slot (index 0) and a home slot (index 1).
 */
using System.Collections.Generic;
using UnityEngine;


public class MatchTeamBoxItemUI : UIDragScrollView
{
    [SerializeField] private UILabel                label_score;
    [SerializeField] private UISprite[]             sprite_logo;
    [SerializeField] private UISprite[]             sprite_color;
    [SerializeField] private Unit.PlayerBaseUI[]    uiPlayerBase;
    [SerializeField] private UILabel[]              label_TeamName;

    enum Type
    {
        beforePlay = 0,
        awaywin,
        homewin,
        draw,
    }

    public void Apply(Season.MatchInfo match)
    {
        Type type = Type.beforePlay;
        // Scores are compared only once the match has ended. Until then the row stays beforePlay
        // whatever the scores hold.
        if (match.isMatchEnd == true)
        {//플레이됨
            if (match.homeTeamScore > match.awayTeamScore)
            {//홈팀승
                type = Type.homewin;
            }
            else if (match.homeTeamScore < match.awayTeamScore)
            {//원정팀승
                type = Type.awaywin;
            }
            else
            {//무승부
                type = Type.draw;
            }
        }
        Apply(match, 0, type);
        Apply(match, 1, type);

        if (match.isMatchEnd == true)
        {
            // The score reads away team first, matching the slot order, e.g. away 3 and home 5
            // shows "3   :   5".
            UIUtil.SetLabel(label_score, match.awayTeamScore.ToString() + "   :   " + match.homeTeamScore.ToString());
        }
        else
        {
            UIUtil.SetLabel(label_score, "VS");
        }
    }

    private void Apply(Season.MatchInfo match, int index, Type type)
    {
        SetPitcherInfo(match, index, type);
        SetMatchResultBGColor(index, type);
    }

    private void SetPitcherInfo(Season.MatchInfo match, int index, Type type)
    {
        int teamid  = (index == 0) ? match.awayTeamID : match.homeTeamID;
        int pitchid = (index == 0) ? match.awayPitcherUID : match.homePitcherUID;

        TeamListData teamListData = TeamListTBL.GetData(teamid);
        TeamGroupData data = TeamGroupTBL.GetData((int)Manage.Utility.GetTeamNoFromTeamID(teamid));
        UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas_64(sprite_logo[index]), teamListData.teamLogo_Temp01);

		// An unplayed match shows the short team name and a draw shows "-" in the same label. A
		// decided match replaces the label with the pitcher's card on both sides, winner and loser
		// alike.
		if (type == Type.beforePlay)
		{
			UIUtil.SetActive(uiPlayerBase[index], false);
            UIUtil.SetActive(label_TeamName[index], true);
            UIUtil.SetLabel(label_TeamName[index], Manage.Utility.GetString(data.teamNameShortNo));
		}
		else if (type == Type.draw)
		{
			UIUtil.SetActive(uiPlayerBase[index], false);
            UIUtil.SetActive(label_TeamName[index], true);
			UIUtil.SetLabel(label_TeamName[index], "-");
		}
		else
		{
			PlayerBase playerdata	= PlayerFactory.BuildNewCard(pitchid);
            UIUtil.SetActive(label_TeamName[index], false);

            UIUtil.SetActive(uiPlayerBase[index], true);
            uiPlayerBase[index].Apply(playerdata);
		}
    }

    private void SetMatchResultBGColor(int index, Type type)
    {
        // Decided matches give the winning side's background one fixed colour and the losing
        // side's another, e.g. homewin colours index 1 with the first and index 0 with the second.
        // Unplayed matches and draws use Color_10 on both sides.
        if (type == Type.draw || type == Type.beforePlay)
        {
            sprite_color[index].color = CustomColor.Color_10;
        }
        else if ((type == Type.awaywin && index == 0) || (type == Type.homewin && index == 1))
        {
            sprite_color[index].color = new Color(0.3137255f, 0.5490196f, 0.7019608f);
        }
        else
        {
            sprite_color[index].color = new Color(0.8392157f, 0.3294118f, 0.3294118f);
        }
    }
}



public class MatchTeamBoxUI : UIBase
{
    [SerializeField] private UILabel[]          label;
    [SerializeField] private UILabel            label_count;
	[SerializeField] private UILabel			label_title;
    [SerializeField] private UIScrollView		scrool;
	[SerializeField]private UIGrid				grid;
	[SerializeField]private GameObjectPool		pool;

    public static void Open(List<Season.MatchInfo> matchinfo)
    {
		MatchTeamBoxUI ui = MainUI.ActiveUI<MatchTeamBoxUI>(UI.MatchTeamBox, new UIResc("Season/SeasonProgressBoxUI/MatchTeamBoxUI"), true, false);
        if (null != ui)
        {
			ui.Apply(matchinfo);
        }
    }

    // INITIALIZE	=======================================================================
	void Awake()
	{
		UIUtil.SetLabel(label[1], 925804);
        UIUtil.SetLabel(label[2], 911512);
        UIUtil.SetLabel(label[3], 925804);
		UIUtil.SetLabel(label[5], 900081);
	}
	
	public override void		Init()
	{
		base.Init();
	}

	public override void		Clear()
	{
		base.Clear();
	}
	
    public override bool Shuts() { OnClick_Close(); return true;  }
	// ==================================================================================

	public void Apply(List<Season.MatchInfo> matchinfo)
	{
		// The count label and the top-bar text are read from matchinfo[0]. The list must therefore
		// be non-empty, and its first match speaks for the whole round's number and end state.
		UIUtil.SetLabel(this.label_count, Manage.Utility.GetStringFormat(911021, matchinfo[0].roundNumber));

		if(Singleton<SeasonManager>.Inst.isPennantRace == true)
		{
			UIUtil.SetLabel(label_title, 900422);
		}
		else
		{
			string titlestr = string.Empty;
			// Outside the pennant race, the CYVERA config passes the user's league and gets the
			// title text directly. Other configs get a string ID and look it up.
			if(Config.isCYVERA == true)
			{
				titlestr = Season.App.Utility.GetPostSeasonSeriseTypeNameID(Singleton<SeasonManager>.Inst.seriesType, Singleton<SeasonManager>.Inst.userTeam.league);
			}
			else
			{
				titlestr = Manage.Utility.GetString(Season.App.Utility.GetPostSeasonSeriseTypeNameID(Singleton<SeasonManager>.Inst.seriesType, false));
			}
			UIUtil.SetLabel(label_title, titlestr);
		}

        // Runs before the loop so that rows from an earlier Apply leave the grid before one row
        // per match is added.
        pool.Remove(grid.gameObject);
		for(int i = 0; i < matchinfo.Count; ++i)
		{
            GameObject obj = pool.AddChild(grid.gameObject);
			obj.GetComponent<MatchTeamBoxItemUI>().Apply(matchinfo[i]);
		}

        SetTopBarInfoBySchedule(matchinfo[0].isMatchEnd);

		scrool.ResetPosition();
		grid.Reposition();
	}

    private void SetTopBarInfoBySchedule(bool isMatchEnd)
    {
        int stringID = 0;
        // label[0] and label[4] get the same string: one ID for an ended round and another for an
        // upcoming one.
        if (isMatchEnd == true)
        {
            stringID = 910010;
        }
        else
        {
            stringID = 912037;
        }
        UIUtil.SetLabel(label[0], stringID);
        UIUtil.SetLabel(label[4], stringID);
    }

    // EVENT
    public void OnClick_Close()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        SetActive(false);
    }
}
