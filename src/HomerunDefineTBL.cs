using System.Collections.Generic;

/// <summary>
/// 홈런 모드 상수 (버닝 시간 초...)
/// 한 줄에 항목 이름(eHomerunDefine)과 값 하나.
/// </summary>
public class HomerunDefineTBL : Singleton<HomerunDefineTBL>, ITable
{
	Dictionary<eHomerunDefine, float> dicData = new Dictionary<eHomerunDefine, float>();

	public int length { get { return dicData.Count; } }

	public override string ToString()
	{
		return string.Format("{0}({1})", "HomerunDefineTBL", dicData.Count);
	}

	public bool Initialize()
	{
		TableReader tr = new TableReader();
		if (!tr.Open("TBL", "HomerunDefineTBL")) return false;

		string[] cols;
		while (tr.ReadLine(out cols))
		{
			eHomerunDefine type;
			if (!System.Enum.TryParse(cols[0], out type)) continue;
			dicData[type] = float.Parse(cols[1], System.Globalization.CultureInfo.InvariantCulture);
		}
		tr.Close();
		return true;
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// 없는 항목은 0
	/// </summary>
	static public float GetData(eHomerunDefine type)
	{
		float value;
		if (Singleton<HomerunDefineTBL>.Inst.dicData.TryGetValue(type, out value))
			return value;
		return 0.0f;
	}
}
