using System.Collections.Generic;
using UnityEngine;

public class ManageRosterAddData
{
	public int	rosterNo;
	public int	rosterAddCash;
	public int	rosterAddMoney;
}

/// <summary>
/// Price of opening a roster (TBL/ManageRosterAddTBL: RosterNo, Cash, Money).
/// </summary>
public class ManageRosterAddTBL : Singleton<ManageRosterAddTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, ManageRosterAddData>	dicData;

	public ManageRosterAddTBL()
	{
		dicData = new Dictionary<int, ManageRosterAddData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "ManageRosterAddTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ManageRosterAddTBL");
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
			ManageRosterAddData data = new ManageRosterAddData();

			int index = 0;
			data.rosterNo	= int.Parse(cols[index++]);
			data.rosterAddCash	= int.Parse(cols[index++]);
			data.rosterAddMoney	= int.Parse(cols[index++]);

			dicData[data.rosterNo] = data;
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public ManageRosterAddData GetData(int rosterNo)
	{
		ManageRosterAddData val = null;
		Singleton<ManageRosterAddTBL>.Inst.dicData.TryGetValue(rosterNo, out val);
		return val;
	}

}
