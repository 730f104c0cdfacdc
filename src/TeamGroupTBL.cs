/*
 * Loads team group rows into a dictionary by group number and a list in file order, and collects
 * each distinct positive league number in first-seen order. Static accessors on the shared
 * instance look up by team, league or stadium and hand back the live collections. Initialize must
 * run first, and callers' edits change the table.
 */
using System.Collections.Generic;

public class TeamGroupData
{
    public int teamGroupNo;
    public int teamNameFullNo;
    public int teamNameShortNo;
    public int commonNameFullNo;
    public int commonNameShortNo;
    public int teamMainColorId;
    public int teamSubColorId;
    public int teamSymbolColorId;
    public bool teamChageable;
    public bool teamIsWithDH;
    public int teamLeague;
    public int teamDivision;
    public int teamStadium;
}

public class TeamGroupTBL : Singleton<TeamGroupTBL>, ITable
{
    Dictionary<int, TeamGroupData> dicData;
    List<TeamGroupData> lstData;
    List<int> lstLeagueIDs;

    public TeamGroupTBL()
    {
        dicData = new Dictionary<int, TeamGroupData>(36);
        lstData = new List<TeamGroupData>(36);
        lstLeagueIDs = new List<int>(2);
    }
    public new string ToString()
    {
        return string.Format("TeamGroupTBL({0},{1})", dicData.Count, lstLeagueIDs.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TeamGroupTBL");
    }
    public void Destroy()
    {
        dicData.Clear();
        lstData.Clear();
        lstLeagueIDs.Clear();
    }
    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file)) return false;
        string[] data;
        while (reader.ReadLine(out data))
        {
            TeamGroupData info = new TeamGroupData();
            int iter = 0;

            info.teamGroupNo = int.Parse(data[iter++]);
            info.teamNameFullNo = int.Parse(data[iter++]);
            info.teamNameShortNo = int.Parse(data[iter++]);
            info.commonNameFullNo = int.Parse(data[iter++]);
            info.commonNameShortNo = int.Parse(data[iter++]);
            info.teamMainColorId = int.Parse(data[iter++]);
            info.teamSubColorId = int.Parse(data[iter++]);
            info.teamSymbolColorId = int.Parse(data[iter++]);
            // Only 1 reads as true; 0, 2 or any other number gives false.
            info.teamChageable = int.Parse(data[iter++]) == 1 ? true : false;
            info.teamIsWithDH = int.Parse(data[iter++]) == 1 ? true : false;
            info.teamLeague = int.Parse(data[iter++]);
            info.teamDivision = int.Parse(data[iter++]);
            info.teamStadium = int.Parse(data[iter++]);

            AddData(info);
        }

        reader.Close();
        return true;
    }

    private void AddData(TeamGroupData data)
    {
        // The dictionary comes first, so a repeated group number throws here before the list gets
        // the row.
        dicData.Add(data.teamGroupNo, data);
        lstData.Add(data);

        // add league
        if (0 < data.teamLeague)
        {
            for (int i = 0; i < lstLeagueIDs.Count; i++)
            {
                if (lstLeagueIDs[i] == data.teamLeague)
                    return;
            }
            lstLeagueIDs.Add(data.teamLeague);
        }
    }

    public static TeamGroupData GetData(int teamNo)
    {
        // Numbers outside 1 to 97 return null without logging. Inside that range, a missing number
        // logs an error and also returns null.
        if (teamNo <= 0 || 98 <= teamNo) return null;

        TeamGroupData ret = null;
        if (!Inst.dicData.TryGetValue(teamNo, out ret))
        {
            Debug.LogErrorFormat("[TBL] {0} : team({1}) is not exists!", Inst.ToString(), teamNo);
        }
        return ret;
    }
    public static List<TeamGroupData> GetTeamListByLeague(int league)
    {
        // Only leagues 1 and 2 pass, and any other value returns null. A valid league with no
        // teams gives an empty list.
        if (league < 1 || 3 <= league)
        {
            return null;
        }

        List<TeamGroupData> ret = new List<TeamGroupData>();
        foreach (var data in Inst.lstData)
        {
            if (data.teamLeague == league)
                ret.Add(data);
        }

        if (ret == null)
        {
            Debug.LogErrorFormat("[TBL] {0} : league({1}) is not exists!", Inst.ToString(), league);
            return null;
        }

        return ret;
    }

    public static TeamGroupData GetTeamGroupByStadiumID(int stadiumID)
    {
        // Returns the first team in file order whose stadium matches, or null if none does.
        foreach (var data in Inst.lstData)
        {
            if (data.teamStadium == stadiumID)
                return data;
        }
        return null;
    }

    /// <summary>
    /// Returns the instance's own dictionary, so changes made by the caller affect every later
    /// lookup.
    /// </summary>
    public static Dictionary<int, TeamGroupData> GetData()
    {
        return Inst.dicData;
    }
    public static List<TeamGroupData> GetListData()
    {
        return Inst.lstData;
    }
    public static List<int> GetLeagueIDs()
    {
        return Inst.lstLeagueIDs;
    }
}
