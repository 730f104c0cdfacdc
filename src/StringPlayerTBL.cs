/// <summary>
/// Texts by ID in every language (TBL/StringPlayerTBL, read through StringList).
/// </summary>
public class StringPlayerTBL : Singleton<StringPlayerTBL>, ITable
{
	StringList lstString = new StringList("StringPlayerTBL", false);

	public int length { get { return lstString.Count; } }

	public override string ToString()
	{
		return lstString.ToString();
	}

	public bool Initialize()
	{
		return lstString.Load("StringPlayerTBL", true);
	}

	public void Destroy()
	{
		lstString.Clear();
	}

	//------------------------------------------------------------------

	static public string GetString(int stringID)
	{
		return GetString(stringID, (int)GameSetting.Language);
	}

	static public string GetString(int stringID, int contryType)
	{
		return Singleton<StringPlayerTBL>.Inst.lstString.GetString(stringID, contryType);
	}
}
