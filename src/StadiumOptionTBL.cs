/*
 * Parses one variable-length row per stadium and graphic quality into a StadiumOption tree of
 * objects, materials and textures. Each count column says how many items or values follow it, so
 * iter advances through nested loops. The layout only lines up if every count matches the cells
 * after it. Floats are parsed with the invariant culture so a decimal point reads the same on
 * every device locale.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 구장별, 그래픽 품질별 오브젝트 재질 (TBL/StadiumOptionTBL, 선택). 한 줄의 칸 순서는 StadiumTool 이 내보내는 것과 같다 :
/// 구장 ID, 품질, 오브젝트 수, 오브젝트마다 이름, 재질 수, 재질마다 이름, 셰이더, 값 수, 값들, 텍스쳐 수,
/// 텍스쳐마다 RGBA, 타일링 xy, 오프셋 xy, 경로.
/// </summary>
public class StadiumOptionTBL : DicTBL<StadiumOptionTBL, long, StadiumOption>
{
	/// <summary>
	/// Stadium ID times 100 plus quality, e.g. stadium 7 at quality 2 gives 702; the ID is widened
	/// to long before multiplying.
	/// </summary>
	static long Key(int nStadiumID, int nLevel) { return (long)nStadiumID * 100 + nLevel; }

	protected override bool isOptional { get { return true; } }

	protected override void ReadRow(string[] data)
	{
		int iter = 0;
		StadiumOption option = new StadiumOption();
		option.nTeamNO		= int.Parse(data[iter++]);
		option.eLevel		= (GameSetting.GrapicQuality)int.Parse(data[iter++]);
		option.nObjectCnt	= int.Parse(data[iter++]);
		option.objects		= new StadiumObject[option.nObjectCnt];
		for (int i = 0; i < option.nObjectCnt; ++i)
		{
			StadiumObject obj = new StadiumObject();
			obj.szObject		= data[iter++];
			obj.nMaterialCnt	= int.Parse(data[iter++]);
			obj.materials		= new StadiumMaterial[obj.nMaterialCnt];
			for (int j = 0; j < obj.nMaterialCnt; ++j)
			{
				StadiumMaterial mtrl = new StadiumMaterial();
				mtrl.szMaterial	= data[iter++];
				mtrl.szShader	= data[iter++];
				mtrl.valueCount	= int.Parse(data[iter++]);
				mtrl.fValue		= new float[mtrl.valueCount];
				// A material with valueCount 0 gets an empty array, and reading moves straight on
				// to its texture count.
				for (int k = 0; k < mtrl.valueCount; ++k) mtrl.fValue[k] = float.Parse(data[iter++], CultureInfo.InvariantCulture);
				mtrl.nTextureCnt	= int.Parse(data[iter++]);
				mtrl.Color		= new Color[mtrl.nTextureCnt];
				mtrl.ptTiling	= new Vector2[mtrl.nTextureCnt];
				mtrl.ptOffset	= new Vector2[mtrl.nTextureCnt];
				mtrl.szTexture	= new string[mtrl.nTextureCnt];
				for (int k = 0; k < mtrl.nTextureCnt; ++k)
				{
					// Each texture consumes nine cells: four color floats, two tiling, two offset,
					// then the texture path.
					mtrl.Color[k] = new Color(float.Parse(data[iter++], CultureInfo.InvariantCulture), float.Parse(data[iter++], CultureInfo.InvariantCulture), float.Parse(data[iter++], CultureInfo.InvariantCulture), float.Parse(data[iter++], CultureInfo.InvariantCulture));
					mtrl.ptTiling[k] = new Vector2(float.Parse(data[iter++], CultureInfo.InvariantCulture), float.Parse(data[iter++], CultureInfo.InvariantCulture));
					mtrl.ptOffset[k] = new Vector2(float.Parse(data[iter++], CultureInfo.InvariantCulture), float.Parse(data[iter++], CultureInfo.InvariantCulture));
					mtrl.szTexture[k] = data[iter++];
				}
				obj.materials[j] = mtrl;
			}
			option.objects[i] = obj;
		}
		// A later row for the same stadium and quality replaces the earlier one.
		dicData[Key(option.nTeamNO, (int)option.eLevel)] = option;
	}

	static public StadiumOption GetData(int nStadiumID, GameSetting.GrapicQuality eLevel)
	{
		StadiumOption ret = null;
		Inst.dicData.TryGetValue(Key(nStadiumID, (int)eLevel), out ret);
		return ret;
	}
}
