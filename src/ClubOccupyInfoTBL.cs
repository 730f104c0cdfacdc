using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Club occupy stadiums: each stadium open to occupation and its number of fields, keyed by
/// stadium ID. fieldCount is the most fields any stadium has, the ID of the total row.
/// </summary>
public class ClubOccupyInfoTBL : Singleton<ClubOccupyInfoTBL>, ITable
{
	Dictionary<int, ClubOccupyInfoData>	dicData;

	public int fieldCount	{ get; private set; }

	public ClubOccupyInfoTBL()
	{
		dicData = new Dictionary<int, ClubOccupyInfoData>();
		fieldCount = (int)ClubOccupyField.Max;
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "ClubOccupyInfoTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ClubOccupyInfoTBL");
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
			ClubOccupyInfoData data = new ClubOccupyInfoData();

			int index = 0;
			data.uID			= int.Parse(cols[index++]);
			data.stadiumID		= int.Parse(cols[index++]);
			data.fieldCount		= int.Parse(cols[index++]);

			dicData[data.stadiumID] = data;
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------
	static public ClubOccupyInfoData GetData(int stadiumID)
	{
		ClubOccupyInfoData data;
		return Singleton<ClubOccupyInfoTBL>.Inst.dicData.TryGetValue(stadiumID, out data) ? data : null;
	}
}
