using System.Collections.Generic;

/// <summary>
/// 게임 공통 설정 (교환 골드, 교체 제한, 초보 배려 경기 수, 켜기/끄기...).
/// 한 줄에 항목 이름과 값 하나 (이름은 GameCommonData 의 이름).
/// </summary>
public class GameCommonTBL : Singleton<GameCommonTBL>, ITable
{
	Dictionary<GameCommonData, int> dicData;

	public GameCommonTBL()
	{
		dicData = new Dictionary<GameCommonData, int>();
	}

	public int length { get { return dicData.Count; } }

	public override string ToString()
	{
		return string.Format("{0}({1})", "GameCommonTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "GameCommonTBL");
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
			GameCommonData type;
			if (!System.Enum.TryParse(cols[0], out type)) continue;

			dicData[type] = int.Parse(cols[1]);
		}

		tr.Close();
		return true;
	}

	/// <summary>
	/// 없는 항목은 0
	/// </summary>
	static public int GetData(GameCommonData type)
	{
		int value;
		if (Singleton<GameCommonTBL>.Inst.dicData.TryGetValue(type, out value))
			return value;
		return 0;
	}
}
