using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 트레이드에 내놓는 선수 한 명의 점수 (카드 종류별)
/// </summary>
public class ManageTradePlayerPointTBL : Singleton<ManageTradePlayerPointTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, int>	dicData;

	public ManageTradePlayerPointTBL()
	{
		dicData = new Dictionary<int, int>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "ManageTradePlayerPointTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ManageTradePlayerPointTBL");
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
			dicData[int.Parse(cols[0])] = int.Parse(cols[1]);
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public int GetPlayerPoint(int cardKind)
	{
		int point;
		return Singleton<ManageTradePlayerPointTBL>.Inst.dicData.TryGetValue(cardKind, out point) ? point : 0;
	}
}
