/// <summary>
/// A club's registration for the occupation of a stadium: the stadium and the club money it cost.
/// </summary>
public class OccupyRegistInfo
{
	public int	staduimID;
	public int	useClubMoney;
	public long	remainClubMoney;
}
