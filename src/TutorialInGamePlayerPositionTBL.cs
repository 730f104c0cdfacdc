/*
 * Loads per-field position penalty rows, grouped by field number. Each row has a field number, a
 * position and one integer for each stats index from (int)PlayerPosition.C up to 12.
 * GetData(fieldNo) returns a field's rows. GetData(fieldNo, position) scans them for the first row
 * with that position and returns null when either lookup fails.
 */
using System.Collections.Generic;

public class TutorialInGamePlayerPositionData
{
	public int fieldNo;										// 구장 번호
	public int position;									// 포지션
	/// <summary>
	/// Fixed at 13 slots, matching the loop bound of 13 in LoadData.
	/// </summary>
	public int[] stats = new int[13];						// 각 수비 위치별 페널티
}

// 경기 - 플레이어 - 구장
public class TutorialInGamePlayerPositionTBL : Singleton<TutorialInGamePlayerPositionTBL>, ITable
{
	Dictionary<int, List<TutorialInGamePlayerPositionData>> dicData = new Dictionary<int, List<TutorialInGamePlayerPositionData>>();

	public string ToString()
	{
		return string.Format("TutorialInGamePlayerPositionTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialInGamePlayerPositionTBL");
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
			TutorialInGamePlayerPositionData data	= new TutorialInGamePlayerPositionData();
			int col = 0;

			data.fieldNo		= int.Parse(row[col++]);
			data.position		= int.Parse(row[col++]);
			// Consumes one column per index from (int)PlayerPosition.C through 12 in enum order,
			// so the file's column order has to follow PlayerPosition.
			for (PlayerPosition type = PlayerPosition.C; (int)type < 13; type++)
				data.stats[(int)type]
									= int.Parse(row[col++]);

			List<TutorialInGamePlayerPositionData> list = GetData(data.fieldNo);
			if (list == null)
			{
				list = new List<TutorialInGamePlayerPositionData>();
				dicData.Add(data.fieldNo, list);
			}

			list.Add(data);
		}
		reader.Close();
		return true;
	}

	public static List<TutorialInGamePlayerPositionData> GetData(int fieldNo)
	{
		List<TutorialInGamePlayerPositionData> list = null;
		Inst.dicData.TryGetValue(fieldNo, out list);
		return list;
	}

	/// <summary>
	/// Linear scan. If one field holds duplicate positions, the row read first wins.
	/// </summary>
	public static TutorialInGamePlayerPositionData GetData(int fieldNo, int position)
	{
		List<TutorialInGamePlayerPositionData> list = GetData(fieldNo);
		if (list != null)
		{
			foreach (TutorialInGamePlayerPositionData data in list)
			{
				if (data.position == position)
					return data;
			}
		}
		return null;
	}
}
