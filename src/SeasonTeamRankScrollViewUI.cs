/*
 * Shows the league standings in a pooled scroll list with a title, plus a league emblem and tinted
 * cover on CYVERA. Init prepares the row pool and column headers. Apply rebuilds the rows from a
 * TeamRanking, one SeasonTeamRankListItem per entry in list order, and then resets the scroll
 * position. On CYVERA the title is built from the division and league of the SeasonManager
 * singleton's user team; otherwise it is a single string.
 */
using UnityEngine;

public class SeasonTeamRankScrollViewUI : UIBase
{
    [SerializeField]
    private Unit.ScrollViewUI uiTeamRankList;

    [SerializeField]
    private UITexture texture_LeagueEmblem;

    [SerializeField]
    private UISprite sprite_LeagueCover;

    [SerializeField]
    private UILabel label_LeagueName;

    [SerializeField] UILabel[] label_RankInfo;

    private SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }

    public override void Init()
    {
        base.Init();

        uiTeamRankList.MakeGameObjectPool(5, 5);

        SetDefaultUI();
    }

    public override void Clear()
    {
        // Rows are removed before the base clear runs.
        uiTeamRankList.RemoveAll();

        base.Clear();
    }

    /// <summary>
    /// CYVERA headers skip string 900155, so the columns shift and the CYVERA layout uses one label
    /// fewer.
    /// </summary>
    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_RankInfo[0], 900151);
        UIUtil.SetLabel(label_RankInfo[1], 900152);
        UIUtil.SetLabel(label_RankInfo[2], 900153);
        UIUtil.SetLabel(label_RankInfo[3], 900154);
        if (Config.isCYVERA)
        {
            UIUtil.SetLabel(label_RankInfo[4], 900156);
            UIUtil.SetLabel(label_RankInfo[5], 900157);
        }
        else
        {
            UIUtil.SetLabel(label_RankInfo[4], 900155);
            UIUtil.SetLabel(label_RankInfo[5], 900156);
            UIUtil.SetLabel(label_RankInfo[6], 900157);
        }
    }

    public void Apply(Season.TeamRanking ranking)
    {
        // With no list assigned nothing is drawn, not even the title.
        if (null == uiTeamRankList) return;
        SetTitleInfo();
        uiTeamRankList.RemoveAll();

        int index = 0;

        foreach (Season.TeamRankInfo rankInfo in ranking.teamRanks)
        {
            SeasonTeamRankListItem item = uiTeamRankList.AddItem<SeasonTeamRankListItem>();
            // If a row cannot be added, Apply returns before ResetPosition and before the scroll
            // view toggle.
            if (null == item) return;

            item.Apply(rankInfo);
            // The zero-padded rank keeps names in rank order; for example, rank 3 at index 2
            // becomes "Ranking_03_2".
            item.name = string.Format("Ranking_{0}_{1}", rankInfo.ranking.ToString("00"), index);

            index++;
            uiTeamRankList.Reposition();
        }

        uiTeamRankList.ResetPosition();

        // Scrolling is enabled only beyond five rows: six teams can scroll, while five or fewer
        // stay fixed.
        uiTeamRankList.scrollView.enabled = uiTeamRankList.grid.transform.childCount <= 5 ? false : true;
    }

    private void SetTitleInfo()
    {
        string titleInfo = string.Empty;

        if (Config.isCYVERA)
        {
            int divisionStrID = 0;
            // Divisions other than 1 to 3 leave divisionStrID at 0, which is still passed to
            // GetString.
            switch (seasonMgr.userTeam.division)
            {
                case 1: divisionStrID = 900404; break;
                case 2: divisionStrID = 900405; break;
                case 3: divisionStrID = 900406; break;
            }

            Color leagueCoverColor = CustomColor.ETC_White;
            // League 1 gets Color_14 and the AL emblem; any other league value gets Color_19 and
            // the NL emblem, both at half alpha.
            if (seasonMgr.userTeamLeague == 1)            //아메리칸 리그
            {
                titleInfo = string.Format("{0} {1}", Manage.Utility.GetString(900424), Manage.Utility.GetString(divisionStrID));
                leagueCoverColor = CustomColor.Color_14;
                leagueCoverColor.a = 0.5f;
            }
            else                                        //내셔날 리그
            {
                titleInfo = string.Format("{0} {1}", Manage.Utility.GetString(900425), Manage.Utility.GetString(divisionStrID));
                leagueCoverColor = CustomColor.Color_19;
                leagueCoverColor.a = 0.5f;
            }

            UIUtil.SetColor(sprite_LeagueCover, leagueCoverColor);
            SetLeagueEmblem(seasonMgr.userTeamLeague);
        }
        else
        {
            // Outside CYVERA the cover and the emblem are left untouched.
            titleInfo = Manage.Utility.GetString(911122);
        }

        UIUtil.SetLabel(label_LeagueName, titleInfo);
    }

    private void SetLeagueEmblem(int leagueType)
    {
        string leagueImageName = (leagueType == 1) ? "AL_256x256" : "NL_256x256";
        UIUtil.SetTexture(texture_LeagueEmblem, Manage.Utility.GetTeamEmblemTexture(leagueImageName));
    }
}
