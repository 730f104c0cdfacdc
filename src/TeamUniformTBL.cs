/*
 * Loads uniform rows into a dictionary keyed by the first column on the shared instance and serves
 * them by key. GetDicData returns that live dictionary. Each row supplies 35 columns in the fixed
 * order of the assignments below, and Initialize must run before any lookup.
 */
using System.Collections.Generic;

public class TeamUniformData
{
    public int nTeamID;
    public string szTeamName;

    public int nYear;
    public int nTeamType;
    public string szDugOut;    
    
    public int nUnderShirtLongL;
    public int nUnderShirtLongR;
    public int nUnderShirtHalf;
    
    public int nCap1;
    public int nCap2;

    public int nHelmetR;
	public int nHelmetL;

    public int nBody;
    public int nBodyFat;
    public int nPants;
    public int nPantsFat;
    public int nPantsShort;
    public int nPantsShortFat;
    
    public int nShoes;
    public int nCBody;
    public int nCFoot;
    public int nCHelmet; 
    public int nCGlove;

    public string fontType;
    public bool useFrontFont;
    public int nStrokeColorBack;
    public int nStroke2ColorBack;

    public int nNumColorBack;
    public int nStrokeColorFront;
    public int nStroke2ColorFront;
    public int nNumColorFront;

    public bool useNameTexture;
    public int nNameColor;
    public int nameStrokeColor;

    public string szPreview;
}

public class TeamUniformTBL : Singleton<TeamUniformTBL>, ITable
{
	Dictionary<int, TeamUniformData> dicData;

	public TeamUniformTBL()
	{
        dicData = new Dictionary<int, TeamUniformData>();
	}
    /// <summary>
    /// Marked new, so the table name and count appear only when it is called through this type, as
    /// the lookup error message does.
    /// </summary>
    public new string ToString()
    {
        return string.Format("TeamUniformTBL({0})", dicData.Count);
    }

	public bool Initialize()
	{
		return LoadData("TBL", "TeamUniformTBL");
	}
	public void Destroy()
	{
        dicData.Clear();
	}
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
        // When Open fails, Initialize returns false and nothing is added.
        if (!reader.Open(path, file)) return false;
		string[] data;
		while (reader.ReadLine(out data))
		{
            TeamUniformData info = new TeamUniformData();
			int iter = 0;

            // A short row or a non-number in an int column throws, and the rows already added stay
            // in the dictionary.
            info.nTeamID = int.Parse(data[iter++]);
            info.szTeamName = data[iter++];
            info.nYear = int.Parse(data[iter++]);
            info.nTeamType = int.Parse(data[iter++]);
            info.szDugOut = data[iter++];
            info.nUnderShirtLongL = int.Parse(data[iter++]);
            info.nUnderShirtLongR = int.Parse(data[iter++]);
            info.nUnderShirtHalf = int.Parse(data[iter++]);
            info.nCap1 = int.Parse(data[iter++]);
            info.nCap2 = int.Parse(data[iter++]);
            info.nHelmetR = int.Parse(data[iter++]);
            info.nHelmetL = int.Parse(data[iter++]);
            info.nBody = int.Parse(data[iter++]);
            info.nBodyFat = int.Parse(data[iter++]);
            info.nPants = int.Parse(data[iter++]);
            info.nPantsFat = int.Parse(data[iter++]);
            info.nPantsShort = int.Parse(data[iter++]);
            info.nPantsShortFat = int.Parse(data[iter++]);
            info.nShoes = int.Parse(data[iter++]);
            info.nCBody = int.Parse(data[iter++]);
            info.nCFoot = int.Parse(data[iter++]);
            info.nCHelmet = int.Parse(data[iter++]);
            info.nCGlove = int.Parse(data[iter++]);
            info.fontType = data[iter++];
            // Only the value 1 makes these flags true; 0, 2 or any other number gives false.
            info.useFrontFont = int.Parse(data[iter++]) == 1 ? true : false;
            info.nStrokeColorBack = int.Parse(data[iter++]);
            info.nStroke2ColorBack = int.Parse(data[iter++]);
            info.nNumColorBack = int.Parse(data[iter++]);
            info.nStrokeColorFront = int.Parse(data[iter++]);
            info.nStroke2ColorFront = int.Parse(data[iter++]);
            info.nNumColorFront = int.Parse(data[iter++]);
            info.useNameTexture = int.Parse(data[iter++]) == 1 ? true : false;
            info.nNameColor = int.Parse(data[iter++]);
            info.nameStrokeColor = int.Parse(data[iter++]);
            info.szPreview = data[iter++];

            // Keyed by nTeamID, so the first column must be unique; a repeat makes Add throw.
            dicData.Add(info.nTeamID, info);
		}

		reader.Close();
		return true;
	}

    /// <summary>
    /// The key is matched against the nTeamID column. A missing key logs an error and returns null.
    /// </summary>
    static public TeamUniformData GetData(int nUniformUID)
	{
        TeamUniformData ret = null;
        if (!Inst.dicData.TryGetValue(nUniformUID, out ret))
		{
			Debug.LogErrorFormat("[TBL] {0} : uniform({1}) is not exists!", Inst.ToString(), nUniformUID);
		}
		return ret;
	}

    static public Dictionary<int, TeamUniformData> GetDicData()
    {
        return Inst.dicData;
    }
}
