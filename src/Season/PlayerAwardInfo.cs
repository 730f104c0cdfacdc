/*
 * Holds one player award: its type, the record it was given for, and the ranking. The ID accessors
 * read through the record, so isValid must be checked first; Adjust swaps in another record.
 */
namespace Season
{
    public class PlayerAwardInfo
    {
        public PlayerAwardInfo(PlayerAwardType _type, IRecord _record, int _ranking)
        {
            type = _type;
            record = _record;
            ranking = _ranking;
        }

        public PlayerAwardType type { get; private set; }
        public IRecord record { get; private set; }
        public int ranking { get; private set; }

        public bool isValid { get { return (null != record ? true : false); } }
        public int uniqueID { get { return record.uID; } }
        public int playerID { get { return record.subID; } }
        public int teamID { get { return record.teamID; } }

        public void Adjust(IRecord _record)
        {
            record = _record;
        }
    }
}
