using System.Collections.Generic;
using UnityEngine;

public class TeamCreatePlayerData
{
	public int	teamNo;
	public int	playeruID;
	public int	withDHBattingOrder;
	public int	withDHPosition;
	public int	withoutDHBattingOrder;
	public int	withoutDHPosition;
}

/// <summary>
/// The players a new team starts with (TBL/TeamCreatePlayerDefaultTBL: TeamNo, PlayerUID, then batting order and
/// position with DH and without DH; orders start at 1).
/// </summary>
public class TeamCreatePlayerDefaultTBL : Singleton<TeamCreatePlayerDefaultTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	List<TeamCreatePlayerData>	dicData;

	public TeamCreatePlayerDefaultTBL()
	{
		dicData = new List<TeamCreatePlayerData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "TeamCreatePlayerDefaultTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TeamCreatePlayerDefaultTBL");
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
			TeamCreatePlayerData data = new TeamCreatePlayerData();

			int index = 0;
			data.teamNo	= int.Parse(cols[index++]);
			data.playeruID	= int.Parse(cols[index++]);
			data.withDHBattingOrder	= int.Parse(cols[index++]);
			data.withDHPosition	= int.Parse(cols[index++]);
			data.withoutDHBattingOrder	= int.Parse(cols[index++]);
			data.withoutDHPosition	= int.Parse(cols[index++]);

			dicData.Add(data);
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public List<TeamCreatePlayerData> GetTeamNationData(int teamNo)
	{
		return Singleton<TeamCreatePlayerDefaultTBL>.Inst.dicData.FindAll(x => x.teamNo == teamNo);
	}

}
