using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 초월(승급)에 드는 재료 아이템 하나와 필요 개수.
/// </summary>
public class EquipPartsTranscendData
{
	public int				itemID;
	public int				itemCount;
}

/// <summary>
/// 등급 x 장비 종류별 강화 정보: 경험치 한도/증가량, 승급 확률(1억 분율), 강화 비용, 복구 비용, 초월 재료.
/// 비용이 음수면 그 재화로는 받지 않는다.
/// </summary>
public class EquipPartsGradeData
{
	public int				grade;
	public int				equipType;
	public int				maxExpPoint;
	public int				addExpPoint;
	public int				probability;
	public long				needCostGold;
	public long				needCostCash;
	public long				restoreCost;
	public int				restoreCostType;
	public List<EquipPartsTranscendData> lstTranscends = new List<EquipPartsTranscendData>();
}

/// <summary>
/// 장비 등급/종류별 강화 테이블. 초월 재료는 (아이템ID, 개수) 짝이 줄 끝까지 이어진다.
/// </summary>
public class EquipPartsGradeTBL : DicTBL<EquipPartsGradeTBL, int, EquipPartsGradeData>
{
	static int MakeKey(int grade, int equipType)
	{
		return grade * 1000 + equipType;
	}

	protected override void ReadRow(string[] cols)
	{
		EquipPartsGradeData data = new EquipPartsGradeData();

		int index = 0;
		data.grade				= int.Parse(cols[index++]);
		data.equipType			= int.Parse(cols[index++]);
		data.maxExpPoint		= int.Parse(cols[index++]);
		data.addExpPoint		= int.Parse(cols[index++]);
		data.probability		= int.Parse(cols[index++]);
		data.needCostGold		= long.Parse(cols[index++]);
		data.needCostCash		= long.Parse(cols[index++]);
		data.restoreCost		= long.Parse(cols[index++]);
		data.restoreCostType	= int.Parse(cols[index++]);

		while(index + 1 < cols.Length)
		{
			EquipPartsTranscendData m = new EquipPartsTranscendData();
			m.itemID	= int.Parse(cols[index++]);
			m.itemCount	= int.Parse(cols[index++]);
			data.lstTranscends.Add(m);
		}

		dicData.Add(MakeKey(data.grade, data.equipType), data);
	}

	//------------------------------------------------------------------

	static public EquipPartsGradeData GetData(int grade, int equipType)
	{
		EquipPartsGradeData val = null;
		if(!Singleton<EquipPartsGradeTBL>.Inst.dicData.TryGetValue(MakeKey(grade, equipType), out val))
		{
			Debug.LogErrorFormat("NOT Found Data :: EquipPartsGradeTBL ({0}, {1})", grade, equipType);
			return null;
		}
		return val;
	}
}
