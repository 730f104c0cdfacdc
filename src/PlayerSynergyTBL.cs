using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rows of TBL/PlayerSynergyTBL by their uID (first column), each kept as its cells. It is loaded with the
/// other tables at start; no screen reads its columns.
/// </summary>
public partial class PlayerSynergyTBL : Singleton<PlayerSynergyTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, string[]>	dicData;	// uID, NameNO, SkillUID, Count, then the player IDs it takes

	public PlayerSynergyTBL()
	{
		dicData = new Dictionary<int, string[]>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "PlayerSynergyTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerSynergyTBL");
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
}
