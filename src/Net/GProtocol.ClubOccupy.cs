/*
 * Builds the client's outgoing requests and parses the server's replies for club money donation,
 * club info edits, stadium occupation, and the club occupation match. Each OnSend_R_* call takes a
 * Packet lock on its protocol type, usually shows WaitingUI, serializes its fields in a fixed
 * order and sends. The matching OnRecv_A_* call releases that lock, hides WaitingUI and reads a
 * result byte; it reads the payload only when that byte is 0. Read order must mirror the server's
 * byte layout exactly, since every field is read positionally. Parsed data goes into shared state
 * on clubMgr and userBase, or out to the caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
    public static partial class GProtocol
    {
        #region CLUB MONEY DONATION

        public static Result OnRecv_A_CLUB_MONEY_DONATE_INFO(PacketRead reader, out ClubDonateInfo info, out List<Club.User> users)
        {
            // Unlock and hide the waiting UI before the result is known, so a failure reply frees
            // the protocol for another request just as a success does.
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MONEY_DONATION_INFO);
            WaitingUI.Active(false);

            // Zero means success. Any other value skips the payload and is handed back as the
            // Result code, leaving info and users as empty new objects.
            var result = reader.ReadByte();

            info = new ClubDonateInfo();
            users = new List<Club.User>();

            if (result == 0)
            {
                info.clubMoney = reader.ReadInt64();
                info.clubExp = reader.ReadInt64();
                info.donateAccPoint = reader.ReadInt64();
                info.donateAccCash = reader.ReadInt64();
                info.donateDailyPoint = reader.ReadInt32();
                info.donateDailyCash = reader.ReadInt32();

                // The member count is a single byte, so one reply carries at most 255 entries.
                var limitCnt = reader.ReadByte();
                for (int i = 0; i < limitCnt; i++)
                {
                    var user = new Club.User();
                    var userKey = reader.ReadInt32();

                    // The member is looked up in the user's own club list by the key just read;
                    // donateMoney comes from the packet.
                    user.CopyTo(clubMgr.userClub.members.Find(userKey));
                    user.donateMoney = reader.ReadInt64();

                    users.Add(user);
                }

                // Two sorts are needed. RankingMaker is started fresh and then fed each donation
                // amount in the order CompareByDonateMoney leaves the list. The ranks it returns
                // depend on that order, so Start must come first and this sort must precede the
                // loop.
                users.Sort(Club.Utility.CompareByDonateMoney);

                Singleton<RankingMaker>.Inst.Start();
                for (int loop = 0; loop < users.Count; loop++)
                {
                    users[loop].rank = Singleton<RankingMaker>.Inst.GetRanking(users[loop].donateMoney);
                }

                // 순위정렬시키기
                users.Sort(Club.Utility.CompareByRankAcs);
            }

            return new Result((int)result);
        }

        /// <summary>
        /// R_CLUB_MONEY_DONATION
        /// </summary>
        public static Result OnSend_R_CLUB_MONEY_DONATE(int usePoint, int useCash, int changeCP, int changeExp)
        {
            // If the lock for this protocol type cannot be taken, this returns Result.Locked
            // before touching the UI or building a packet. OnRecv_A_CLUB_MONEY_DONATE releases the
            // lock.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MONEY_DONATION))
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_MONEY_DONATION, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The server expects four Int32 values in this order: point, cash, club point change,
            // exp change.
            writer.Serialize(usePoint);
            writer.Serialize(useCash);
            writer.Serialize(changeCP);
            writer.Serialize(changeExp);

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_CLUB_MONEY_DONATE(PacketRead reader, out ClubDonateRewardInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MONEY_DONATION);
            WaitingUI.Active(false);
            
            var result = reader.ReadByte();

            info = new ClubDonateRewardInfo();

            // The four spent/reward amounts are Int32, while the remaining totals that follow are
            // Int64. Reading the wrong width would shift every later field.
            if (result == 0)
            {
                info.usePoint = reader.ReadInt32();
                info.useCash = reader.ReadInt32();
                info.rewardClubPoint = reader.ReadInt32();
                info.rewardClubExp = reader.ReadInt32();

                var remainGold = reader.ReadInt64();
                var remainCash = reader.ReadInt64();
                var remainClubPoint = reader.ReadInt64();
                var remainClubExp = reader.ReadInt64();
                var remainActionPoint = reader.ReadInt64();

                // InitPrevExchange is called before any Point_Change or Cash_Change in this reply.
                userBase.InitPrevExchange();

                // A remaining value of -1 or below leaves the matching local total unchanged. For
                // example, remainGold = -1 keeps the current gold, while remainGold = 500 sets it
                // to 500.
                if (-1 < remainGold)
                    userBase.Point_Change(remainGold);

                if (-1 < remainCash)
                    userBase.Cash_Change(remainCash);

                // Gold and cash apply even without a club object. Club point, exp and action point
                // are written only when userClub is loaded.
                if (clubMgr.userClub != null)
                {
                    if (-1 < remainClubPoint)
                        clubMgr.userClub.clubBase.clubPoint = remainClubPoint;

                    if (-1 < remainClubExp)
                        clubMgr.userClub.clubBase.clubExp = remainClubExp;
                    
                    if (-1 < remainActionPoint)
                        clubMgr.userClub.clubBase.actionPoint = remainActionPoint;
                }
            }

            return new Result((int)result);
        }

        #endregion

        #region CLUB INFO

        /// <summary>
        /// R_CLUB_INFO_CHANGE
        /// </summary>
        public static Result OnSend_R_CLUB_INFO_CHANGE(int memberLebel, string clubName, string clubDesc, int emblemKey, int joinType, int accessType, byte nationID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_INFO_CHANGE))
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_INFO_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Member level, join type and access type go out as single bytes, so values wrap
            // modulo 256. For example, 256 is sent as 0 and 300 as 44.
            writer.Serialize((byte)memberLebel);
            writer.Serialize(clubName);
            writer.Serialize(clubDesc);
            writer.Serialize(emblemKey);
            writer.Serialize((byte)joinType);
            writer.Serialize((byte)accessType);
            writer.Serialize(nationID);

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// useCash and useMoney are ref, not out. On a non-zero result they keep whatever the
        /// caller passed in.
        /// </summary>
        public static Result OnRecv_A_CLUB_INFO_CHANGE(PacketRead reader, ref int useCash, ref int useMoney)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_INFO_CHANGE);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                useCash = reader.ReadInt32();
                useMoney = reader.ReadInt32();

                var emblemKey = reader.ReadInt32();
                var remainGold = reader.ReadInt64();
                var remainCash = reader.ReadInt64();
                var remainClubMoney = reader.ReadInt64();

                // Name, description, join type, access type and nation go straight into
                // clubMgr.clubBase, in the order the server sends them.
                clubMgr.clubBase.clubName = reader.ReadString();
                clubMgr.clubBase.description = reader.ReadString();
                emblemKey = reader.ReadInt32();
                clubMgr.clubBase.joinType = (Club.JoinType)reader.ReadByte();
                clubMgr.clubBase.accessType = (Club.AccessType)reader.ReadByte();
                clubMgr.clubBase.nationNO = reader.ReadByte();

                userBase.InitPrevExchange();

                // An emblem key of 0 keeps the current emblem. Any other key is stored and the
                // emblem IDs are rebuilt from it with MakeEmblemIDs.
                if (emblemKey != 0)
                {
                    clubMgr.clubBase.emblemKey = emblemKey;
                    clubMgr.clubBase.emblem.MakeEmblemIDs(emblemKey);
                }

                // Unlike the donation reply, this test is != -1, so only exactly -1 skips the
                // update.
                if (remainGold != -1)
                    userBase.Point_Change(remainGold);

                if (remainCash != -1)
                    userBase.Cash_Change(remainCash);
            }

            return new Result((int)result);
        }

        #endregion

        #region CLUB OCCUPY

        /// <summary>
        /// The occupation info request carries no fields beyond its protocol type.
        /// </summary>
        public static Result OnSend_R_CLUB_OCCUPY_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_INTO))
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_INTO, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_CLUB_OCCUPY_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_INTO);
            WaitingUI.Active(false);

            var result = reader.ReadByte();

            if (result == 0)
            {
                // These scalars are written into occupyMgr as soon as they are read, before the
                // stadium list.
                clubMgr.occupyMgr.resumID = reader.ReadInt32();
                clubMgr.occupyMgr.weeklyIdx = reader.ReadInt32();
                clubMgr.occupyMgr.weeklyEndSec = reader.ReadInt32();

                // The club's own stadium ID is read and stored before the list. Each list entry
                // passes it to SetUserStadium.
                var myClubStadiumID = reader.ReadInt32();
                clubMgr.occupyMgr.myClub.SetStadiumID(myClubStadiumID);

                // The list is cleared only on a successful reply, so a failed request keeps the
                // previous entries. On success the reply fully replaces them.
                clubMgr.occupyMgr.lstOccupy.Clear();
                // Byte count, so at most 255 stadium entries.
                var occupyCnt = reader.ReadByte();
                for (int loop = 0; loop < occupyCnt; loop++)
                {
                    var occupy = new Club.Occupy();
                    occupy.stadiumID = reader.ReadInt32();
                    occupy.occupiedClub.clubBase.clubKey = reader.ReadInt32();
                    occupy.occupiedClub.clubBase.clubName = reader.ReadString();
                    occupy.occupiedClub.clubBase.emblemKey = reader.ReadInt32();
                    occupy.occupiedClub.successive = reader.ReadByte();
                    occupy.startTime = reader.ReadInt32();
                    occupy.ingTime = reader.ReadInt32();
                    occupy.joinCount = reader.ReadInt32();   // 참여자의 수

                    // SetStadium runs after stadiumID is filled, since it is called on the entry
                    // that already holds it. The entry is then added through occupyMgr.Add.
                    occupy.SetStadium();
					occupy.SetUserStadium(myClubStadiumID);
                    clubMgr.occupyMgr.Add(occupy);
                }
            }
            return new Result((int)result);
        }

        public static Result OnSend_R_CLUB_OCCUPY_DETAIL(int stadiumID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_DETAIL))
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_DETAIL, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(stadiumID);

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_CLUB_OCCUPY_DETAIL(PacketRead reader, out Club.Occupy occupy)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_DETAIL);
            WaitingUI.Active(false);

            // The out object is created before the result byte is read, so callers get a non-null,
            // empty Occupy even on failure.
            occupy = new Club.Occupy();

            var result = reader.ReadByte();

            if (result == 0)
            {
                occupy.stadiumID = reader.ReadInt32();
                // One byte is read and discarded here to keep the reader aligned with the fields
                // that follow.
                reader.ReadByte();

                occupy.SetStadium();

                var myFieldIdx = reader.ReadByte();
                // Byte count of field entries. Each entry is a byte index, a skipped byte, an
                // Int64 point, a byte rank and an Int32 join count.
                var fieldCount_Apply = reader.ReadByte();

                for (int loop = 0; loop < fieldCount_Apply; loop++)
                {
                    var field = new Club.OccupyField();
                    field.stadiumID = occupy.stadiumID;
                    field.fieldIdx = reader.ReadByte();
                    // isJoin is true only when this stadium is the club's own stadium, as stored
                    // by the occupation info reply, and the index equals myFieldIdx. For example,
                    // with own stadium 7 and myFieldIdx 2, field 2 of stadium 7 is marked, but
                    // field 2 of stadium 8 and field 3 of stadium 7 are not.
                    field.isJoin = field.stadiumID == clubMgr.occupyMgr.myClub.stadiumID && field.fieldIdx == myFieldIdx;
                    reader.ReadByte(); // parkFieldIdx
                    field.fieldPoint = reader.ReadInt64();
                    field.myRank = reader.ReadByte();
                    field.joinCount = reader.ReadInt32();

                    occupy.fields.Add(field);
                }

                // The occupying club's key, name and emblem come after the whole field list, not
                // before it.
                occupy.occupiedClub.clubBase.clubKey = reader.ReadInt32();
                occupy.occupiedClub.clubBase.clubName = reader.ReadString();
                occupy.occupiedClub.clubBase.emblemKey = reader.ReadInt32();
            }
            return new Result((int)result);
        }

        public static Result OnSend_R_CLUB_OCCUPY_REGIST(int stadiumID, byte memLevel)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_REGIST))
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_REGIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The stadium ID goes out as Int32 and the member level as a single byte.
            writer.Serialize(stadiumID);
            writer.Serialize(memLevel);

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_CLUB_OCCUPY_REGIST(PacketRead reader, out OccupyRegistInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_REGIST);
            WaitingUI.Active(false);

            info = new OccupyRegistInfo();
            var result = reader.ReadByte();
            if (result == 0)
            {
                // Field names on OccupyRegistInfo are used as they stand.
                info.staduimID = reader.ReadInt32();
                info.useClubMoney = reader.ReadInt32();
                info.remainClubMoney = reader.ReadInt64();

                // A remaining club money of -1 or below leaves clubPoint unchanged. Otherwise it
                // is set to the returned total.
                if (-1 < info.remainClubMoney)
                    clubMgr.userClub.clubBase.clubPoint = info.remainClubMoney;

            }
            return new Result((int)result);
        }

        public static Result OnSend_R_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF(int stadiumID, int fieldIdx, int slotIdx)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF))
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(stadiumID);
            // Field and slot indices are sent as bytes, so values above 255 wrap.
            writer.Serialize((byte)fieldIdx);
            writer.Serialize((byte)slotIdx);

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF(PacketRead reader, out int fieldIdx, out int slotIdx, out UseMoneyInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_PARTYMATCH_BLIND_OFF);
            WaitingUI.Active(false);

            // Out parameters must be assigned on every path, so a failed reply hands back 0 for
            // both indices and an empty UseMoneyInfo.
            fieldIdx = 0;
            slotIdx = 0;
            
            info = new UseMoneyInfo();
            var result = reader.ReadByte();
            if (result == 0)
            {
                fieldIdx = reader.ReadByte();
                slotIdx = reader.ReadByte();

                // The three spent amounts are Int32 and the three remaining totals are Int64, read
                // in gold, cash, club money order.
                info.useGold = reader.ReadInt32();
                info.useCash = reader.ReadInt32();
                info.useClubMoney = reader.ReadInt32();
                info.remainGold = reader.ReadInt64();
                info.remainCash = reader.ReadInt64();
                info.remainClubMoney = reader.ReadInt64();

                userBase.InitPrevExchange();

                // Here only values strictly above 0 are pushed to userBase. Zero or negative
                // remaining amounts leave the local totals as they are.
                if (0 < info.remainGold)
                    userBase.Point_Change(info.remainGold);
                if (0 < info.remainCash)
                    userBase.Cash_Change(info.remainCash);
                if (0 < info.remainClubMoney)
                    userBase.Mileage_Change(info.remainClubMoney);

                // After the totals are applied, the match info for this field and slot is
                // refreshed.
                clubMgr.occupyMgr.matchInfo.Refresh_AwayUserInfo(fieldIdx, slotIdx, 0);
            }
            return new Result((int)result);
        }

        public static Result OnSend_R_CLUB_OCCUPY_MATCH_START(int stadiumID, int enemySlotIdx, int enemyKey, int enemyDivision, int enemyClubKey, int enemyClubDivision, string enemyName, string enemyClubName)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_START))
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_START, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(stadiumID);
            // The slot index and both division values are narrowed to single bytes. The keys stay
            // Int32 and the names are strings.
            writer.Serialize((byte)enemySlotIdx);
            writer.Serialize(enemyKey);
            writer.Serialize((byte)enemyDivision);
            writer.Serialize(enemyClubKey);
            writer.Serialize((byte)enemyClubDivision);
            writer.Serialize(enemyName);
            writer.Serialize(enemyClubName);

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_CLUB_OCCUPY_MATCH_START(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_START);
            WaitingUI.Active(false);

            var result = reader.ReadByte();

            if (result == 0)
            {
                // The DataLoader collects team-level data such as names, decks, uniforms and
                // players. The GameLoader collects game progress such as inning, batting order,
                // scores and records. Both are filled from this one reply.
                var dLoader = new Match.DataLoader();
                var gLoader = new Match.GameLoader();

                var occupyID = reader.ReadInt32();
                dLoader.gameNo = reader.ReadInt32();
                // The current inning and inning type are read here but assigned to gLoader only
                // after the team data.
                var playInning = reader.ReadByte();
                var playInningType = reader.ReadByte();
                var awayTeamName = reader.ReadString();
                var homeTeamName = reader.ReadString();
                var awayUserID = reader.ReadInt32();
                var homeUserID = reader.ReadInt32();
                var awayTeamNO = reader.ReadByte();
                var homeTeamNO = reader.ReadByte();
                var awayCountyCode = reader.ReadByte();
                var homeCountyCode = reader.ReadByte();

                // Chained assignment writes the same user ID into both loaders.
                dLoader.awayTeamData.userID = gLoader.awayTeamInfo.userID = awayUserID;
                dLoader.homeTeamData.userID = gLoader.homeTeamInfo.userID = homeUserID;

                dLoader.awayTeamData.countryCode = awayCountyCode;
                dLoader.homeTeamData.countryCode = homeCountyCode;

                // The side whose user ID equals the local user's key is marked as the user team.
                // If the away ID does not match, the home side is marked even when the home ID
                // does not match either. For example, with key 5, away 5 marks away; with key 5,
                // away 9 and home 12, home is marked.
                if (userBase.nUserKey == awayUserID)
                {
                    dLoader.awayTeamData.isUserTeam = true;
                    dLoader.homeTeamData.isUserTeam = false;
                }
                else
                {
                    dLoader.homeTeamData.isUserTeam = true;
                    dLoader.awayTeamData.isUserTeam = false;
                }

                // Team numbers arrive as bytes and are converted to team IDs before being stored
                // in both loaders.
                dLoader.awayTeamData.teamID = gLoader.awayTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO(awayTeamNO);
                dLoader.homeTeamData.teamID = gLoader.homeTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO(homeTeamNO);

                dLoader.awayTeamData.teamName = awayTeamName;
                dLoader.homeTeamData.teamName = homeTeamName;

                // The stadium is derived from the occupation ID rather than sent separately.
                dLoader.stadiumID = Club.Utility.GetStadiumIDFromOccupyID(occupyID);

                gLoader.playInning = playInning;
                gLoader.playInningType = (Match.InningType)playInningType;

                // Deck IDs arrive as four Int32 values per team, away first then home, each as
                // year, team, kind, enchant.
                dLoader.awayTeamData.teamDeckIDs.yearID = reader.ReadInt32();
                dLoader.awayTeamData.teamDeckIDs.teamID = reader.ReadInt32();
                dLoader.awayTeamData.teamDeckIDs.kindID = reader.ReadInt32();
                dLoader.awayTeamData.teamDeckIDs.enchantID = reader.ReadInt32();

                dLoader.homeTeamData.teamDeckIDs.yearID = reader.ReadInt32();
                dLoader.homeTeamData.teamDeckIDs.teamID = reader.ReadInt32();
                dLoader.homeTeamData.teamDeckIDs.kindID = reader.ReadInt32();
                dLoader.homeTeamData.teamDeckIDs.enchantID = reader.ReadInt32();

                dLoader.awayTeamData.teamUniformID = reader.ReadInt32();
                dLoader.homeTeamData.teamUniformID = reader.ReadInt32();

                gLoader.awayTeamInfo.batterIndex = reader.ReadByte();
                gLoader.homeTeamInfo.batterIndex = reader.ReadByte();

                dLoader.awayTeamData.starter = reader.ReadByte();
                dLoader.homeTeamData.starter = reader.ReadByte();

                gLoader.awayTeamInfo.holdCondition = reader.ReadByte();
                gLoader.homeTeamInfo.holdCondition = reader.ReadByte();

                gLoader.awayTeamInfo.pitchCount = reader.ReadInt32();
                gLoader.homeTeamInfo.pitchCount = reader.ReadInt32();

                // The inning score list has an Int16 count. Each entry is a byte inning, a byte
                // type and an Int16 score. Top entries go to the away team and Bottom entries to
                // the home team; any other type is still read, so the stream stays aligned, but is
                // dropped. For example, (3, Top, 2) adds a score of 2 for inning 3 to away.
                var inningCount = reader.ReadInt16();
                for (int loop = 0; loop < inningCount; loop++)
                {
                    var numInning = reader.ReadByte();
                    var inningType = reader.ReadByte();
                    var scoreValue = reader.ReadInt16();

                    switch ((Match.InningType)inningType)
                    {
                        case Match.InningType.Top:
                            gLoader.awayTeamInfo.inningScore.Add(new Match.xInningScore(numInning, scoreValue));
                            break;
                        case Match.InningType.Bottom:
                            gLoader.homeTeamInfo.inningScore.Add(new Match.xInningScore(numInning, scoreValue));
                            break;
                    }
                }

                // The remaining blocks are read in a fixed order: player lists, synergies, stats,
                // changes, four record lists, then situations. Stats are applied by ref to the
                // player lists just read, so the lists must come first. Records go away pitcher,
                // away batter, home pitcher, home batter.
                OnRead_A_CLUB_OCCUPY_MATCH_P_LIST(reader, out dLoader.awayTeamData.players);
                OnRead_A_CLUB_OCCUPY_MATCH_P_LIST(reader, out dLoader.homeTeamData.players);
                OnRead_A_CLUB_OCCUPY_SYNERGY(reader, ref dLoader.awayTeamData.synergyIDs);
                OnRead_A_CLUB_OCCUPY_SYNERGY(reader, ref dLoader.homeTeamData.synergyIDs);
                OnRead_A_CLUB_OCCUPY_P_STAT(reader, ref dLoader.awayTeamData.players);
                OnRead_A_CLUB_OCCUPY_P_STAT(reader, ref dLoader.homeTeamData.players);
                OnRead_A_CLUB_OCCUPY_P_CHANGE(reader, out gLoader.awayTeamInfo.changeDatas);
                OnRead_A_CLUB_OCCUPY_P_CHANGE(reader, out gLoader.homeTeamInfo.changeDatas);
                OnRead_A_CLUB_OCCUPY_P_RECORD(reader, out gLoader.awayTeamInfo.pitcherRecords);
                OnRead_A_CLUB_OCCUPY_P_RECORD(reader, out gLoader.awayTeamInfo.batterRecords);
                OnRead_A_CLUB_OCCUPY_P_RECORD(reader, out gLoader.homeTeamInfo.pitcherRecords);
                OnRead_A_CLUB_OCCUPY_P_RECORD(reader, out gLoader.homeTeamInfo.batterRecords);
                OnRead_A_CLUB_OCCUPY_SITUATION(reader, out gLoader.gameSituation);

                // The game loader is applied only when ApplyMatchData reports success for the same
                // matchDataMgr.
                if (dLoader.ApplyMatchData(clubMgr.occupyMgr.matchDataMgr))
                    clubMgr.occupyMgr.matchDataMgr.ApplyGameLoader(gLoader);
            }
            return new Result((int)result);
        }

        public static Result OnSend_R_CLUB_OCCUPY_MATCH_LOAD(int stadiumID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_LOAD))
                return Result.Locked;

            WaitingUI.Active(true);

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_LOAD, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(stadiumID);

            return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reloads a match already in progress. The layout differs from match start: outs, strikes,
        /// balls and three runners follow the inning, and team names come before the user IDs.
        /// </summary>
        public static Result OnRecv_A_CLUB_OCCUPY_MATCH_LOAD(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_LOAD);
            WaitingUI.Active(false);

            var result = reader.ReadByte();
            if (result == 0)
            {
                var dLoader = new Match.DataLoader();
                var gLoader = new Match.GameLoader();

                var occupyID = reader.ReadInt32();
                dLoader.gameNo = reader.ReadInt32();

                // Inning, type and count bytes go straight into the GameLoader; they are not held
                // in locals.
                gLoader.playInning = reader.ReadByte();
                gLoader.playInningType = (Match.InningType)reader.ReadByte();
                gLoader.outCount = reader.ReadByte();
                gLoader.strikeCount = reader.ReadByte();
                gLoader.ballCount = reader.ReadByte();

                // Runners are read for first, second and third base in that order.
                OnRead_A_CLUB_OCCUPY_RUNNER(reader, out gLoader.runner_01base);
                OnRead_A_CLUB_OCCUPY_RUNNER(reader, out gLoader.runner_02base);
                OnRead_A_CLUB_OCCUPY_RUNNER(reader, out gLoader.runner_03base);

                dLoader.awayTeamData.teamName = reader.ReadString();
                dLoader.homeTeamData.teamName = reader.ReadString();

                var awayUserID = reader.ReadInt32();
                var homeUserID = reader.ReadInt32();
                var awayTeamNO = reader.ReadByte();
                var homeTeamNO = reader.ReadByte();
                var awayCountryCode = reader.ReadByte();
                var homeCountryCode = reader.ReadByte();

                dLoader.awayTeamData.userID = gLoader.awayTeamInfo.userID = awayUserID;
                dLoader.homeTeamData.userID = gLoader.homeTeamInfo.userID = homeUserID;


                // The user-team choice follows the same rule as match start. Home is marked
                // whenever the local key differs from the away user ID.
                if (userBase.nUserKey == awayUserID)
                {
                    dLoader.awayTeamData.isUserTeam = true;
                    dLoader.homeTeamData.isUserTeam = false;
                }
                else
                {
                    dLoader.homeTeamData.isUserTeam = true;
                    dLoader.awayTeamData.isUserTeam = false;
                }

                dLoader.awayTeamData.teamID = gLoader.awayTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO(awayTeamNO);
                dLoader.homeTeamData.teamID = gLoader.homeTeamInfo.teamID = Manage.Utility.GetTeamIDFromTeamNO(homeTeamNO);

                dLoader.awayTeamData.countryCode = awayCountryCode;
                dLoader.homeTeamData.countryCode = homeCountryCode;

                dLoader.awayTeamData.teamDeckIDs.yearID = reader.ReadInt32();
                dLoader.awayTeamData.teamDeckIDs.teamID = reader.ReadInt32();
                dLoader.awayTeamData.teamDeckIDs.kindID = reader.ReadInt32();
                dLoader.awayTeamData.teamDeckIDs.enchantID = reader.ReadInt32();

                dLoader.homeTeamData.teamDeckIDs.yearID = reader.ReadInt32();
                dLoader.homeTeamData.teamDeckIDs.teamID = reader.ReadInt32();
                dLoader.homeTeamData.teamDeckIDs.kindID = reader.ReadInt32();
                dLoader.homeTeamData.teamDeckIDs.enchantID = reader.ReadInt32();

                dLoader.awayTeamData.teamUniformID = reader.ReadInt32();
                dLoader.homeTeamData.teamUniformID = reader.ReadInt32();

                gLoader.awayTeamInfo.batterIndex = reader.ReadByte();
                gLoader.homeTeamInfo.batterIndex = reader.ReadByte();

                dLoader.awayTeamData.starter = reader.ReadByte();
                dLoader.homeTeamData.starter = reader.ReadByte();

                gLoader.awayTeamInfo.holdCondition = reader.ReadByte();
                gLoader.homeTeamInfo.holdCondition = reader.ReadByte();

                gLoader.awayTeamInfo.pitchCount = reader.ReadInt32();
                gLoader.homeTeamInfo.pitchCount = reader.ReadInt32();

                // Same inning score layout and Top/Bottom split as in match start.
                var inningCount = reader.ReadInt16();
                for (int loop = 0; loop < inningCount; loop++)
                {
                    var numInning = reader.ReadByte();
                    var inningType = reader.ReadByte();
                    var scoreValue = reader.ReadInt16();

                    switch ((Match.InningType)inningType)
                    {
                        case Match.InningType.Top:
                            gLoader.awayTeamInfo.inningScore.Add(new Match.xInningScore(numInning, scoreValue));
                            break;
                        case Match.InningType.Bottom:
                            gLoader.homeTeamInfo.inningScore.Add(new Match.xInningScore(numInning, scoreValue));
                            break;
                    }
                }

                // Block order matches match start exactly. Stats must follow the player lists they
                // update by ref.
                OnRead_A_CLUB_OCCUPY_MATCH_P_LIST(reader, out dLoader.awayTeamData.players);
                OnRead_A_CLUB_OCCUPY_MATCH_P_LIST(reader, out dLoader.homeTeamData.players);
                OnRead_A_CLUB_OCCUPY_SYNERGY(reader, ref dLoader.awayTeamData.synergyIDs);
                OnRead_A_CLUB_OCCUPY_SYNERGY(reader, ref dLoader.homeTeamData.synergyIDs);
                OnRead_A_CLUB_OCCUPY_P_STAT(reader, ref dLoader.awayTeamData.players);
                OnRead_A_CLUB_OCCUPY_P_STAT(reader, ref dLoader.homeTeamData.players);
                OnRead_A_CLUB_OCCUPY_P_CHANGE(reader, out gLoader.awayTeamInfo.changeDatas);
                OnRead_A_CLUB_OCCUPY_P_CHANGE(reader, out gLoader.homeTeamInfo.changeDatas);
                OnRead_A_CLUB_OCCUPY_P_RECORD(reader, out gLoader.awayTeamInfo.pitcherRecords);
                OnRead_A_CLUB_OCCUPY_P_RECORD(reader, out gLoader.awayTeamInfo.batterRecords);
                OnRead_A_CLUB_OCCUPY_P_RECORD(reader, out gLoader.homeTeamInfo.pitcherRecords);
                OnRead_A_CLUB_OCCUPY_P_RECORD(reader, out gLoader.homeTeamInfo.batterRecords);
                OnRead_A_CLUB_OCCUPY_SITUATION(reader, out gLoader.gameSituation);

                // As in match start, the game loader is applied only when ApplyMatchData succeeds.
                if (dLoader.ApplyMatchData(clubMgr.occupyMgr.matchDataMgr))
                    clubMgr.occupyMgr.matchDataMgr.ApplyGameLoader(gLoader);

            }
            return new Result((int)result);
        }

        /// <summary>
        /// Sends the end-of-turn state. Unlike the requests above, it takes no Packet lock, shows
        /// no waiting UI and uses AES encryption.
        /// </summary>
        public static Result OnSend_N_CLUB_OCCUPY_MATCH_TURNEND(Match.GameKeeper gKeeper)
        {
            // A null keeper logs an error and calls Debug.Break, which pauses play in the Unity
            // editor. It then returns a Result built from 0 and 1001 without sending.
            if (gKeeper == null)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return new Result(0, 1001);
            }

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_CLUB_OCCUPY_MATCH_TURNEND, PACKET_ENCRYPT_TYPE.pET_AES);
            // Counts and indices are narrowed to bytes; pitchCount goes out at its own width.
            writer.Serialize((byte)gKeeper.playInningScore);
            writer.Serialize((byte)gKeeper.outCount);
            writer.Serialize((byte)gKeeper.strikeCount);
            writer.Serialize((byte)gKeeper.ballCount);
            writer.Serialize((byte)gKeeper.pitcherStamina);
            writer.Serialize(gKeeper.pitchCount);
            writer.Serialize((byte)gKeeper.batterIndex);
            // Record lists are packed home pitcher, home batter, away pitcher, away batter,
            // followed by situations, the three runners, win/lose/save pitcher IDs, and the user
            // team's stamina.
            OnPack_N_CLUB_OCCUPY_INGAME_RECORD(writer, gKeeper.homeTeamData.pitcherRecords);
            OnPack_N_CLUB_OCCUPY_INGAME_RECORD(writer, gKeeper.homeTeamData.batterRecords);
            OnPack_N_CLUB_OCCUPY_INGAME_RECORD(writer, gKeeper.awayTeamData.pitcherRecords);
            OnPack_N_CLUB_OCCUPY_INGAME_RECORD(writer, gKeeper.awayTeamData.batterRecords);
            OnPack_N_CLUB_OCCUPY_INGAME_SITUATION(writer, gKeeper);
            OnPack_N_CLUB_OCCUPY_INGAME_RUNNER(writer, gKeeper.runner_01Base);
            OnPack_N_CLUB_OCCUPY_INGAME_RUNNER(writer, gKeeper.runner_02Base);
            OnPack_N_CLUB_OCCUPY_INGAME_RUNNER(writer, gKeeper.runner_03Base);
            writer.Serialize(gKeeper.winPitcherID);
            writer.Serialize(gKeeper.losePitcherID);
            writer.Serialize(gKeeper.savePitcherID);
            OnPack_N_CLUB_OCCUPY_INGAME_STAMINA(writer, gKeeper.userTeamData.pitcherStamina);

            // Only after a successful send are the turn, records and situations logged and the
            // keeper reset. On failure the keeper keeps its state.
            if (writer.SendPacketEx(false))
            {
                gKeeper.LOG_GameTurnEnd();
                gKeeper.LOG_GameRecords();
                gKeeper.LOG_GameSituations();
                gKeeper.Reset();
                return Result.OK;
            }
            else
            {
                Debug.LogError("[INGAME] OnSend_N_CLUB_OCCUPY_MATCH_TURNEND error!");
                return Result.Failed;
            }
        }

        private static void OnPack_N_CLUB_OCCUPY_INGAME_RECORD(PacketWriter pw, List<Match.xPlayerRecord> records)
        {
            // Each record is a player ID followed by type and value narrowed to bytes, preceded by
            // a byte count.
            pw.Serialize((byte)records.Count);

            foreach (var rec in records)
            {
                pw.Serialize(rec.playerID);
                pw.Serialize((byte)rec.recordType);
                pw.Serialize((byte)rec.recordValue);
            }
        }

        private static void OnPack_N_CLUB_OCCUPY_INGAME_SITUATION(PacketWriter pw, Match.GameKeeper gKeeper)
        {
            // The situation count is cast to a byte once, and the loop uses that same byte. The
            // number of entries written therefore always equals the count sent. For example, 300
            // situations send a count of 44 and 44 entries.
            byte count = (byte)gKeeper.situationCount;
            pw.Serialize(count);

            for (int loop = 0; loop < count; loop++)
            {
                // Situations are fetched by index from the keeper. Each is written as its player
                // ID followed by eight byte-narrowed fields.
                var situtaion = gKeeper.GetSituation(loop);

                if (situtaion == null)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }

                pw.Serialize(situtaion.playerID);
                pw.Serialize((byte)situtaion.inning);
                pw.Serialize((byte)situtaion.inningType);
                pw.Serialize((byte)situtaion.situation);
                pw.Serialize((byte)situtaion.enchant);
                pw.Serialize((byte)situtaion.position);
                pw.Serialize((byte)situtaion.index);
                pw.Serialize((byte)situtaion.overall);
                pw.Serialize((byte)situtaion.extraValue);
            }
        }

        private static void OnPack_N_CLUB_OCCUPY_INGAME_RUNNER(PacketWriter pw, Match.xRunnerData runner)
        {
            // A runner is written as its player ID followed by its pitcher ID.
            pw.Serialize(runner.playerID);
            pw.Serialize(runner.pitcherID);
        }

        private static void OnPack_N_CLUB_OCCUPY_INGAME_STAMINA(PacketWriter pw, List<Match.xPlayerValue> values)
        {
            // Stamina entries are a byte count, then each player ID with its stat value narrowed
            // to a byte.
            pw.Serialize((byte)values.Count);
            foreach (var val in values)
            {
                pw.Serialize(val.playerID);
                pw.Serialize((byte)val.statValue);
            }
        }

        #endregion

        #region EXCHANGE

        /// <summary>
        /// Reports an inning change. It checks for null first, then takes the lock, and shows no
        /// waiting UI.
        /// </summary>
        public static Result OnSend_R_CLUB_OCCUPY_MATCH_INNING_CHANGE(Match.GameKeeper gKeeper)
        {
            if (gKeeper == null)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return new Result(0, 1001);
            }

            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_INNING_CHANGE))
                return Result.Locked;

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_INNING_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize((byte)gKeeper.playInningType);
            writer.Serialize((byte)gKeeper.playInning);

            // If the send fails, the lock is released here so a later inning change can lock
            // again. After a successful send the lock stays held.
            if (!writer.SendPacketEx(false))
            {
                Debug.LogError("[INGAME] OnSend_R_CLUB_OCCUPY_MATCH_INNING_CHANGE error!");
                Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_INNING_CHANGE);
                return Result.Failed;
            }

            // The inning change is logged only after the packet has been sent.
            gKeeper.LOG_GameInningChange();

            return Result.OK;
        }

        #endregion
    }
}
