using UnityEngine;
using Match;

/// <summary>
/// 경기의 공 하나 : 투구는 구종의 웨이 포인트로 만든 스플라인(splineBall)을 비행 시간(gameInfo.ballSpeed) 동안 따라가고,
/// 타구와 송구는 BallPhysics 의 궤적을 출발 뒤 시간으로 따라간다. 잡히면 손(글러브)에 붙는다.
/// </summary>
public class BallManager
{
	// 투구의 목표 깊이 (홈 플레이트 뒤, 포수 미트)
	public const float PITCH_TARGET_Z = -1.0f;

	GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	GameInfo gameInfo { get { return gameMgr.gameInfo; } }

	public GameObject ballObject { get; private set; }
	public BallPhysics ballPhysics { get; private set; }
	public BallType ballType { get; private set; }

	public Spline splineBall { get; private set; }
	SplineData splineData;

	/// <summary>
	/// 투구가 홈 플레이트 앞(z = 0)을 지나는 점 (스트라이크 판정과 타격 위치)
	/// </summary>
	public Vector3 splineZeroPos { get; private set; }
	/// <summary>
	/// 투구 진행 비율 (0: 손을 떠남, 1: 목표점)
	/// </summary>
	public float pitchRatio { get; private set; }

	float destroyTime = -1.0f;

	// 타구가 지금까지 알린 것 : 첫 착지, 멈춤, 죽은 공
	bool reportImpact;
	bool reportEnd;
	bool reportDead;

	/// <summary>
	/// 투구가 목표점(포수 미트)까지 왔다
	/// </summary>
	public bool isPitchEnd { get { return ballType == BallType.PitchBall && pitchRatio >= 1.0f; } }

	public BallManager()
	{
		ballType = BallType.None;
		splineBall = new Spline();
	}

	public void Initialize()
	{
		splineData = new SplineData();
		splineData.Initialize();

		ballObject = new GameObject("Ball");
		ballPhysics = ballObject.AddComponent<BallPhysics>();
		Reset();
	}

	public void Reset()
	{
		if (ballObject == null)
			return;

		ballObject.transform.parent = null;
		ballObject.SetActive(true);
		ballObject.transform.position = GameUtil.aiSimulPitchStart;
		ballPhysics.Initialize();
		pitchRatio = 0.0f;
		destroyTime = -1.0f;
		ballType = BallType.None;
	}

	public void ResetPhysics()
	{
		if (ballPhysics != null)
			ballPhysics.Initialize();
	}

	public Vector3 GetBallPos()
	{
		return (ballObject != null) ? ballObject.transform.position : Vector3.zero;
	}

	#region 투구
	/// <summary>
	/// 출발점에서 목표점(pitchPos, 포수 미트 깊이)까지의 직선에 구종의 변화(SPMax x movement)를 더한 웨이 포인트로
	/// 스플라인을 만든다.
	/// </summary>
	public void BuildSplinePoint(BallData data, float movement, Vector3 start, Vector2 pitchPos)
	{
		if (data == null || data.count < 2)
			return;

		Vector3 target = new Vector3(pitchPos.x, pitchPos.y, PITCH_TARGET_Z);
		Vector3[] points = new Vector3[data.count];
		for (int i = 0; i < data.count; i++)
		{
			float t = (float)i / (data.count - 1);
			points[i] = Vector3.Lerp(start, target, t) + data.SPMax[i] * movement;
		}

		splineBall.SetApplyRotate(false);
		splineBall.Initialize(data.count, points, splineData);

		splineZeroPos = FindZeroPos();
		pitchRatio = 0.0f;
		ballType = BallType.PitchBall;
	}

	/// <summary>
	/// 스플라인이 z = 0 을 지나는 점 (비율을 반씩 좁혀 찾는다)
	/// </summary>
	Vector3 FindZeroPos()
	{
		float lo = 0.0f, hi = 1.0f;
		for (int i = 0; i < 24; i++)
		{
			float mid = (lo + hi) * 0.5f;
			if (splineBall.FindPosition(mid).z > 0.0f)
				lo = mid;
			else
				hi = mid;
		}
		return splineBall.FindPosition(hi);
	}

	/// <summary>
	/// 공이 방망이에 맞은 자리 : 이때부터 공은 타구로 날아간다 (MakeHitBall 은 궤적만 계산하므로,
	/// 스윙 판정(OnSwing) 이나 AI 의 미리 계산이 만든 궤적은 투구를 멈추지 않는다).
	/// </summary>
	public void OnHit(Vector3 hitPos)
	{
		if (ballObject != null)
			ballObject.transform.position = hitPos;
		ballType = BallType.HitBall;
		reportImpact = reportEnd = reportDead = false;
	}
	#endregion

	#region 타구, 송구
	/// <summary>
	/// 타구 : 맞은 자리에서 상하(LH), 좌우(LR) 각도와 힘(타구 힘 : 초속을 RevertForce 하고 질량을 곱한 값, 실책 공과
	/// 펜스 캐치 타구가 쓰는 단위 : 300 이면 초속 35 m)으로 출발한다. 휘는 타구(slice)는 좌우 각도를 휘는 만큼 돌려 떨어지는 자리를 맞춘다.
	/// </summary>
	public void MakeHitBall(Vector3 hitPos, float LH, float LR, float force, bool slice, float sliceAngle, float slicePoint)
	{
		if (ballPhysics == null)
			return;

		ballObject.transform.parent = null;
		ballPhysics.Initialize();
		ballPhysics.SetStartPos(hitPos);
		ballPhysics.SetLHDegree(LH);
		ballPhysics.SetLRDegree(slice ? LR + sliceAngle * slicePoint : LR);
		ballPhysics.AddForce(PhysicsUtil.ConvertForce(force), true, true, true);
		destroyTime = -1.0f;
	}

	/// <summary>
	/// 송구 : 던지는 손에서 dir 방향으로, 상하 각도 LH, 힘 force (초속 x 공의 질량 : 수비수는 송구 속도 x 0.145 를 넘긴다).
	/// </summary>
	public void MakeThrowBall(Vector3 start, Vector3 dir, float LH, float force, bool bMoveCatch = false)
	{
		if (ballPhysics == null)
			return;

		ballObject.transform.parent = null;
		ballPhysics.Initialize();
		ballPhysics.SetStartPos(start);
		dir.y = 0.0f;
		if (dir.sqrMagnitude > 0.0f)
			ballPhysics.SetRotation(Quaternion.LookRotation(dir.normalized));
		ballPhysics.SetLHDegree(LH);
		ballPhysics.AddForce(force, false, true, true);
		ballObject.transform.position = start;
		ballType = BallType.ThrowBall;
	}
	#endregion

	#region 잡기
	public void SetParent(GameObject hand)
	{
		if (ballObject == null || hand == null)
			return;

		ballObject.transform.parent = hand.transform;
		ballObject.transform.localPosition = Vector3.zero;
	}

	public void CatchTheBall(GameObject hand)
	{
		SetParent(hand);
		ballType = BallType.CatchBall;
	}

	public void SetDestroyTime(float time)
	{
		destroyTime = time;
	}

	public void DestroyBall()
	{
		if (ballObject != null)
			ballObject.SetActive(false);
		destroyTime = -1.0f;
		ballType = BallType.None;
	}
	#endregion

	public void Update()
	{
		if (ballObject == null)
			return;

		if (destroyTime >= 0.0f)
		{
			destroyTime -= Time.deltaTime;
			if (destroyTime < 0.0f)
			{
				DestroyBall();
				return;
			}
		}

		switch (ballType)
		{
			case BallType.PitchBall:
				// 던진 뒤(Throw)에만 날아간다. 비행 시간 동안 목표점까지.
				if (gameMgr.GetGameState() == StateType.Throw && gameInfo.ballSpeed > 0.0f && pitchRatio < 1.0f)
				{
					pitchRatio = Mathf.Min(1.0f, pitchRatio + Time.deltaTime / gameInfo.ballSpeed);
					ballObject.transform.position = splineBall.FindPosition(pitchRatio);
				}
				break;

			case BallType.HitBall:
			case BallType.ThrowBall:
				{
					float time = ballPhysics.GetActionTime() + Time.deltaTime;
					ballPhysics.SetActionTime(time);
					ballObject.transform.position = ballPhysics.GetPosition(time);
					if (ballType == BallType.HitBall)
						ReportHitBall(time);
				}
				break;
		}
	}

	/// <summary>
	/// 타구의 때를 경기에 알린다 : 첫 착지(또는 펜스를 넘음), 멈춤, 그리고 경기장 밖으로 나간 공(홈런, 인정 2루타)이나
	/// 땅에 떨어진 파울은 죽은 공.
	/// </summary>
	void ReportHitBall(float time)
	{
		float impactTime = ballPhysics.GetImpactTime(0);
		if (!reportImpact && time >= impactTime)
		{
			reportImpact = true;
			gameMgr.OnBallReport(ObjectReportType.BallImpact);
		}
		if (ballType != BallType.HitBall)
			return;

		if (!reportEnd && time >= ballPhysics.GetEndTime())
		{
			reportEnd = true;
			gameMgr.OnBallReport(ObjectReportType.BallEnd);
		}
		if (ballType != BallType.HitBall)
			return;

		bool outOfPlay = gameInfo.hitResult == HitResult.Homerun || gameInfo.hitResult == HitResult.GroundDouble;
		bool foulDown = gameInfo.isFoul && reportImpact;
		if (!reportDead && (foulDown || (outOfPlay && (reportEnd || time >= impactTime))))
		{
			reportDead = true;
			gameMgr.OnBallReport(ObjectReportType.BallDead);
		}
	}
}
