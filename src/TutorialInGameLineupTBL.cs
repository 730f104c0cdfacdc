/*
 * Loads tutorial in-game lineup rows and groups them by team group ID, keeping each group's rows
 * in file order. LoadData parses six integer columns per row and creates a group's list the first
 * time its ID appears. GetData returns that list, or null for an unknown group.
 * TutorialInGameLineupData.IsPitcher tests either the DH position or the regular position against
 * a fixed set of codes.
 */
using System.Collections.Generic;

public class TutorialInGameLineupData
{
	public int TeamGroupID;							// 팀 그룹
	public int PlayerUID;							// 선수 UID
	public int DHBattingOrder;						// DH 타순
	public int DHPosition;							// DH 포지션
	public int BattingOrder;						// 선발 타순
	public int Position;							// 선발 포지션

	/// <summary>
	/// Position codes 1, 10, 11 and 12 count as pitcher, and isWithDH picks which column is tested.
	/// For example, DHPosition 11 with isWithDH true gives true even if Position is 3.
	/// </summary>
	public bool IsPitcher(bool isWithDH)
	{
		if (isWithDH)
		{
			switch (DHPosition)
			{
				case 10: case 11: case 12: case 1:
					return true;
			}
		}
		else
		{
			switch (Position)
			{
				case 10: case 11: case 12: case 1:
					return true;
			}
		}
		return false;
	}
}

// 경기 - 라인업
public class TutorialInGameLineupTBL : Singleton<TutorialInGameLineupTBL>, ITable
{
	Dictionary<int, List<TutorialInGameLineupData>> dicData = new Dictionary<int, List<TutorialInGameLineupData>>();

	public string ToString()
	{
		return string.Format("TutorialInGameLineupTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialInGameLineupTBL");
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
			TutorialInGameLineupData data	= new TutorialInGameLineupData();
			int col = 0;

			data.TeamGroupID		= int.Parse(row[col++]);
			data.PlayerUID			= int.Parse(row[col++]);
			data.DHBattingOrder		= int.Parse(row[col++]);
			data.DHPosition			= int.Parse(row[col++]);
			data.BattingOrder		= int.Parse(row[col++]);
			data.Position			= int.Parse(row[col++]);

			// GetData reads the same dictionary that is being filled, so the second row of a group
			// finds the list the first row created.
			List<TutorialInGameLineupData> list = GetData(data.TeamGroupID);
			if (list == null)
			{
				list = new List<TutorialInGameLineupData>();
				dicData.Add(data.TeamGroupID, list);
			}

			list.Add(data);
		}
		reader.Close();

		return true;
	}

	/// <summary>
	/// Returns the stored list itself, or null for an unknown group, so callers need a null check.
	/// </summary>
	public static List<TutorialInGameLineupData> GetData(int groupID)
	{
		List<TutorialInGameLineupData> list = null;
		Inst.dicData.TryGetValue(groupID, out list);
		return list;
	}
}
