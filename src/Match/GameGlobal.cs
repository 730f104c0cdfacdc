/// <summary>
/// 게임 전역 값 중 경기 쪽 : 경기 관리자들로 가는 길과 경기 조정 값(능력치 한계, 타격 타이밍, 거리 기준, 카메라).
/// </summary>
public partial class GameGlobal
{
	public static GameGlobal Inst { get { return Singleton<GameGlobal>.Inst; } }

	/// <summary>
	/// 보통 속도 (일시정지를 풀 때 되돌리는 값)
	/// </summary>
	public static float timeScale = 1.0f;

	public Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	public PlayerManager playerMgr { get { return (gameMgr != null) ? gameMgr.playerMgr : null; } }
	public DefenseAIManager defenseAIMgr { get { return (gameMgr != null) ? gameMgr.defenseAIMgr : null; } }
	public BallManager ballMgr { get { return (gameMgr != null) ? gameMgr.ballMgr : null; } }

	// 능력치 한계 (보간의 양 끝)
	public float minStatusLimit = 20.0f;
	public float maxStatusLimit = 100.0f;

	// 스윙/번트 동작이 공에 닿기까지 걸리는 시간 (초)
	public float hitMotionTime = 0.15f;
	public float buntTiming = 0.1f;

	// 타구 거리 기준 (m) : 내야, 외야, 큰 타구(담장), 큰 홈런
	public float inFieldDistance = 38.0f;
	public float outFieldDistance = 90.0f;
	public float bigHitDistance = 110.0f;
	public float bigHomerunDistance = 130.0f;

	// 카메라
	public float limitAngleX = 30.0f;
	public float moveCameraY = 2.0f;
	public float fovSpeedMin = 0.5f;
	public float fovSpeedMax = 1.0f;
	public float fovAttackMin = 30.0f;
	public float fovAttackMax = 45.0f;
	public float fovDefenseMin = 40.0f;
	public float fovDefenseMax = 60.0f;
}
