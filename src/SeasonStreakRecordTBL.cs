/// <summary>
/// Rows of TBL/SeasonStreakRecordTBL by their uID (first column), each kept as its cells. It is loaded with the
/// other tables at start; no screen reads its columns.
/// </summary>
public class SeasonStreakRecordTBL : CellTBL<SeasonStreakRecordTBL>
{
}
