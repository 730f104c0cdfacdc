namespace Match
{
    /// <summary>
    /// 선수 연속 기록 한 항목 (recordType 은 StreakRecord.Type 번호)
    /// </summary>
    public class xStreakRecord
    {
        public int playerID;
        public int recordType;
        public StreakRecord.Value recordValue;

        public xStreakRecord(int playerID, int recordType, StreakRecord.Value recordValue)
        {
            this.playerID = playerID;
            this.recordType = recordType;
            this.recordValue = recordValue;
        }

        /// <summary>
        /// 진행 중인 연속 기록만 아는 경우 (최고 기록도 그 값)
        /// </summary>
        public xStreakRecord(int playerID, int recordType, int ongoing)
            : this(playerID, recordType, new StreakRecord.Value(ongoing, ongoing))
        {
        }
    }
}
