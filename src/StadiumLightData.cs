using UnityEngine;

/// <summary>
/// 한 시간대의 조명 (주변광, 태양광)
/// </summary>
public class StadiumLightData
{
	public Color	skyColor;
	public Color	equatorColor;
	public Color	groundColor;
	public Color	lightColor;
	public float	lightIntensity;
	public float	shadowStrength;
	public Vector3	vecLightRotation;
}
