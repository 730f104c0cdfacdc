/// <summary>
/// Rows of TBL/ManageInventoryTBL by their uID (first column), each kept as its cells. It is loaded with the
/// other tables at start; no screen reads its columns.
/// </summary>
public class ManageInventoryTBL : CellTBL<ManageInventoryTBL>
{
}
