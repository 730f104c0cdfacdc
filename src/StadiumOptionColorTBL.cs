/*
 * Groups color rows by stadium and graphic quality. Each row adds one BlendColor, holding the
 * object name, the material name and the day, sunset and night colors, to the StadiumColor for its
 * pair. That entry is created the first time the pair is seen, and lookups use the same combined
 * key.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 구장별, 그래픽 품질별 시간대 재질 색 (TBL/StadiumOptionColorTBL, 선택) :
/// stadiumID, graphic, szGo, szMtrl, 낮 RGBA, 노을 RGBA, 밤 RGBA (0~255). 같은 구장/품질의 줄이 모인다.
/// </summary>
public class StadiumOptionColorTBL : DicTBL<StadiumOptionColorTBL, int, StadiumColor>
{
	/// <summary>
	/// Packs both IDs into one int, e.g. stadium 3 at graphic 2 gives 32; pairs stay distinct while
	/// graphic is 0 to 9.
	/// </summary>
	static int Key(int nStadiumID, int nGraphic) { return nStadiumID * 10 + nGraphic; }

	protected override bool isOptional { get { return true; } }

	protected override void ReadRow(string[] data)
	{
		int iter = 0;
		int nStadiumID	= int.Parse(data[iter++]);
		int nGraphic	= int.Parse(data[iter++]);

		StadiumColor color;
		if (!dicData.TryGetValue(Key(nStadiumID, nGraphic), out color))
		{
			color = new StadiumColor();
			color.stadiumID	= nStadiumID;
			color.graphic	= nGraphic;
			dicData.Add(Key(nStadiumID, nGraphic), color);
		}

		BlendColor bc = new BlendColor();
		bc.szGo		= data[iter++];
		bc.szMtrl	= data[iter++];
		bc.day		= ReadColor(data, ref iter);
		bc.sunset	= ReadColor(data, ref iter);
		bc.night	= ReadColor(data, ref iter);
		color.colorData.Add(bc);
		// colorCount is refreshed after each added row so it matches the list length.
		color.colorCount = color.colorData.Count;
	}

	static Color32 ReadColor(string[] data, ref int iter)
	{
		return new Color32(byte.Parse(data[iter++]), byte.Parse(data[iter++]), byte.Parse(data[iter++]), byte.Parse(data[iter++]));
	}

	static public Dictionary<int, StadiumColor> GetDicData()
	{
		return Inst.dicData;
	}

	static public StadiumColor GetData(int nStadiumID, int nGraphic)
	{
		StadiumColor ret = null;
		Inst.dicData.TryGetValue(Key(nStadiumID, nGraphic), out ret);
		return ret;
	}
}
