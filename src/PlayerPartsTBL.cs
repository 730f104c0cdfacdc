using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 선수 모델 파츠 한 벌 (PlayerTBL 의 partsID): 체형(0 보통, 1 마름, 2 뚱뚱), 스케일, 공/수 기본 장비,
/// 모자 종류(0 모자1, 1 모자2), 바지 종류(1 반바지), 고정 모션과 등 이름 텍스처 (없으면 빈 문자열).
/// </summary>
public class PlayerPartsData
{
	public int				nPartsID;
	public int				nBodyType;
	public int				nScaleUID;
	public int[]			nAtkEquip = new int[0];	// 공격 기본 장비 파츠 (';' 로 나눔, -1 없음)
	public int[]			nDefEquip = new int[0];	// 수비 기본 장비 파츠
	public int				nCapType;
	public int				nPantsType;
	public string			szMotion = string.Empty;
	public string			szNameTexture = string.Empty;
}

/// <summary>
/// 선수 파츠 테이블 (nPartsID 로 찾음).
/// </summary>
public class PlayerPartsTBL : DicTBL<PlayerPartsTBL, int, PlayerPartsData>
{
	protected override void ReadRow(string[] cols)
	{
		PlayerPartsData data = new PlayerPartsData();

		int index = 0;
		data.nPartsID		= int.Parse(cols[index++]);
		data.nBodyType		= int.Parse(cols[index++]);
		data.nScaleUID		= int.Parse(cols[index++]);
		data.nAtkEquip		= ParseList(cols[index++]);
		data.nDefEquip		= ParseList(cols[index++]);
		data.nCapType		= int.Parse(cols[index++]);
		data.nPantsType		= int.Parse(cols[index++]);
		data.szMotion		= index < cols.Length ? cols[index++] : string.Empty;
		data.szNameTexture	= index < cols.Length ? cols[index++] : string.Empty;

		dicData.Add(data.nPartsID, data);
	}

	static int[] ParseList(string col)
	{
		string[] items = col.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
		int[] list = new int[items.Length];
		for (int i = 0; i < items.Length; ++i)
			list[i] = int.Parse(items[i]);
		return list;
	}

	//------------------------------------------------------------------

	static public PlayerPartsData GetData(int uID)
	{
		return Find(uID, true);
	}
}
