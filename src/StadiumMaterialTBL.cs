using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 구장 재질 한 줄 : 재질 이름, 셰이더, 분류(하늘/공용/구장 전용), 재질 경로 (구장 전용이면 {0} 구장, {1} 재질),
/// 텍스처 경로들 (SKYBOX, DATA 는 구장 폴더).
/// </summary>
public class StadiumMaterialData
{
	public string				szMtrl = string.Empty;
	public string				shaderName = string.Empty;
	public StadiumMaterialType	type;
	public string				materialPath = string.Empty;
	public string[]				texturePath = new string[0];
	public int					textureCount { get { return texturePath.Length; } }
}

/// <summary>
/// 구장 툴이 재질과 텍스처를 내보낼 경로를 찾는 표 (재질 이름, 셰이더, 분류로 찾음).
/// </summary>
public class StadiumMaterialTBL : ListTBL<StadiumMaterialTBL, StadiumMaterialData>
{
	protected override void ReadRow(string[] cols)
	{
		StadiumMaterialData data = new StadiumMaterialData();

		int index = 0;
		data.szMtrl			= cols[index++];
		data.shaderName		= cols[index++];
		data.type			= (StadiumMaterialType)int.Parse(cols[index++]);
		data.materialPath	= cols[index++];

		List<string> paths = new List<string>();
		while(index < cols.Length)
		{
			if(!string.IsNullOrEmpty(cols[index])) paths.Add(cols[index]);
			index++;
		}
		data.texturePath = paths.ToArray();

		lstData.Add(data);
	}

	static public StadiumMaterialData GetData(string szMtrl, string shaderName, StadiumMaterialType type)
	{
		return Singleton<StadiumMaterialTBL>.Inst.lstData.Find(x => x.szMtrl == szMtrl && x.shaderName == shaderName && x.type == type);
	}
}
