using System.Collections.Generic;
using UnityEngine;

public class PlayerDefineEmblemData
{
	public int		subKind;
	public bool		isLiveOverall;		// 실시간 종합 능력치 카드
	public string	emblemIcon;
	public string	emblemIcon_Small;
	public string	overallUp;
	public string	overallDown;
	public string	overallEquals;
}

/// <summary>
/// The emblem of a card's sub kind (TBL/PlayerDefineEmblemTBL: SubKind, LiveOverall, Emblem,
/// EmblemSmall, OverallUp, OverallDown, OverallEquals).
/// </summary>
public class PlayerDefineEmblemTBL : Singleton<PlayerDefineEmblemTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, PlayerDefineEmblemData>	dicData;

	public PlayerDefineEmblemTBL()
	{
		dicData = new Dictionary<int, PlayerDefineEmblemData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "PlayerDefineEmblemTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerDefineEmblemTBL");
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
			PlayerDefineEmblemData data = new PlayerDefineEmblemData();

			int index = 0;
			data.subKind			= int.Parse(cols[index++]);
			data.isLiveOverall		= int.Parse(cols[index++]) != 0;
			data.emblemIcon			= cols[index++];
			data.emblemIcon_Small	= cols[index++];
			data.overallUp			= cols[index++];
			data.overallDown		= cols[index++];
			data.overallEquals		= cols[index++];

			dicData[data.subKind] = data;
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public PlayerDefineEmblemData GetData(int subKind)
	{
		PlayerDefineEmblemData val = null;
		Singleton<PlayerDefineEmblemTBL>.Inst.dicData.TryGetValue(subKind, out val);
		return val;
	}
}
