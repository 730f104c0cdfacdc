/*
 * ContentsColorData keeps four 0 to 255 channels and converts them on read, to a Unity Color by
 * dividing by 255 or to a UIColor unchanged. ContentsColorTBL loads rows by uID, and every
 * GetColor overload casts its enum to an int and looks that number up.
 */
using System.Collections.Generic;
using UnityEngine;

public class ContentsColorData
{
	public int		uID;
	public int		r;
	public int		g;
	public int		b;
	public int		a;

	/// <summary>
	/// e.g. r 255 and g 128 give 1.0 and about 0.502; values are not clamped.
	/// </summary>
	public Color	color	{ get { return new Color(r / 255f, g / 255f, b / 255f, a / 255f); } }
	public UIColor	uiColor	{ get { return new UIColor(r, g, b, a); } }
}

/// <summary>
/// The numbered colours of the menus (uID, R, G, B, A in 0 to 255). CustomColor.Color_NN reads
/// number NN; an unknown number gives white.
/// </summary>
public class ContentsColorTBL : DicTBL<ContentsColorTBL, int, ContentsColorData>
{
	protected override void ReadRow(string[] cols)
	{
		ContentsColorData data = new ContentsColorData();

		int index = 0;
		data.uID	= int.Parse(cols[index++]);
		data.r		= int.Parse(cols[index++]);
		data.g		= int.Parse(cols[index++]);
		data.b		= int.Parse(cols[index++]);
		data.a		= int.Parse(cols[index++]);

		dicData[data.uID] = data;
	}

	//------------------------------------------------------------------

	static public ContentsColorData GetData(int uID)
	{
		return Find(uID, true);
	}

	static public Color GetColor(int uID)
	{
		ContentsColorData data = GetData(uID);
		// A missing uID gives opaque white instead of null.
		return (data != null) ? data.color : Color.white;
	}

	static public Color GetColor(ContentsColor color)
	{
		return GetColor((int)color);
	}

	static public Color GetColor(eContentsColorType color)
	{
		return GetColor((int)color);
	}

	static public Color GetColor(PointType color)
	{
		return GetColor((int)color);
	}

	static public UIColor GetUIColor(int uID)
	{
		ContentsColorData data = GetData(uID);
		// The UIColor fallback is built from three values.
		return (data != null) ? data.uiColor : new UIColor(255, 255, 255);
	}
}
