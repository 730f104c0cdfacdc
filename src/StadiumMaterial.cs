using UnityEngine;

/// <summary>
/// 구장 오브젝트 재질 하나 : 셰이더 값(fValue)과 텍스쳐별 색, 타일링, 오프셋
/// </summary>
public class StadiumMaterial
{
	public string		szMaterial;
	public string		szShader;
	public int			valueCount;
	public float[]		fValue;
	public int			nTextureCnt;
	public Color[]		Color;
	public Vector2[]	ptTiling;
	public Vector2[]	ptOffset;
	public string[]		szTexture;
}
