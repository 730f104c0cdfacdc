using System.Collections.Generic;
using UnityEngine;

public class ManageEnchantProtectData
{
	public int	cardKind;
	public int	baseCash;
	public long	pricePerCash;
}

/// <summary>
/// Cash cost of protecting a card from a failed enchant (TBL/ManageEnchantProtectTBL: CardKind, BaseCash,
/// PricePerCash): BaseCash plus one cash per PricePerCash of the card's price. Kind 0 serves every kind.
/// </summary>
public class ManageEnchantProtectTBL : DicTBL<ManageEnchantProtectTBL, int, ManageEnchantProtectData>
{
	protected override void ReadRow(string[] cols)
	{
		ManageEnchantProtectData data = new ManageEnchantProtectData();

		int index = 0;
		data.cardKind	= int.Parse(cols[index++]);
		data.baseCash	= int.Parse(cols[index++]);
		data.pricePerCash	= long.Parse(cols[index++]);

		dicData[data.cardKind] = data;
	}

	//------------------------------------------------------------------

	static public int GetCashCost(int cardKind, long price)
	{
		Dictionary<int, ManageEnchantProtectData> dic = Singleton<ManageEnchantProtectTBL>.Inst.dicData;
		ManageEnchantProtectData data = null;
		if (!dic.TryGetValue(cardKind, out data) && !dic.TryGetValue(0, out data))
			return 0;
		return data.baseCash + (int)((0 < data.pricePerCash) ? price / data.pricePerCash : 0);
	}
}
