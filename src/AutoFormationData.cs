/// <summary>
/// 자동 수비 위치 조건 한 줄
/// </summary>
public class AutoFormationData
{
	public int uID;		// 작을수록 먼저
	public int formationGroupID;		// DefenseFormationTBL 그룹
	public int scoreMin;		// 수비팀 기준 점수차
	public int scoreMax;
	public int inningMin;
	public int inningMax;
	public int outCountMin;
	public int outCountMax;
	public int strikeCountMin;
	public int strikeCountMax;
	public int ballCountMin;
	public int ballCountMax;
	public int runnerEmpty;		// 1 이면 이 주자 상황에 쓴다
	public int runner1B;		// 1 이면 이 주자 상황에 쓴다
	public int runner2B;		// 1 이면 이 주자 상황에 쓴다
	public int runner3B;		// 1 이면 이 주자 상황에 쓴다
	public int runner1B2B;		// 1 이면 이 주자 상황에 쓴다
	public int runner1B3B;		// 1 이면 이 주자 상황에 쓴다
	public int runner2B3B;		// 1 이면 이 주자 상황에 쓴다
	public int runnerFull;		// 1 이면 이 주자 상황에 쓴다
	public float runner1BSpeedMin;
	public float runner1BSpeedMax;
	public float runner2BSpeedMin;
	public float runner2BSpeedMax;
	public float runner3BSpeedMin;
	public float runner3BSpeedMax;
	public float hitterSpeedMin;
	public float hitterSpeedMax;
	public float hitterPowerMin;
	public float hitterPowerMax;
	public int HitType;		// 0 모두, 1 좌타, 2 우타
}
