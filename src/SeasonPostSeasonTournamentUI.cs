/*
 * Draws the post-season bracket from a list of series schedules. Each GameObject in SeriesItem is
 * wrapped once in an Item, kept in itemlist, which finds the slot's two team rows by child name
 * and fills in logo, short name, win count and win or lose markers. Apply first hides every slot
 * and collects the team IDs of the PostSeason_C series. It then maps each schedule to a slot index
 * that depends on the series type, the team's league and which config flag is set, and fills that
 * slot. The champion's own slot is filled separately with only the winning team.
 */
using UnityEngine;

public class SeasonPostSeasonTournamentUI : UIBase
{
    [SerializeField] private GameObject[] SeriesItem;

    /// <summary>
    /// Wraps one bracket slot whose team rows are children named "Team1" and "Team2"; a missing
    /// team row leaves its array entries null, so Active skips it.
    /// </summary>
    public class Item
    {
        public GameObject go;
        public GameObject[] team = new GameObject[2];
        public UISprite[] logo = new UISprite[2];
        public UILabel[] name = new UILabel[2];
        public GameObject[] line = new GameObject[2];
        public UILabel[] wincount = new UILabel[2];
        public GameObject[] lose = new GameObject[2];

        public Item(GameObject _go)
        {
            go = _go;

            for (int i = 0; i < 2; i++)
            {
                Transform tsTeam = go.transform.Find("Team" + (i + 1).ToString());
                if (tsTeam != null)
                {
                    team[i] = tsTeam.gameObject;
                    logo[i] = tsTeam.Find("sprite_logo").GetComponent<UISprite>();
                    name[i] = tsTeam.Find("Label_name").GetComponent<UILabel>();
                    // The line and LoseBg children are optional, unlike the logo, name and win
                    // count children.
                    if (tsTeam.Find("line") != null)
                        line[i] = tsTeam.Find("line").gameObject;
                    wincount[i] = tsTeam.Find("wincount").GetComponent<UILabel>();
                    if (tsTeam.Find("LoseBg") != null)
                        lose[i] = tsTeam.Find("LoseBg").gameObject;
                }
            }
        }

        public void Active(bool bShow)
        {
            for (int i = 0; i < 2; i++)
            {
                if (team[i] != null)
                    team[i].SetActive(bShow);
            }
        }

        public void Apply(Season.PostSeasonSchedule schedule)
        {
            Active(true);

            // PostSeason_S puts the first team in row 0; every other series type puts the second
            // team in row 0 and the first team in row 1.
            if (schedule.seriesType == SeasonSeries.PostSeason_S)
            {
                Set(schedule.firstTeam, 0, 
                    (schedule.winTeamID == schedule.firstTeam.teamID) ? true : false, 
                    schedule.isSeriesEnding);
                Set(schedule.secondTeam, 1, 
                    (schedule.winTeamID == schedule.secondTeam.teamID) ? true : false, 
                    schedule.isSeriesEnding);
            }
            else
            {
                Set(schedule.secondTeam, 0, 
                    (schedule.winTeamID == schedule.secondTeam.teamID) ? true : false, 
                    schedule.isSeriesEnding);
                Set(schedule.firstTeam, 1, 
                    (schedule.winTeamID == schedule.firstTeam.teamID) ? true : false, 
                    schedule.isSeriesEnding);
            }
        }

        /// <summary>
        /// Used for a single-team slot: the team goes in row 0 and is treated as finished, so its
        /// markers show the result given by bWin.
        /// </summary>
        public void Apply(Season.PostSeasonSchedule.TEAM team, bool bWin)
        {
            Active(true);

            Set(team, 0, bWin, true);
        }

        private void Set(Season.PostSeasonSchedule.TEAM teamdata, int index, bool bWin, bool bEnd)
        {
            TeamListData teamData = TeamListTBL.GetData(teamdata.teamID);
            TeamGroupData grp = TeamGroupTBL.GetData((int)Manage.Utility.GetTeamNoFromTeamID(teamdata.teamID));
            // A team missing from TeamListTBL hides only its own row.
            if (teamData == null)
            {
                team[index].SetActive(false);
                return;
            }

            UIUtil.SetSprite(Manage.Utility.GetTeamSymbolAtlas(logo[index]),
                teamData.teamSymbol);
            UIUtil.SetLabel(name[index], Manage.Utility.GetString((grp.teamNameShortNo)));
            UIUtil.SetLabel(wincount[index], teamdata.winCount);

            // Rows without a line child return here and never show win or lose markers.
            if (line[index] == null)
                return;

            // Markers appear only once the series has ended; while it is still running, both are
            // hidden.
            if (bEnd)
            {
                line[index].gameObject.SetActive(bWin);
                lose[index].gameObject.SetActive(!bWin);
            }
            else
            {
                line[index].gameObject.SetActive(false);
                lose[index].gameObject.SetActive(false);
            }
        }
    }
    public void Apply(Season.PostSeason postSeason)
    {
        for (int i = 0; i < SeriesItem.Length; i++)
        {
            Hide(SeriesItem[i]);
        }

        // Holds two team IDs per PostSeason_C series, filled in order; cnt counts the entries here
        // and is reused below as the slot index.
        int[] teamids = new int[4];
        int cnt = 0;

        for (int i = 0; i < postSeason.schedules.Count; i++)
        {
            if (postSeason.schedules[i].seriesType == SeasonSeries.PostSeason_C)
            {
                teamids[cnt++] = postSeason.schedules[i].firstTeamID;
                teamids[cnt++] = postSeason.schedules[i].secondTeam.teamID;
            }
        }

        for (int i = 0; i < postSeason.schedules.Count; i++)
        {
            TeamGroupData grp = TeamGroupTBL.GetData((int)Manage.Utility.GetTeamNoFromTeamID(
                postSeason.schedules[i].firstTeam.teamID));
            // A schedule whose first team has no group data is skipped, and its slot stays hidden.
            if (grp == null) continue;

            // League 1 uses slots 0 to 3 and the other league uses slots 4 to 7 on the CYVERA layout.
            if (postSeason.schedules[i].seriesType == SeasonSeries.PostSeason_C)
            {
                // wildcard
                cnt = (grp.teamLeague == 1) ? 0 : 4;
            }
            else if (postSeason.schedules[i].seriesType == SeasonSeries.PostSeason_B)
            {
                if (Config.isCYVERA)
                {
                    // 디비전
                    for (int k = 0; k < teamids.Length; k++)
                    {
                        if (teamids[k] == postSeason.schedules[i].firstTeamID ||
                            teamids[k] == postSeason.schedules[i].secondTeam.teamID)
                        {
                            cnt = (grp.teamLeague == 1) ? 1 : 5;
                            break;
                        }
                        cnt = (grp.teamLeague == 1) ? 2 : 6;
                    }
                }
                else if (Config.isSYVIZO)
                {
                    // 1st Stage
                    cnt = 1;
                }
            }
            else if (postSeason.schedules[i].seriesType == SeasonSeries.PostSeason_A)
            {
                if (Config.isCYVERA)
                {
                    // 챔피언쉽
                    cnt = (grp.teamLeague == 1) ? 3 : 7;
                }
                else if (Config.isSYVIZO)
                {
                    // 2nd Stage
                    cnt = 2;
                }
            }
            else if (postSeason.schedules[i].seriesType == SeasonSeries.PostSeason_S)
            {
                // winlist
                if (postSeason.schedules[i].winTeamID != 0)
                {
                    // winner
                    if (Config.isCYVERA)
                        cnt = 9;
                    else if (Config.isSYVIZO)
                        cnt = 4;
                    else if (Config.isCPBL)
                        cnt = 1;
                    
                    // A nonzero winTeamID fills the winner slot (9, 4 or 1, depending on config)
                    // with only the winning team, marked as won, before cnt is set to the final
                    // series slot.
                    Apply(SeriesItem[cnt], postSeason.schedules[i].winTeam, true);
                }

                // The final series itself goes to slot 8, 3 or 0 and is filled at the end of the
                // loop like the other series.
                if (Config.isCYVERA)
                    cnt = 8;
                else if (Config.isSYVIZO)
                    cnt = 3;
                else if (Config.isCPBL)
                    cnt = 0;
            }
            else
            {
                // Schedules of any other series type are skipped.
                continue;
            }

            Apply(SeriesItem[cnt], postSeason.schedules[i]);
        }
    }

    /// <summary>
    /// The first Hide of a slot creates its Item, and the recursive call then finds that Item and
    /// hides it; because Apply hides every SeriesItem first, each slot has an Item before the Apply
    /// overloads search for it.
    /// </summary>
    private void Hide(GameObject go)
    {
        for (int i = 0; i < itemlist.Count; i++)
        {
            if (itemlist[i].go == go)
            {
                itemlist[i].Active(false);
                return;
            }
        }

        itemlist.Add(new Item(go));
        Hide(go);
    }

    /// <summary>
    /// Finds the slot's Item by comparing GameObjects; when none matches, nothing is drawn.
    /// </summary>
    private void Apply(GameObject go, Season.PostSeasonSchedule schedule)
    {
        for (int i = 0; i < itemlist.Count; i++)
        {
            if (itemlist[i].go == go)
            {
                itemlist[i].Apply(schedule);
                return;
            }
        }
    }

    private void Apply(GameObject go, Season.PostSeasonSchedule.TEAM team, bool bWin)
    {
        for (int i = 0; i < itemlist.Count; i++)
        {
            if (itemlist[i].go == go)
            {
                itemlist[i].Apply(team, bWin);
                return;
            }
        }
    }

    /// <summary>
    /// Persists across Apply calls, so each SeriesItem is wrapped, and its children looked up, only
    /// once.
    /// </summary>
    System.Collections.Generic.List<Item> itemlist
        = new System.Collections.Generic.List<Item>();
}
