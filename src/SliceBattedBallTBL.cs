using System.Collections.Generic;

/// <summary>
/// 타구 휘어짐 상수 (타구 속도/상하각/좌우각에 따른 비율).
/// 한 줄에 항목 이름과 값 하나 (이름은 SliceBattedBallData 의 이름).
/// </summary>
public class SliceBattedBallTBL : Singleton<SliceBattedBallTBL>, ITable
{
	Dictionary<SliceBattedBallData, float> dicData;

	public SliceBattedBallTBL()
	{
		dicData = new Dictionary<SliceBattedBallData, float>();
	}

	public int length { get { return dicData.Count; } }

	public override string ToString()
	{
		return string.Format("{0}({1})", "SliceBattedBallTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SliceBattedBallTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if (!tr.Open(_path, file)) return false;

		string[] cols;
		while (tr.ReadLine(out cols))
		{
			SliceBattedBallData type;
			if (!System.Enum.TryParse(cols[0], out type)) continue;

			dicData[type] = float.Parse(cols[1], System.Globalization.CultureInfo.InvariantCulture);
		}

		tr.Close();
		return true;
	}

	/// <summary>
	/// 없는 항목은 0
	/// </summary>
	static public float GetData(SliceBattedBallData type)
	{
		float value;
		if (Singleton<SliceBattedBallTBL>.Inst.dicData.TryGetValue(type, out value))
			return value;
		return 0.0f;
	}
}
