using System.Collections.Generic;

/// <summary>
/// 경기 연출 상수 (카메라 시점 확률 %...)
/// 한 줄에 항목 이름(eIngameDirectionConst)과 값 하나.
/// </summary>
public class IngameDirectionConstTBL : Singleton<IngameDirectionConstTBL>, ITable
{
	Dictionary<eIngameDirectionConst, float> dicData = new Dictionary<eIngameDirectionConst, float>();

	public int length { get { return dicData.Count; } }

	public override string ToString()
	{
		return string.Format("{0}({1})", "IngameDirectionConstTBL", dicData.Count);
	}

	public bool Initialize()
	{
		TableReader tr = new TableReader();
		if (!tr.Open("TBL", "IngameDirectionConstTBL")) return false;

		string[] cols;
		while (tr.ReadLine(out cols))
		{
			eIngameDirectionConst type;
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
	static public float GetData(eIngameDirectionConst type)
	{
		float value;
		if (Singleton<IngameDirectionConstTBL>.Inst.dicData.TryGetValue(type, out value))
			return value;
		return 0.0f;
	}
}
