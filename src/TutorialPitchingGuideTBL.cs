/*
 * Loads the pitching guide pages into a list in file order, each entry a page number, a
 * TutorialType and a string ID. GetData(page) returns the first entry with that page number, or
 * null for an empty table or an unknown page. GetMaxCount returns the number of loaded rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialPitchingGuideData
{
    public int page;            //페이지
    public TutorialType tutorialType;   //종류
    public int stringID;        //글
}



public class TutorialPitchingGuideTBL : Singleton<TutorialPitchingGuideTBL>, ITable
{
    List<TutorialPitchingGuideData> lstData;

    /// <summary>
    /// Creating the list here lets GetData and GetMaxCount run before Initialize and simply report
    /// nothing.
    /// </summary>
    public TutorialPitchingGuideTBL()
    {
        lstData = new List<TutorialPitchingGuideData>();
    }

    public string ToString()
    {
        return string.Format("TutorialPitchingGuideTBL({0})", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TutorialPitchingGuideTBL");
    }
    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file) == false) return false;

        string[] row;
        while (reader.ReadLine(out row))
        {
            TutorialPitchingGuideData data = new TutorialPitchingGuideData();
            int col = 0;
            data.page = int.Parse(row[col++]);
            // The type column is read as an int and cast, so any number is accepted, whether
            // TutorialType names it or not.
            int i = int.Parse(row[col++]);
            data.tutorialType = (TutorialType)i;
            data.stringID = int.Parse(row[col++]);
            lstData.Add(data);
        }
        reader.Close();

        return true;
    }

    public static TutorialPitchingGuideData GetData(int page)
    {
        if (null == Inst.lstData || 0 >= Inst.lstData.Count)
            return null;

        foreach (TutorialPitchingGuideData k in Inst.lstData)
        {
            if (k.page == page)
                return k;
        }
        return null;
    }

    /// <summary>
    /// Counts rows, not the highest page number. Pages 1 to 5 with one row each give 5, but a gap
    /// or a duplicate page makes the two differ.
    /// </summary>
    public static int GetMaxCount()
    {
        if (null != Inst.lstData && 0 < Inst.lstData.Count)
            return Inst.lstData.Count;

        return 0;
    }
}
