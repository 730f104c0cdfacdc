/*
 * Loads a nation table into a dictionary keyed by nation ID on the shared Singleton instance.
 * Static lookups are provided by ID and by continent, plus a comparer on the align column.
 * Initialize must run first, since the static methods read Inst's dictionary.
 */
using System.Collections.Generic;

public class TeamNationData
{
    public enum continent
    {
        NA = 1, // 북아메리카
        SA = 2, // 남아메리카
        ASIA = 3,
        EUROPE = 4,
        AFRICA = 5,
        OCEANIA = 6,
    }

    public int nationID;
    public continent eContinent;
    public int nationName;
    public string iconName;
    public int align;

    public string iconSmallName
    {
        get
        {
            // The small icon name is the icon name with an S_ prefix, so abc becomes S_abc.
            return "S_" + iconName;
        }
    }
}

public class TeamCreateNationTBL : Singleton<TeamCreateNationTBL>, ITable
{
    Dictionary<int, TeamNationData> dicData;

    public TeamCreateNationTBL()
    {
        dicData = new Dictionary<int, TeamNationData>();
    }
    /// <summary>
    /// Marked new, so it hides object.ToString only when called through this type. It gives the
    /// table name and row count for the lookup error message.
    /// </summary>
    public new string ToString()
    {
        return string.Format("TeamCreateNationTBL({0})", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TeamCreateNationTBL");
    }
    public void Destroy()
    {
        dicData.Clear();
    }
    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file)) return false;
        string[] data;
        while (reader.ReadLine(out data))
        {
            TeamNationData info = new TeamNationData();
            int iter = 0;

            // Columns are read in a fixed order. A short row or a non-number throws, and a
            // repeated ID makes Dictionary.Add throw.
            info.nationID = int.Parse(data[iter++]);
            // The cast accepts any int, so a continent number outside 1 to 6 is stored as an
            // unnamed enum value.
            info.eContinent = (TeamNationData.continent)(int.Parse(data[iter++]));
            info.nationName = int.Parse(data[iter++]);
            info.iconName = data[iter++];
            info.align = int.Parse(data[iter++]);

            dicData.Add(info.nationID, info);
        }

        reader.Close();
        return true;
    }

    public static TeamNationData GetTeamNationData(int nationID)
    {
        TeamNationData ret = null;
        if (!Inst.dicData.TryGetValue(nationID, out ret))
        {
            Debug.LogErrorFormat("[TBL] {0} : nationID.id({1}) is not exists!", Inst.ToString(), nationID);
        }
        return ret;
    }

    public static List<TeamNationData> GetTeamNationBycontinent(TeamNationData.continent continent)
    {
        List<TeamNationData> lstData = new List<TeamNationData>();

        foreach (var data in Inst.dicData)
        {
            if (data.Value.eContinent == continent)
                lstData.Add(data.Value);
        }

        return lstData;
    }

    /// <summary>
    /// A Comparison for List.Sort that orders ascending by align; for example, 2 against 5 gives
    /// -1.
    /// </summary>
    public static int CompareByAlign(TeamNationData left, TeamNationData right)
    {       
        if (left.align > right.align)
            return 1;
        else if (left.align < right.align)
            return -1;       
        else
            return 0;
    }
}
