/*
 * Holds a player's total, season and last records. All three are of one kind: pitcher records for
 * a pitcher, batter records for a batter. Readers get them through IRecord. Each stays null until
 * one of the SetRecord overloads is called.
 */
namespace Net
{
    /// <summary>
    /// 선수 기록 응답 : 통산, 시즌, 최근 기록 (투수는 PitcherRecord, 타자는 BatterRecord).
    /// </summary>
    public class PlayerRecordInfo
    {
        public PlayerBase player { get; private set; }
        public IRecord totalRecord { get; private set; }
        public IRecord seasonRecord { get; private set; }
        public IRecord lastRecord { get; private set; }

        public PlayerRecordInfo(PlayerBase player)
        {
            this.player = player;
        }

        /// <summary>
        /// The parameter types pick the overload, so one call always sets all three records with
        /// the same kind.
        /// </summary>
        public void SetRecord(PitcherRecord total, PitcherRecord season, PitcherRecord last)
        {
            totalRecord = total;
            seasonRecord = season;
            lastRecord = last;
        }

        public void SetRecord(BatterRecord total, BatterRecord season, BatterRecord last)
        {
            totalRecord = total;
            seasonRecord = season;
            lastRecord = last;
        }
    }
}
