using System.Collections.Generic;
using UnityEngine;

public class EnchantPerData
{
	public int	cardKind;
	public int	enchant;		// 대상의 현재 강화 단계
	public int	enchantMoney;		// 강화 비용 (골드)
	public double[]	enchantPerValue;		// 재료 강화 단계별 성공 확률 (%)
}

/// <summary>
/// Player enchant costs and chances (TBL/ManageEnchantPerTBL: CardKind, Enchant, Money, then the chance in percent for a
/// material of enchant 1, 2, ...). Kind 0 rows serve every kind that has no rows of its own.
/// </summary>
public class ManageEnchantPerTBL : DicTBL<ManageEnchantPerTBL, int, EnchantPerData>
{
	protected override void ReadRow(string[] cols)
	{
		EnchantPerData data = new EnchantPerData();

		int index = 0;
		data.cardKind		= int.Parse(cols[index++]);
		data.enchant		= int.Parse(cols[index++]);
		data.enchantMoney	= int.Parse(cols[index++]);
		data.enchantPerValue	= new double[cols.Length - index];
		for (int i = 0; i < data.enchantPerValue.Length; ++i)
			data.enchantPerValue[i] = double.Parse(cols[index++], System.Globalization.CultureInfo.InvariantCulture);

		dicData[data.cardKind * 1000 + data.enchant] = data;
	}

	//------------------------------------------------------------------

	static public EnchantPerData GetData(int cardKind, int enchant)
	{
		Dictionary<int, EnchantPerData> dic = Singleton<ManageEnchantPerTBL>.Inst.dicData;
		EnchantPerData val = null;
		if (dic.TryGetValue(cardKind * 1000 + enchant, out val))
			return val;
		dic.TryGetValue(enchant, out val);
		return val;
	}
}
