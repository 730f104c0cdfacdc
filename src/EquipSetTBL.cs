using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 장비 세트 테이블 (uID 로 찾음). 한 줄: uID, 이름 문자열, 설명 문자열, 그리고 (착용 개수, 능력치 종류, 값)
/// 단계가 줄 끝까지 이어진다. 단계는 착용 개수가 적은 순으로 정렬되고, 각 단계의 accAddStats 는
/// 그 단계까지의 효과를 능력치 종류별로 합친 것이다.
/// </summary>
public class EquipSetTBL : DicTBL<EquipSetTBL, int, EquipSetData>
{
	protected override void ReadRow(string[] cols)
	{
		EquipSetData data = new EquipSetData();

		int index = 0;
		data.uID		= int.Parse(cols[index++]);
		data.nameNO		= int.Parse(cols[index++]);
		data.descNO		= int.Parse(cols[index++]);

		while(index + 2 < cols.Length)
		{
			EquipSetUnit unit = new EquipSetUnit();
			unit.setCount	= int.Parse(cols[index++]);
			AddStatType type = (AddStatType)int.Parse(cols[index++]);
			unit.addStats	= new AddStatData(type, int.Parse(cols[index++]));
			data.setDatas.Add(unit);
		}
		data.setDatas.Sort((l, r) => l.setCount.CompareTo(r.setCount));

		// 단계별 누적 효과
		List<AddStatData> acc = new List<AddStatData>();
		foreach (EquipSetUnit unit in data.setDatas)
		{
			AddStatData same = acc.Find(s => s.statType == unit.addStats.statType);
			if (same != null)
				same.statValue += unit.addStats.statValue;
			else
				acc.Add(new AddStatData(unit.addStats.statType, unit.addStats.statValue));

			foreach (AddStatData s in acc)
				unit.accAddStats.Add(new AddStatData(s.statType, s.statValue));
		}

		dicData.Add(data.uID, data);
	}

	//------------------------------------------------------------------

	static public EquipSetData GetData(int uID)
	{
		return Find(uID, true);
	}
}
