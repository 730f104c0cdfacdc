/// <summary>
/// AI 투수 교체 조건 한 줄 (-1 은 따지지 않음). pitcherType 은 바꿔 넣을 불펜 순서 (1 = 첫 중간 투수 ... 6 = 마무리)
/// </summary>
public class AIPlayerChangeData
{
	public int mode;		// 1 혼자 하는 경기, 2 네트워크 경기
	public int position;		// 10 선발, 11 중간, 12 마무리, 13 투수가 아닌 선수
	public int inning;
	public int outCount;
	public int strikeCount;
	public int ballCount;
	public int runnerState;		// 0 없음 1 1루 2 2루 3 3루 4 만루 5 1,2루 6 1,3루 7 2,3루
	public int lead;		// 0 동점 1 이기는 중 2 지는 중
	public int scoreGap;		// 점수차가 이 이하
	public int hits;		// 이닝 피안타 이상
	public int homerun;		// 이닝 피홈런 이상
	public int BSD;		// 이닝 사사구 이상
	public float stamina;		// 남은 체력 비율이 이 이하
	public int inningRuns;		// 이닝 실점 이상
	public int runs;		// 경기 실점 이상
	public int outs;		// 잡은 아웃 이상
	public int[] pitcherType;
}
