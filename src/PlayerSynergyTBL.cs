/// <summary>
/// Rows of TBL/PlayerSynergyTBL by their uID (first column), each kept as its cells (uID, NameNO,
/// SkillUID, Count, then the player IDs it takes).
/// </summary>
public partial class PlayerSynergyTBL : CellTBL<PlayerSynergyTBL>
{
}
