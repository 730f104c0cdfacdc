using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Rows of TBL/CommonQuickMenuTBL by their uID (first column), in table order: uID, type, sprite_Name,
/// stringID, link_Type, link_Sub_Type. The quick menu lists them in that order.
/// </summary>
public class CommonQuickMenuTBL : CellTBL<CommonQuickMenuTBL>
{
	List<CommonQuickMenuData>	lstData = new List<CommonQuickMenuData>();

	public override void Destroy()
	{
		base.Destroy();
		lstData.Clear();
	}

	public static List<CommonQuickMenuData> GetList()
	{
		return Singleton<CommonQuickMenuTBL>.Inst.lstData;
	}

	protected override void ReadRow(string[] cols)
	{
		base.ReadRow(cols);

		CommonQuickMenuData data = new CommonQuickMenuData();
		data.uID = int.Parse(cols[0]);
		data.type = (QuickType)int.Parse(cols[1]);
		data.sprite_Name = cols[2];
		data.stringID = int.Parse(cols[3]);
		data.link_Type = int.Parse(cols[4]);
		data.link_Sub_Type = int.Parse(cols[5]);
		lstData.Add(data);
	}
}
