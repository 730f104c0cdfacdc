/*
 * Builds season-mode requests for the server and applies its replies: postseason match end and
 * rewards, season end and exit, the season mission list, all-star start, end and skip, and in-game
 * turn-end, inning-change and player-change messages. Most OnSend_R_ methods first pass any guard,
 * then take a per-protocol Packet.Lock, show WaitingUI, serialize fields into a PacketWriter from
 * netMgr and send. The matching OnRecv_A_ handler releases that lock, hides WaitingUI where it was
 * shown, reads a leading status byte, and only on zero pushes the payload into seasonMgr,
 * userBase, collectionMgr, itemMgr or the match objects. Each handler must read fields in exactly
 * the order and widths the peer wrote them, because one misread shifts every later field. The
 * OnSend_N_ methods send without taking a lock, and the turn-end packet also saves inning and
 * score into seasonMgr.resumeInfo, which the match-end handlers clear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
    public static partial class GProtocol
    {
        /* ( 1) :: regular>all-star>postseason */
        public static Result OnSend_R_SEASON_POSTSEASON_MATCHEND()
        {
            // The postseason round must exist and be finished before results are reported.
            // Otherwise a general server-set error is returned before the lock is taken, so no
            // reply is awaited and nothing stays locked.
            if (seasonMgr.postSeason == null || seasonMgr.postSeason.matchPlaying == null ||
                seasonMgr.postSeason.matchPlaying.IsRoundEnd() == false)
            {
                Debug.LogError("!!!--ERROR--!!!");
                return new Result((ushort)ERROR_TYPE.ERROR_SERVER_SET, (ushort)ERROR_CODE.ERROR_GENERAL);
            }
            // When Packet.Lock refuses this protocol, Result.Locked is returned and nothing is
            // sent. The lock is released at the top of OnRecv_A_SEASON_POSTSEASON_MATCHEND.
            if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHEND))
            {
                return Result.Locked;
            }

            Season.MatchPlaying matchPlaying = seasonMgr.postSeason.matchPlaying;

            // The waiting overlay shown here is hidden again by the reply handler.
            WaitingUI.Active(true);

            // This packet uses AES, unlike most requests in this class, which use pET_NONE.
            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHEND, PACKET_ENCRYPT_TYPE.pET_AES);
            // The match count is cast to a byte, so it can only express 0 to 255. Each entry then
            // carries the home and away season team IDs, two ushort scores and two pitcher UIDs,
            // in that order.
            w.Serialize((byte)matchPlaying.roundMatches.Count);
            for (int indexMatch = 0; indexMatch < matchPlaying.roundMatches.Count; ++indexMatch)
            {
                Season.MatchPlay matchPlay = matchPlaying.roundMatches[indexMatch];
                // Writing stops at the first match whose result is not valid, and the packet is
                // still sent with the count already written above.
                if (matchPlay.matchResult.isValid == false)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    break;
                }

                // Team IDs pass through seasonMgr.ConvertToSeasonTeamID before writing, and home
                // is always written before away.
                w.Serialize(seasonMgr.ConvertToSeasonTeamID(matchPlay.matchInfo.homeTeamID));
                w.Serialize(seasonMgr.ConvertToSeasonTeamID(matchPlay.matchInfo.awayTeamID));

                // Scores are narrowed to ushort on the wire.
                w.Serialize((ushort)matchPlay.matchResult.homeScore);
                w.Serialize((ushort)matchPlay.matchResult.awayScore);
                w.Serialize(matchPlay.matchResult.homePitcherUID);
                w.Serialize(matchPlay.matchResult.awayPitcherUID);
            }

            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_SEASON_POSTSEASON_MATCHEND(PacketRead reader, ref SeasonMatchResult info)
        {
            // The lock and the waiting overlay are released before the status is read, so both are
            // cleared whether the server accepted the request or not.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHEND);

            WaitingUI.Active(false);

            // Status byte: only zero leads to reading and applying the payload. The same byte
            // becomes the Result code on either path.
            byte b_c = reader.ReadByte();
            if (b_c == 0)
            {
                // These header fields are read in the server's fixed order: four bytes, seven
                // ints, a deco-type byte, a 64-bit point total and the player-exp count.
                byte victory = reader.ReadByte();               //{ok} match result ...
                byte ser_numbr = reader.ReadByte();
                byte eventType = reader.ReadByte();
                byte ser_round = reader.ReadByte();

                int event_rate = reader.ReadInt32();
                int comboFeverRate = reader.ReadInt32();
                int game_points = reader.ReadInt32();
                int myGame_points = reader.ReadInt32();
                int myGame_grade = reader.ReadInt32();
                int actionPoint = reader.ReadInt32();
                int stamina = reader.ReadInt32();
                
                // The deco type is read as a byte but kept as an int; it is passed on to
                // ApplyMission further down.
                int decoType = reader.ReadByte();
                long ttlpoint = reader.ReadInt64();
                // This byte sizes the per-player experience list, which NewPlayerExp preallocates
                // before the loop fills it.
                byte size = reader.ReadByte();
                
                Match.GameReward gReward = new Match.GameReward();
                gReward.NewPlayerExp(size);
                gReward.SetEventRate(event_rate, comboFeverRate);
                gReward.AddRewardPoint(game_points, myGame_points);
                gReward.AddRewardPointEx(myGame_grade);
                gReward.AddActionPoint(actionPoint);

                // Each entry takes 16 bytes: card ID (4), reward condition (1), condition (1),
                // stamina scaling (2), train point (4) and train exp (4). All of them are read
                // even when the card is not found locally, which keeps the stream aligned for the
                // fields after the loop.
                for (int Index = 0; Index < size; ++Index)
                {
                    int player_cardID = reader.ReadInt32();
                    int rewardConditionID = reader.ReadByte();
                    int conditionID = reader.ReadByte();
                    int staminaScaling = reader.ReadUInt16();
                    int trainPoint = reader.ReadInt32();
                    int trainExp = reader.ReadInt32();
                    PlayerBase pCard = Manage.Utility.FindPlayerCard(player_cardID);
                    if (pCard != null)
                    {
                        // The gain is taken against the card's old trainingEXP before it is
                        // overwritten. For example, old 120 and server total 150 give +30, which
                        // is passed to AddPlayerExp along with the new total 150.
                        int trainExpPlus = trainExp - pCard.trainingEXP;

                        pCard.condition = (ConditionState)conditionID;
                        pCard.staminaScaling = staminaScaling;
                        pCard.trainingEXP = trainExp;
                        pCard.trainingPoint = trainPoint;

                        // Only a positive gain adds a reward entry. A zero or negative difference
                        // still updates the card's stored values.
                        if (0 < trainExpPlus)
                        {
                            gReward.AddPlayerExp(pCard, trainExpPlus, pCard.trainingEXP, rewardConditionID);
                        }
                    }
                }
                
                // Mission progress comes next: current mission, main mission byte, daily mission
                // ID and daily count. They are passed to ApplyMission with 0 as the fifth argument
                // and the deco type read earlier.
                int curMission = reader.ReadInt32();
                int mainMssn = reader.ReadByte();
                int dailyID = reader.ReadInt32();
                int dailyCount = reader.ReadInt32();
                seasonMgr.matchMission.ApplyMission(curMission, mainMssn, dailyID, dailyCount, 0, decoType);

                // The two play-time doubles are stored in info through SetPlayTime, alongside the
                // victory byte.
                double playGameTime = reader.ReadDouble();
                double playInningTime = reader.ReadDouble();
                info.result = victory;
                info.SetPlayTime(playGameTime, playInningTime);
                Debug.LogWarningFormat("Reguler Season : playTime minute {0}", info.playTime.TotalMinutes);

                // Item list: type 0 goes to SetPickItem and type 1 to SetComboItem. Other types
                // are still read, 9 bytes each, and then ignored.
                byte itemSwitchSize = reader.ReadByte();
                for (int Index = 0; Index < itemSwitchSize; ++Index)
                {
                    int itemType = reader.ReadByte();
                    int itemID = reader.ReadInt32();
                    int itemUnique = reader.ReadInt32();

                    switch (itemType)
                    {
                        case 0: gReward.SetPickItem(itemID, itemUnique); break;
                        case 1: gReward.SetComboItem(itemID, itemUnique); break;
                    }
                }
                // addition -- deco items
                byte decoListSize = reader.ReadByte();
                // The deco-item list is sized first, then filled with pairs of item ID and count.
                gReward.NewDecoItems(decoListSize);
                for (int Index = 0; Index < decoListSize; ++Index)
                {
                    int itemId = reader.ReadInt32();
                    int itemEa = reader.ReadInt32();
                    gReward.AddDecoItem(itemId, itemEa);
                }

                // info is passed by ref, so the caller receives the finished reward object and the
                // result.
                info.rewardInfo = gReward;

                // update -- mission
                Season.MatchPlay mypg = seasonMgr.GetUserMatchPlay();
                // The user's match play can be null; in that case the mission reward hook is
                // skipped.
                if (mypg != null)
                {
                    mypg.OnMatchReward(gReward);
                }

                // update -- resource ; [POINT]
                userBase.InitPrevExchange();
                // The 64-bit point total read in the header is applied after InitPrevExchange.
                userBase.Point_Change(ttlpoint);
            
                // update -- Cards
                collectionMgr.CheckingCard(gReward);

                // Season - next
                seasonMgr.Next((SeasonSeries)ser_numbr, ser_round, true);
                // After seasonMgr.Next moves to the series and round sent by the server, Result
                // takes the event type, action points are set from stamina, and status becomes
                // MatchResult.
                seasonMgr.Result((int)eventType);
                seasonMgr.SetActionPoint(stamina);
                seasonMgr.OnStatus(SeasonStatus.MatchResult);
                // resumeInfo holds the inning and score saved on each turn end. It is cleared here
                // because the match has been reported finished.
                seasonMgr.resumeInfo.Clear();

                // Logs the round, series and event type received for this match end.
                Debug.LogFormat("#Network : Season PS MatchEnd {0} {1} {2}", ser_round, ser_numbr, eventType);
            }
            // Nonzero statuses skip all updates above and are returned to the caller as the Result
            // code.
            return new Result(b_c);
        }

        /// <summary>
        /// The request has no body and no guard. It only takes the lock and shows the waiting
        /// overlay.
        /// </summary>
        public static Result OnSend_R_SEASON_POSTSEASON_REWARD()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD) == false)
            {
                return Result.Locked;
            }


            WaitingUI.Active(true);

            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Unencrypted, empty payload.
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_SEASON_POSTSEASON_REWARD(PacketRead reader)
        {
            // Releases the lock taken by OnSend_R_SEASON_POSTSEASON_REWARD.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD);

            WaitingUI.Active(false);

            byte b_c = reader.ReadByte();
            if (b_c == 0)
            {
                byte ser_numbr = reader.ReadByte();
                // Series rank, series MVP and the reward items are written into the
                // provided-reward object held by seasonMgr.rewardInfo.
                Season.ProvidedRewardInfo provide = seasonMgr.rewardInfo.providedRewardInfo;
                provide.seriesRank = reader.ReadInt32();
                provide.seriesMVP = reader.ReadInt32();
                byte reward_size = reader.ReadByte();
                for (int index = 0; index < reward_size; ++index)
                {
                    int itemID = reader.ReadInt32();
                    int itemCount = reader.ReadInt32();
                    // Items are appended, and the list is not cleared here, so each successful
                    // reply adds its entries to whatever the list already holds.
                    provide.rewardItems.Add(new ItemUnit(itemID, itemCount));
                }

                Debug.LogFormat("[SEASON] reward : {0}", provide.ToString());
                // The status moves to Result before Next is called with round 0 and a false flag.
                // The postseason match-end path instead passes the server round and true.
                seasonMgr.OnStatus(SeasonStatus.Result);
                seasonMgr.Next((SeasonSeries)ser_numbr, 0, false);
            }
            return new Result(b_c);
        }

        /* ( 2) :: regular>all-star>postseason */
        public static Result OnSend_R_SEASON_END()
        {
            // The season-end request has no body. Its reply is handled in OnRecv_A_SEASON_END.
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_END) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_END, PACKET_ENCRYPT_TYPE.pET_NONE);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_SEASON_END(PacketRead reader, out int seriesType)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_END);

            WaitingUI.Active(false);

            byte b_c = reader.ReadByte();
            // seriesType is assigned 0 first, so the out parameter has a value even when the
            // status is nonzero.
            seriesType = 0;
            if (b_c == 0)
            {
                // One byte follows a zero status and is handed back to the caller as the series
                // type.
                byte outcomeNumber = reader.ReadByte();
                seriesType = outcomeNumber;
            }
            return new Result(b_c);
        }

        /* ( 3) :: Regular Season */
        public static Result OnSend_R_SEASON_EXIT()
        {
            // The exit request has no body. Its reply handler resets the season manager.
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_EXIT) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_EXIT, PACKET_ENCRYPT_TYPE.pET_NONE);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_SEASON_EXIT(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_EXIT);

            WaitingUI.Active(false);

            byte b_c = reader.ReadByte();
            if (b_c == 0)
            {
                // On success all season state is cleaned up and the status is set to None, in that
                // order.
                seasonMgr.Cleanup();
                seasonMgr.OnStatus(SeasonStatus.None);
            }
            return new Result(b_c);
        }

        /* ( 4) :: Season Mission */
        public static Result OnSend_R_SEASON_MISSION_LIST()
        {
            // The mission-list request has no body and is sent unencrypted.
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_MISSION_LIST) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_MISSION_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_SEASON_MISSION_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_MISSION_LIST);
            
            WaitingUI.Active(false);

            // The local mission table is built before any payload is read. If that fails,
            // CLIENT_MISSION_DB_NULL is returned and the packet is left unread, even though the
            // lock was already released above.
            if (seasonMgr.missionMgr.BuildMissionInfo() == false)
            {
                Debug.LogError("[SEASON] season mission build failed!");
                Debug.Break();
                return new Result((ushort)ERROR_TYPE.ERROR_SERVER_SET,(ushort)ERROR_CODE.CLIENT_MISSION_DB_NULL);
            }

            // This reply has no leading status byte. It starts directly with a ushort count of
            // cleared missions.
            int count = (int)reader.ReadUInt16();
            seasonMgr.missionMgr.NewMissionClear(count);
            for (int index = 0; index < count; ++index)
            {
                int mission = reader.ReadInt32();
                int playerID = reader.ReadInt32();
                int playerIDasGroup = reader.ReadInt32();
                // Each entry is 14 bytes: mission ID, card ID, group ID, sub ID byte and team ID
                // byte. The team ID is read but not used here.
                int subID = reader.ReadByte();
                int teamID = reader.ReadByte();

                // The user's own card is preferred. Failing that, a card is built from the group
                // ID and sub ID, and an entry whose card still cannot be made is skipped after its
                // fields are consumed.
                PlayerBase pb = Manage.Utility.FindPlayerCard(playerID);
                if (pb == null)
                {
                    pb = PlayerFactory.BuildNewCard(playerIDasGroup, subID, 0);
                }
                if (pb != null)
                {
                    seasonMgr.missionMgr.AddMissionClear(mission, pb);
                }
            }
            // The collected clears are applied once, after the whole list has been read.
            seasonMgr.missionMgr.ApplyMissionInfo();

            // Any packet that gets this far is reported as OK.
            return Result.OK;
        }

        /* ( 5) :: All-Star */
        public static Result OnSend_R_SEASON_ALLSTAR_START(Match.PlayType playType, Match.PlayStyle playStyle, int passInning, int uItemID)
        {
            // The all-star lineup must come from a valid factory. Otherwise a general error is
            // returned before the lock is taken.
            Season.AllStarFactory factory = seasonMgr.asFactory;
            if (factory == null || factory.isValid == false)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return new Result((ushort)ERROR_TYPE.ERROR_SERVER_SET, (ushort)ERROR_CODE.ERROR_GENERAL);
            }
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_ALLSTAR_START) == false)
            {
                return Result.Locked;
            }


            WaitingUI.Active(true);

            // The header holds play type, play style and pass inning as bytes, then the item ID,
            // the user team ID and the player count as a byte.
            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_ALLSTAR_START, PACKET_ENCRYPT_TYPE.pET_NONE);
            w.Serialize((byte)playType);
            w.Serialize((byte)playStyle);
            w.Serialize((byte)passInning);
            w.Serialize(uItemID);
            w.Serialize(factory.userTeamID);
            w.Serialize((byte)factory.playerCount);

            // Players are flattened team by team. Each entry carries unique ID, player ID, a
            // position byte, a lineup byte, the owning team's ID and then the player's own teamID.
            for (int teamIndex = 0; teamIndex < factory.teams.Count; ++teamIndex)
            {
                Season.AllStarTeam team = factory.teams[teamIndex];
                for (int playerIndex = 0; playerIndex < team.players.Count; ++playerIndex)
                {
                    Season.AllStarPlayer player = team.players[playerIndex];
                    w.Serialize(player.uniqueID);
                    w.Serialize(player.playerID);
                    // The position goes through Convert.ToInt32 before being narrowed to one byte.
                    w.Serialize((byte)System.Convert.ToInt32(player.position));
                    w.Serialize((byte)player.lineup);
                    w.Serialize(team.teamID);
                    w.Serialize(player.teamID);
                }
            }

            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_SEASON_ALLSTAR_START(PacketRead reader, ref int usedItemID)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_ALLSTAR_START);

            WaitingUI.Active(false);

            // Status byte. On zero the rest of the payload describes the match to load.
            byte b_c = reader.ReadByte();
            if (b_c == 0)
            {
                Match.DataManager mgr = seasonMgr.matchDataMgr;
                // A positive event ID is an item unique ID. When itemMgr finds it, its item ID is
                // returned through usedItemID and one unit is consumed. Zero or negative means no
                // item was used.
                int eventID = reader.ReadInt32();
                if (0 < eventID)
                {
                    ItemData item = null;
                    if (itemMgr.GetItemByUniqueID(eventID, out item) == true)
                    {
                        usedItemID = item.nItemID;
                        itemMgr.UseItem(eventID, 1);
                    }
                }



                // Team IDs arrive in the order away, home, then the user's team.
                int awayID = reader.ReadInt32();
                int homeID = reader.ReadInt32();
                int userID = reader.ReadInt32();
                Match.TeamInfo teamInfo = mgr.teamMgr.GetUserTeam();
                // A missing or mismatched user team only logs and pauses the editor. Loading
                // continues anyway.
                if (teamInfo == null || teamInfo.teamID != userID)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }
                // The user's all-star match play gets its team IDs reset to the server's values
                // before the loader is filled.
                OnCorrectAllStarTeamInfo(homeID, awayID);

                Match.DataLoader loader = new Match.DataLoader();
                // If either team is missing from teamMgr, a general error is returned and the rest
                // of the payload is left unread.
                Match.TeamInfo awayInfo = mgr.teamMgr.GetTeam(homeID);
                Match.TeamInfo homeInfo = mgr.teamMgr.GetTeam(awayID);
                if (awayInfo == null || homeInfo == null)
                {
                    return new Result((ushort)ERROR_TYPE.ERROR_SERVER_SET, (ushort)ERROR_CODE.ERROR_GENERAL);
                }

                // Game settings come from seasonMgr and Season.Utility. The stadium is chosen from
                // awayID, the designated hitter is always on, and isAllStar is set.
                loader.gameNo = seasonMgr.GetMatchPlayNo();
                loader.gameRule = Match.GameRule.Normal;
                loader.gameLevel = Season.Utility.GetSeasonDifficultAISensitive(seasonMgr.seasonLevel);
                loader.gameInning = Season.Utility.gamePlayInning;
                loader.playStyle = seasonMgr.playStyle;
                loader.passInning = seasonMgr.passInning;
                loader.stadiumID = Manage.Utility.GetStadiumIDFromTeamID(awayID);
                loader.isWithDH = true;
                loader.isAllStar = true;

                // Each side's team data is copied field by field, userID is set to the team ID and
                // starter to 0. Away sets awayUniformID and home sets homeUniformID.
                loader.awayTeamData.userID = awayInfo.teamID;
                loader.awayTeamData.teamID = awayInfo.teamID;
                loader.awayTeamData.teamName = awayInfo.teamName;
                loader.awayTeamData.isUserTeam = awayInfo.isUserTeam;
                loader.awayTeamData.countryCode = awayInfo.countryCode;
                loader.awayTeamData.teamDeckIDs = awayInfo.teamDeckIDs;
                loader.awayTeamData.teamUniformID = awayInfo.teamUniformID;
                loader.awayTeamData.awayUniformID = awayInfo.awayUniformID;
                loader.awayTeamData.starter = 0;

                loader.homeTeamData.userID = homeInfo.teamID;
                loader.homeTeamData.teamID = homeInfo.teamID;
                loader.homeTeamData.teamName = homeInfo.teamName;
                loader.homeTeamData.isUserTeam = homeInfo.isUserTeam;
                loader.homeTeamData.countryCode = homeInfo.countryCode;
                loader.homeTeamData.teamDeckIDs = homeInfo.teamDeckIDs;
                loader.homeTeamData.teamUniformID = homeInfo.teamUniformID;
                loader.homeTeamData.homeUniformID = homeInfo.homeUniformID;
                loader.homeTeamData.starter = 0;

                // Wire order is away player list, home player list, away stats, home stats. The
                // lists are created through out and then filled with stats through ref.
                OnRead_A_SEASON_ONGAME_P_LIST(reader, out loader.awayTeamData.players);
                OnRead_A_SEASON_ONGAME_P_LIST(reader, out loader.homeTeamData.players);
                OnRead_A_SEASON_ONGAME_P_STAT(reader, ref loader.awayTeamData.players);
                OnRead_A_SEASON_ONGAME_P_STAT(reader, ref loader.homeTeamData.players);

                // ApplyMatchData pushes the loader into the match data manager. If it fails,
                // CLIENT_MATCH_DB_NULL is returned.
                if (loader.ApplyMatchData(mgr) == false)
                {
                    return new Result((ushort)ERROR_TYPE.ERROR_SERVER_SET, (ushort)ERROR_CODE.CLIENT_MATCH_DB_NULL);
                }

                // The season play settings are applied first. AdjustPlayType then runs on them
                // before the module type is derived from the play type.
                mgr.SetPlayType(seasonMgr.playType);
                mgr.SetPlayQuick(seasonMgr.playQuick);
                mgr.SetPlayStyle(seasonMgr.playStyle);
                mgr.SetPassInning(seasonMgr.passInning);
                mgr.AdjustPlayType();
                mgr.SetModuleType(Season.Utility.GetModuleType(seasonMgr.playType));
                // Quick play skips building record-rank info (with 5 as the count argument) and
                // season player records for both sides. Failures here only log and pause the
                // editor.
                if (mgr.isQuickPlay == false)
                {
                    if (Season.Utility.BuildPlayerRecRankInfo(mgr, FieldType.Away, 5) == false ||
                        Season.Utility.BuildPlayerRecRankInfo(mgr, FieldType.Home, 5) == false)
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }
                    if (Season.Utility.BuildSeasonPlayerRecords(mgr, FieldType.Away) == false ||
                        Season.Utility.BuildSeasonPlayerRecords(mgr, FieldType.Home) == false)
                    {
                        Debug.LogError("!!!--ERROR--!!!");
                        Debug.Break();
                    }
                }

                // Logs the round number and series type when the all-star match is ready.
                Debug.LogFormat("#Network : Season All-Star MatchStart {0} {1}", seasonMgr.roundNumber, seasonMgr.seriesType);
            }
            return new Result(b_c);
        }

        /// <summary>
        /// The first parameter becomes the away team ID and the second the home team ID on the
        /// user's match play. Both resets pass true.
        /// </summary>
        private static void OnCorrectAllStarTeamInfo(int awayTeamID, int homeTeamID)
        {
            Season.MatchPlay mypg = seasonMgr.GetUserMatchPlay();
            // This only applies when the user's current match play is flagged as all-star.
            // Otherwise it logs and pauses the editor without changing anything.
            if (mypg != null && mypg.isAllStar == true)
            {
                mypg.matchInfo.ResetAwayTeamID(awayTeamID, true);
                mypg.matchInfo.ResetHomeTeamID(homeTeamID, true);
            }
            else
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
            }
        }

        /* ( 6) :: ALL-Star Match End*/
        public static Result OnSend_R_SEASON_ALLSTAR_END()
        {
            // The pennant-race round holding the all-star match must be finished before the end is
            // reported. Otherwise a general error is returned before locking.
            if (seasonMgr.pennantRace == null || seasonMgr.pennantRace.matchPlaying == null ||
                seasonMgr.pennantRace.matchPlaying.IsRoundEnd() == false)
            {
                Debug.LogError("!!!--ERROR--!!!");
                return new Result((ushort)ERROR_TYPE.ERROR_SERVER_SET, (ushort)ERROR_CODE.ERROR_GENERAL);
            }
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_ALLSTAR_END) == false)
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_ALLSTAR_END, PACKET_ENCRYPT_TYPE.pET_NONE);

            // mvpID stays 0 unless the match MVP record belongs to the user's all-star team, in
            // which case that record's subID is sent.
            int mvpID = 0;
            Season.MatchPlaying matchPlaying = seasonMgr.pennantRace.matchPlaying;
            if (matchPlaying.mvpRecord != null && matchPlaying.mvpRecord.teamID == seasonMgr.userAllStarTeamID)
            {
                mvpID = matchPlaying.mvpRecord.subID;
            }

            Season.MatchPlay nmypg = seasonMgr.GetUserMatchPlay();

            // Only a valid user result writes the home and away season IDs, two ushort scores and
            // the MVP ID. Otherwise the packet is sent with no body.
            if (nmypg.matchResult.isValid == true)
            {
                w.Serialize(seasonMgr.ConvertToSeasonTeamID(nmypg.matchInfo.homeTeamID));
                w.Serialize(seasonMgr.ConvertToSeasonTeamID(nmypg.matchInfo.awayTeamID));
                w.Serialize((ushort)nmypg.matchResult.homeScore);
                w.Serialize((ushort)nmypg.matchResult.awayScore);
                w.Serialize(mvpID);
            }
            else
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
            }
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_SEASON_ALLSTAR_END(PacketRead reader, ref SeasonMatchResult info)
        {
            // Releases the lock taken by OnSend_R_SEASON_ALLSTAR_END and hides the overlay before
            // the status is read.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_ALLSTAR_END);

            WaitingUI.Active(false);

            byte b_c = reader.ReadByte();
            if (b_c == 0)
            {
                // The layout differs from the postseason reply: series number comes before
                // victory, there is an extra GPG increment int, the point total comes before
                // stamina, and there is no deco type or mission block.
                byte ser_numbr = reader.ReadByte();
                byte victory = reader.ReadByte();               //{ok} match result ...
                int event_rate = reader.ReadInt32();
                int comboFeverRate = reader.ReadInt32();
                int game_points = reader.ReadInt32();
                int myGame_points = reader.ReadInt32();
                int myGame_GPGInc = reader.ReadInt32();
                int myGame_grade = reader.ReadInt32();
                int actionPoint = reader.ReadInt32();
                long ttlpoint = reader.ReadInt64();
                int stamina = reader.ReadInt32();
                byte size = reader.ReadByte(); //reward player exp.size

                Match.GameReward gReward = new Match.GameReward();
                gReward.NewPlayerExp(size);
                gReward.SetEventRate(event_rate, comboFeverRate);
                gReward.AddRewardPoint(game_points, myGame_points);
                // This uses the two-argument AddRewardPointEx overload so the GPG increment is
                // recorded with the grade.
                gReward.AddRewardPointEx(myGame_grade, myGame_GPGInc);
                gReward.AddActionPoint(actionPoint);

                // These are the same 16-byte player entries as the postseason reply. The gain is
                // taken against the old trainingEXP before the card is overwritten.
                for (int Index = 0; Index < size; ++Index)
                {
                    int player_cardID = reader.ReadInt32();
                    int rewardConditionID = reader.ReadByte();
                    int conditionID = reader.ReadByte();
                    int staminaScaling = reader.ReadUInt16();
                    int trainPoint = reader.ReadInt32();
                    int trainExp = reader.ReadInt32();
                    PlayerBase pCard = Manage.Utility.FindPlayerCard(player_cardID);
                    if (pCard != null)
                    {
                        int trainExpPlus = trainExp - pCard.trainingEXP;

                        pCard.condition = (ConditionState)conditionID;
                        pCard.staminaScaling = staminaScaling;
                        pCard.trainingEXP = trainExp;
                        pCard.trainingPoint = trainPoint;

                        if (0 < trainExpPlus)
                        {
                            gReward.AddPlayerExp(pCard, trainExpPlus, pCard.trainingEXP, rewardConditionID);
                        }
                    }
                }

                // addition -- item list
                byte itemSwitchSize = reader.ReadByte();
                // Type 0 becomes a pick item and type 1 a combo item. Other types are read and
                // dropped.
                for (int Index = 0; Index < itemSwitchSize; ++Index)
                {
                    int itemType = reader.ReadByte();
                    int itemID = reader.ReadInt32();
                    int itemUnique = reader.ReadInt32();

                    switch (itemType)
                    {
                        case 0: gReward.SetPickItem(itemID, itemUnique); break;
                        case 1: gReward.SetComboItem(itemID, itemUnique); break;
                    }
                }

                // Play times come before the deco list here, while the postseason reply reads them
                // after the mission block.
                double playGameTime = reader.ReadDouble();
                double playInningTime = reader.ReadDouble();
                info.result = victory;
                info.SetPlayTime(playGameTime, playInningTime);
                Debug.LogWarningFormat("Reguler Season : playTime minute {0}", info.playTime.TotalMinutes);


                // The deco-item list holds pairs of item ID and count, as in the postseason reply.
                byte decoListSize = reader.ReadByte();
                gReward.NewDecoItems(decoListSize);
                for (int Index = 0; Index < decoListSize; ++Index)
                {
                    int itemId = reader.ReadInt32();
                    int itemEa = reader.ReadInt32();
                    gReward.AddDecoItem(itemId, itemEa);
                }

                // Hands the finished reward object back to the caller through info.
                info.rewardInfo = gReward;

                // update -- mission
                Season.MatchPlay mypg = seasonMgr.GetUserMatchPlay();
                // Runs the user's match-play reward hook when a match play exists.
                if (mypg != null)
                {
                    mypg.OnMatchReward(gReward);
                }

                // update -- resource ; [POINT]
                userBase.InitPrevExchange();
                // Applies the 64-bit point total after InitPrevExchange, as in the postseason
                // handler.
                userBase.Point_Change(ttlpoint);

                // update -- Cards
                collectionMgr.CheckingCard(gReward);

                // Season - allstar new update
                seasonMgr.SetAllStar(ser_numbr);
                // SetAllStar above stores the series number from the server. After that, action
                // points, the MatchResult status and the cleared resume info follow the same order
                // as the postseason handler.
                seasonMgr.SetActionPoint(stamina);
                seasonMgr.OnStatus(SeasonStatus.MatchResult);
                seasonMgr.resumeInfo.Clear();
            }
            return new Result(b_c);
        }

        /// <summary>
        /// The skip notice takes no lock and shows no overlay. It advances the all-star index by
        /// one locally before sending, whether or not the send succeeds.
        /// </summary>
        public static Result OnSend_N_SEASON_ALLSTAR_SKIP()
        {
            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_ALLSTAR_SKIP, PACKET_ENCRYPT_TYPE.pET_NONE);
            seasonMgr.SetAllStar(seasonMgr.seasonInfo.allStarIndex + 1);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }




        /* ( x) :: Match */
        public static Result OnSend_N_SEASON_INGAME_TURNEND(Match.GameKeeper gKeeper)
        {
            // A null game keeper returns a general error and sends nothing.
            if (gKeeper == null)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return new Result((ushort)ERROR_TYPE.ERROR_SERVER_SET, (ushort)ERROR_CODE.ERROR_GENERAL);
            }

            // This packet is AES-encrypted. Its header holds play type, inning score, pitcher
            // stamina, pitch count (written at its own width), batter index and the out, strike
            // and ball counts.
            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.N_SEASON_INGAME_TURNEND, PACKET_ENCRYPT_TYPE.pET_AES);
            w.Serialize((byte)gKeeper.gameMgr.playType);
            w.Serialize((byte)gKeeper.playInningScore);
            w.Serialize((byte)gKeeper.pitcherStamina);
            w.Serialize(gKeeper.pitchCount);
            w.Serialize((byte)gKeeper.batterIndex);
            w.Serialize((byte)gKeeper.outCount);
            w.Serialize((byte)gKeeper.strikeCount);
            w.Serialize((byte)gKeeper.ballCount);

            // ho-records
            OnPack_N_SEASON_INGAME_RECORD(w, gKeeper.homeTeamData.pitcherRecords);
            // Record lists go in the order home pitchers, home batters, away pitchers, away
            // batters, each with its own count byte.
            OnPack_N_SEASON_INGAME_RECORD(w, gKeeper.homeTeamData.batterRecords);

            // aw-records
            OnPack_N_SEASON_INGAME_RECORD(w, gKeeper.awayTeamData.pitcherRecords);
            OnPack_N_SEASON_INGAME_RECORD(w, gKeeper.awayTeamData.batterRecords);

            // streaks[homeTeam]
            if (gKeeper.gameMgr.homeTeam.isMyTeam == true)
            {
                // Streaks are written only for a side flagged isMyTeam. If neither side is
                // flagged, no streak block is sent; if both are, both are sent.
                OnPack_N_SEASON_INGAME_STREAK(w, gKeeper.homeTeamData.streakRecords);
            }

            // streaks[awayTeam]
            if (gKeeper.gameMgr.awayTeam.isMyTeam == true)
            {
                OnPack_N_SEASON_INGAME_STREAK(w, gKeeper.awayTeamData.streakRecords);
            }

            // situation ... all
            OnPack_N_SEASON_INGAME_SITUATION(w, gKeeper);

            // runners[1,2,3]
            OnPack_N_SEASON_INGAME_RUNNER(w, gKeeper.runner_01Base);
            // The three base runners are written in base order, first to third, with no count
            // byte.
            OnPack_N_SEASON_INGAME_RUNNER(w, gKeeper.runner_02Base);
            OnPack_N_SEASON_INGAME_RUNNER(w, gKeeper.runner_03Base);

            // foucs-player
            w.Serialize(gKeeper.winPitcherID);
            // Win, lose and save pitcher IDs follow the runners.
            w.Serialize(gKeeper.losePitcherID);
            w.Serialize(gKeeper.savePitcherID);

            // stamina[user team]
            OnPack_N_SEASON_INGAME_STAMINA(w, gKeeper.userTeamData.pitcherStamina);

            // Only after a successful send are the inning and score (away, home) saved to
            // resumeInfo, the logs written and the keeper reset. On failure the accumulated
            // records stay in gKeeper.
            if (w.SendPacketEx() == true)
            {
                seasonMgr.resumeInfo.SetInning(gKeeper.playInning, gKeeper.playInningType);
                seasonMgr.resumeInfo.SetScore(gKeeper.awayTeamScore, gKeeper.homeTeamScore);

                gKeeper.LOG_GameTurnEnd();
                gKeeper.LOG_GameRecords();
                gKeeper.LOG_GameSituations();
                gKeeper.Reset();
                return Result.OK;
            }
            Debug.LogError("[INGAME] OnSend_N_SEASON_INGAME_TURNEND error!");
            return Result.Failed;
        }

        /*
         * byte{size},  {structure}...
         *  - playerID  << (4bytes)
         *  - recordType << (1byte)
         *  - recordValue << (1byte)
         * 
         */
        private static void OnPack_N_SEASON_INGAME_RECORD(PacketWriter pw, List<Match.xPlayerRecord> records)
        {
            // One count byte is followed by 6 bytes per record. Record type and value are narrowed
            // to a byte each.
            pw.Serialize((byte)records.Count);
            foreach (Match.xPlayerRecord info in records)
            {
                pw.Serialize(info.playerID);
                pw.Serialize((byte)info.recordType);
                pw.Serialize((byte)info.recordValue);
            }
        }

        /*
         * byte(count), {structure}xN
         *  - playerID  << (4bytes)
         *  - recordType << (1byte)
         *  - rec_ongoing
         *  - rec_maximum
         * 
         */
        private static void OnPack_N_SEASON_INGAME_STREAK(PacketWriter pw, List<Match.xStreakRecord> records)
        {
            // One count byte, then each streak's player ID and type byte. Ongoing and maximum are
            // written at their own widths.
            pw.Serialize((byte)records.Count);
            foreach (Match.xStreakRecord info in records)
            {
                pw.Serialize(info.playerID);
                pw.Serialize((byte)info.recordType);
                pw.Serialize(info.recordValue.ongoing);
                pw.Serialize(info.recordValue.maximum);
            }
        }

        /*
         * byte(size), {situation}xSize
         * - playerID
         * - inning
         * - inningType
         * - situation
         * - enchant
         * - position
         * - index
         * - overall
         * - extraValue
         * 
         */
        private static void OnPack_N_SEASON_INGAME_SITUATION(PacketWriter pw, Match.GameKeeper gKeeper)
        {
            // The written count and the loop bound both use the byte value, so the header and the
            // entries agree. For example, 300 situations would write a count of 44 and 44 entries.
            byte count = (byte)gKeeper.situationCount;
            pw.Serialize(count);
            for (int index = 0; index < count; ++index)
            {
                // Each situation is a player ID followed by eight byte-sized fields.
                Match.GameSituationInfo situation = gKeeper.GetSituation(index);
                if (situation == null)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                }
                pw.Serialize(situation.playerID);
                pw.Serialize((byte)situation.inning);
                pw.Serialize((byte)situation.inningType);
                pw.Serialize((byte)situation.situation);
                pw.Serialize((byte)situation.enchant);
                pw.Serialize((byte)situation.position);
                pw.Serialize((byte)situation.index);
                pw.Serialize((byte)situation.overall);
                pw.Serialize((byte)situation.extraValue);
            }
        }

        /*
         * playerID, pitcherID
         */
        private static void OnPack_N_SEASON_INGAME_RUNNER(PacketWriter pw, Match.xRunnerData runner)
        {
            // A runner slot is two values, the runner's ID followed by the responsible pitcher's
            // ID.
            pw.Serialize(runner.playerID);
            pw.Serialize(runner.pitcherID);
        }

        /*
         * byte{size}, {struct}[playerID, value]
         */
        private static void OnPack_N_SEASON_INGAME_STAMINA(PacketWriter pw, List<Match.xPlayerValue> values)
        {
            // One count byte, then each pitcher's ID and stamina narrowed to a byte.
            pw.Serialize((byte)values.Count);
            foreach (Match.xPlayerValue info in values)
            {
                pw.Serialize(info.playerID);
                pw.Serialize((byte)info.statValue);
            }
        }

        /// <summary>
        /// A null keeper returns a general error before locking. This request shows no waiting
        /// overlay.
        /// </summary>
        public static Result OnSend_R_SEASON_INGAME_INNING_CHANGE(Match.GameKeeper gKeeper)
        {
            if (gKeeper == null)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return new Result((ushort)ERROR_TYPE.ERROR_SERVER_SET, (ushort)ERROR_CODE.ERROR_GENERAL);
            }
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE) == false)
            {
                return Result.Locked;
            }

            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Inning type is written before the inning number. The reply handler reads them in the
            // same order.
            w.Serialize((byte)gKeeper.playInningType);
            w.Serialize((byte)gKeeper.playInning);

            // On a failed send the lock is released here, since no reply will arrive to release
            // it.
            if (w.SendPacketEx() == true)
            {
                gKeeper.LOG_GameInningChange();
                return Result.OK;
            }
            Debug.LogError("[INGAME] OnSend_R_SEASON_INGAME_INNING_CHANGE error!");
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE);

            return Result.Failed;
        }

        public static Result OnRecv_A_SEASON_INGAME_INNING_CHANGE(PacketRead reader, Match.GameKeeper gKeeper)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE);
            // The inning-change pause is lifted before the status is read, so play resumes on
            // failure as well.
            Match.GameKeeper.UnPauseInningChange();

            byte b_c = reader.ReadByte();
            // With no keeper, a success reply is not parsed further.
            if (b_c == 0 && gKeeper != null)
            {
                byte innType = reader.ReadByte();
                byte innNumber = reader.ReadByte();
                // A mismatch with the server's inning only logs. resumeInfo is still set from the
                // keeper's own inning values.
                if (gKeeper.playInning != (int)innNumber || (int)gKeeper.playInningType != (int)innType)
                {
                    Debug.LogError("[INGAME] OnRecv_A_SEASON_INGAME_INNING_CHANGE error!");
                }
                seasonMgr.resumeInfo.SetInning(gKeeper.playInning, gKeeper.playInningType);
            }
            return new Result(b_c);
        }

        /// <summary>
        /// Takes the lock first. A failed send releases it below so the request can be retried.
        /// </summary>
        public static Result OnSend_R_SEASON_INGAME_PLAYER_CHANGE(bool isAway, List<Match.ChangeData> changeList)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE) == false)
            {
                return Result.Locked;
            }

            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Side byte: 0 for away, 1 for home.
            w.Serialize((byte)(isAway ? 0 : 1));
            w.Serialize((byte)changeList.Count);

            for (int index = 0; index < changeList.Count; ++index)
            {
                // Each change is written as the outgoing player ID, then the incoming one.
                w.Serialize(changeList[index].outPlayerID);
                w.Serialize(changeList[index].inPlayerID);
            }

            if (w.SendPacketEx() == true)
            {
                return Result.OK;
            }
            Debug.LogError("[INGAME] OnSend_R_SEASON_INGAME_PLAYER_CHANGE error!");
            // A failed send releases the lock here because no reply will arrive to release it.
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE);

            return Result.Failed;
        }

        public static Result OnRecv_A_SEASON_INGAME_PLAYER_CHANGE(PacketRead reader, Match.GameManager gameMgr, out FieldType teamType)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE);

            // teamType starts as FieldType.Max, so the out parameter has a value when the status
            // is nonzero.
            teamType = FieldType.Max;
            byte b_c = reader.ReadByte();
            if (b_c == 0) // ok
            {
                // The IDs of the runners on first to third are captured before the substitution.
                // Empty bases stay 0.
                int[] runnerIDs = new int[3];
                if (gameMgr.playerMgr.IsEmptyRunner() == false)
                {
                    Match.Player runner = null;
                    for (int index = 0; index < 3; ++index)
                    {
                        // Runner positions are taken as consecutive enum values starting at
                        // ePP_RUNNER_1B: offsets 0, 1 and 2 for first, second and third.
                        runner = gameMgr.playerMgr.GetPlayer((E_PLAYER_POSITION)(
                            (int)E_PLAYER_POSITION.ePP_RUNNER_1B + index));
                        if (runner != null)
                        {
                            runnerIDs[index] = runner.playerID;
                        }
                    }
                }

                // The changed side comes from the server rather than from the side sent in the
                // request.
                teamType = (FieldType)reader.ReadByte();
                byte count = reader.ReadByte();
                List<Match.ChangeData> changeList = new List<Match.ChangeData>(count);
                for (int index = 0; index < count; ++index)
                {
                    int outPlayerID = reader.ReadInt32();
                    int inPlayerID = reader.ReadInt32();
                    // The wire gives the out ID first, but ChangeData is built with the in ID
                    // first.
                    changeList.Add(new Match.ChangeData(
                        inPlayerID, outPlayerID));
                }
                // The substitution is applied with the runner snapshot, then the game enters the
                // ChangePlayer state with true.
                gameMgr.ChangePlayer(teamType, changeList, runnerIDs);
                gameMgr.SetGameState(Match.StateType.ChangePlayer, true);
            }
            return new Result(b_c);
        }
    }
}
