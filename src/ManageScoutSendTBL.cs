/*
 * Reads scouter dispatch rows into two views that are filled together: a dictionary keyed by scout
 * kind for GetData, and a list in file order for GetDataList. Destroy clears the list after the
 * base cleanup, so a reload starts from empty.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 스카우터 종류별 파견 정보: 데려올 선수의 오버롤 범위, 파견 비용(재화 종류 1 골드, 2 캐시), 파견 시간(초),
/// 데려올 수 있는 카드 엠블렘 (btAllEmblem 이 1 이면 전체).
/// </summary>
public class ManageScoutSendData
{
	public int			nScoutKind			= 0;
	public int			nOverallMin			= 0;
	public int			nOverallMax			= 0;
	public int			nCostsKind			= 0;
	public int			nSendCosts			= 0;
	public int			nSendTime			= 0;
	public byte			btAllEmblem			= 0;
	public List<string>	lstCardEmblemName	= new List<string>();
}

/// <summary>
/// 카드 엠블렘 전체 여부 (ManageScoutSendData.btAllEmblem)
/// </summary>
public enum SCOUTER_CARD_EMBLEM_ALL
{
	None = 0,
	AllEmblem = 1,
}

public class ManageScoutSendTBL : DicTBL<ManageScoutSendTBL, int, ManageScoutSendData>
{
	List<ManageScoutSendData>				lstData = new List<ManageScoutSendData>();

	public override void Destroy()
	{
		base.Destroy();
		lstData.Clear();
	}

	protected override void ReadRow(string[] cols)
	{
		ManageScoutSendData data = new ManageScoutSendData();
		data.nScoutKind		= int.Parse(cols[0]);
		data.nOverallMin	= int.Parse(cols[1]);
		data.nOverallMax	= int.Parse(cols[2]);
		data.nCostsKind		= int.Parse(cols[3]);
		data.nSendCosts		= int.Parse(cols[4]);
		data.nSendTime		= int.Parse(cols[5]);
		data.btAllEmblem	= byte.Parse(cols[6]);
		// Column 7 is optional. If it is absent or empty, the emblem list stays empty; otherwise
		// "A,B" adds two names.
		if (7 < cols.Length && cols[7].Length > 0)
			data.lstCardEmblemName.AddRange(cols[7].Split(','));

		// If a scout kind repeats, the dictionary keeps the last row while the list keeps both.
		dicData[data.nScoutKind] = data;
		lstData.Add(data);
	}

	//------------------------------------------------------------------

	static public ManageScoutSendData GetData(int scoutKind)
	{
		ManageScoutSendData data;
		if (Singleton<ManageScoutSendTBL>.Inst.dicData.TryGetValue(scoutKind, out data))
			return data;
		return null;
	}

	static public List<ManageScoutSendData> GetDataList()
	{
		// This is the table's own list rather than a copy, so any change a caller makes shows up
		// for every caller.
		return Singleton<ManageScoutSendTBL>.Inst.lstData;
	}
}
