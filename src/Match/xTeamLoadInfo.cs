using System;
using System.Collections.Generic;

namespace Match
{
    /// <summary>
    /// 이어하기/관전 경기에서 한 팀의 진행 상태: 선수, 교체, 이닝별 점수, 기록, 투구 수, 타순.
    /// </summary>
    public class xTeamLoadInfo
    {
        public int userID;
        public int teamID;

        public List<xPlayerData> players;
        public List<xChangeData> changeDatas;
        public List<xInningScore> inningScore = new List<xInningScore>();

        public List<xPlayerRecord> batterRecords;
        public List<xPlayerRecord> pitcherRecords;
        public List<xStreakRecord> streakRecords;
        public List<IRecord> seasonRecords;

        public int batterIndex;
        public int pitchCount;
        public int holdCondition;

        public int hitCount;
        public int ballCount;
        public int errorCount;

        /// <summary>
        /// 이닝별 점수의 합
        /// </summary>
        public int score
        {
            get
            {
                int sum = 0;
                foreach (xInningScore inning in inningScore)
                    sum += inning.score;
                return sum;
            }
        }
    }
}
