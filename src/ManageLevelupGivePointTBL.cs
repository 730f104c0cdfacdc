using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rows of TBL/ManageLevelupGivePointTBL by their uID (first column), each kept as its cells. It is loaded with the
/// other tables at start; no screen reads its columns.
/// </summary>
public class ManageLevelupGivePointTBL : Singleton<ManageLevelupGivePointTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, string[]>	dicData;

	public ManageLevelupGivePointTBL()
	{
		dicData = new Dictionary<int, string[]>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "ManageLevelupGivePointTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ManageLevelupGivePointTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			dicData[int.Parse(cols[0])] = cols;
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------
	// 컬럼: uID, cardKind, level, givePoint (그 레벨이 되면 받는 훈련 포인트)
	/// <summary>
	/// 카드 종류가 cardKind 인 선수가 level 이 되면 받는 훈련 포인트. 없는 레벨은 0.
	/// </summary>
	static public int GetGivePoint(int cardKind, int level)
	{
		foreach (string[] cols in Singleton<ManageLevelupGivePointTBL>.Inst.dicData.Values)
		{
			if (cols.Length < 4) continue;
			if (int.Parse(cols[1]) == cardKind && int.Parse(cols[2]) == level)
				return int.Parse(cols[3]);
		}
		return 0;
	}
}
