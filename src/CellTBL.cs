/// <summary>
/// Rows of a table kept as their cells by their uID (first column).
/// </summary>
public abstract class CellTBL<TBL> : DicTBL<TBL, int, string[]>
	where TBL : CellTBL<TBL>, new()
{
	protected override void ReadRow(string[] cols)
	{
		dicData[int.Parse(cols[0])] = cols;
	}
}
