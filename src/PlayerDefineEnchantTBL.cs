using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The look of each enchant level (uID): card border and icon sprites, small and large, and the
/// effect versions of both.
/// </summary>
/// <summary>
/// 강화 단계 하나의 카드 테두리와 아이콘 (작은/큰 카드, 이펙트).
/// </summary>
public class PlayerDefineEnchantData
{
	public int	uID;
	public string	enchantBorder_S;
	public string	enchantBorder_L;
	public string	enchantIcon_S;
	public string	enchantIcon_L;
	public string	effectEnchantBorder_S;
	public string	effectEnchantBorder_L;
	public string	effectEnchantIcon_S;
	public string	effectEnchantIcon_L;
}

public class PlayerDefineEnchantTBL : Singleton<PlayerDefineEnchantTBL>, ITable
{
	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	Dictionary<int, PlayerDefineEnchantData>	dicData;

	public PlayerDefineEnchantTBL()
	{
		dicData = new Dictionary<int, PlayerDefineEnchantData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "PlayerDefineEnchantTBL", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "PlayerDefineEnchantTBL");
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
			PlayerDefineEnchantData data = new PlayerDefineEnchantData();

			int index = 0;
			data.uID	= int.Parse(cols[index++]);
			data.enchantBorder_S	= cols[index++];
			data.enchantBorder_L	= cols[index++];
			data.enchantIcon_S	= cols[index++];
			data.enchantIcon_L	= cols[index++];
			data.effectEnchantBorder_S	= cols[index++];
			data.effectEnchantBorder_L	= cols[index++];
			data.effectEnchantIcon_S	= cols[index++];
			data.effectEnchantIcon_L	= cols[index++];

			dicData[data.uID] = data;
		}

		tr.Close();
		return true;
	}

	//------------------------------------------------------------------

	static public PlayerDefineEnchantData GetData(int enchant)
	{
		PlayerDefineEnchantData val = null;
		Singleton<PlayerDefineEnchantTBL>.Inst.dicData.TryGetValue(enchant, out val);
		return val;
	}
}
