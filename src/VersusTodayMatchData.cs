/// <summary>
/// 대전 - 오늘의 매치 한 줄 : 시즌/일차별로 내 팀이 만나는 상대 팀.
/// </summary>
public class VersusTodayMatchData
{
	public int		uID;
	public int		seasonNumber;
	public int		dayNumber;
	public int		myTeamNo;
	public int		vsTeamNo;
}
