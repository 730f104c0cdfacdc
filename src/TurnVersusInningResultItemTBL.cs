/*
 * Loads per-inning reward rows, each with gold and one item and amount, into a dictionary keyed by
 * the inning number in the first column. GetData looks a row up by that number, and a missing
 * inning logs an error and returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class TurnVersusInningResultItem
{
	public int GameInning;
	public int RewardGold;
	public int RewardItem;
	public int RewardItemValue;
}


/// <summary>
/// 턴배틀 이닝 결과 아이템 보상.
/// </summary>
public class TurnVersusInningResultItemTBL : Singleton<TurnVersusInningResultItemTBL>, ITable
{
	Dictionary<int, TurnVersusInningResultItem> dicData = new Dictionary<int, TurnVersusInningResultItem>();

	#region● Table functions...
	public bool Initialize()
	{
		return LoadData("TBL", "TurnVersusInningResultItemTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader Reader = new TableReader();
		if(false == Reader.Open(path, file, false)) {
			return false;
		}

		string[] strArray;
		while(Reader.ReadLine(out strArray)) 
		{
			TurnVersusInningResultItem Data = new TurnVersusInningResultItem();

			int nBase = 0;			
			Data.GameInning = int.Parse(strArray[nBase++]);
			Data.RewardGold = int.Parse(strArray[nBase++]);
			Data.RewardItem = int.Parse(strArray[nBase++]);
			Data.RewardItemValue = int.Parse(strArray[nBase++]);
		
			// Dictionary.Add throws on a repeated inning number, which ends the load partway
			// through.
			dicData.Add(Data.GameInning, Data);
		}

		Reader.Close();
		return true;
	}

	public static TurnVersusInningResultItem GetData(int uID)
	{
		TurnVersusInningResultItem data = null;
		if(Inst.dicData.TryGetValue(uID, out data) == false) {
			// ToString is not overridden here, so the log shows the type name.
			Debug.LogErrorFormat("[TBL] {0} : TurnVersusInningResultItemTBL ID({1}) is not exists!", Inst.ToString(), uID);
		}

		return data;
	}
	#endregion
}
