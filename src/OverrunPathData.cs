using UnityEngine;

/// <summary>
/// 오버런 경로 한 구간 (베이스 사이의 직선 + 베지어 곡선)
/// </summary>
public class OverrunPathData
{
	public int nStartBase;		// 출발 베이스
	public int nEndBase;		// 구간의 도착 베이스
	public float fMidAngle;		// 곡선이 바깥으로 벌어지는 각도
	public float fStartDist;	// 도착 베이스에서 이 거리부터 곡선 (0 이면 직선)
	public float fMidDist;		// 제어점이 바깥으로 나간 거리
	public Vector3 vMidPos;		// 베지어 제어점
	public float fTotalDist;	// 구간 전체 길이
}
