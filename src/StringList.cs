using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by ID, read from a string table file (TBL/name): the first column is the ID, then one
/// column per language in GameSetting.LANGUAGE order. A text missing in the asked language falls
/// back to the first language that has one.
/// </summary>
public class StringList
{
	Dictionary<int, string[]> dicString = new Dictionary<int, string[]>();

	public string name { get; private set; }
	public int Count { get { return dicString.Count; } }

	/// <summary>
	/// isLoad true reads the file at once.
	/// </summary>
	public StringList(string name, bool isLoad)
	{
		this.name = name;
		if (isLoad)
			Load(name, true);
	}

	public bool Load(string file, bool isLog)
	{
		name = file;

		TableReader tr = new TableReader();
		if (!tr.Open("TBL", file, isLog)) return false;

		string[] cols;
		while (tr.ReadLine(out cols))
		{
			int id;
			if (!int.TryParse(cols[0], out id)) continue;

			string[] texts = new string[cols.Length - 1];
			for (int i = 0; i < texts.Length; ++i)
				texts[i] = cols[i + 1].Replace("\\t", "\t");
			dicString[id] = texts;
		}

		tr.Close();
		return true;
	}

	public void Clear()
	{
		dicString.Clear();
	}

	public bool Contains(int stringID)
	{
		return dicString.ContainsKey(stringID);
	}

	public string GetString(int stringID, int contryType)
	{
		string[] texts;
		if (!dicString.TryGetValue(stringID, out texts))
			return null;

		if (0 <= contryType && contryType < texts.Length && !string.IsNullOrEmpty(texts[contryType]))
			return texts[contryType];

		foreach (string text in texts)
		{
			if (!string.IsNullOrEmpty(text))
				return text;
		}
		return null;
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", name, dicString.Count);
	}
}
