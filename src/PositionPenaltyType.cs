/// <summary>
/// Rows of PlayerDefinePositionPenaltyTBL: PositionStat is the position rating that marks a
/// player out of position, Condition_Penalty the condition he is forced to then (-1: none), and
/// the *_Penalty rows the percent each batting rating loses.
/// </summary>
public enum PositionPenaltyType
{
	PositionStat = 0,
	Condition_Penalty,
	Lcontact_Penalty,
	Rcontact_Penalty,
	Power_Penalty,
	Throw_Penalty,
	Speed_Penalty,
	Eye_Penalty,
}
