/*
 * Loads tutorial roster lineup rows and groups them by roster type, keeping file order within a
 * group. Each row supplies the roster type first, then the player UID and the DH and non-DH
 * batting orders and positions. GetData returns a roster type's list, or null.
 */
using System.Collections.Generic;

public class TutorialRosterLineupData
{
	public int PlayerUID;							// 선수 UID
	public int DHBattingOrder;						// DH 타순
	public int DHPosition;							// DH 포지션
	public int BattingOrder;						// 선발 타순
	public int Position;							// 선발 포지션
	/// <summary>
	/// LoadData overwrites this default from the first column of every row.
	/// </summary>
	public int RosterType = 1;						// 로스터 타입
}


public class TutorialRosterLineupTBL : Singleton<TutorialRosterLineupTBL>, ITable
{
	Dictionary<int, List<TutorialRosterLineupData>> dicData = new Dictionary<int, List<TutorialRosterLineupData>>();

	public string ToString()
	{
		return string.Format("TutorialRosterLineupTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialRosterLineupTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false) return false;

		string[] row;
		while (reader.ReadLine(out row))
		{
			TutorialRosterLineupData data	= new TutorialRosterLineupData();
			int col = 0;

			data.RosterType = int.Parse(row[col++]);
			data.PlayerUID			= int.Parse(row[col++]);
			data.DHBattingOrder		= int.Parse(row[col++]);
			data.DHPosition			= int.Parse(row[col++]);
			data.BattingOrder		= int.Parse(row[col++]);
			data.Position			= int.Parse(row[col++]);

			// A roster type's list is created the first time that type appears and reused for
			// every later row with it.
			List<TutorialRosterLineupData> list = GetData(data.RosterType);
			if (list == null)
			{
				list = new List<TutorialRosterLineupData>();
				dicData.Add(data.RosterType, list);
			}
			list.Add(data);
		}
		reader.Close();

		return true;
	}

	/// <summary>
	/// Returns the stored list itself, so changes a caller makes to it persist in the table.
	/// </summary>
	public static List<TutorialRosterLineupData> GetData(int RosterType)
	{
		List<TutorialRosterLineupData> list = null;
		Inst.dicData.TryGetValue(RosterType, out list);
		return list;
	}
}
