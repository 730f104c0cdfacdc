using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Every player card of the game by playerID (PlayerData). A row: playerID, playerNO (the same
/// person across years and cards), the four names, year, kind, teamID, back number, main position,
/// bat and pitch hand, foreigner, human, parts, hit parameter, photo, cheer song, then the stats
/// in PlayerAddStat order, the position stats in PlayerPosition order (DH to CP), four pitches
/// (pitch ID, control, speed, movement, power each) and the real season record in
/// PlayerBaseRecord order.
/// </summary>
public class PlayerTBL : DicTBL<PlayerTBL, int, PlayerData>
{
	Dictionary<int, int>		dicPlayerNO = new Dictionary<int, int>();

	public override void Destroy()
	{
		base.Destroy();
		dicPlayerNO.Clear();
	}

	protected override void ReadRow(string[] cols)
	{
		PlayerData data = new PlayerData();

		int index = 0;
		data.playerID		= int.Parse(cols[index++]);
		int playerNO		= int.Parse(cols[index++]);
		data.nameData		= cols[index++];
		data.fullNameData	= cols[index++];
		data.firstNameData	= cols[index++];
		data.lastNameData	= cols[index++];
		data.year			= int.Parse(cols[index++]);
		data.kind			= int.Parse(cols[index++]);
		data.teamID			= int.Parse(cols[index++]);
		data.backNO			= int.Parse(cols[index++]);
		data.mainPosition	= int.Parse(cols[index++]);
		data.hand			= int.Parse(cols[index++]);
		data.handPitch		= int.Parse(cols[index++]);
		data.foreigner		= int.Parse(cols[index++]);
		data.human			= int.Parse(cols[index++]);
		data.partsID		= int.Parse(cols[index++]);
		data.hitParamID		= int.Parse(cols[index++]);
		data.playerPhoto	= cols[index++];
		data.cheerSong		= cols[index++];

		for (int i = 0; i < data.stats.Length; ++i)
			data.stats[i] = int.Parse(cols[index++]);

		for (int i = 0; i < data.positionStats.Length; ++i)
			data.positionStats[i] = int.Parse(cols[index++]);

		for (int i = 0; i < data.pitchStat.Length; ++i)
		{
			data.pitchStat[i].pitchID = int.Parse(cols[index++]);
			for (int s = 0; s < data.pitchStat[i].pitchStat.Length; ++s)
				data.pitchStat[i].pitchStat[s] = int.Parse(cols[index++]);
		}

		for (int i = 0; i < data.baseRecord.Length; ++i)
			data.baseRecord[i] = float.Parse(cols[index++], CultureInfo.InvariantCulture);

		dicData.Add(data.playerID, data);
		dicPlayerNO[data.playerID] = playerNO;
	}

	//------------------------------------------------------------------

	static public PlayerData GetData(int playerID)
	{
		return Find(playerID, true);
	}

	/// <summary>
	/// The person's number of a player card; 0 when the card is unknown.
	/// </summary>
	static public int GetPlayerNO(int playerID)
	{
		int val;
		return Singleton<PlayerTBL>.Inst.dicPlayerNO.TryGetValue(playerID, out val) ? val : 0;
	}

	static public Dictionary<int, PlayerData> GetPlayerDataList()
	{
		return Singleton<PlayerTBL>.Inst.dicData;
	}

	static public int GetCount()
	{
		return Singleton<PlayerTBL>.Inst.dicData.Count;
	}
}
