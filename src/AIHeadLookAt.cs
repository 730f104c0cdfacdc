using UnityEngine;

/// <summary>
/// 선수가 고개를 돌려 바라보는 곳 (공, 주자). 켜져 있는 동안 weight 만큼 TargetPos 쪽으로 시선을 준다.
/// </summary>
public class AIHeadLookAt : MonoBehaviour
{
	public Vector3 TargetPos { get; set; }

	// 0 이면 정면, 1 이면 목표를 똑바로 본다
	public float weight { get; private set; }

	public void SetWeight(float value)
	{
		weight = Mathf.Clamp01(value);
	}
}
