/// <summary>
/// A row for the cards of one kind in an enchant and an overall range (its first six columns).
/// </summary>
public class CardRangeData
{
	public int uID;
	public int cardKind;
	public int enchantMin;
	public int enchantMax;
	public int overallMin;
	public int overallMax;

	public void ReadRange(string[] cols, ref int index)
	{
		uID			= int.Parse(cols[index++]);
		cardKind	= int.Parse(cols[index++]);
		enchantMin	= int.Parse(cols[index++]);
		enchantMax	= int.Parse(cols[index++]);
		overallMin	= int.Parse(cols[index++]);
		overallMax	= int.Parse(cols[index++]);
	}

	public bool IsIn(int cardKind, int enchant, int overall)
	{
		return this.cardKind == cardKind
			&& enchantMin <= enchant && enchant <= enchantMax
			&& overallMin <= overall && overall <= overallMax;
	}
}
