/// <summary>
/// AI 상황 한 줄 (주자 상태, 아웃, 볼, 스트라이크, 점수 상황). -1 은 아무 값.
/// </summary>
public class AISituationData
{
	public int id;
	public BaseRunnerState runnerState;
	public int outCount;
	public int ballCount;
	public int strikeCount;
	public AISituationTBL.ScoreType scoreType;
	public int scoreUnitMin;
	public int scoreUnitMax;
}
