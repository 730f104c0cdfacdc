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
public class TeamCreatePlayerDefaultTBL : ListTBL<TeamCreatePlayerDefaultTBL, TeamCreatePlayerData>
{
	protected override void ReadRow(string[] cols)
	{
		TeamCreatePlayerData data = new TeamCreatePlayerData();

		int index = 0;
		data.teamNo	= int.Parse(cols[index++]);
		data.playeruID	= int.Parse(cols[index++]);
		data.withDHBattingOrder	= int.Parse(cols[index++]);
		data.withDHPosition	= int.Parse(cols[index++]);
		data.withoutDHBattingOrder	= int.Parse(cols[index++]);
		data.withoutDHPosition	= int.Parse(cols[index++]);

		lstData.Add(data);
	}

	//------------------------------------------------------------------

	static public List<TeamCreatePlayerData> GetTeamNationData(int teamNo)
	{
		return Singleton<TeamCreatePlayerDefaultTBL>.Inst.lstData.FindAll(x => x.teamNo == teamNo);
	}
}
