/// <summary>
/// Money spent on an occupation action (gold, cash, club money) and the balances left after it;
/// -1 or 0 leaves a balance as it was.
/// </summary>
public class UseMoneyInfo
{
	public int	useGold;
	public int	useCash;
	public int	useClubMoney;
	public long	remainGold;
	public long	remainCash;
	public long	remainClubMoney;
}
