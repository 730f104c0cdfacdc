using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 출석 선물 하나: 그 달(nMonth)의 출석 nDay 일째에 받는 아이템.
/// </summary>
public class DailyGiftData
{
	public int	uID;
	public int	nMonth;
	public int	nDay;
	public int	nItemUID;
	public int	nItemCount;
}

/// <summary>
/// 한 달의 출석 선물 (출석 일 수로 찾는다).
/// </summary>
public class DailyGiftList
{
	public int nMonth;
	public List<DailyGiftData> lstData = new List<DailyGiftData>();

	public DailyGiftData GetData(int day)
	{
		return lstData.Find(x => x.nDay == day);
	}
}

/// <summary>
/// The attendance gifts (uID, month, day, item, count), by month. DailyGiftTBL.GetDataList(month)
/// gives the month's list; a month that is not there gives null.
/// </summary>
public class DailyGiftTBL : DicTBL<DailyGiftTBL, int, DailyGiftList>
{
	protected override void ReadRow(string[] cols)
	{
		DailyGiftData data = new DailyGiftData();

		int index = 0;
		data.uID		= int.Parse(cols[index++]);
		data.nMonth		= int.Parse(cols[index++]);
		data.nDay		= int.Parse(cols[index++]);
		data.nItemUID	= int.Parse(cols[index++]);
		data.nItemCount	= int.Parse(cols[index++]);

		DailyGiftList list;
		if (!dicData.TryGetValue(data.nMonth, out list))
		{
			list = new DailyGiftList();
			list.nMonth = data.nMonth;
			dicData[data.nMonth] = list;
		}
		list.lstData.Add(data);
	}

	//------------------------------------------------------------------

	static public DailyGiftList GetDataList(int month)
	{
		return Find(month);
	}
}
