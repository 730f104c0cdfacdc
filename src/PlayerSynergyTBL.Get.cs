using System.Collections.Generic;

/// <summary>
/// The synergies of the table's rows (uID, NameNO, SkillUID, Count, then the player IDs it takes).
/// Each call gives new SynergyData, since the lineup check writes its result into them.
/// </summary>
public partial class PlayerSynergyTBL
{
	static SynergyData Build(string[] cols)
	{
		SynergyData data = new SynergyData();

		int index = 0;
		data.uID		= int.Parse(cols[index++]);
		data.nameNO		= int.Parse(cols[index++]);
		data.skillUID	= int.Parse(cols[index++]);
		data.lstCount	= int.Parse(cols[index++]);
		for (; index < cols.Length; ++index)
		{
			if (!string.IsNullOrEmpty(cols[index]))
				data.lstPlayers.Add(new Synergy.PlayerInfo(int.Parse(cols[index])));
		}
		return data;
	}

	static public SynergyData GetData(int uID)
	{
		string[] cols;
		return Singleton<PlayerSynergyTBL>.Inst.dicData.TryGetValue(uID, out cols) ? Build(cols) : null;
	}

	static public List<SynergyData> GetDataList()
	{
		List<SynergyData> list = new List<SynergyData>();
		foreach (string[] cols in Singleton<PlayerSynergyTBL>.Inst.dicData.Values)
			list.Add(Build(cols));
		return list;
	}
}
