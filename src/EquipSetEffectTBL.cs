using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 세트 장비의 효과 한 줄 : 세트(setID)의 파츠(partsUID)가 입는 효과 텍스처, 림 색과 세기, 틴트 색과 크기.
/// </summary>
public class EquipSetEffectData
{
	public int		uID;
	public int		setID;
	public int		partsUID;
	public string	itemEffectTexture = string.Empty;
	public Color	partsEffectRimColor = Color.white;
	public float	partsEffectRimPower;
	public Color	itemEffectTintColor = Color.white;
	public float	itemEffectSize;
}

/// <summary>
/// Rows of TBL/EquipSetEffectTBL (uID, setID, partsUID, effect texture, rim R G B and power, tint
/// R G B and size; colours 0 to 255), kept per set. It is loaded with the other tables at start.
/// </summary>
public class EquipSetEffectTBL : GroupTBL<EquipSetEffectTBL, int, EquipSetEffectData>
{
	protected override void ReadRow(string[] cols)
	{
		EquipSetEffectData data = new EquipSetEffectData();

		int index = 0;
		data.uID					= int.Parse(cols[index++]);
		data.setID					= int.Parse(cols[index++]);
		data.partsUID				= int.Parse(cols[index++]);
		data.itemEffectTexture		= cols[index++];
		data.partsEffectRimColor	= ReadColor(cols, ref index);
		data.partsEffectRimPower	= float.Parse(cols[index++], System.Globalization.CultureInfo.InvariantCulture);
		data.itemEffectTintColor	= ReadColor(cols, ref index);
		data.itemEffectSize			= float.Parse(cols[index++], System.Globalization.CultureInfo.InvariantCulture);

		AddData(data.setID, data);
	}

	static Color ReadColor(string[] cols, ref int index)
	{
		float r = int.Parse(cols[index++]) / 255f;
		float g = int.Parse(cols[index++]) / 255f;
		float b = int.Parse(cols[index++]) / 255f;
		return new Color(r, g, b, 1f);
	}

	//------------------------------------------------------------------

	/// <summary>
	/// The effect of one part of a set; null when the set has none for that part.
	/// </summary>
	static public EquipSetEffectData GetData_ItemUID(int setID, int partsUID)
	{
		List<EquipSetEffectData> list;
		if(!Singleton<EquipSetEffectTBL>.Inst.dicData.TryGetValue(setID, out list))
			return null;
		return list.Find(x => x.partsUID == partsUID);
	}

	static public Dictionary<int, List<EquipSetEffectData>> GetDicData()
	{
		return Singleton<EquipSetEffectTBL>.Inst.dicData;
	}
}
