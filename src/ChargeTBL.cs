/*
 * Defines ChargeData, a purchase entry with a price helper, and ChargeMonthTBL, which loads
 * ChargeMonthTBL rows into a dictionary keyed by UID. The table must be initialized before GetData
 * finds anything. Destroy clears the dictionary, so a reload starts from an empty table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ChargeData
{
    public string szProductID;
    public ChargeType eChargeType;
    public string szName;
    public string UseMoney;
    public string OriginalMoney;
    public int nChargeMoney;
    public int nBonusMoney;
    public int[] nBonusItem;
    public int[] nBonusItem_Value;
    public string szCommon_Icon;
    public byte btTag;
    public int nLinkID;
    public string currencyType;
    public byte btMarketType;
    public string szItemID;
    public int nUseCheck;

    /// <summary>
    /// Both bonus arrays start with three zeroed slots, so indices 0 to 2 can be read before
    /// anything is assigned.
    /// </summary>
    public ChargeData()
    {
        nBonusItem = new int[3];
        nBonusItem_Value = new int[3];
    }

    /// <summary>
    /// UseMoney must not be null, because string.Copy throws on null. The amount is scaled only
    /// when currencyType is exactly "KRW" and UseMoney parses as a number; it is then multiplied by
    /// 1.1 and rounded with n0 grouping. For example, "1000" gives "1,100", and "999" gives 1098.9,
    /// shown as "1,099". In every other case the method returns UseMoney unchanged.
    /// </summary>
    public string GetUseMoney()
    {
        string useMoney = string.Copy(UseMoney);

        if (!string.IsNullOrEmpty(currencyType) && currencyType.Equals ("KRW")) {

            double tmp = 0;

            if (double.TryParse (UseMoney, out tmp)) {

                    tmp = tmp * 1.1;

                    useMoney = string.Format ("{0:n0}", tmp);
            }
        }
        return useMoney;
    }
}

public class ChargeMonthData
{
	public int		order;
	public int		UID;
	public int		itemName;
	public int		desc;
	public string	itemIcon = string.Empty;
}

public class ChargeMonthTBL : Singleton<ChargeMonthTBL>, ITable
{
	Dictionary<int, ChargeMonthData> dicData;

	public ChargeMonthTBL()
	{
		dicData = new Dictionary<int, ChargeMonthData>();	
	}

	public string ToString()
	{
		return string.Format("{0}({1})", "ChargeMonthTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "ChargeMonthTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Each row has five columns, the last of which is kept as text. Dictionary.Add throws on a
	/// repeated UID, so each UID may appear only once.
	/// </summary>
	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;			

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			ChargeMonthData data = new ChargeMonthData();

			int index = 0;
			data.order			= int.Parse(cols[index++]);
			data.UID			= int.Parse(cols[index++]);
			data.itemName		= int.Parse(cols[index++]);
			data.desc			= int.Parse(cols[index++]);
			data.itemIcon		= cols[index++];

			dicData.Add(data.UID, data);
		}

		tr.Close();
		return true;
	}

	/// <summary>
	/// Returns null, without logging, when UID is absent.
	/// </summary>
	static public ChargeMonthData GetData(int UID)
	{
		ChargeMonthData val = null;
		Singleton<ChargeMonthTBL>.Inst.dicData.TryGetValue(UID, out val);
		return val;
	}
}
