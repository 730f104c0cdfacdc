using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 장비 한 종류의 정의. 종류/등급/추가능력치, 세트, 초월 결과, 선수에게 입힐 파츠 번호.
/// </summary>
public class PlayerEquipData
{
	public int				uniqueID;
	public int				equipType;		// EquipType 값
	public int				grade;
	public string			gradeIcon;
	public int				playerType;		// 0: 공용, 1: 투수, 2: 타자
	public int				setID;			// 0 이면 세트 장비 아님
	public int				transcendItemID;	// 0 이면 다음 등급의 같은 종류/같은 능력치 장비
	public int				showing;		// 0 이면 선수 모델에 보이지 않음
	public int				AIshowing;		// 0 이면 AI 선수 모델에 보이지 않음
	public int				partsItemLeft;
	public int				partsItemRight;
	public int				partsItemLeft_Guard;
	public int				partsItemRight_Guard;
	public AddStatData[]	addStat;

	public EquipType enum_EquipType { get { return (0 < equipType && equipType < (int)EquipType.Max) ? (EquipType)equipType : EquipType.Max; } }
	public bool isSetEquip { get { return 0 < setID; } }
	public bool isPitcher { get { return playerType != 2; } }
	public bool isBatter { get { return playerType != 1; } }
}

/// <summary>
/// 장비 정의 테이블 (uniqueID 로 찾음). 추가능력치는 (종류, 값) 짝이 줄 끝까지 이어진다.
/// </summary>
public class EquipListTBL : DicTBL<EquipListTBL, int, PlayerEquipData>
{
	protected override void ReadRow(string[] cols)
	{
		PlayerEquipData data = new PlayerEquipData();

		int index = 0;
		data.uniqueID				= int.Parse(cols[index++]);
		data.equipType				= int.Parse(cols[index++]);
		data.grade					= int.Parse(cols[index++]);
		data.gradeIcon				= cols[index++];
		data.playerType				= int.Parse(cols[index++]);
		data.setID					= int.Parse(cols[index++]);
		data.transcendItemID		= int.Parse(cols[index++]);
		data.showing				= int.Parse(cols[index++]);
		data.AIshowing				= int.Parse(cols[index++]);
		data.partsItemLeft			= int.Parse(cols[index++]);
		data.partsItemRight			= int.Parse(cols[index++]);
		data.partsItemLeft_Guard	= int.Parse(cols[index++]);
		data.partsItemRight_Guard	= int.Parse(cols[index++]);

		List<AddStatData> stats = new List<AddStatData>();
		while(index + 1 < cols.Length)
		{
			AddStatType type = (AddStatType)int.Parse(cols[index++]);
			int value = int.Parse(cols[index++]);
			stats.Add(new AddStatData(type, value));
		}
		data.addStat = stats.ToArray();

		dicData.Add(data.uniqueID, data);
	}

	//------------------------------------------------------------------

	static public PlayerEquipData GetData(int uID)
	{
		return Find(uID, true);
	}

	/// <summary>
	/// 같은 종류, 같은 등급, 첫 추가능력치 종류가 같은 장비들 (uniqueID 순). 없으면 빈 리스트.
	/// </summary>
	static public List<PlayerEquipData> GetDataList(int equipType, int grade, int statType)
	{
		List<PlayerEquipData> list = new List<PlayerEquipData>();
		foreach (KeyValuePair<int, PlayerEquipData> pair in Singleton<EquipListTBL>.Inst.dicData)
		{
			PlayerEquipData data = pair.Value;
			if (data.equipType != equipType || data.grade != grade)
				continue;
			if (data.addStat == null || data.addStat.Length == 0 || (int)data.addStat[0].statType != statType)
				continue;
			list.Add(data);
		}
		list.Sort((l, r) => l.uniqueID.CompareTo(r.uniqueID));
		return list;
	}
}
