/*
 * Runs the client side of season-mode network exchanges with the server. Send methods refuse with
 * Locked while a request of the same type is pending, turn on the waiting UI, write fields in a
 * fixed order and send. Receive methods release that lock, hide the UI, read fields in exactly the
 * order the server writes them, and apply the data to shared state: seasonMgr, itemMgr and player
 * cards. The user-team record reply moves seasonMgr to Load_AIRecord, and the AI record reply
 * moves it to Load_Schedule only on its last packet, so the loading steps run in that order. A
 * result byte of 0 means success and is returned wrapped in a Result.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using Season;

namespace Net
{
    public static partial class GProtocol
    {
        #region [PACKET-LISTENER] R_SEASON_RECORD_I

        /// <summary>
        /// Reads the user team's season data in five sections: streak, batter and pitcher entries
        /// per player, then team totals for the user team and for other teams, then win, loss and
        /// draw counts. If the user team can't be found, the rest of the payload is left unread,
        /// but the status still advances so loading goes on.
        /// </summary>
        public static Result OnRecv_A_SEASON_RECORD_I(PacketRead reader)
        {
            // Unlocking and hiding the waiting UI come first, so every return path below leaves
            // both released.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_RECORD_I);
            WaitingUI.Active(false);

            // Debug.Break only pauses the Unity editor, so after the log, parsing continues even
            // with an invalid manager.
            if (!seasonMgr.isValid)
            {
                Debug.LogErrorFormat("[SEASON] season manager isn't valid!");
                Debug.Break();
            }

            Season.Team team = seasonMgr.teamMgr.FindTeam(seasonMgr.userTeamID);
            if (team == null)
            {
                Debug.LogErrorFormat("[SEASON] user team({0}) find is failed!", seasonMgr.userTeamID);
                Debug.Break();
                // Returning OK here with the status advanced keeps the load sequence moving toward
                // the AI records, even though the user team gets no data.
                seasonMgr.OnStatus(SeasonStatus.Load_AIRecord);
                return Result.OK;
            }

            // One scratch buffer serves all three per-player sections and is sized to the larger
            // type count. For example, counts of 20 and 8 give 20 slots. Each entry overwrites the
            // buffer from index 0 before its values are used.
            int capacity = Mathf.Max((int)PitcherRecord.Type.MAX, (int)StreakRecord.Type.MAX);
            int[] records = new int[capacity];
            int count = 0;

            // 1. 연승기록
            count = (int)reader.ReadByte();
            // The entry count is a single byte, so each section holds at most 255 players.
            for (int i = 0; i < count; i++)
            {
                int playerID = reader.ReadInt32();

                // Streak values arrive as unsigned 16-bit numbers (0 to 65535) and are widened to
                // int.
                for (int t = 0; t < (int)StreakRecord.Type.MAX; t++)
                {
                    records[t] = (int)reader.ReadUInt16();
                }

                // The values are read before the card lookup, so an unknown player only drops its
                // own entry and the reader stays aligned for the next one.
                PlayerBase player = Manage.Utility.FindPlayerCard(playerID);
                if (player != null)
                {
                    // The unique id, player id and enchant come from the local card, not from the
                    // packet. The team id comes from the user team found above.
                    StreakRecord record = new StreakRecord(player.uniqueID, player.playerID, team.teamID, player.playerEnchant);
                    for (int w = 0; w < (int)StreakRecord.Type.MAX; w++)
                    {
                        // Each raw number is wrapped in a StreakRecord.Value before it is stored
                        // under its type index.
                        record.SetRecord((StreakRecord.Type)w, new StreakRecord.Value(records[w]));
                    }
                    team.recordInfo.InsertStreakRecord(record);
                }
            }

            // 2. 타자기록
            count = (int)reader.ReadByte();
            for (int i = 0; i < count; i++)
            {
                int playerID = reader.ReadInt32();

                // Batter entries carry PitcherRecord.Type.MAX signed 16-bit values on the wire,
                // the same count as pitcher entries. The batter record below takes its values from
                // the start of the buffer.
                for (int t = 0; t < (int)PitcherRecord.Type.MAX; t++)
                {
                    // The values are signed 16-bit, so they range from -32768 to 32767 before
                    // widening.
                    records[t] = (int)reader.ReadInt16();
                }

                PlayerBase player = Manage.Utility.FindPlayerCard(playerID);
                if (player != null)
                {
                    BatterRecord record = new BatterRecord(player.uniqueID, player.playerID, team.teamID);
                    for (int w = 0; w < (int)BatterRecord.Type.MAX; w++)
                    {
                        record.SetRecord((BatterRecord.Type)w, records[w] );
                    }
                    // Base info uses the card's enchant and main position, so a batter's record
                    // reflects the card as it is now on the client.
                    record.SetBaseInfo(player.playerEnchant, (int)player.mainPosition);
                    team.recordInfo.InsertBatterRecord(record, true);
                }
            }

            // 3. 투수기록
            count = (int)reader.ReadByte();
            for (int i = 0; i < count; i++)
            {
                int playerID = reader.ReadInt32();

                for (int t = 0; t < (int)PitcherRecord.Type.MAX; t++)
                {
                    // Pitcher entries use the same signed 16-bit layout, and every value read is
                    // applied to the record.
                    records[t] = (int)reader.ReadInt16();
                }

                PlayerBase player = Manage.Utility.FindPlayerCard(playerID);
                if (player != null)
                {
                    PitcherRecord record = new PitcherRecord(player.uniqueID, player.playerID, team.teamID);
                    for (int w = 0; w < (int)PitcherRecord.Type.MAX; w++)
                    {
                        record.SetRecord((PitcherRecord.Type)w, records[w]);
                    }
                    record.SetBaseInfo(player.playerEnchant, (int)player.mainPosition);
                    team.recordInfo.InsertPitcherRecord(record, true);
                }
            }

            // 4. 전체 기록
            // 4.1 유저팀 전체 기록
            TeamTotalRecord update = team.recordInfo.totalRecord;
            // Each team-total block holds PitcherRecord.Type.MAX Int32 values. In the batter
            // block, indices at or above BatterRecord.Type.MAX are read but discarded, so the
            // reader moves past the whole block.
            for (int i = 0; i < (int)PitcherRecord.Type.MAX; i++)
            {
                int value = reader.ReadInt32();
                if (i < (int)BatterRecord.Type.MAX)
                {
                    update.batterRecords.SetRecord((BatterRecord.Type)i, value);
                }
            }
            // The pitcher half of the user team's totals, written into the team's totalRecord.
            for (int i = 0; i < (int)PitcherRecord.Type.MAX; i++)
            {
                int value = reader.ReadInt32();
                if (i < (int)PitcherRecord.Type.MAX)
                {
                    update.pitcherRecords.SetRecord((PitcherRecord.Type)i, value);
                }
            }

            // 4.2 다른팀 전체 기록
            TeamTotalRecord others = new TeamTotalRecord(seasonMgr.userTeamID, seasonMgr.userTeamID);
            // The other teams' totals have the same two-block layout. They are collected into a
            // new TeamTotalRecord and handed to the team in one call after both blocks are read.
            for (int i = 0; i < (int)PitcherRecord.Type.MAX; i++)
            {
                int value = reader.ReadInt32();
                if (i < (int)BatterRecord.Type.MAX)
                {
                    others.batterRecords.SetRecord((BatterRecord.Type)i, value);
                }
            }
            for (int i = 0; i < (int)PitcherRecord.Type.MAX; i++)
            {
                int value = reader.ReadInt32();
                if (i < (int)PitcherRecord.Type.MAX)
                {
                    others.pitcherRecords.SetRecord((PitcherRecord.Type)i, value);
                }
            }
            team.SetTotalSeasonRecord(others);

            // 5. 팀 승/패/무
            Season.OtherRecord teamResult = new Season.OtherRecord();
            // Three Int32 values follow, in the order wins, losses, draws.
            teamResult.winCount = reader.ReadInt32();
            teamResult.loseCount = reader.ReadInt32();
            teamResult.drawCount = reader.ReadInt32();
            team.SetTotalSeasonResult(teamResult);

            // This moves to the next load step only after all five sections are consumed.
            seasonMgr.OnStatus(SeasonStatus.Load_AIRecord);

            return Result.OK;
        }
        #endregion


        #region [PACKET-LISTENER] R_SEASON_RECORD_AI

        /// <summary>
        /// Requests the AI teams' season records with an empty payload. The lock stays held until
        /// the reply marked last arrives.
        /// </summary>
        public static Result OnSend_R_SEASON_RECORD_AI()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_RECORD_AI))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_RECORD_AI, PACKET_ENCRYPT_TYPE.pET_NONE);

            if (!pw.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Handles one packet of a reply that may span several packets. Each packet starts with a
        /// flag byte, exposed through isLast so the caller knows whether more packets follow. The
        /// lock and the waiting UI are released only on the last packet, and only then does the
        /// status move to Load_Schedule.
        /// </summary>
        public static Result OnRecv_A_SEASON_RECORD_AI(PacketRead reader, out bool isLast)
        {
            // Any non-zero flag counts as last: 0 gives false, and 1 or 2 give true.
            byte last = reader.ReadByte();
            // 0: 아직 데이터가 남아있음, 1:마지막
            isLast = 0 < last ? true : false;

            if (isLast)
            {
                Packet.Unlock(PROTOCOL_TYPE.R_SEASON_RECORD_AI);
                WaitingUI.Active(false);
            }

            if (!seasonMgr.isValid)
            {
                Debug.LogErrorFormat("[SEASON] season manager isn't valid!");
                Debug.Break();
            }

            // AI players have no local card, so every AI record gets one enchant value derived
            // from the season difficulty level.
            int enchant = Season.Utility.GetSeasonDifficultEnchant(seasonMgr.seasonSetInfo.seasonLevel);
            // The team is kept across entries so FindSeasonTeamFromPlayerID can reuse it while
            // consecutive players belong to the same team.
            Season.Team team = null;

            int capacity = Mathf.Max((int)PitcherRecord.Type.MAX, (int)StreakRecord.Type.MAX);
            int[] records = new int[capacity];
            int playerID = 0;

            // 1. 타자기록
            int count = reader.ReadUInt16();
            // Counts here are UInt16, allowing up to 65535 entries per packet, unlike the byte
            // counts in the user-team reply.
            for (int i = 0; i < count; i++)
            {
                playerID = reader.ReadInt32();

                // Values are read before the team lookup, so a skipped entry still advances the
                // reader past its values.
                for (int t = 0; t < (int)PitcherRecord.Type.MAX; t++)
                {
                    records[t] = (int)reader.ReadInt16();
                }

                if (FindSeasonTeamFromPlayerID(playerID, ref team) == false)
                    continue;

                // Without a card, the playerID fills both the unique id and the player id slots of
                // the record.
                BatterRecord record = new BatterRecord(playerID, playerID, team.teamID);
                for (int w = 0; w < (int)BatterRecord.Type.MAX; w++)
                {
                    record.SetRecord((BatterRecord.Type)w, records[w]);
                }
                // The main position is looked up by player id, because there is no card to read it
                // from.
                record.SetBaseInfo(enchant, (int)Manage.Utility.GetPlayerMainPosition(playerID));
                team.recordInfo.InsertBatterRecord(record, true);
            }

            // 2. 투수기록
            count = reader.ReadUInt16();
            for (int i = 0; i < count; i++)
            {
                playerID = reader.ReadInt32();

                for (int t = 0; t < (int)PitcherRecord.Type.MAX; t++)
                {
                    records[t] = (int)reader.ReadInt16();
                }

                if (FindSeasonTeamFromPlayerID(playerID, ref team) == false)
                    continue;

                PitcherRecord record = new PitcherRecord(playerID, playerID, team.teamID);
                for (int w = 0; w < (int)PitcherRecord.Type.MAX; w++)
                {
                    record.SetRecord((PitcherRecord.Type)w, records[w]);
                }
                record.SetBaseInfo(enchant, (int)Manage.Utility.GetPlayerMainPosition(playerID));
                team.recordInfo.InsertPitcherRecord(record, true);
            }

            // 마지막 데이타 패킷 수신인 경우.
            if (isLast)
            {
                // Only the final packet advances the status, so the schedule loads after all AI
                // records are in.
                seasonMgr.OnStatus(SeasonStatus.Load_Schedule);
            }

            return Result.OK;
        }

        /// <summary>
        /// Derives the team id from the season level and the player id. If the cached team already
        /// has that id, it is kept; otherwise the team is looked up again and the ref is
        /// overwritten. For example, two players of team 5 cost one FindTeam call, and a following
        /// player of team 7 costs a second. A failed lookup leaves the ref null, so the next call
        /// looks up again, and the method returns false so the caller skips the entry.
        /// </summary>
        private static bool FindSeasonTeamFromPlayerID(int playerID, ref Season.Team team)
        {
            int teamID = Season.Utility.GetSeasonTeamIDFromPlayerID(seasonMgr.seasonLevel, playerID);

            if (team == null || team.teamID != teamID)
            {
                team = seasonMgr.teamMgr.FindTeam(teamID);

                if (team == null)
                {
                    Debug.LogErrorFormat("[SEASON] team({0}/{1}) find is failed!", teamID, playerID);
                }
            }

            return team != null ? true : false;
        }

        #endregion


        #region [PACKET-LISTENER] R_SEASON_CONDITION

        /// <summary>
        /// Asks the server to apply a condition item to the listed players. The payload is the item
        /// id (Int32), a one-byte count, and each unique id as Int32. The count is a single byte,
        /// so the list must hold at most 255 ids for the count to match the ids written.
        /// </summary>
        public static Result OnSend_R_SEASON_CONDITION(int itemID, List<int> uniqueIDs)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_CONDITION))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_CONDITION, PACKET_ENCRYPT_TYPE.pET_NONE);

            pw.Serialize(itemID);
            pw.Serialize((byte)uniqueIDs.Count);
            foreach (int uID in uniqueIDs)
            {
                pw.Serialize(uID);
            }

            if (!pw.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// On result 0, reads the consumed item's unique id and used count, fills info, deducts the
        /// item, then applies a new condition to each listed player and refreshes the user team's
        /// status. On any other result nothing more is read and info is untouched.
        /// </summary>
        public static Result OnRecv_A_SEASON_CONDITION(PacketRead reader, ref UsedItemInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_CONDITION);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                int itemUniqueID = reader.ReadInt32();
                int usedCount = reader.ReadInt32();
                info.uID = itemUniqueID;
                info.usedCount = usedCount;

                ItemData item = null;
                // remainCount is computed from the stack count before UseItem runs. For example, a
                // stack of 5 with 2 used gives 3. If the item isn't found, itemID, effectCategory
                // and remainCount keep the values passed in.
                if (itemMgr.GetItemByUniqueID(itemUniqueID, out item))
                {
                    info.itemID = item.nItemID;
                    info.effectCategory = item.nItemEffCategory;
                    info.remainCount = item.nStackCount - info.usedCount;
                }

                // The deduction is requested even when the lookup above found no item.
                itemMgr.UseItem(itemUniqueID, usedCount);

                int count = (int)reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    int playerID = reader.ReadInt32();
                    // The condition arrives as one byte and is cast to ConditionState.
                    int condition = reader.ReadByte();

                    PlayerBase player = Manage.Utility.FindPlayerCard(playerID);
                    if (player != null)
                    {
                        // The log runs before the assignment, so it shows the old and new
                        // condition side by side.
                        Debug.LogFormat("[선수:상태] uID.({0}) pID.({1}) name({2}) condition({3}>{4})", player.uniqueID, player.playerID, player.name, player.condition.ToString(), ((ConditionState)condition).ToString());

                        player.condition = (ConditionState)condition;
                    }
                    else
                    {
                        // An unknown player is only logged. Its two fields are already consumed,
                        // so the loop stays aligned.
                        Debug.LogErrorFormat("[SEASON] Condition : player({0}/{1}) find is failed!", playerID, condition);
                    }
                }

                // The refresh runs once after all players are updated, so the user team's status
                // reflects every new condition.
                TeamFactory.RefreshMyTeamPlayerStatus(seasonMgr.matchDataMgr.userTeamInfo);
            }

            return new Result((int)result);
        }

        #endregion


        #region [PACKET-LISTENER] R_SEASON_STAMINA

        /// <summary>
        /// Uses the same request layout as the condition item: item id, a one-byte count of at most
        /// 255, then each unique id.
        /// </summary>
        public static Result OnSend_R_SEASON_STAMINA(int itemID, List<int> uniqueIDs)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_STAMINA))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_STAMINA, PACKET_ENCRYPT_TYPE.pET_NONE);

            pw.Serialize(itemID);
            pw.Serialize((byte)uniqueIDs.Count);
            foreach (int uID in uniqueIDs)
            {
                pw.Serialize(uID);
            }

            if (!pw.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// Mirrors the condition reply. Each player entry carries an unsigned 16-bit stamina value
        /// that replaces staminaScaling, and the user team's status is refreshed afterward.
        /// </summary>
        public static Result OnRecv_A_SEASON_STAMINA(PacketRead reader, ref UsedItemInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_STAMINA);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                int itemUniqueID = reader.ReadInt32();
                int usedCount = reader.ReadInt32();
                info.uID = itemUniqueID;
                info.usedCount = usedCount;

                ItemData item = null;
                if(itemMgr.GetItemByUniqueID(itemUniqueID, out item))
                {
                    info.itemID = item.nItemID;
                    info.effectCategory = item.nItemEffCategory;
                    info.remainCount = item.nStackCount - info.usedCount;
                }

                itemMgr.UseItem(itemUniqueID, usedCount);

                int count = (int)reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    int playerID = reader.ReadInt32();
                    // The stamina value is unsigned 16-bit, from 0 to 65535.
                    int staminaRate = reader.ReadUInt16();

                    PlayerBase player = Manage.Utility.FindPlayerCard(playerID);
                    if (player != null)
                    {
                        // The log shows the player's current staminaRate next to the incoming
                        // value, before staminaScaling is overwritten.
                        Debug.LogFormat("[선수:체력] uID.({0}) pID.({1}) name({2}) stamina({3}>{4})", player.uniqueID, player.playerID, player.name, player.staminaRate, staminaRate);

                        player.staminaScaling = staminaRate;
                    }
                    else
                    {
                        Debug.LogErrorFormat("[SEASON] Stamina : player({0}/{1}) find is failed!", playerID, staminaRate);
                    }
                }

				TeamFactory.RefreshMyTeamPlayerStatus(seasonMgr.matchDataMgr.userTeamInfo);
            }

            return new Result((int)result);
        }

        #endregion


        #region [PACKET-LISTENER] R_SEASON_MATCHSTART

        /// <summary>
        /// Starts a season match only while seasonInfo says a match is waiting. It writes roster,
        /// play type, style and pass inning as single bytes, then the item unique id and the home
        /// and away team ids as Int32, with the team ids converted by ConvertToSeasonTeamID. The
        /// byte casts keep only the low 8 bits, so those values must stay within 0 to 255.
        /// </summary>
        public static Result OnSend_R_SEASON_MATCHSTART(int homeTeam, int awayTeam, int playRoster,
                                                        Match.PlayType playType, Match.PlayStyle playStyle, int passInning, int uItemID)
        {
            SeasonInfo seasonInfo = seasonMgr.seasonInfo;
            if (!seasonInfo.isMatchWaiting)
            {
                // This check comes before Lock, so a rejected start doesn't leave the protocol
                // locked or the waiting UI on.
                Debug.LogError("[SEASON] match start error! (match playing is exists)");
                Debug.Break();
                return new Result((ushort)ErrMsgClassType.CLASS_EXIT, (ushort)ERR_SEASON.EXIT_INVALID_VALUE);
            }

            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_MATCHSTART))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_MATCHSTART, PACKET_ENCRYPT_TYPE.pET_NONE);
            
            pw.Serialize((byte)playRoster);
            pw.Serialize((byte)playType);
            pw.Serialize((byte)playStyle);
            pw.Serialize((byte)passInning);
            pw.Serialize((int)uItemID);
            pw.Serialize((int)seasonMgr.ConvertToSeasonTeamID(homeTeam));
            pw.Serialize((int)seasonMgr.ConvertToSeasonTeamID(awayTeam));

            if (!pw.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// On success, copies seasonMgr's play options into the match data manager and applies the
        /// used supply item and recharger counts. It then builds a DataLoader from both teams plus
        /// the starters, player lists, stats, synergies and uniforms read from the packet, and
        /// applies it. Streak records are built for every match; rank and season records only when
        /// the match isn't quick play.
        /// </summary>
        public static Result OnRecv_A_SEASON_MATCHSTART(PacketRead reader, ref int usedItemID)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_MATCHSTART);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                Match.DataManager dataMgr = seasonMgr.matchDataMgr;

                // 경기 진행 옵션
                dataMgr.SetPlayType(seasonMgr.playType);
                dataMgr.SetPlayQuick(seasonMgr.playQuick);
                dataMgr.SetPlayStyle(seasonMgr.playStyle);
                dataMgr.SetPassInning(seasonMgr.passInning);
                // AdjustPlayType runs after all four setters, so it works on the values just set.
                // The module type is taken from seasonMgr.playType, not from the adjusted value.
                dataMgr.AdjustPlayType();
                dataMgr.SetModuleType(Season.Utility.GetModuleType(seasonMgr.playType));

                // 사용된 보급품 ( if equal 0, non-use)
                int uItemID = reader.ReadInt32();
                // The receiver treats any value of zero or below as "no item used". usedItemID is
                // written only when the item is found in the inventory; otherwise the caller's
                // value stays.
                if (uItemID > 0)
                {
                    ItemData item = null;
                    if (itemMgr.GetItemByUniqueID(uItemID, out item))
                    {
                        usedItemID = item.nItemID;
                        // Starting a match consumes exactly one unit of the supply item.
                        itemMgr.UseItem(uItemID, 1);
                    }
                }


                // 사용된 충전기
                int count = (int)reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    int playerID = reader.ReadInt32();
                    // The remaining recharger count is one byte per player. Unknown players are
                    // skipped after their fields are read.
                    int remain = (int)reader.ReadByte();

                    PlayerBase player = Manage.Utility.FindPlayerCard(playerID);
                    if (player != null)
                    {
                        player.remainRecharter = remain;
                    }
                }

                Match.DataLoader loader = new Match.DataLoader();

                // 신규 선수
                Match.TeamInfo awayTeamInfo = dataMgr.teamMgr.awayTeam;
                Match.TeamInfo homeTeamInfo = dataMgr.teamMgr.homeTeam;
                // If either team is missing, an exit error is returned and the rest of the packet,
                // starting with the starters, is left unread.
                if (awayTeamInfo == null || homeTeamInfo == null)
                {
                    return new Result((ushort)ErrMsgClassType.CLASS_EXIT, (ushort)ERR_SEASON.EXIT_INVALID_VALUE);
                }

                loader.gameNo = dataMgr.gameNo;
                loader.gameRule = Match.GameRule.Normal; // 유저:AI는 표시기록의 의미없음.
                // The AI sensitivity level is derived from the season difficulty level.
                loader.gameLevel = Season.Utility.GetSeasonDifficultAISensitive(seasonMgr.seasonLevel);
                loader.gameInning = Season.Utility.gamePlayInning;
                loader.playStyle = seasonMgr.playStyle;
                loader.passInning = seasonMgr.passInning;
                // The stadium and the designated-hitter rule both depend on the home team.
                loader.stadiumID = Season.Utility.GetSeasonMatchStadiumID(homeTeamInfo.teamID);
                loader.isWithDH = Manage.Utility.IsWithDHFromTeamID(homeTeamInfo.teamID);
                loader.isAllStar = false;
                loader.awayTeamData.userID = awayTeamInfo.teamID; // Warring : 유저간의 시즌플레이 시, '유저:유저' 간의 동일팀 일 경우 userID가 같음.
                loader.awayTeamData.teamID = awayTeamInfo.teamID;
                loader.awayTeamData.teamName = awayTeamInfo.teamName;
                loader.awayTeamData.isUserTeam = awayTeamInfo.isUserTeam;
                loader.awayTeamData.countryCode = awayTeamInfo.countryCode;
                loader.awayTeamData.teamDeckIDs = awayTeamInfo.teamDeckIDs;
                // The away starter byte is read before the home starter, so these two reads must
                // stay in this order to match the wire layout.
                loader.awayTeamData.starter = reader.ReadByte();
                loader.homeTeamData.userID = homeTeamInfo.teamID; // Warring : 유저간의 시즌플레이 시, '유저:유저' 간의 동일팀 일 경우 userID가 같음.
                loader.homeTeamData.teamID = homeTeamInfo.teamID;
                loader.homeTeamData.teamName = homeTeamInfo.teamName;
                loader.homeTeamData.isUserTeam = homeTeamInfo.isUserTeam;
                loader.homeTeamData.countryCode = homeTeamInfo.countryCode;
                loader.homeTeamData.teamDeckIDs = homeTeamInfo.teamDeckIDs;
                loader.homeTeamData.starter = reader.ReadByte();

                // Every block comes away first, then home: player lists (which create the players
                // collections), then stats filled into those lists, then synergies, then uniforms.
                // Reordering any call would misread the stream.
                OnRead_A_SEASON_ONGAME_P_LIST(reader, out loader.awayTeamData.players);
                OnRead_A_SEASON_ONGAME_P_LIST(reader, out loader.homeTeamData.players);

                OnRead_A_SEASON_ONGAME_P_STAT(reader, ref loader.awayTeamData.players);
                OnRead_A_SEASON_ONGAME_P_STAT(reader, ref loader.homeTeamData.players);
                OnRead_A_SEASON_ONGAME_SYNERGY(reader, ref loader.awayTeamData.synergyIDs);
                OnRead_A_SEASON_ONGAME_SYNERGY(reader, ref loader.homeTeamData.synergyIDs);

                OnRead_A_SEASON_ONGAME_UNIFORM(reader, ref loader.awayTeamData);
                OnRead_A_SEASON_ONGAME_UNIFORM(reader, ref loader.homeTeamData);

                // Failure to apply the loaded data returns an exit-class NO_DATA error.
                if(!loader.ApplyMatchData(dataMgr))
                {
                    return new Result((ushort)ErrMsgClassType.CLASS_EXIT, (ushort)ERR_SEASON.EXIT_NO_DATA);
                }

                if (!Season.Utility.BuildUserStreakRecords(dataMgr))
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }

                // if play quick, no update records
                if (!dataMgr.isQuickPlay)
                {
                    // Because of the short-circuit, the home side isn't built if the away side
                    // fails. Either failure is logged and the match still proceeds.
                    if (!Season.Utility.BuildPlayerRecRankInfo(dataMgr, FieldType.Away, 5)
                    || !Season.Utility.BuildPlayerRecRankInfo(dataMgr, FieldType.Home, 5))
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }

                    if (!Season.Utility.BuildSeasonPlayerRecords(dataMgr, FieldType.Away)
                    || !Season.Utility.BuildSeasonPlayerRecords(dataMgr, FieldType.Home))
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }
                }

                Debug.LogFormat("#Network : Season PR MatchStart {0} {1}", seasonMgr.roundNumber, seasonMgr.seriesType);
            }

            return new Result((int)result);
        }
        #endregion


        #region [PACKET-LISTENER] R_SEASON_MATCHEND

        /// <summary>
        /// Reports the end of a round, and refuses unless the pennant race's current round has
        /// ended. It writes a byte count of round matches; for each match, the converted home and
        /// away team ids, both scores as UInt16 and both pitcher uids. Last comes the user's MVP
        /// sub id.
        /// </summary>
        public static Result OnSend_R_SEASON_MATCHEND()
        {
            // Null checks are ordered so each member is tested before it is dereferenced.
            if (seasonMgr.pennantRace == null || seasonMgr.pennantRace.matchPlaying == null || !seasonMgr.pennantRace.matchPlaying.IsRoundEnd())
            {
                Debug.LogError("!!!--ERROR--!!!");
                return new Result((ushort)ErrMsgClassType.CLASS_EXIT, (ushort)ERR_SEASON.EXIT_INVALID_VALUE);
            }

            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_MATCHEND))
                return Result.Locked;

            WaitingUI.Active(true);
            // This is the only request in this section sent with AES encryption.
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_MATCHEND, PACKET_ENCRYPT_TYPE.pET_AES);
            Season.MatchPlaying match = seasonMgr.pennantRace.matchPlaying;

            // 각 경기의 결과.
            pw.Serialize((byte)match.roundMatches.Count);
            foreach (Season.MatchPlay one in match.roundMatches)
            {
                if (!one.matchResult.isValid)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    break;
                }

                pw.Serialize((int)seasonMgr.ConvertToSeasonTeamID(one.matchInfo.homeTeamID));
                pw.Serialize((int)seasonMgr.ConvertToSeasonTeamID(one.matchInfo.awayTeamID));
                pw.Serialize((ushort)one.matchResult.homeScore);
                pw.Serialize((ushort)one.matchResult.awayScore);
                pw.Serialize((int)one.matchResult.homePitcherUID);
                pw.Serialize((int)one.matchResult.awayPitcherUID);
            }

            // 유저의 MVP(SubID)
            int subID = 0;
            // subID stays 0 when there is no MVP record or the MVP belongs to a team other than
            // the user's.
            if (match.mvpRecord != null && match.mvpRecord.teamID == seasonMgr.userTeamID)
            {
                subID = match.mvpRecord.subID; // battingID or pitchingID
            }
            pw.Serialize((int)subID);
               
            if (!pw.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// On success, reads a long fixed-order payload: the match outcome and point totals,
        /// per-player updates, mission clears, bonus rewards, episode mission data, play time, and
        /// used deco items. These are gathered into a GameReward and applied to the user's match,
        /// points, collection and season progress. The last step moves the status to MatchResult
        /// and clears the resume info.
        /// </summary>
        public static Result OnRecv_A_SEASON_MATCHEND(PacketRead reader, ref SeasonMatchResult info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_MATCHEND);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                // 1. 경기결과
                byte teamResult = reader.ReadByte();
                byte roundNum = reader.ReadByte();
                byte teamPlayOffLevel = reader.ReadByte();
                byte pitcherType = reader.ReadByte();
                byte teamOutKind = reader.ReadByte();
                byte finalScoreDiff = reader.ReadByte();
                int eventRate = reader.ReadInt32();
                int specialRate = reader.ReadInt32();
                int rewardPoint = reader.ReadInt32();
                int quickRewardPoint = reader.ReadInt32();
                int extraRewardPoint = reader.ReadInt32();
                int quickRewardPointEx = reader.ReadInt32();
                int gainActionPoint = reader.ReadInt32();
                Int64 currentPoint = reader.ReadInt64();
                int actionPoint = reader.ReadInt32();
                // The recharger use count is read here but only used later, as the last argument
                // to ApplyMission.
                byte usedRchgCount = reader.ReadByte();

                byte playerCount = reader.ReadByte();

                Match.GameReward rewardInfo = new Match.GameReward();
                // The experience list is sized with playerCount before the loop adds entries.
                rewardInfo.NewPlayerExp(playerCount);
                rewardInfo.SetEventRate(eventRate, specialRate);
                rewardInfo.AddRewardPoint(rewardPoint, quickRewardPoint, 0);
                rewardInfo.AddRewardPointEx(quickRewardPointEx, extraRewardPoint);
                rewardInfo.AddActionPoint(gainActionPoint);

                for (int i = 0; i < (int)playerCount; i++)
                {
                    int uid = reader.ReadInt32();
                    int expLevel = reader.ReadByte();
                    int cond = reader.ReadByte();
                    int stam = reader.ReadUInt16();
                    int tpnt = reader.ReadInt32();
                    int exp = reader.ReadInt32();

                    PlayerBase player = Manage.Utility.FindPlayerCard(uid);
                    if (player != null)
                    {
                        // The gain is computed before trainingEXP is overwritten. For example, an
                        // old value of 1200 and a new one of 1500 give 300. A gain of zero or less
                        // adds no experience entry, but the other fields are still updated.
                        int gainExp = exp - player.trainingEXP;

                        player.condition = (ConditionState)cond;
                        player.staminaScaling = stam;
                        player.trainingEXP = exp;
                        player.trainingPoint = tpnt;

                        if(0 < gainExp)
                            rewardInfo.AddPlayerExp(player, gainExp, player.trainingEXP, expLevel);
                    }
                }

                byte missionClearCount = reader.ReadByte();
                // The clear list is prepared with the count before the loop adds entries.
                seasonMgr.missionMgr.NewMissionClear((int)missionClearCount);
                for (int i = 0; i < (int)missionClearCount; i++)
                {
                    int groupID = reader.ReadInt32();
                    int uid = reader.ReadInt32();  // 스톤이므로 uID 겸용.
                    int type = reader.ReadInt32();
                    int cat = reader.ReadByte();
                    int debut = reader.ReadByte();

                    PlayerBase player = Manage.Utility.FindPlayerCard(uid);
                    // A cleared mission may reward a card the user doesn't hold yet, so a new card
                    // is built from the type and category read above.
                    if (player == null) 
                    {
                        player = PlayerFactory.BuildNewCard(type, cat, 0);
                    }

                    if (player != null)
                    {
                        seasonMgr.missionMgr.AddMissionClear(groupID, player);
                    }
                }

                byte bonusRewardCount = reader.ReadByte();
                for (int i = 0; i < (int)bonusRewardCount; i++)
                {
                    int type = reader.ReadByte();
                    int subID = reader.ReadInt32();
                    int count = reader.ReadInt32();

                    // Type 0 is a pick item and type 1 a combo item. Any other type is read and
                    // ignored, so the loop stays aligned.
                    switch (type)
                    {
                        case 0x00: rewardInfo.SetPickItem(subID, count); break;
                        case 0x01: rewardInfo.SetComboItem(subID, count); break;
                    }
                }

                int epNo = reader.ReadInt32();
                int epType = reader.ReadByte();
                int achvEp = reader.ReadInt32();
                int depthEp = reader.ReadInt32();
                int unlockUsChrNo = reader.ReadInt32();
                // The argument order differs from the read order: depthEp is passed before achvEp.
                seasonMgr.matchMission.ApplyMission(epNo, epType, depthEp, unlockUsChrNo, achvEp, (int)usedRchgCount);

                // Both times are doubles. SetPlayTime turns them into info.playTime, which the log
                // below reads in minutes.
                double playTime = reader.ReadDouble();
                double accPlay = reader.ReadDouble();
                info.result = teamResult;
                info.SetPlayTime(playTime, accPlay);
                Debug.LogWarningFormat("Reguler Season : playTime minute {0}", info.playTime.TotalMinutes);

                int usedItemNum = reader.ReadByte();
                // The deco item list is sized with usedItemNum before entries are added.
                rewardInfo.NewDecoItems(usedItemNum);

                for (int i = 0; i < (int)usedItemNum; i++)
                {
                    int uID = reader.ReadInt32();
                    int count = reader.ReadInt32();
                    rewardInfo.AddDecoItem(uID, count);
                }

                info.rewardInfo = rewardInfo;
                // The reward is attached to the user's match only if one is found. info.rewardInfo
                // is set either way.
                Season.MatchPlay match = seasonMgr.GetUserMatchPlay();
                if (match != null)
                    match.OnMatchReward(rewardInfo);

                // InitPrevExchange runs before the new point total is applied.
                userBase.InitPrevExchange();
                userBase.Point_Change(currentPoint);

                collectionMgr.CheckingCard(rewardInfo);

                // 리그 인덱스/라운드 넘버가 갱신되었으므로.
                seasonMgr.Next((SeasonSeries)teamPlayOffLevel, (int)roundNum, true);
                // A score difference byte greater than zero is passed as true.
                seasonMgr.Result((int)teamOutKind, (int)pitcherType, 0 < finalScoreDiff ? true : false);
                seasonMgr.SetActionPoint(actionPoint);

                // The status moves to MatchResult only after the round, the result and the action
                // points are applied. The resume info is cleared after that.
                seasonMgr.OnStatus(SeasonStatus.MatchResult);

                seasonMgr.resumeInfo.Clear();

                Debug.LogFormat("#Network : Season PR MatchEnd {0} {1}", roundNum, teamPlayOffLevel);
            }

            return new Result((int)result);
        }

        /// <summary>
        /// Sends the AI matches' player records for the given league as a notification. It takes no
        /// lock, shows no waiting UI and has no receive handler in this section. It needs the round
        /// to have ended, and returns NO_DATA when both record lists are empty.
        /// </summary>
        public static Result OnSend_N_SEASON_MATCHEND(int league = 0)
        {
            if (seasonMgr.pennantRace == null || seasonMgr.pennantRace.matchPlaying == null || !seasonMgr.pennantRace.matchPlaying.IsRoundEnd())
            {
                Debug.LogError("!!!--ERROR--!!!");
                return new Result((ushort)ErrMsgClassType.CLASS_EXIT, (ushort)ERR_SEASON.EXIT_INVALID_VALUE);
            }

            List<BatterRecord> batterRecords;
            List<PitcherRecord> pitcherRecords;

            Season.MatchPlaying match = seasonMgr.pennantRace.matchPlaying;
            // A gather failure is only logged, and sending continues with whatever lists came
            // back.
            if (!match.GatherAIPlayerRecords(out batterRecords, out pitcherRecords, league))
            {
                Debug.LogError("[SEASON] AI-Match's player record isn't gather!");
            }

            if (batterRecords.Count == 0 && pitcherRecords.Count == 0)
            {
                return new Result((ushort)ErrMsgClassType.CLASS_EXIT, (ushort)ERR_SEASON.EXIT_NO_DATA);
            }

            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_SEASON_MATCHEND, PACKET_ENCRYPT_TYPE.pET_NONE);

            // 타자
            pw.Serialize((byte)batterRecords.Count);
            foreach (BatterRecord record in batterRecords)
            {
                pw.Serialize((int)record.uniqueID);
                // Each record writes PitcherRecord.Type.MAX values through its indexer, each cast
                // to UInt16, so a negative value wraps (for example, -1 becomes 65535).
                for (int i = 0; i < (int)PitcherRecord.Type.MAX; i++)
                {
                    pw.Serialize((ushort)record[i]);
                }
            }

            // 투수
            pw.Serialize((byte)pitcherRecords.Count);
            foreach (PitcherRecord record in pitcherRecords)
            {
                pw.Serialize((int)record.uniqueID);
                for (int i = 0; i < (int)PitcherRecord.Type.MAX; i++)
                {
                    pw.Serialize((ushort)record[i]);
                }
            }

            if (!pw.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        #endregion


        #region [PACKET-LISTENER] R_SEASON_BREAKTIME

        /// <summary>
        /// Sends the break-time state: the play roster as one byte, then the round's match results
        /// in the same layout as the match-end request, without the MVP field. It reads
        /// pennantRace.matchPlaying directly, with no round-end or null check.
        /// </summary>
        public static Result OnSend_R_SEASON_BREAKTIME()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_BREAKTIME))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_BREAKTIME, PACKET_ENCRYPT_TYPE.pET_NONE);

            Season.MatchPlaying match = seasonMgr.pennantRace.matchPlaying;
            // 선수 전부를 교체해서 출전하는 경우.
            pw.Serialize((byte)seasonMgr.playRoster);

            // 각 경기의 결과.
            pw.Serialize((byte)match.roundMatches.Count);
            foreach (Season.MatchPlay one in match.roundMatches)
            {
                if (!one.matchResult.isValid)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    break;
                }

                pw.Serialize((int)seasonMgr.ConvertToSeasonTeamID(one.matchInfo.homeTeamID));
                pw.Serialize((int)seasonMgr.ConvertToSeasonTeamID(one.matchInfo.awayTeamID));
                pw.Serialize((ushort)one.matchResult.homeScore);
                pw.Serialize((ushort)one.matchResult.awayScore);
                pw.Serialize((int)one.matchResult.homePitcherUID);
                pw.Serialize((int)one.matchResult.awayPitcherUID);
            }
               
            if (!pw.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        /// <summary>
        /// On success, reads the new round number, league index, pitcher type, out kind and score
        /// difference, then per-player stamina values. The status is set to Playing before the
        /// league and round are advanced.
        /// </summary>
        public static Result OnRecv_A_SEASON_BREAKTIME(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_BREAKTIME);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();

            if (result == 0)
            {
                byte roundNum = reader.ReadByte();
                byte leagueIdx = reader.ReadByte();
                byte pitcherType = reader.ReadByte();
                byte teamOutKind = reader.ReadByte();
                byte finalScoreDiff = reader.ReadByte();
                byte playerCount = reader.ReadByte();
                for (int i = 0; i < playerCount; i++)
                {
                    int uid = reader.ReadInt32();
                    int stamRate = reader.ReadUInt16();
                    PlayerBase player = Manage.Utility.FindPlayerCard(uid);
                    if (player != null)
                    {
                        // Only stamina changes at break time. Condition and experience are not
                        // part of this reply.
                        player.staminaScaling = stamRate;
                    }
                }

				seasonMgr.OnStatus(SeasonStatus.Playing);

				// 리그 인덱스/라운드 넘버가 갱신되었으므로.
                seasonMgr.Next((SeasonSeries)leagueIdx, roundNum, false);
                seasonMgr.Result((int)teamOutKind, (int)pitcherType, 0 < finalScoreDiff ? true : false);

                Debug.Log(string.Format("#Network : Season BreakTime {0} {1}", roundNum, leagueIdx));
            }

            return new Result((int)result);
        }

        #endregion


        #region [PACKET-LISTENER] R_SEASON_ONGAME_LOAD

        /// <summary>
        /// Requests the ongame load state with an empty payload, using the same lock and waiting-UI
        /// pattern as the other requests.
        /// </summary>
        public static Result OnSend_R_SEASON_ONGAME_LOAD()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_ONGAME_LOAD))
                return Result.Locked;

            WaitingUI.Active(true);
            PacketWriter pw = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_SEASON_ONGAME_LOAD, PACKET_ENCRYPT_TYPE.pET_NONE);

            if (!pw.SendPacketEx())
                return Result.Failed;

            return Result.OK;
        }

        #endregion
    }
}
