using UnityEngine;

/// <summary>
/// 오브젝트(szGo)의 재질(szMtrl) 색 : 낮, 노을, 밤
/// </summary>
public class BlendColor
{
	public string	szGo;
	public string	szMtrl;
	public Color32	day;
	public Color32	sunset;
	public Color32	night;
}
