/*
 * One ranked user's entry. SetUserRankInfo fills every field except recordInfo, which is assigned
 * directly and may stay null; HomerunSceneUI checks it before reading home runs.
 */
namespace Homerun
{
    /// <summary>
    /// 전체 랭킹의 한 유저
    /// </summary>
    public class UserRankInfo
    {
        public RankRecordInfo recordInfo;
        public int teamNo;
        public int ranking;
        public int stage;
        public string playerName = string.Empty;
        public int point;
        public int nation;

        public void SetUserRankInfo(int teamNo, int ranking, int stage, string playerName, int point, int nation)
        {
            this.teamNo = teamNo;
            this.ranking = ranking;
            this.stage = stage;
            this.playerName = playerName;
            this.point = point;
            this.nation = nation;
        }
    }
}
