using UnityEngine;

/// <summary>
/// A UI colour given in 0 to 255 channels. It converts to and from Color, and ToString gives the
/// hex form NGUI uses in colour tags ("ff0000").
/// </summary>
public class UIColor
{
	public byte r;
	public byte g;
	public byte b;
	public byte a;

	public UIColor()
		: this(255, 255, 255, 255)
	{
	}

	public UIColor(int r, int g, int b)
		: this(r, g, b, 255)
	{
	}

	public UIColor(int r, int g, int b, int a)
	{
		this.r = (byte)Mathf.Clamp(r, 0, 255);
		this.g = (byte)Mathf.Clamp(g, 0, 255);
		this.b = (byte)Mathf.Clamp(b, 0, 255);
		this.a = (byte)Mathf.Clamp(a, 0, 255);
	}

	/// <summary>
	/// Channels given in 0 to 1, as Color takes them.
	/// </summary>
	public UIColor(float r, float g, float b)
		: this(Mathf.RoundToInt(r * 255f), Mathf.RoundToInt(g * 255f), Mathf.RoundToInt(b * 255f), 255)
	{
	}

	public Color color { get { return new Color(r / 255f, g / 255f, b / 255f, a / 255f); } }

	public static implicit operator Color(UIColor c)
	{
		return (c != null) ? c.color : Color.white;
	}

	public static implicit operator UIColor(Color c)
	{
		return new UIColor(Mathf.RoundToInt(c.r * 255f), Mathf.RoundToInt(c.g * 255f), Mathf.RoundToInt(c.b * 255f), Mathf.RoundToInt(c.a * 255f));
	}

	public override string ToString()
	{
		return string.Format("{0:x2}{1:x2}{2:x2}", r, g, b);
	}

	/// <summary>
	/// The text of stringID in this colour's NGUI tag ("[ff0000]text[-]").
	/// </summary>
	public string ToString(int stringID)
	{
		return UIUtil.GetStringByHaxColor(Manage.Utility.GetString(stringID), this);
	}
}
