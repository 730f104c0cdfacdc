/*
 * Loads the tutorial game config table into a list of TutorialGameConfingData rows, one per line
 * read, and serves rows by their position in that list. Initialize fills the list from the TBL
 * file and Destroy empties it. GetData reads the shared instance, so Initialize has to have run
 * first.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class TutorialGameConfigTBL : Singleton<TutorialGameConfigTBL>, ITable
{
    /// <summary>
    /// Holds rows in file order. GetData's index is a position in this list, not the value of the
    /// index column.
    /// </summary>
    List<TutorialGameConfingData> listdata = new List<TutorialGameConfingData>();

    public string ToString()
    {
        return string.Format("TutorialGameConfigTBL({0})", listdata.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TutorialGameConfigTBL");
    }

    public void Destroy()
    {
        listdata.Clear();       
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file) == false) return false;

        string[] row;
        while (reader.ReadLine(out row))
        {
            TutorialGameConfingData data = new TutorialGameConfingData();
            int col = 0;

            data.index = int.Parse(row[col++]);
            data.pitchType = int.Parse(row[col++]);
            data.pitchrelease = int.Parse(row[col++]);
            // Float cells are parsed with the invariant culture, so a cell like 0.25 reads as 0.25
            // whatever the device's decimal separator is.
            data.pitcharriveX = float.Parse(row[col++], CultureInfo.InvariantCulture);
            data.pitcharriveY = float.Parse(row[col++], CultureInfo.InvariantCulture);
            data.swing = int.Parse(row[col++]);
            data.lhvalue = float.Parse(row[col++], CultureInfo.InvariantCulture);
            data.lrvalue = float.Parse(row[col++], CultureInfo.InvariantCulture);
            data.hitfroce = float.Parse(row[col++], CultureInfo.InvariantCulture);
            data.StealDelay = float.Parse(row[col++], CultureInfo.InvariantCulture);
           
            listdata.Add(data);
        }
        reader.Close();
        return true;
    }

    /// <summary>
    /// Indexes by list position, so an index outside 0 to Count-1 throws
    /// ArgumentOutOfRangeException, and so does any index on an empty table.
    /// </summary>
    public static TutorialGameConfingData GetData(int index)
    {
        return Singleton<TutorialGameConfigTBL>.Inst.listdata[index];
    }

    
}
