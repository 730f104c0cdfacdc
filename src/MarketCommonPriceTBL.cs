/// <summary>
/// Rows of TBL/MarketCommonPriceTBL by their uID (first column), each kept as its cells. It is loaded with the
/// other tables at start; no screen reads its columns.
/// </summary>
public class MarketCommonPriceTBL : CellTBL<MarketCommonPriceTBL>
{
}
