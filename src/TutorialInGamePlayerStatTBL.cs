/*
 * Loads per-field player stat rows grouped by field number, shaped like the position table but
 * with 14 stats whose file columns arrive out of index order. LoadData maps each column to a fixed
 * stats slot. GetData(fieldNo) returns a field's rows, and GetData(fieldNo, position) returns the
 * first row matching a position, or null.
 */
using System.Collections.Generic;

public class TutorialInGamePlayerStatData
{
	public int fieldNo;					// 구장 번호
	public int position;				// 포지션
	/// <summary>
	/// LoadData fills all 14 slots, each from exactly one column.
	/// </summary>
	public int[] stats = new int[14];	// 각종 플레이어 능력치
}

// 경기 - 플레이어 - 능력치
public class TutorialInGamePlayerStatTBL : Singleton<TutorialInGamePlayerStatTBL>, ITable
{
	Dictionary<int, List<TutorialInGamePlayerStatData>> dicData = new Dictionary<int, List<TutorialInGamePlayerStatData>>();

	public string ToString()
	{
		return string.Format("TutorialInGamePlayerStatTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialInGamePlayerStatTBL");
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
			TutorialInGamePlayerStatData data	= new TutorialInGamePlayerStatData();
			int col = 0;

			data.fieldNo		= int.Parse(row[col++]);
			data.position		= int.Parse(row[col++]);
			// 순서가 뒤죽박죽이므로 직접 집어넣는다.
			data.stats[7]			= int.Parse(row[col++]);
			data.stats[8]			= int.Parse(row[col++]);
			data.stats[9]			= int.Parse(row[col++]);
			// The fourth stat column lands in stats[13], and the remaining columns fill 11, 12,
			// 10, 3, 5, 6, 4, 0, 2 and 1. Moving a line here changes which stat a column feeds.
			data.stats[13]			= int.Parse(row[col++]);
			data.stats[11]			= int.Parse(row[col++]);
			data.stats[12]			= int.Parse(row[col++]);
			data.stats[10]			= int.Parse(row[col++]);
			data.stats[3]			= int.Parse(row[col++]);
			data.stats[5]			= int.Parse(row[col++]);
			data.stats[6]			= int.Parse(row[col++]);
			data.stats[4]			= int.Parse(row[col++]);
			data.stats[0]			= int.Parse(row[col++]);
			data.stats[2]			= int.Parse(row[col++]);
			data.stats[1]			= int.Parse(row[col++]);

			List<TutorialInGamePlayerStatData> list = GetData(data.fieldNo);
			if (list == null)
			{
				list = new List<TutorialInGamePlayerStatData>();
				dicData.Add(data.fieldNo, list);
			}
			list.Add(data);

		}
		reader.Close();
		return true;
	}

	public static List<TutorialInGamePlayerStatData> GetData(int fieldNo)
	{
		List<TutorialInGamePlayerStatData> list = null;
		Inst.dicData.TryGetValue(fieldNo, out list);
		return list;
	}

	/// <summary>
	/// Returns the first row with the position, or null when the field or the position is absent.
	/// </summary>
	public static TutorialInGamePlayerStatData GetData(int fieldNo, int position)
	{
		List<TutorialInGamePlayerStatData> list = GetData(fieldNo);
		if (list != null)
		{
			foreach (TutorialInGamePlayerStatData data in list)
			{
				if (data.position == position)
					return data;
			}
		}
		return null;
	}
}
