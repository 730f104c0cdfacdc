using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 선수 외형 파츠 테이블 : 파츠 ID, 이름, 부위(PlayerEquipParts), 메쉬, 그리고 품질(그래픽 단계)마다 재질 옵션
/// 13 칸 (재질 수, 재질 1/2, 텍스처 1/2, 텍스처 경로 1/2, 노멀 1/2, 큐브 1/2, 색 1/2) 을 옵션 수만큼 잇는다.
/// </summary>
public class PlayerDefinePartsItemTBL : DicTBL<PlayerDefinePartsItemTBL, int, PartsItemData>
{
	const int OPTION_COLS = 13;

	protected override void ReadRow(string[] cols)
	{
		PartsItemData data = new PartsItemData();

		int index = 0;
		data.nPartsID	= int.Parse(cols[index++]);
		data.szName		= cols[index++];
		data.eType		= (PlayerEquipParts)int.Parse(cols[index++]);
		data.szMesh		= cols[index++];

		List<PartsItemData.Option> options = new List<PartsItemData.Option>();
		while(index + OPTION_COLS <= cols.Length)
		{
			PartsItemData.Option opt = new PartsItemData.Option();
			opt.nMaterialCount	= int.Parse(cols[index++]);
			opt.szMaterial1		= cols[index++];
			opt.szMaterial2		= cols[index++];
			opt.szTexture1		= cols[index++];
			opt.szTexture2		= cols[index++];
			opt.szTexture1Path	= cols[index++];
			opt.szTexture2Path	= cols[index++];
			opt.szNormal1		= cols[index++];
			opt.szNormal2		= cols[index++];
			opt.szCube1			= cols[index++];
			opt.szCube2			= cols[index++];
			opt.nColor1			= int.Parse(cols[index++]);
			opt.nColor2			= int.Parse(cols[index++]);
			options.Add(opt);
		}
		data.option = options.ToArray();

		dicData[data.nPartsID] = data;
	}

	static public PartsItemData GetData(int partsID)
	{
		return Find(partsID);
	}

	static public Dictionary<int, PartsItemData> GetDicData()
	{
		return Singleton<PlayerDefinePartsItemTBL>.Inst.dicData;
	}
}
