/// <summary>
/// One week of a club member's record: the week, the exp earned and the money donated.
/// </summary>
public class MemberWeeklyInfo
{
	public int	dateIndex;
	public int	weekNo;
	public long	accExp;
	public long	donate;
}
