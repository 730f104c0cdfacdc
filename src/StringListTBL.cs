/// <summary>
/// Texts by ID in every language (TBL/&lt;the table's class name&gt;, read through StringList).
/// </summary>
public abstract class StringListTBL<TBL> : Singleton<TBL>, ITable
	where TBL : StringListTBL<TBL>, new()
{
	StringList lstString = new StringList(typeof(TBL).Name, false);

	public int length { get { return lstString.Count; } }

	public override string ToString()
	{
		return lstString.ToString();
	}

	public bool Initialize()
	{
		// Loads by the concrete table class name, the same name the list was built with, so each
		// derived table reads its own file.
		return lstString.Load(typeof(TBL).Name, true);
	}

	public void Destroy()
	{
		lstString.Clear();
	}

	//------------------------------------------------------------------

	static public string GetString(int stringID)
	{
		// Uses the language currently set in GameSetting; the overload below takes the language
		// explicitly.
		return GetString(stringID, (int)GameSetting.Language);
	}

	static public string GetString(int stringID, int contryType)
	{
		return Singleton<TBL>.Inst.lstString.GetString(stringID, contryType);
	}
}
