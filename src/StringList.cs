using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts by ID, read from a string table file (TBL/name): the first column is the ID, then one
/// column per language in GameSetting.LANGUAGE order. A text missing in the asked language falls
/// back to the first language that has one.
/// </summary>
public class StringList : TableList
{
	Dictionary<int, string[]> dicString = new Dictionary<int, string[]>();

	public override int Count { get { return dicString.Count; } }

	public StringList(string name, bool isLoad) : base(name, isLoad)
	{}

	protected override void ReadRow(string[] cols)
	{
		int id;
		if (!int.TryParse(cols[0], out id)) return;

		string[] texts = new string[cols.Length - 1];
		for (int i = 0; i < texts.Length; ++i)
			texts[i] = cols[i + 1].Replace("\\t", "\t");
		dicString[id] = texts;
	}

	public override void Clear()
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
}
