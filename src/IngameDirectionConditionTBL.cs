/*
 * Reads direction condition rows into a two-level map: direction type, then group number, then the
 * rows in that group. Rows are counted as they are read, length reports that count, and Destroy
 * clears both. GetData hands one type's whole group map to callers through the singleton.
 */
using System.Collections.Generic;

/// <summary>
/// 경기 중 연출 조건. 한 줄에 type, group, situationID, 조건 세 쌍, 확률, 연출 시간, 카메라 대상, 카메라, 모션 대상, 모션, 모션 번호 최소/최대, 다음 연출.
/// </summary>
public class IngameDirectionConditionTBL : LineTBL<IngameDirectionConditionTBL>
{
	Dictionary<IngameDirectionType, Dictionary<int, List<IngameDirectionConditionData>>> dicData;
	int count;

	public IngameDirectionConditionTBL()
	{
		dicData = new Dictionary<IngameDirectionType, Dictionary<int, List<IngameDirectionConditionData>>>();
	}

	public override int length { get { return count; } }

	public override void Destroy()
	{
		dicData.Clear();
		count = 0;
	}

	protected override void ReadRow(string[] cols)
	{
		IngameDirectionConditionData data = new IngameDirectionConditionData();
		// Rows whose first column does not parse as an IngameDirectionType are skipped and not
		// counted.
		if (!System.Enum.TryParse(cols[0], out data.type)) return;
		// int.Parse throws on a malformed number, so a bad numeric column stops the row before it
		// is stored.
		data.group = int.Parse(cols[1]);
		data.situationID = int.Parse(cols[2]);
		// Columns 3 to 8 hold three condition/value pairs: condition i sits at column 3+2i and its
		// value at 4+2i, so the third pair is in columns 7 and 8.
		for (int i = 0; i < 3; ++i)
		{
			data.condition[i] = int.Parse(cols[3 + i * 2]);
			data.conditionValue[i] = int.Parse(cols[4 + i * 2]);
		}
		data.probability = int.Parse(cols[9]);
		// Parsed with the invariant culture, so a dot decimal reads the same under any device
		// locale.
		data.directionTime = float.Parse(cols[10], System.Globalization.CultureInfo.InvariantCulture);
		data.camTarget = int.Parse(cols[11]);
		data.camType = cols[12];
		data.motionPlayer = int.Parse(cols[13]);
		data.motion = cols[14];
		data.motionMin = int.Parse(cols[15]);
		data.motionMax = int.Parse(cols[16]);
		// A next direction that fails to parse becomes Max.
		if (!System.Enum.TryParse(cols[17], out data.nextDirection))
			data.nextDirection = IngameDirectionType.Max;

		Dictionary<int, List<IngameDirectionConditionData>> groups;
		if (!dicData.TryGetValue(data.type, out groups))
		{
			groups = new Dictionary<int, List<IngameDirectionConditionData>>();
			dicData.Add(data.type, groups);
		}
		List<IngameDirectionConditionData> rows;
		if (!groups.TryGetValue(data.group, out rows))
		{
			rows = new List<IngameDirectionConditionData>();
			groups.Add(data.group, rows);
		}
		rows.Add(data);
		// Only rows that reach this point count toward length.
		++count;
	}

	/// <summary>
	/// 연출 종류의 그룹들 (없으면 null)
	/// </summary>
	static public Dictionary<int, List<IngameDirectionConditionData>> GetData(IngameDirectionType type)
	{
		Dictionary<int, List<IngameDirectionConditionData>> groups;
		if (Singleton<IngameDirectionConditionTBL>.Inst.dicData.TryGetValue(type, out groups))
			return groups;
		return null;
	}
}
