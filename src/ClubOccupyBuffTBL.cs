using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Club occupy paid buffs, keyed by ClubOccupyBuffType: the effect and its gold and cash prices.
/// </summary>
public class ClubOccupyBuffTBL : Singleton<ClubOccupyBuffTBL>, ITable
{
	Dictionary<ClubOccupyBuffType, ClubOccupyBuffData>	dicData;

	public ClubOccupyBuffTBL()
	{
		dicData = new Dictionary<ClubOccupyBuffType, ClubOccupyBuffData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "ClubOccupyBuffTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubOccupyBuffTBL");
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
			ClubOccupyBuffData data = new ClubOccupyBuffData();

			int index = 0;
			data.uID		= int.Parse(cols[index++]);
			data.buffType	= (ClubOccupyBuffType)int.Parse(cols[index++]);
			data.value		= int.Parse(cols[index++]);
			data.goldValue	= int.Parse(cols[index++]);
			data.cashValue	= int.Parse(cols[index++]);

			dicData[data.buffType] = data;
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------
	static public ClubOccupyBuffData GetData(ClubOccupyBuffType type)
	{
		ClubOccupyBuffData data;
		return Singleton<ClubOccupyBuffTBL>.Inst.dicData.TryGetValue(type, out data) ? data : null;
	}
}
