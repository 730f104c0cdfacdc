using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads a data table shipped as a text resource (path/file, e.g. "TBL/ClubBuffTBL"): one row a
/// line, columns split by tabs, the first line naming the columns. Blank lines are skipped.
/// </summary>
public class TableReader
{
	string[] lines;
	int lineIndex;

	public string name { get; private set; }
	public string[] header { get; private set; }

	/// <summary>
	/// False when the resource is missing. isLog false opens quietly (for optional tables).
	/// </summary>
	public bool Open(string path, string file, bool isLog = true)
	{
		Close();

		name = string.IsNullOrEmpty(path) ? file : string.Format("{0}/{1}", path, file);
		TextAsset asset = Resources.Load<TextAsset>(name);
		if (asset == null)
		{
			if (isLog)
				Debug.LogErrorFormat("[TBL] table file not found : {0}", name);
			return false;
		}

		return OpenText(asset.text);
	}

	public bool OpenText(string text)
	{
		lines = (text ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
		lineIndex = 0;

		// 첫 줄은 컬럼 이름
		string[] cols;
		header = ReadLine(out cols) ? cols : new string[0];
		return true;
	}

	public bool ReadLine(out string[] cols)
	{
		cols = null;
		if (lines == null) return false;

		while (lineIndex < lines.Length)
		{
			string line = lines[lineIndex++];
			if (line.Trim().Length == 0) continue;

			cols = line.Split('\t');
			for (int i = 0; i < cols.Length; ++i)
				cols[i] = cols[i].Trim();
			return true;
		}
		return false;
	}

	public void Close()
	{
		lines = null;
		lineIndex = 0;
		header = null;
	}
}
