using System.Collections.Generic;

/// <summary>
/// 수비 AI 상수 (반응 시간, 포구 가능 거리, 송구 속도, 실책 확률, 펜스 플레이...).
/// 한 줄에 항목 이름과 값 하나 (이름은 AIDefenseConstantsType 의 이름).
/// </summary>
public class AIDefenseConstTBL : Singleton<AIDefenseConstTBL>, ITable
{
	Dictionary<AIDefenseConstantsType, float> dicData;

	public AIDefenseConstTBL()
	{
		dicData = new Dictionary<AIDefenseConstantsType, float>();
	}

	public int length { get { return dicData.Count; } }

	public override string ToString()
	{
		return string.Format("{0}({1})", "AIDefenseConstTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "AIDefenseConstTBL");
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
			AIDefenseConstantsType type;
			if (!System.Enum.TryParse(cols[0], out type)) continue;

			dicData[type] = float.Parse(cols[1], System.Globalization.CultureInfo.InvariantCulture);
		}

		tr.Close();
		return true;
	}

	/// <summary>
	/// 없는 항목은 0
	/// </summary>
	static public float GetData(AIDefenseConstantsType type)
	{
		float value;
		if (Singleton<AIDefenseConstTBL>.Inst.dicData.TryGetValue(type, out value))
			return value;
		return 0.0f;
	}
}
