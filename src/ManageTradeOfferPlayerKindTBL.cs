/*
 * Holds point ranges for the card kinds a trade can offer, and returns every kind whose range
 * holds a given point total.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 트레이드로 제안받을 수 있는 카드 종류: 내놓은 선수 점수 합이 범위 안이면 그 종류가 나온다.
/// </summary>
public class ManageTradeOfferPlayerKindTBLData
{
	public int	uID			= 0;
	public int	PlayerKind	= 0;
	public int	MinPoint	= 0;
	public int	MaxPoint	= 0;
}

public class ManageTradeOfferPlayerKindTBL : ListTBL<ManageTradeOfferPlayerKindTBL, ManageTradeOfferPlayerKindTBLData>
{
	protected override void ReadRow(string[] cols)
	{
		ManageTradeOfferPlayerKindTBLData data = new ManageTradeOfferPlayerKindTBLData();
		data.uID		= int.Parse(cols[0]);
		data.PlayerKind	= int.Parse(cols[1]);
		data.MinPoint	= int.Parse(cols[2]);
		data.MaxPoint	= int.Parse(cols[3]);
		lstData.Add(data);
	}

	//------------------------------------------------------------------

	static public void GetDataList(int totalPoint, ref List<ManageTradeOfferPlayerKindTBLData> lst)
	{
		foreach (ManageTradeOfferPlayerKindTBLData data in Singleton<ManageTradeOfferPlayerKindTBL>.Inst.lstData)
		{
			// Both bounds are inclusive and ranges may overlap, so a total of 100 matches both
			// 80–100 and 100–120. Matches are appended without clearing lst, so the caller
			// supplies the list and clears it if needed.
			if (data.MinPoint <= totalPoint && totalPoint <= data.MaxPoint)
				lst.Add(data);
		}
	}
}
