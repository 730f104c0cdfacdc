/*
 * Holds a match's settings and both teams' load data until ApplyMatchData resets a DataManager and
 * copies them in; the LOG methods only print these values. Fields the caller does not set keep
 * their defaults: normal level, 9 innings, the normal rule and the All play style.
 */
using UnityEngine;

namespace Match
{
    /// <summary>
    /// 서버가 보낸 경기 시작 데이터 (설정과 두 팀). 패킷을 다 읽은 뒤 ApplyMatchData 로 DataManager 에 넣는다.
    /// </summary>
    public class DataLoader
    {
        public int gameNo;
        public GameLevel gameLevel = GameLevel.Normal;
        public int gameInning = 9;
        public int stadiumID;
        public bool isWithDH;
        public bool isAllStar;
        public GameRule gameRule = GameRule.Normal;

        public PlayStyle playStyle = PlayStyle.All;
        public int passInning;

        public xTeamLoadData awayTeamData = new xTeamLoadData();
        public xTeamLoadData homeTeamData = new xTeamLoadData();

        /// <summary>
        /// 설정과 두 팀을 DataManager 에 넣는다. 팀이 없거나 선수가 없으면 false.
        /// </summary>
        public bool ApplyMatchData(DataManager dataMgr)
        {
            // Any null argument or team logs an error and returns false without changing anything.
            if (dataMgr == null || awayTeamData == null || homeTeamData == null)
            {
                Debug.LogError("[LOADER] Match data apply error!");
                return false;
            }
            // Both checks run before anything is touched, so a failed apply leaves the DataManager
            // as it was.
            if (awayTeamData.players == null || awayTeamData.players.Count == 0 ||
                homeTeamData.players == null || homeTeamData.players.Count == 0)
            {
                Debug.LogErrorFormat("[LOADER] Match({0}) has a team without players!", gameNo);
                return false;
            }

            // This must come before the copies below, because Initialize resets setInfo and the
            // team manager and would wipe them.
            dataMgr.Initialize();

            SetInfo setInfo = dataMgr.setInfo;
            setInfo.gameNo = gameNo;
            setInfo.gameLevel = gameLevel;
            setInfo.gameInning = gameInning;
            setInfo.stadiumID = stadiumID;
            setInfo.isWithDH = isWithDH;
            setInfo.isAllStar = isAllStar;
            setInfo.gameRule = gameRule;

            dataMgr.SetPlayStyle(playStyle);
            dataMgr.SetPassInning(passInning);

            // 같은 유저 코드면 (AI 끼리) 홈/원정으로 나눈다
            int awayCode = awayTeamData.userID;
            int homeCode = homeTeamData.userID;
            // Only when the two IDs are equal are both replaced by fixed codes, with the away team
            // always getting 102 and the home team 101; different IDs pass through unchanged.
            if (awayCode == homeCode)
            {
                awayCode = 102;
                homeCode = 101;
            }

            // Away is added before home, and each team is built with its field side and its chosen
            // code.
            dataMgr.teamMgr.AddTeam(awayTeamData.BuildTeamInfo(FieldType.Away, awayCode));
            dataMgr.teamMgr.AddTeam(homeTeamData.BuildTeamInfo(FieldType.Home, homeCode));
            return true;
        }

        public void LOG_GameInfo()
        {
            Debug.LogFormat("[LOADER] game({0}) level({1}) inning({2}) stadium({3}) DH({4}) allstar({5}) rule({6}) style({7}) pass({8})",
                gameNo, gameLevel, gameInning, stadiumID, isWithDH, isAllStar, gameRule, playStyle, passInning);
        }

        public void LOG_TeamInfo()
        {
            LOG_Team(FieldType.Away, awayTeamData);
            LOG_Team(FieldType.Home, homeTeamData);
        }

        void LOG_Team(FieldType type, xTeamLoadData team)
        {
            if (team == null)
                return;
            // Prints 0 players when the list is null.
            Debug.LogFormat("[LOADER] {0} : user({1}) team({2}, {3}) userTeam({4}) starter({5}) uniform({6}) players({7})",
                type, team.userID, team.teamID, team.teamName, team.isUserTeam, team.starter, team.teamUniformID,
                team.players != null ? team.players.Count : 0);
        }
    }
}
