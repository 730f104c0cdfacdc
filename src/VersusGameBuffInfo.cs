/*
 * Holds the buffs offered for a versus game and the one selected. AddGameBuff keeps only IDs that
 * Versus.Utility resolves to buff data and returns false otherwise. selBuffID is stored as given,
 * without checking it against the list.
 */
using System.Collections.Generic;


public class VersusGameBuffInfo
{
	public VersusGameBuffInfo(int capacity = 3)
	{
		buffList = new List<VersusGameBuffData>(capacity);
	}

	public List<VersusGameBuffData> buffList { get; private set; }

	public int selBuffID { get; private set; }


	public void Clear()
	{
		selBuffID = 0;
		buffList.Clear();
	}

	public bool AddGameBuff(int buffID)
	{
		VersusGameBuffData buffData = Versus.Utility.GetGameBuffData(buffID);
		if (buffData == null)
			return false;

		buffList.Add(buffData);
		return true;
	}

	public void SetSelBuffID(int nSelBuffID)
	{
		selBuffID = nSelBuffID;
	}
}
