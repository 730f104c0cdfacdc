/// <summary>
/// Season and ticket config; the ExpireTimer fields are used without being created here, so they
/// must be set before SetVersusDescInfo or SetTicketCount runs.
/// </summary>
public class VersusDescInfo
{
	public byte dayCount;

	public int seasonNo;
	public ExpireTimer seasonExpireTime;

	//^ 티켓
	public int ticketCount;
	public ExpireTimer ticketRefillTime;



	//! [property]
	public bool	isInitialize { get; private set; }


	//! [public] func
	public void SetTicketCount(int count, int refillTime)
	{
		// isInitialize turns true only through the ticket setup path.
		isInitialize = true;

		ticketCount = count;
		ticketRefillTime.Active(refillTime);
	}
}
