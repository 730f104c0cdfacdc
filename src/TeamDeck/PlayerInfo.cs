using UnityEngine;

namespace TeamDeck
{
    ///////////////////////////////////////////////////////////////////////
    ///  class define.
    ///////////////////////////////////////////////////////////////////////
    /// <summary> 팀원 조건 정보 </summary>
    public class PlayerInfo
        : ITermsInfo
    {
        /// <summary>
        /// Position is 2 for pitchers and 1 for all others. pBase must not be null.
        /// </summary>
        public PlayerInfo(PlayerBase pBase)
        {
            player = pBase;
            position = IsPitcher(player.mainPosition) ? 2 : 1;
            isYearJoker = IsYearJoker(player.cardKind);
            isTeamJoker = IsTeamJoker(player.cardKind);
        }

        /// <summary> 플레이어 베이스 객체 </summary>
        public PlayerBase player { get; private set; }
        /// <summary> 절대 소속 팀 번호로 변경 </summary>
        public int team { get { return player.teamNo; } }
        /// <summary> 카드 종류 종별(타입) , player.cardKind : 일반카드 1, 조커 2 등</summary>
        public int kind { get { return player.cardKind; } }
        /// <summary> 플레이어 선수 년도 </summary>
        public int year { get { return player.year; } }
        /// <summary> 플레이어 인챈트 수치 </summary>
        public int enchant { get { return player.playerEnchant; } }
        /// <summary> 플레이어 포지션 타입 </summary>
        public int position { get; set; }
        /// <summary> 플레이어 외국인 여부 (true:1, false:0, not data:-1) </summary>
        public int foreigner { get { return player.playerData.foreigner; } }
        /// <summary> 년도 조커 유무 </summary>
        public bool isYearJoker { get; set; }
        /// <summary> 팀 조커 유무 </summary>
        public bool isTeamJoker { get; set; }

        // 정보 획득
        private bool IsPitcher(PlayerPosition pos)
        {
            // Pitcher covers the four positions P, SP, RP and CP.
            if (pos == PlayerPosition.P || pos == PlayerPosition.SP ||
                pos == PlayerPosition.RP || pos == PlayerPosition.CP)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Kinds missing from the kind table count as neither year nor team jokers.
        /// </summary>
        private bool IsYearJoker(int kind)
        {
            PlayerDefineKindData data = PlayerDefineKindTBL.GetKindData(kind);
            if (null != data)
            {
                return data.isYearJoker;
            }
            return false;
        }
        
        private bool IsTeamJoker(int kind)
        {
            PlayerDefineKindData data = PlayerDefineKindTBL.GetKindData(kind);
            if (null != data)
            {
                return data.isTeamJoker;
            }
            return false;
        }
    }
}
