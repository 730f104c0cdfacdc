using System.Collections.Generic;

/// <summary>
/// 경기 시뮬레이션(결과만 내는 경기)의 타석 확률 : 항목마다 MIN 은 타자가 가장 불리할 때, MAX 는 가장 유리할 때의 값.
/// 한 줄에 항목 이름과 값 하나 (이름은 AISimulationDataType 의 이름).
/// </summary>
public class AISimulationTBL : Singleton<AISimulationTBL>, ITable
{
	Dictionary<AISimulationDataType, float> dicData;

	public AISimulationTBL()
	{
		dicData = new Dictionary<AISimulationDataType, float>();
	}

	public int length { get { return dicData.Count; } }

	public override string ToString()
	{
		return string.Format("{0}({1})", "AISimulationTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "AISimulationTBL");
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
			AISimulationDataType type;
			if (!System.Enum.TryParse(cols[0], out type)) continue;

			dicData[type] = float.Parse(cols[1], System.Globalization.CultureInfo.InvariantCulture);
		}

		tr.Close();
		return true;
	}

	/// <summary>
	/// 없는 항목은 0
	/// </summary>
	static public float GetData(AISimulationDataType type)
	{
		float value;
		if (Singleton<AISimulationTBL>.Inst.dicData.TryGetValue(type, out value))
			return value;
		return 0.0f;
	}
}
