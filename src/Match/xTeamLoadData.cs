/*
 * Holds one team's match data as received and builds a play-ready TeamInfo from it. BuildTeamInfo
 * copies identity, deck, synergy and uniform fields and looks up teamNo in the team table. It
 * derives any missing away or home uniform, then builds each player through
 * xPlayerData.BuildPlayer, dropping null records and players that fail to build.
 */
using System.Collections.Generic;

namespace Match
{
    /// <summary>
    /// 서버가 보낸 한 팀의 경기 데이터 : 유저/팀, 덱과 시너지, 선발, 유니폼, 선수 목록 (DataLoader 가 TeamInfo 로 만든다)
    /// </summary>
    public class xTeamLoadData
    {
        public int userID;
        public int teamID;
        public string teamName = string.Empty;
        public bool isUserTeam;
        public int starter;
        public int countryCode;

        public int teamUniformID;
        public int awayUniformID;
        public int homeUniformID;

        public TeamDeck.IDs teamDeckIDs;
        public Synergy.IDs synergyIDs;

        public List<xPlayerData> players = new List<xPlayerData>();

        /// <summary>
        /// 경기용 팀 정보 : 선수 카드는 xPlayerData 로 새로 만든다 (유저의 카드는 건드리지 않는다)
        /// </summary>
        public TeamInfo BuildTeamInfo(FieldType fieldType, int userCode)
        {
            TeamInfo team = new TeamInfo();
            team.bPlay = isUserTeam;
            team.userCode = userCode;
            // Gets a fresh, empty UserInfo; nothing from this data is copied into it.
            team.userInfo = new UserInfo();
            team.fieldType = fieldType;
            team.teamName = teamName;
            team.teamID = teamID;
            // A teamID of 0 or below skips the lookup, and teamNo falls back to 0 when no table
            // row exists.
            TeamListData listData = (0 < teamID) ? TeamListTBL.GetData(teamID) : null;
            team.teamNo = (listData != null) ? listData.teamNo : 0;
            team.starter = starter;
            team.countryCode = countryCode;
            team.teamUniformID = teamUniformID;
            // An ID of 0 or below counts as unset, and that side's uniform is derived from
            // teamUniformID and teamID.
            team.awayUniformID = (0 < awayUniformID) ? awayUniformID : Manage.Utility.GetGameUniformID(FieldType.Away, teamUniformID, teamID);
            team.homeUniformID = (0 < homeUniformID) ? homeUniformID : Manage.Utility.GetGameUniformID(FieldType.Home, teamUniformID, teamID);
            team.teamDeckIDs = teamDeckIDs;
            team.synergyIDs = synergyIDs;

            // A null player list still yields an empty array, never a null one.
            List<PlayerBase> cards = new List<PlayerBase>(players != null ? players.Count : 0);
            if (players != null)
            {
                foreach (xPlayerData data in players)
                {
                    PlayerBase card = (data != null) ? data.BuildPlayer() : null;
                    if (card != null)
                        cards.Add(card);
                }
            }
            team.players = cards.ToArray();
            return team;
        }
    }
}
