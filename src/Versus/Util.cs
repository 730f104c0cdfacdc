/*
 * Defines the settings of a versus room and the static helpers used by versus mode. VersusSetInfo
 * keeps typed settings and exposes byte views of them, whose setters convert back through
 * Versus.Utility. Utility keeps a saved roster per mode, converts between mode, play type, rank
 * type and their byte codes, wraps table lookups for goals, rewards, buffs and stadiums, and
 * applies game buffs to players. minMatchCount and maxTicketCount are static fields read from
 * VersusDefineTBL once, when Utility is first initialised, so the table must have data by then and
 * later table changes are not seen through them.
 */
using System.Collections.Generic;
using UnityEngine;
using Match;

/// <summary>
/// Settings for one versus room. Typed values are read through properties and changed through the
/// Set methods or the byte properties; only SetPlayRoster and RegLoad touch the saved roster.
/// </summary>
public class VersusSetInfo
{
    /// <summary>
    /// The play type comes from the mode's default, so Simulation starts as Simul and every other
    /// mode as Play; the room starts unlocked, on stadium 0, with the default roster number.
    /// </summary>
    public VersusSetInfo(Versus.eModeType _modeType, Versus.eInningType _innType = Versus.eInningType.Inning4, Match.GameRule _ruleType = Match.GameRule.Normal)
    {
        this.modeType = _modeType;
        this.playType = Versus.Utility.GetDefaultPlayType(_modeType);
        this.inningType = _innType;
        this.ruleType = _ruleType;
        this.playRoster = Roster.defRosterNo;
        this.isRoomLock = false;
        this.stadiumID = 0;
    }

    public Versus.eModeType modeType { get; private set; }
    public Versus.eInningType inningType { get; private set; }
    public Match.PlayType playType { get; private set; }
    public Match.GameRule ruleType { get; private set; }
    public int playRoster { get; private set; }
    public bool isRoomLock { get; private set; }
    public int stadiumID { get; private set; }

    public byte IsReady;

    /// <summary>
    /// Inverse of isRoomLock as 0 or 1: the getter gives 1 when the room is unlocked, and the
    /// setter unlocks on any nonzero value and locks on 0.
    /// </summary>
    public byte IsOpenMatch {
        get {
            return System.Convert.ToByte(!this.isRoomLock);
        }
        set {
            this.isRoomLock = (value > (byte)0) ? false : true;
        }
    }

    /// <summary>
    /// Round-trips through byte code 0 for Play and 1 for anything else, so setting back the code
    /// of a View play type yields Simul.
    /// </summary>
    public byte btVersusType {
        get {
            return Versus.Utility.GetVersusType(this.playType);
        }
        set {
            this.playType = Versus.Utility.GetPlayType(value);
        }
    }
    
    /// <summary>
    /// Raw enum value as a byte; the setter casts the byte straight back to the enum.
    /// </summary>
    public byte btMatchInning {
        get {
            return (byte)(int)this.inningType;
        }
        set {
            this.inningType = (Versus.eInningType)value;
        }
    }

    public byte btActionType {
        get {
            return (byte)(int)this.ruleType;
        }
        set {
            this.ruleType = (Match.GameRule)value;
        }
    }

    /// <summary>
    /// The cast to byte keeps the low 8 bits: roster 300 reads as 44.
    /// </summary>
    public byte btRosterNum {
        get {
            return (byte)this.playRoster;
        }
        set {
            this.playRoster = (int)value;
        }
    }

    /// <summary>
    /// Write-only; read the value through stadiumID.
    /// </summary>
    public int nStadiumID {
        set {
            this.stadiumID = value;
        }
    }
    
    /// <summary>
    /// Replaces playRoster with the value saved for this room's mode, without saving anything.
    /// </summary>
    public void RegLoad()
    {
        this.playRoster = Versus.Utility.LoadPlayRoster(this.modeType);
    }
    
    /// <summary>
    /// Only Friendly rooms may pick a play type. Other modes keep theirs, log an error and call
    /// Debug.Break, which pauses the player in the Unity editor.
    /// </summary>
    public void SetPlayType(Match.PlayType type)
    {
        if (this.modeType == Versus.eModeType.Friendly) {
            this.playType = type;
        } else {
            Debug.LogError("!!!--ERROR--!!!");
            Debug.Break();
        }
    }
    
    public void SetPlayInning(Versus.eInningType type)
    {
        this.inningType = type;
    }
    
    public void SetGameRule(Match.GameRule type)
    {
        this.ruleType = type;
    }
    
    /// <summary>
    /// Unlike the other setters, this one also saves the roster for the mode, so later RegLoad
    /// calls for that mode return it.
    /// </summary>
    public void SetPlayRoster(int roster)
    {
        this.playRoster = roster;
        Versus.Utility.SavePlayRoster(this.modeType, this.playRoster);
    }
    
    public void SetRoomLock(bool isLock)
    {
        this.isRoomLock = isLock;
    }
    
    public void SetStadiumID(int sID)
    {
        this.stadiumID = sID;
    }
}

namespace Versus
{
    public static class Utility
    {
        public static int maxGoalCount = 3;
        
        // -- Field
        //
        public static int minMatchCount = VersusDefineTBL.GetData().playCountForDefaultReward;
        
        // -- Field
        //
        public static int maxTicketCount = VersusDefineTBL.GetData().maxRefillTicketCount;

        // -- Property
        //
        public static int userTeamNO {
            // Team number from the user data singleton; userTeamID converts it to a team ID.
            get {
                return Singleton<UserBase>.Inst.TeamNo;
            }
        }

        // -- Property
        //
        public static int userTeamID {
            get {
                return Manage.Utility.GetTeamIDFromTeamNO(Versus.Utility.userTeamNO);
            }
        }

        // -- Property
        //
        public static int ticketRefilleTime {
            get {
                // Table value times 60: a table value of 5 gives 300.
                return VersusDefineTBL.GetData().ticketRefillTime * 60;
            }
        }

        // -- Property
        //
        public static float matchingSceneCount {
            get {
                return VersusDefineTBL.GetData().matchingSceneCount;
            }
        }

        // -- Property
        //
        private static int actionRoster {
            // Reads go through Roster.Utility.GetRosterRegister while writes go to PlayerPrefs
            // directly, so both must use the same key string; each mode has its own key.
            get {
                return Roster.Utility.GetRosterRegister("VersusActionRoster");
            }
            set {
                PlayerPrefs.SetInt("VersusActionRoster", value);
            }
        }

        // -- Property
        //
        private static int simulationRoster {
            get {
                return Roster.Utility.GetRosterRegister("VersusSimulRoster");
            }
            set {
                PlayerPrefs.SetInt("VersusSimulRoster", value);
            }
        }

        // -- Property
        //
        private static int friendlyRoster {
            get {
                return Roster.Utility.GetRosterRegister("VersusFriendlyRoster");
            }
            set {
                PlayerPrefs.SetInt("VersusFriendlyRoster", value);
            }
        }

        // -- Method
        //
        // 게임모드에 따라 등록된 로스터 정보 U_Load
        //
        public static int LoadPlayRoster(eModeType modeType)
        {
            // Action, Simulation and Friendly each read their own stored roster; any other mode
            // gets Roster.defRosterNo.
            switch (modeType) {
            case eModeType.Action:
                return actionRoster;
            case eModeType.Simulation:
                return simulationRoster;
            case eModeType.Friendly:
                return friendlyRoster;
            }
            return Roster.defRosterNo;
        }
        
        // -- Method
        //
        // 게임모드에 따른 로스터 정보 S_ave
        //
        public static void SavePlayRoster(eModeType modeType, int roster)
        {
            // Modes other than Action, Simulation and Friendly are ignored, so nothing is stored
            // for them.
            switch (modeType) {
            case eModeType.Action:
                actionRoster = roster;
                break;
            case eModeType.Simulation:
                simulationRoster = roster;
                break;
            case eModeType.Friendly:
                friendlyRoster = roster;
                break;
            }
        }
        #region Convert

        public static eModeType GetModeType(byte versusType)
        {
            // Byte 0 means Action and any nonzero byte means Simulation, matching GetPlayType and
            // GetVersusType.
            return (versusType != (byte)0) ? eModeType.Simulation : eModeType.Action;
        }
        
        public static eModeType GetModeType(byte versusType, byte isExecrcise)
        {
            // A nonzero exercise flag wins over the versus type and makes the mode Friendly.
            if (isExecrcise > 0)
                return eModeType.Friendly;
            return GetModeType(versusType);
        }
        
        public static eModeType GetModeType(Match.PlayType playType)
        {
            switch (playType) {
            case PlayType.Play:
                return eModeType.Action;
            case PlayType.Simul:
                return eModeType.Simulation;
            }
            // View and any other play type have no mode and give eModeType.Max.
            return eModeType.Max;
        }
        
        /// <summary>
        /// Resolves Friendly to the mode its play type plays as, with View counted as Action.
        /// Non-Friendly modes, and Friendly with any other play type, pass through unchanged.
        /// </summary>
        public static eModeType ConvertModeType(eModeType mode, Match.PlayType playType)
        {
            eModeType result = mode;
            
            if (mode == eModeType.Friendly) {
                switch (playType) {
                case PlayType.Play:
                    result = eModeType.Action;
                    break;
                case PlayType.Simul:
                    result = eModeType.Simulation;
                    break;
                case PlayType.View:
                    result = eModeType.Action;
                    break;
                }
            }
            return result;
        }
        
        public static byte GetVersusType(Match.PlayType playType)
        {
            // Only Play encodes as 0; Simul, View and any other type encode as 1, which
            // GetPlayType decodes as Simul.
            return (playType != Match.PlayType.Play) ? (byte)1 : (byte)0;
        }
        
        public static Match.PlayType GetDefaultPlayType(eModeType modeType)
        {
            // Only Simulation defaults to Simul; Friendly and unknown modes start as Play.
            switch (modeType) {
            case eModeType.Action:
                return PlayType.Play;
            case eModeType.Simulation:
                return PlayType.Simul;
            case eModeType.Friendly:
                return PlayType.Play;
            default:
                return PlayType.Play;
            }
        }
        
        public static Match.PlayType GetPlayType(byte versusType)
        {
            return (versusType != (byte)0) ? PlayType.Simul : PlayType.Play;
        }
        
        public static Match.PlayModuleType GetModuleType(Match.PlayType playType)
        {
            // View uses the NetworkView module, and every other play type uses the Network module.
            return (playType != Match.PlayType.View) ? Match.PlayModuleType.Network : Match.PlayModuleType.NetworkView;
        }
        #endregion

        public static List<VersusWeeklyGoalData> GetRandomGoalList(int count)
        {
            return VersusWeeklyGoalListTBL.GetRandomGoals(count);
        }
        
        public static VersusWeeklyGoalData GetWeeklyGoalData(int uID)
        {
            return VersusWeeklyGoalListTBL.GetData(uID);
        }
        
        public static List<ItemUnit> GetWeeklyGoalClearRewardItemList()
        {
            return VersusDefineTBL.GetData().weeklyGoalClearReward;
        }

        /// <summary>
        /// One item: the GameMoney category item, or item ID 0 when the table has none, with the
        /// weekly gold count from VersusDefineTBL.
        /// </summary>
        public static List<ItemUnit> GetWeeklyGoldRewardItemList()
        {
            List<ItemUnit> list = new List<ItemUnit>();
            ItemTBLData dataByCategory = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
            ItemUnit item = new ItemUnit((dataByCategory == null) ? 0 : dataByCategory.uID, VersusDefineTBL.GetData().rewardGoldWeekly);
            list.Add(item);
            return list;
        }

        public static List<VersusTodayMatchData> GetTodayMatchList(int seasonNumber, int myTeamNo)
        {
            return VersusTodayMatchTBL.GetDataList(seasonNumber, myTeamNo);
        }
        
        public static VersusTodayMatchData GetTodayMatchData(int seasonNumber, int dayNumber, int myTeamNo)
        {
            return VersusTodayMatchTBL.GetData(seasonNumber, dayNumber, myTeamNo);
        }
        
        public static bool IsRankSatisfy(int matchCount)
        {
            // Inclusive: with a minimum of 10, exactly 10 matches already satisfies it.
            return Versus.Utility.minMatchCount <= matchCount;
        }
        
        public static bool IsFullTicket(int ticketCount)
        {
            // Also inclusive, so any count at or above the maximum counts as full.
            return Versus.Utility.maxTicketCount <= ticketCount;
        }
        
        public static List<ItemUnit> GetDecoRewardItems(Versus.eModeType modeType, Versus.eInningType inningType, PlayType playType, bool isWinGame, int count, ItemUnit skipItem)
        {
            return VersusGameResultItemTBL.GetRewardItems(modeType, inningType, playType, isWinGame, count, skipItem);
        }
        
        public static ItemUnits GetDecoRewardItemsEx(Versus.eModeType modeType, Versus.eInningType inningType, PlayType playType, bool isWinGame, int count, ItemUnit skipItem)
        {
            // Same lookup as GetDecoRewardItems, wrapped in an ItemUnits.
            return new ItemUnits(Versus.Utility.GetDecoRewardItems(modeType, inningType, playType, isWinGame, count, skipItem));
        }
        
        public static List<int> GetListStadiumUID()
        {
            List<int> list = StadiumTBL.GetUsableStadiumIDs();
            // Adds ID 0, the same stadium ID a new VersusSetInfo starts with, and sorts ascending,
            // so 0 comes first unless the table holds negative IDs.
            list.Add(0);
            list.Sort();
            return list;
        }

        #region Buff
        public static VersusGameBuffData GetGameBuffData(int uID)
        {
            return VersusGameBuffTBL.GetData(uID);
        }
        
        public static bool ApplyGameBuff(TeamInfo tInfo, int gameBuffID)
        {
            // Returns false without touching any player when the buff ID has no data or the team
            // is null; otherwise it returns true, even if every player slot is null.
            VersusGameBuffData gameBuffData = GetGameBuffData(gameBuffID);
            
            if (gameBuffData == null || tInfo == null)
                return false;
            
            foreach (PlayerBase player in tInfo.players) {
                if (player != null) {
                    ApplyGameBuff(player, gameBuffData);
                }
            }
            return true;
        }
        
        public static bool ApplyGameBuff(PlayerBase player, VersusGameBuffData gameBuff)
        {
            if (player == null || gameBuff == null)
                return false;
            // Only positive values are set; a zero or negative value leaves whatever buff the
            // player already has for that stat. Batting and fielding stats use B_ keys and
            // pitching stats use P_ keys, with Power and Speed split between the buff's plain and
            // P_ fields.
            if (0 < gameBuff.Lcontact)
                player.buffStatus.Set(PlayerAddStat.B_LContact, gameBuff.Lcontact);
            if (0 < gameBuff.Rcontact)
                player.buffStatus.Set(PlayerAddStat.B_RContact, gameBuff.Rcontact);
            if (0 < gameBuff.Power)
                player.buffStatus.Set(PlayerAddStat.B_Power, gameBuff.Power);
            if (0 < gameBuff.Eye)
                player.buffStatus.Set(PlayerAddStat.B_Eye, gameBuff.Eye);
            if (0 < gameBuff.Speed)
                player.buffStatus.Set(PlayerAddStat.B_Speed, gameBuff.Speed);
            if (0 < gameBuff.Defense)
                player.buffStatus.Set(PlayerAddStat.B_Defense, gameBuff.Defense);
            if (0 < gameBuff.Throw)
                player.buffStatus.Set(PlayerAddStat.B_Throw, gameBuff.Throw);
            if (0 < gameBuff.Control)
                player.buffStatus.Set(PlayerAddStat.P_Control, gameBuff.Control);
            if (0 < gameBuff.Movement)
                player.buffStatus.Set(PlayerAddStat.P_Movement, gameBuff.Movement);
            if (0 < gameBuff.P_Power)
                player.buffStatus.Set(PlayerAddStat.P_Power, gameBuff.P_Power);
            if (0 < gameBuff.P_Speed)
                player.buffStatus.Set(PlayerAddStat.P_Speed, gameBuff.P_Speed);
            if (0 < gameBuff.Stamina)
                player.buffStatus.Set(PlayerAddStat.P_Stamina, gameBuff.Stamina);
            if (0 < gameBuff.Spirits)
                player.buffStatus.Set(PlayerAddStat.P_Spirits, gameBuff.Spirits);
            if (0 < gameBuff.Recovery)
                player.buffStatus.Set(PlayerAddStat.P_Recovery, gameBuff.Recovery);
            return true;
        }
        #endregion
 
        /// <summary>
        /// Fixed text for each of Action, Simulation and Friendly; any other mode gives null.
        /// </summary>
        public static string GetModeTypeName(eModeType eMode)
        {
            switch (eMode)
            {
            case eModeType.Action:
                return "액션모드";
            case eModeType.Simulation:
                return "시뮬레이션";
            case eModeType.Friendly:
                return "친선전모드";
            }

            return null;
        }

        public static string GetInningName(Versus.eInningType eInn)
        {
            switch (eInn)
            {
            // Names come from the string table by ID; inning types other than Inning1, Inning4 and
            // Inning9 give null.
            case eInningType.Inning1:   return Manage.Utility.GetString(912018);
            case eInningType.Inning4:   return Manage.Utility.GetString(912019);
            case eInningType.Inning9:   return Manage.Utility.GetString(912020);
            }

            return null;
        }
        
        public static eRankKind ConvertToRankPage(eRankType eType)
        {
            switch (eType)
            {
            // Inverse of ConvertToRankType for the five kinds; anything else maps to Max.
            case eRankType.ClassPoint:  return eRankKind.UserClass;
            case eRankType.RankPoint:   return eRankKind.UserRank;
            case eRankType.MaxSuccessive:   return eRankKind.MaxSuccessive;
            case eRankType.HomeRun:     return eRankKind.HomeRun;
            case eRankType.StrikeOut:   return eRankKind.StrikeOut;
            }

            return eRankKind.Max;
        }

        public static eRankType ConvertToRankType(eRankKind eType)
        {
            switch (eType)
            {
            case eRankKind.UserClass:   return eRankType.ClassPoint;
            case eRankKind.UserRank:    return eRankType.RankPoint;
            case eRankKind.MaxSuccessive: return eRankType.MaxSuccessive;
            case eRankKind.HomeRun:     return eRankType.HomeRun;
            case eRankKind.StrikeOut:   return eRankType.StrikeOut;
            }

            return eRankType.Max;
        }

        public static string GetRankIconName(eModeType type, int rank)
        {
            // Every mode except Action, Friendly included, uses the S icons.
            string modeName = (type == eModeType.Action) ? "A" : "S";

            // Ranks 4 to 300 fall into bands named by their upper bound: rank 37 in Action gives
            // N_A_TOP_50. Other ranks, such as 1 to 3, 0 or above 300, use the rank itself: rank 2
            // in Simulation gives N_S_TOP_2.
            if (4 <= rank && rank <= 10) {
                return string.Format("N_{0}_TOP_{1}", modeName, 10);
            } else if (11 <= rank && rank <= 20) {
                return string.Format("N_{0}_TOP_{1}", modeName, 20);
            } else if (21 <= rank && rank <= 30) {
                return string.Format("N_{0}_TOP_{1}", modeName, 30);
            } else if (31 <= rank && rank <= 50) {
                return string.Format("N_{0}_TOP_{1}", modeName, 50);
            } else if (51 <= rank && rank <= 100) {
                return string.Format("N_{0}_TOP_{1}", modeName, 100);
            } else if (101 <= rank && rank <= 200) {
                return string.Format("N_{0}_TOP_{1}", modeName, 200);
            } else if (201 <= rank && rank <= 300) {
                return string.Format("N_{0}_TOP_{1}", modeName, 300);
            }
            return string.Format("N_{0}_TOP_{1}", modeName, rank);
        }

        public static byte ConvertToRankTypeByByte(eRankType eType)
        {
            switch (eType)
            {
            // RankPoint and ClassPoint share code 0, and ConvertToByteByRankType reads 0 back as
            // RankPoint, so ClassPoint does not survive the round trip; unknown types also give 0.
            case eRankType.RankPoint:
            case eRankType.ClassPoint:  return 0;
            case eRankType.MaxSuccessive:   return 1;
            case eRankType.HomeRun:     return 2;
            case eRankType.StrikeOut:   return 3;
            case eRankType.Max:         return 4;
            }

            return 0;
        }

        public static eRankType ConvertToByteByRankType(byte btRankType)
        {
            switch (btRankType)
            {
            case 0: return eRankType.RankPoint;
            case 1: return eRankType.MaxSuccessive;
            case 2: return eRankType.HomeRun;
            case 3: return eRankType.StrikeOut;
            case 4: return eRankType.Max;
            }

            // Unknown codes fall back to RankPoint.
            return eRankType.RankPoint;
        }
        
        public static VersusNewResultRewardData GetDataByRankClass(eModeType mode, eRankKind kind, int rank)
        {
            // Two lookups: the rank picks a user group for the mode, and that group's classID,
            // together with the mode and kind, picks the reward row; the result is null if either
            // lookup finds nothing.
            VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(mode, rank);
            
            if (data != null) {
                VersusNewResultRewardData result = VersusNewWeeklyResultRewardTBL.GetData(mode, kind, data.classID);
                if (result != null) {
                    return result;
                }
            }
            return null;
        }
    }
}
