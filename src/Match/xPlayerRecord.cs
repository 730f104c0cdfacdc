namespace Match
{
    /// <summary>
    /// 선수 경기 기록 한 항목 (recordType 은 BatterRecord.Type / PitcherRecord.Type 번호)
    /// </summary>
    public class xPlayerRecord
    {
        public int playerID;
        public int recordType;
        public int recordValue;

        public xPlayerRecord(int playerID, int recordType, int recordValue)
        {
            this.playerID = playerID;
            this.recordType = recordType;
            this.recordValue = recordValue;
        }
    }
}
