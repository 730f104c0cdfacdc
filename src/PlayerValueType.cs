/// <summary>
/// Bits of a PlayerBase stat flag by what they add: PerPlayer is the card's own (trained) value.
/// </summary>
public enum PlayerValueType
{
	PerPlayer = 0,		// PlayerBase.StatusCategory.Training
}
