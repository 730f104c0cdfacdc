using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 선수 스킬 다시 받기 비용 (카드 종류별 캐시와 골드)
/// </summary>
public class SkillChangeCostData
{
	public int	cardKind			= 0;
	public int	skillChangeCash		= 0;
	public int	skillChangeMoney	= 0;
}

public class SkillChangeCostTBL : Singleton<SkillChangeCostTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, SkillChangeCostData>	dicData;

	public SkillChangeCostTBL()
	{
		dicData = new Dictionary<int, SkillChangeCostData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "SkillChangeCostTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SkillChangeCostTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			SkillChangeCostData data = new SkillChangeCostData();
			data.cardKind			= int.Parse(cols[0]);
			data.skillChangeCash	= int.Parse(cols[1]);
			data.skillChangeMoney	= int.Parse(cols[2]);
			dicData[data.cardKind] = data;
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public SkillChangeCostData GetData(int cardKind)
	{
		SkillChangeCostData data;
		return Singleton<SkillChangeCostTBL>.Inst.dicData.TryGetValue(cardKind, out data) ? data : null;
	}
}
