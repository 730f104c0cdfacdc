/*
 * Describes purchasable products per market and loads them from ChargeTBL into a list.
 * NewChargeData derives a currency code, a currency symbol and a display price from its market and
 * useMoney. ChargeTBL's static finders scan the list linearly and return the first match by UID
 * and market, by itemID, or by productID and market. Initialize fills the list and Destroy empties
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class NewChargeData
{
	public int		UID;
	public int		market;
	public string	productID;
	public string	itemID;
	public byte		chargeType;
	public string	useMoney;
	public string	realPrice;

	/// <summary>
	/// 통화코드
	/// </summary>
	/// <returns></returns>
	public string getCurrencyCd()
	{
		// Only GPS_AOS maps to KRW; every other market, including GPS_IOS, reports USD.
		return market == (int)ChargeMarketType.GPS_AOS ? "KRW" : "USD";
	}

	/// <summary>
	/// 통화부호
	/// </summary>
	/// <returns></returns>
	public string getCurrencySymbol()
	{
		return market == (int)ChargeMarketType.GPS_AOS ? "₩" : "$";
	}

	/// <summary>
	/// 통화 숫자 (포맷팅된 문자열)
	/// </summary>
	/// <returns></returns>
	public string getAmount()
	{
		// For GPS_AOS and GPS_IOS, useMoney must be a whole number. "12000" becomes "12,000" using
		// the current culture's grouping, while "0.99" makes int.Parse throw. Other markets return
		// useMoney as stored.
		if (market == (int)ChargeMarketType.GPS_AOS || market == (int)ChargeMarketType.GPS_IOS)
		{
			int iUsUseMoney = int.Parse(useMoney);
			return string.Format("{0:n0}", iUsUseMoney);
		}
		else
		{
			return useMoney;
		}
	}

	/// <summary>
	/// 통화부호+숫자 (포맷팅된 문자열)
	/// </summary>
	/// <returns></returns>
	public string getDispAmount()
	{
		// Joins the symbol and the amount. Market GPS_AOS with useMoney "1200" gives "₩1,200", and
		// GPS_IOS with "1200" gives "$1,200".
		return string.Format("{0}{1}", getCurrencySymbol(), getAmount());
	}
}

public class ChargeTBL : Singleton<ChargeTBL>, ITable
{
	List<NewChargeData> listData;

	public ChargeTBL()
	{
		listData = new List<NewChargeData>();	
	}

	public string ToString()
	{
		return string.Format("{0}({1})", "ChargeTBL", listData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ChargeTBL");
	}

	public void Destroy()
	{
		listData.Clear();
	}

	/// <summary>
	/// Each row has seven columns. productID, itemID, useMoney and realPrice stay as text, and
	/// chargeType must fit in a byte.
	/// </summary>
	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;			

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			NewChargeData data = new NewChargeData();

			int index = 0;
			data.UID			= int.Parse(cols[index++]);
			data.market			= int.Parse(cols[index++]);
			data.productID		= cols[index++];
			data.itemID			= cols[index++];
			data.chargeType		= byte.Parse(cols[index++]);
			data.useMoney		= cols[index++];
			data.realPrice		= cols[index++];

			listData.Add(data);
		}

		tr.Close();
		return true;
	}

	/// <summary>
	/// Both UID and market must match, so one UID may have a row for each market. Returns null when
	/// nothing matches.
	/// </summary>
	static public NewChargeData GetData(int UID, int marketType)
	{
		NewChargeData val = null;
		for (int index = 0; index < Singleton<ChargeTBL>.Inst.listData.Count; index++)
		{
			if (UID == Singleton<ChargeTBL>.Inst.listData[index].UID && marketType == Singleton<ChargeTBL>.Inst.listData[index].market)
			{
				val = Singleton<ChargeTBL>.Inst.listData[index];
				break;
			}
		}

		return val;
	}

	/// <summary>
	/// Matches itemID in any market and returns the first row in read order.
	/// </summary>
	static public NewChargeData GetData(string itemID)
	{
		NewChargeData val = null;
		for (int index = 0; index < Singleton<ChargeTBL>.Inst.listData.Count; index++)
		{
			if (itemID == Singleton<ChargeTBL>.Inst.listData[index].itemID)
			{
				val = Singleton<ChargeTBL>.Inst.listData[index];
				break;
			}
		}

		return val;
	}

	static public NewChargeData GetProductData(string productID, int marketType)
	{
		NewChargeData val = null;
		for (int index = 0; index < Singleton<ChargeTBL>.Inst.listData.Count; index++)
		{
			if (productID == Singleton<ChargeTBL>.Inst.listData[index].productID && marketType == Singleton<ChargeTBL>.Inst.listData[index].market)
			{
				val = Singleton<ChargeTBL>.Inst.listData[index];
				break;
			}
		}

		return val;
	}

	/// <summary>
	/// Returns a new list, which is empty when the market has no rows.
	/// </summary>
	static public List<NewChargeData> GetList(int marketType)
	{
		List<NewChargeData> val = new List<NewChargeData>();
		for (int index = 0; index < Singleton<ChargeTBL>.Inst.listData.Count; index++)
		{
			if (marketType == Singleton<ChargeTBL>.Inst.listData[index].market)
			{
				val.Add(Singleton<ChargeTBL>.Inst.listData[index]);
			}
		}

		return val;
	}
}
