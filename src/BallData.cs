using UnityEngine;

/// <summary>
/// 구종 하나의 공 (BallDataTBL) : 속도 범위(km/h), 화면 속도 비율, 그리고 궤적의 웨이 포인트마다
/// 변화가 가장 클 때의 어긋남(SPMax, 출발점~목표점 직선에서의 x, y 차이).
/// AI 용과 직접 던질 때의 궤적이 따로 있다 (isAI).
/// </summary>
public class BallData
{
	public int uID;
	public bool isAI;
	public float minSpeed;
	public float maxSpeed;
	public float throwViewThrowRatio;
	public int count;
	public Vector3[] SPMax;
}
