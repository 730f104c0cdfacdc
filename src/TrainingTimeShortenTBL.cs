/*
 * Loads a table of second values into a list in file order on the shared instance. GetDataList
 * hands out that live list, so Initialize must run first.
 */
using System.Collections.Generic;

public class TrainingTimeShortenTBL : Singleton<TrainingTimeShortenTBL>, ITable
{
    List<int> lstData;

    public TrainingTimeShortenTBL()
    {
        lstData = new List<int>();
    }
    public new string ToString()
    {
        return string.Format("TrainingTimeShortenTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TrainingTimeShortenTBL");
    }
    public void Destroy()
    {
        lstData.Clear();
    }
    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file)) return false;
        string[] data;
        while (reader.ReadLine(out data))
        {
            int iter = 0;

            // The first column is parsed, so a non-number still throws, but only the second column
            // is stored. List index follows row order rather than that first value.
            int minuteID = int.Parse(data[iter++]);
            int sec = int.Parse(data[iter++]);
            lstData.Add(sec);
        }

        reader.Close();
        return true;
    }

    public static List<int> GetDataList()
    {
        return Inst.lstData;
    }
}
