/// <summary>
/// Texts by ID in every language (TBL/StringTBL, read through StringList).
/// </summary>
public class StringTBL : Singleton<StringTBL>, ITable
{
	StringList lstString = new StringList("StringTBL", false);

	public int length { get { return lstString.Count; } }

	public override string ToString()
	{
		return lstString.ToString();
	}

	public bool Initialize()
	{
		return lstString.Load("StringTBL", true);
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
		return Singleton<StringTBL>.Inst.lstString.GetString(stringID, contryType);
	}
}
