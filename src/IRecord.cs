/// <summary>
/// A player's record of one kind: uID is the card's unique ID, subID the player ID, teamID the
/// team that holds it.
/// </summary>
public interface IRecord
{
	RecordType recordType { get; }
	int uID { get; }
	int subID { get; }
	int teamID { get; }
	byte enchant { get; }
}
