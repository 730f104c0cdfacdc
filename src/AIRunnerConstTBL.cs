using System.Collections.Generic;

/// <summary>
/// 주루 AI 상수 (주력, 리드, 태그업, 진루 판단...).
/// 한 줄에 항목 이름과 값 하나 (이름은 AIRunnerConstType 의 이름).
/// </summary>
public class AIRunnerConstTBL : Singleton<AIRunnerConstTBL>, ITable
{
	Dictionary<AIRunnerConstType, float> dicData;

	public AIRunnerConstTBL()
	{
		dicData = new Dictionary<AIRunnerConstType, float>();
	}

	public int length { get { return dicData.Count; } }

	public override string ToString()
	{
		return string.Format("{0}({1})", "AIRunnerConstTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "AIRunnerConstTBL");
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
			AIRunnerConstType type;
			if (!System.Enum.TryParse(cols[0], out type)) continue;

			dicData[type] = float.Parse(cols[1], System.Globalization.CultureInfo.InvariantCulture);
		}

		tr.Close();
		return true;
	}

	/// <summary>
	/// 없는 항목은 0
	/// </summary>
	static public float GetData(AIRunnerConstType type)
	{
		float value;
		if (Singleton<AIRunnerConstTBL>.Inst.dicData.TryGetValue(type, out value))
			return value;
		return 0.0f;
	}
}
