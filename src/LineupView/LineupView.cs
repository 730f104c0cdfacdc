/*
 * Builds the text shown in pitcher and batter lineup boxes, plus helpers that map keys and versus
 * modes to lineup content types. PitcherInfo and BatterInfo compute their order label, record text
 * and stamina once in the constructor and expose them as read-only IPlayerInfo properties. Order
 * labels are wrapped in NGUI color tags, and a pitcher whose index matches the starter gets a
 * different color from the rest.
 */
using System;
using UnityEngine;

namespace LineupView
{
    /// <summary>
    /// 투수 라인업 박스에 보여지는 정보
    /// </summary>
    public class PitcherInfo : IPlayerInfo
    {
        public PitcherInfo(PlayerBase player, int index, PitcherRecord rec, int starter)
        {
            playerBase = player;
            orderName = GetOrderName(index, starter);
            stamina = GetStaminaRate(player);
            // ERA is shown with two decimals, so 3.5 becomes "3.50". A missing record shows
            // "0.00".
            record = (rec != null) ? rec.ERA.ToString("0.00") : "0.00";
        }

        public PlayerBase playerBase { get; private set; }
        public string orderName { get; private set; }
        public string record { get; private set; }
        public float stamina { get; private set; }

        /// <summary>
        /// Indices 0 through 10 each map to their own table string, and any other index keeps "-".
        /// The label is colored d7ff00 when index equals starter and 00deff otherwise, so index 2
        /// with starter 2 gets d7ff00.
        /// </summary>
        string GetOrderName(int index, int starter)
        {
            string orderName = "-";

            switch (index)
            {
                case 0: orderName = Manage.Utility.GetString(900029); break;
                case 1: orderName = Manage.Utility.GetString(900030); break;
                case 2: orderName = Manage.Utility.GetString(900031); break;
                case 3: orderName = Manage.Utility.GetString(900032); break;
                case 4: orderName = Manage.Utility.GetString(900033); break;
                case 5: orderName = Manage.Utility.GetString(900034); break;
                case 6: orderName = Manage.Utility.GetString(900035); break;
                case 7: orderName = Manage.Utility.GetString(900036); break;
                case 8: orderName = Manage.Utility.GetString(900037); break;
                case 9: orderName = Manage.Utility.GetString(900038); break;
                case 10: orderName = Manage.Utility.GetString(900028); break;        //"투수"
            }

            if (index == starter)
            {
                return string.Format("[d7ff00]{0}[-]", orderName);
            }
            return string.Format("[00deff]{0}[-]", orderName);
        }

        float GetStaminaRate(PlayerBase player)
        {
            // Read straight from the player so the value matches the player's current state at
            // construction time.
            return player.staminaRate;
        }
    }

    /// <summary>
    /// 타자 라인업 박스에 보여지는 정보
    /// </summary>
    public class BatterInfo : IPlayerInfo
    {
        public BatterInfo(PlayerBase player, int index, BatterRecord rec)
        {
            playerBase = player;
            orderName = GetOrderName(player, index);
            // AVG is shown with three decimals, so 0.25 becomes "0.250". A missing record shows
            // "0.000".
            record = (rec != null) ? rec.AVG.ToString("0.000") : "0.000";
        }

        public PlayerBase playerBase { get; private set; }
        public string orderName { get; private set; }
        public string record { get; private set; }
        /// <summary>
        /// Batters have no stamina in this view, so the value is fixed at 1.
        /// </summary>
        public float stamina { get { return 1f; } }

        /// <summary>
        /// Indices 0 to 8 get a 1-based slot number before the position, so index 0 for a catcher
        /// renders as "1 (" plus the catcher text plus ")". Index 9 and above show the position
        /// alone.
        /// </summary>
        string GetOrderName(PlayerBase player, int index)
        {
            if (index < 9)
            {
                return string.Format("[00deff]{0} ({1})[-]", index + 1, GetPositionName(player));
            }
            return string.Format("[00deff]{0}[-]", GetPositionName(player));
        }

        /// <summary>
        /// 포지션 이름 구하기
        /// </summary>
        string GetPositionName(PlayerBase player)
        {
            // Any position not listed here, including unexpected enum values, falls back to the
            // default string.
            switch (player.batterPosition)
            {
                case PlayerPosition.DH: return Manage.Utility.GetString(900052);      //"DH"
                case PlayerPosition.C: return Manage.Utility.GetString(900053);       //"포수"
                case PlayerPosition.FB: return Manage.Utility.GetString(900054);      //"1B"
                case PlayerPosition.SB: return Manage.Utility.GetString(900055);      //"2B"
                case PlayerPosition.TB: return Manage.Utility.GetString(900056);      //"3B"
                case PlayerPosition.SS: return Manage.Utility.GetString(900057);      //"유격수"
                case PlayerPosition.LF: return Manage.Utility.GetString(900058);      //"좌익수"
                case PlayerPosition.CF: return Manage.Utility.GetString(900059);      //"중견수"
                case PlayerPosition.RF: return Manage.Utility.GetString(900060);      //"우익수"
                default: return Manage.Utility.GetString(900061);                     //"정보없음"
            }
        }
    }

    /// <summary>
    /// 라인업 뷰 관련 유틸
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// 컨텐츠 타입에서 Key 문자열 얻기
        /// </summary>
        public static string GetRegistSaveName(ContentsType type)
        {
            // Uses the enum name, which is the same key LineupBoxSetInfo.regName builds from its
            // contentsType, so both produce matching PlayerPrefs key prefixes.
            return type.ToString();
        }

        /// <summary>
        /// 대전 모드에 따른 컨텐츠 타입 구하기
        /// </summary>
        public static ContentsType GetConvertByVersusMode(Versus.eModeType mode)
        {
            // Action and Simulation map to their own versus content types. Any other mode falls
            // back to VersusAction.
            switch (mode)
            {
                case Versus.eModeType.Action:
                    return ContentsType.VersusAction;

                case Versus.eModeType.Simulation:
                    return ContentsType.VersusSimul;
            }
            return ContentsType.VersusAction;
        }
    }
}
