using UnityEngine;

/// <summary>
/// 공이 판정에 쓰는 경기장 모양 : 홈플레이트가 원점, +z 가 중견수 쪽, 파울라인은 좌우 45도.
/// 펜스 거리는 파울라인 98m 에서 가운데 122m 까지 각도에 따라 늘고, 높이는 3m.
/// 내야 흙은 마운드(원점에서 18.4m) 둘레 29m 안쪽.
/// </summary>
public static class FieldShape
{
	public const float cfFoulLineAngle = 45.0f;
	public const float cfFenceLine = 98.0f;
	public const float cfFenceCenter = 122.0f;
	public const float cfFenceHeight = 3.0f;
	public const float cfMoundDist = 18.4f;
	public const float cfMoundRadius = 2.8f;
	public const float cfInfieldRadius = 29.0f;

	/// <summary>
	/// 좌우 각도(LR, 중견수 방향 0, 오른쪽 +)의 펜스까지 거리
	/// </summary>
	public static float GetFenceDistance(float degreeLR)
	{
		float rate = Mathf.Clamp01(Mathf.Abs(degreeLR) / cfFoulLineAngle);
		return Mathf.Lerp(cfFenceCenter, cfFenceLine, rate * rate);
	}

	public static bool IsFair(float degreeLR)
	{
		return Mathf.Abs(degreeLR) <= cfFoulLineAngle;
	}

	public static float GetDegreeLR(Vector3 pos)
	{
		return Mathf.Atan2(pos.x, pos.z) * PhysicsUtil.cfRad2Angle;
	}

	public static bool IsFair(Vector3 pos)
	{
		return pos.z >= 0.0f && IsFair(GetDegreeLR(pos));
	}

	public static bool IsOutSideFence(Vector3 pos)
	{
		Vector3 flat = new Vector3(pos.x, 0.0f, pos.z);
		return flat.magnitude >= GetFenceDistance(GetDegreeLR(pos));
	}

	public static MeshAttribute GetGroundAttribute(Vector3 pos)
	{
		Vector3 flat = new Vector3(pos.x, 0.0f, pos.z);
		if (Vector3.Distance(flat, new Vector3(0.0f, 0.0f, cfMoundDist)) < cfMoundRadius)
			return MeshAttribute.MD_Mound;
		if (IsFair(pos) && IsOutSideFence(pos))
			return MeshAttribute.HD_Stand;
		return MeshAttribute.NN_Normal;
	}
}
