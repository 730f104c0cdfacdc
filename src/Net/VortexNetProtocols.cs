/*
 * Client-side packet handlers for a networked friendly exercise room and for joining a match
 * server. Send methods build a packet with netMgr.PacketEx, serialize their arguments in order and
 * send it. Those that expect a reply first take Packet.Lock for their protocol type and show
 * WaitingUI, and the matching OnRecv_A handler undoes both and returns the server's result byte.
 * OnRecv_E handlers apply server-pushed data to the shared versusMgr, friendMgr and player cards.
 * Every reader pulls fields one after another from the same PacketRead, so the read order and
 * widths must match exactly what the server writes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
    /// <summary>
    /// Vortex Protocol Class
    /// </summary>
    public static partial class GProtocol
    {
        /// <summary>
        /// Takes no arguments and sends an empty request. When Packet.Lock refuses this protocol
        /// type, it returns Result.Locked before showing the waiting UI or building a packet. The
        /// lock and waiting UI set here are released only in OnRecv_A_EXERCISE_QUICK_JOIN_CANCEL,
        /// and this method does not release them when SendPacketEx returns false.
        /// </summary>
        public static Result OnSend_R_EXERCISE_QUICK_JOIN_CANCEL()
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN_CANCEL))
                return Result.Locked;
            WaitingUI.Active();
            var packet = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN_CANCEL);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Unlocks and hides the waiting UI before reading, so the lock is released whatever result
        /// byte arrives. The single byte becomes the returned Result.
        /// </summary>
        public static Result OnRecv_A_EXERCISE_QUICK_JOIN_CANCEL(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_QUICK_JOIN_CANCEL);
            WaitingUI.Active(false);
            byte result = reader.ReadByte();

            return new Result(result);
        }

        /// <summary>
        /// Requests the friend list with an empty payload. The reply is read by
        /// OnRecv_A_EXERCISE_FRIEND.
        /// </summary>
        public static Result OnSend_R_EXERCISE_FRIEND(bool messageView = false)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_FRIEND))
                return Result.Locked;
            WaitingUI.Active();
            var packet = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_EXERCISE_FRIEND);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Rebuilds friendMgr from this reply. A count byte (0 to 255) is followed by that many
        /// entries: team number byte, index int32, division byte and name string. Each entry is
        /// added as FriendType.Accept. The method returns OK whatever the count, and a count of 0
        /// leaves the manager empty.
        /// </summary>
        public static Result OnRecv_A_EXERCISE_FRIEND(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_FRIEND);
            WaitingUI.Active(false);
            // Clearing first keeps friends that are missing from this reply from surviving from an
            // earlier list.
            friendMgr.Clear();
            byte count = reader.ReadByte();
            for (int i = 0; i < count; ++i)
            {
                FriendData friendData = new FriendData();
                friendData.friendTeamNo = reader.ReadByte();
                friendData.friendIndex = reader.ReadInt32();
                friendData.friendDivision = reader.ReadByte();
                friendData.friendName = reader.ReadString();
                friendMgr.AddFriend(FriendType.Accept, friendData, false);
            }

            return Result.OK;
        }

        /// <summary>
        /// The friend key goes out as the only payload field, right after the header.
        /// </summary>
        public static Result OnSend_R_EXERCISE_INVITE_SEND(int friendKey)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND))
                return Result.Locked;
            WaitingUI.Active();
            var packet = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND);
            packet.Serialize(friendKey);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Same unlock, then hide, then read-result shape as the other reply handlers.
        /// </summary>
        public static Result OnRecv_A_EXERCISE_INVITE_SEND(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND);
            WaitingUI.Active(false);
            byte result = reader.ReadByte();
            return new Result(result);
        }

        /// <summary>
        /// Empty request. Its lock is released by OnRecv_A_EXERCISE_INVITE_SEND_CANCEL.
        /// </summary>
        public static Result OnSend_R_EXERCISE_INVITE_SEND_CANCEL()
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND_CANCEL))
                return Result.Locked;
            WaitingUI.Active();
            var packet = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND_CANCEL);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_EXERCISE_INVITE_SEND_CANCEL(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND_CANCEL);
            WaitingUI.Active(false);
            byte result = reader.ReadByte();
            return new Result(result);
        }

        /// <summary>
        /// Server push with no lock to release, since nothing was requested. It reads an unsigned
        /// index, a name and an int32 level, and activates versusMgr.vsInvitation with them. The
        /// join and deny senders below refuse to run unless that invitation is active.
        /// </summary>
        public static Result OnRecv_E_EXERCISE_INVITE(PacketRead reader)
        {
            uint index = reader.ReadUInt32();
            string name = reader.ReadString();
            int level = reader.ReadInt32();
            versusMgr.vsInvitation.Active(index, name, level);
            return Result.OK;
        }

        /// <summary>
        /// The active-invitation check runs before Packet.Lock, so a refused call leaves no lock
        /// held and no waiting UI shown. The payload is the invitation's exerciseID.
        /// </summary>
        public static Result OnSend_R_EXERCISE_INVITE_JOIN(int playRosterNo)
        {
            var invitation = versusMgr.vsInvitation;
            if(false == invitation.isActive)
            {
                Debug.LogError("[VERSUS] invitation isn't active");
                // Returns the same (0, 2001) code pair as OnSend_N_EXERCISE_INVITE_DENY uses for
                // an inactive invitation.
                return new Result((ushort)0, (ushort)2001);
            }
            if (false == Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_INVITE_JOIN))
                return Result.Locked;
            WaitingUI.Active();
            var packet = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_INVITE_JOIN);
            packet.Serialize(invitation.exerciseID);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_EXERCISE_INVITE_JOIN(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_INVITE_JOIN);
            WaitingUI.Active(false);
            byte result = reader.ReadByte();
            return new Result(result);
        }

        /// <summary>
        /// An N_ notification. It takes no lock, shows no waiting UI and is read by no reply
        /// handler here, so its Result reflects only whether the send succeeded. It needs an active
        /// invitation for the same reason as the join request.
        /// </summary>
        public static Result OnSend_N_EXERCISE_INVITE_DENY()
        {
            var invitation = versusMgr.vsInvitation;
            if (false == invitation.isActive)
            {
                Debug.LogError("[VERSUS] invitation isn't active");
                return new Result((ushort)0, (ushort)2001);
            }
            var packet = netMgr.PacketEx(PROTOCOL_TYPE.N_EXERCISE_INVITE_DENY);
            packet.Serialize(invitation.exerciseID);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Pushed by the server. The one result byte is handed back to the caller as a Result.
        /// </summary>
        public static Result OnRecv_E_EXERCISE_INVITE_DENY(PacketRead reader)
        {
            byte result = reader.ReadByte();

            return new Result(result);
        }

        /// <summary>
        /// Server push describing the friendly room. A six-field header (team type, open flag,
        /// versus type, action type, inning byte, stadium int32) comes first. Then the away block
        /// and the home block fill versusMgr.vsFriendly.vsMatchInfo, and the header is copied into
        /// the Friendly mode's setInfo. A teamType of 0 marks away as the local team and 1 marks
        /// home; any other value marks neither.
        /// </summary>
        public static Result OnRecv_E_EXERCISE_INFO(PacketRead reader)
        {
            byte teamType = reader.ReadByte();
            byte isOpenMatch = reader.ReadByte();
            byte versusType = reader.ReadByte();
            byte actionType = reader.ReadByte();
            byte inning = reader.ReadByte();
            int stadiumID = reader.ReadInt32();

            // Versus.MatchInfo is compared with null elsewhere, so it is a reference type, and the
            // writes below go to the object held by vsFriendly.
            Versus.MatchInfo vsMatchInfo = versusMgr.vsFriendly.vsMatchInfo;
            {   //away
                vsMatchInfo.awayTeam.isPlayTeam = teamType == 0 ? true : false;
                vsMatchInfo.awayTeam.userKey = reader.ReadInt32();
                vsMatchInfo.awayTeam.userDevision = reader.ReadByte();
                vsMatchInfo.awayTeam.teamID = reader.ReadInt32();
                vsMatchInfo.awayTeam.nation = reader.ReadByte();
                vsMatchInfo.awayTeam.teamName = reader.ReadString();
                vsMatchInfo.awayTeam.btRoster = reader.ReadByte();
                // Fills the away deck IDs in place from the reader.
                OnRead_TEAMDECK(reader, ref vsMatchInfo.awayTeam.teamDeckIDs);
                vsMatchInfo.awayTeam.starter = reader.ReadByte();

                int iID = reader.ReadInt32();
                byte btStatus = reader.ReadByte();
                int iExceptID = reader.ReadInt32();
                byte btenc = reader.ReadByte();
                // The pitcher is built from card ID, status byte and exception ID. The away block
                // reads one further byte after the exception ID, which the home block does not.
                // BuildNewCard can return null, and the pitcher field is then stored as null.
                PlayerBase pB = vsMatchInfo.awayTeam.pitcher = PlayerFactory.BuildNewCard(iID, btStatus, iExceptID);
                // All 14 stat bytes are consumed even when pB is null, so the reader stays lined
                // up for the uniform ID and the home block. Loop index y maps directly onto
                // PlayerAddStat values 0 to 13.
                for (int y = 0; y < 14; ++y)
                {
                    int add = reader.ReadByte();
                    if (pB != null) pB.trainingStatus.Set((PlayerAddStat)y, add);
                }
                int tID = reader.ReadInt32();
                // The raw ID from the packet is converted with GetUniformSpecID before it is
                // stored.
                vsMatchInfo.awayTeam.teamUniformID = Manage.Utility.GetUniformSpecID(tID);
            }

            {   //home
                vsMatchInfo.homeTeam.isPlayTeam = teamType == 1 ? true : false;
                vsMatchInfo.homeTeam.userKey = reader.ReadInt32();
                vsMatchInfo.homeTeam.userDevision = reader.ReadByte();
                vsMatchInfo.homeTeam.teamID = reader.ReadInt32();
                vsMatchInfo.homeTeam.nation = reader.ReadByte();
                vsMatchInfo.homeTeam.teamName = reader.ReadString();
                vsMatchInfo.homeTeam.btRoster = reader.ReadByte();
                OnRead_TEAMDECK(reader, ref vsMatchInfo.homeTeam.teamDeckIDs);
                vsMatchInfo.homeTeam.starter = reader.ReadByte();

                int iID = reader.ReadInt32();
                byte btStatus = reader.ReadByte();
                int iExceptID = reader.ReadInt32();
                // Home pitcher fields are card ID, status and exception ID, followed directly by
                // the 14 stat bytes.
                PlayerBase pB = vsMatchInfo.homeTeam.pitcher = PlayerFactory.BuildNewCard(iID, btStatus, iExceptID);
                for (int y = 0; y < 14; ++y)
                {
                    int add = reader.ReadByte();
                    if(pB != null) pB.trainingStatus.Set((PlayerAddStat)y, add);
                }
                int tID = reader.ReadInt32();
                vsMatchInfo.homeTeam.teamUniformID = Manage.Utility.GetUniformSpecID(tID);
            }

            // SetModeType runs even when no Friendly info exists. Only the setInfo copy depends on
            // info being non-null.
            var info = versusMgr.GetVersusInfo(Versus.eModeType.Friendly);
            versusMgr.SetModeType(Versus.eModeType.Friendly);
            if (null != info)
            {
                info.setInfo.IsOpenMatch = isOpenMatch;
                info.setInfo.btVersusType = versusType;
                info.setInfo.btMatchInning = inning;
                info.setInfo.nStadiumID = stadiumID;
                // Every room-info push resets readiness to 0, so readiness has to arrive again
                // through OnRecv_E_EXERCISE_READY.
                info.setInfo.IsReady = 0;
                info.setInfo.btActionType = actionType;
            }
            return Result.OK;
        }

        /// <summary>
        /// Payload is stadium int32, then versus type, action type and inning bytes.
        /// OnRecv_E_EXERCISE_MATCH_INFO reads the fields back in this same order.
        /// </summary>
        public static Result OnSend_N_EXERCISE_MATCH_INFO(int nStadiumID, byte btVersusType, byte btActionType, byte btMatchInning)
        {
            var packet = netMgr.PacketEx(PROTOCOL_TYPE.N_EXERCISE_MATCH_INFO);
            packet.Serialize(nStadiumID);
            packet.Serialize(btVersusType);
            packet.Serialize(btActionType);
            packet.Serialize(btMatchInning);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Overwrites the four match settings on the Friendly info, using the layout
        /// OnSend_N_EXERCISE_MATCH_INFO writes.
        /// </summary>
        public static Result OnRecv_E_EXERCISE_MATCH_INFO(PacketRead reader)
        {
            var info = versusMgr.GetVersusInfo(Versus.eModeType.Friendly);
            info.setInfo.nStadiumID = reader.ReadInt32();
            info.setInfo.btVersusType = reader.ReadByte();
            info.setInfo.btActionType = reader.ReadByte();
            info.setInfo.btMatchInning = reader.ReadByte();
            return Result.OK;
        }

        /// <summary>
        /// The pitcher index is sent as a single byte, so only its low 8 bits survive. For example,
        /// 300 goes out as 44.
        /// </summary>
        public static Result OnSend_N_EXERCISE_PLAYER_INFO(byte btRosterNum, int btPitcherIndex)
        {
            var packet = netMgr.PacketEx(PROTOCOL_TYPE.N_EXERCISE_PLAYER_INFO);
            packet.Serialize(btRosterNum);
            packet.Serialize((byte)btPitcherIndex);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Refreshes only the lineup fields (user key, roster, deck, starter and pitcher) for both
        /// sides of the Friendly info's vsMatchInfo. If that info or its match info is null, it
        /// logs, calls Debug.Break and reads nothing from the body. Debug.Break pauses play in the
        /// Unity editor.
        /// </summary>
        public static Result OnRecv_E_EXERCISE_PLAYER_INFO(PacketRead reader)
        {
            Versus.MatchInfo matchInfo = null;
            var info = versusMgr.GetVersusInfo(Versus.eModeType.Friendly);
            if (null != info)
            {
                matchInfo = info.vsMatchInfo;
            }
            if(matchInfo == null)
            {
                Debug.LogError("[VERSUS] Versus.MatchInfo is error!");
                Debug.Break();
            }

            if (null != matchInfo)
            {
                {
                    matchInfo.awayTeam.userKey = reader.ReadInt32();
                    matchInfo.awayTeam.btRoster = reader.ReadByte();
                    OnRead_TEAMDECK(reader, ref matchInfo.awayTeam.teamDeckIDs);
                    matchInfo.awayTeam.starter = reader.ReadByte();

                    int iID = reader.ReadInt32();
                    byte btStatus = reader.ReadByte();
                    int iExceptID = reader.ReadInt32();
                    byte btenc = reader.ReadByte();
                    // A userKey of 0 leaves the slot's pitcher null. The stat bytes are still read
                    // below, so the home block starts at the right offset.
                    matchInfo.awayTeam.pitcher = matchInfo.awayTeam.userKey == 0 ? null : PlayerFactory.BuildNewCard(iID, btStatus, iExceptID);
                    var iter = matchInfo.awayTeam.pitcher;
                    for (int y = 0; y < 14; ++y)
                    {
                        int add = reader.ReadByte();
                        if (iter != null) iter.trainingStatus.Set((PlayerAddStat)y, add);
                    }
                }

                {
                    matchInfo.homeTeam.userKey = reader.ReadInt32();
                    matchInfo.homeTeam.btRoster = reader.ReadByte();
                    OnRead_TEAMDECK(reader, ref matchInfo.homeTeam.teamDeckIDs);
                    matchInfo.homeTeam.starter = reader.ReadByte();

                    int iID = reader.ReadInt32();
                    byte btStatus = reader.ReadByte();
                    int iExceptID = reader.ReadInt32();
                    // Home side follows the same userKey 0 rule. It has no extra byte after the
                    // exception ID, unlike the away side above.
                    matchInfo.homeTeam.pitcher = matchInfo.homeTeam.userKey == 0 ? null : PlayerFactory.BuildNewCard(iID, btStatus, iExceptID);
                    var iter = matchInfo.homeTeam.pitcher;
                    for (int y = 0; y < 14; ++y)
                    {
                        int add = reader.ReadByte();
                        if (iter != null) iter.trainingStatus.Set((PlayerAddStat)y, add);
                    }
                }
            }
            return Result.OK;
        }

        /// <summary>
        /// Payload is the int32 key of the user to remove. The reply is read by
        /// OnRecv_A_EXERCISE_PLAYER_KICK.
        /// </summary>
        public static Result OnSend_R_EXERCISE_PLAYER_KICK(int userKey)
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_PLAYER_KICK))
                return Result.Locked;
            WaitingUI.Active();
            var packet = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_PLAYER_KICK);
            packet.Serialize(userKey);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reads the result byte and then an int32 user key. Only the result is returned.
        /// </summary>
        public static Result OnRecv_A_EXERCISE_PLAYER_KICK(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_PLAYER_KICK);
            WaitingUI.Active(false);
            byte result = reader.ReadByte();
            int userKey = reader.ReadInt32();

            return new Result(result);
        }

        /// <summary>
        /// Reads the pushed result byte and returns OK whatever its value.
        /// </summary>
        public static Result OnRecv_E_EXERCISE_PLAYER_KICK(PacketRead reader)
        {
            byte result = reader.ReadByte();

            return Result.OK;
        }

        /// <summary>
        /// Empty request. Its lock is released by OnRecv_A_EXERCISE_PLAYER_EXIT.
        /// </summary>
        public static Result OnSend_R_EXERCISE_PLAYER_EXIT()
        {
            if (false == Packet.Lock(PROTOCOL_TYPE.R_EXERCISE_PLAYER_EXIT))
                return Result.Locked;
            WaitingUI.Active();
            var packet = netMgr.PacketEx(PROTOCOL_TYPE.R_EXERCISE_PLAYER_EXIT);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_EXERCISE_PLAYER_EXIT(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_EXERCISE_PLAYER_EXIT);
            WaitingUI.Active(false);
            byte result = reader.ReadByte();

            return new Result(result);
        }

        /// <summary>
        /// Reads the leaving user's int32 key and changes no state itself.
        /// </summary>
        public static Result OnRecv_E_EXERCISE_PLAYER_EXIT(PacketRead reader)
        {
            int userKey = reader.ReadInt32();

            return Result.OK;
        }

        /// <summary>
        /// A notification without a lock. The single ready byte is the whole payload.
        /// </summary>
        public static Result OnSend_N_EXERCISE_READY(byte btReady)
        {
            var packet = netMgr.PacketEx(PROTOCOL_TYPE.N_EXERCISE_READY);
            packet.Serialize(btReady);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// The ready byte goes to the caller through btReady and is stored on the Friendly setInfo
        /// when that info exists.
        /// </summary>
        public static Result OnRecv_E_EXERCISE_READY(PacketRead reader, out byte btReady)
        {
            btReady = reader.ReadByte();
            var info = versusMgr.GetVersusInfo(Versus.eModeType.Friendly);
            if(null != info)
            {
                info.setInfo.IsReady = btReady;
            }
            return Result.OK;
        }

        /// <summary>
        /// Shows the waiting UI but takes no Packet.Lock. OnRecv_E_EXERCISE_START is what hides the
        /// waiting UI again.
        /// </summary>
        public static Result OnSend_N_EXERCISE_START()
        {
            WaitingUI.Active();
            var packet = netMgr.PacketEx(PROTOCOL_TYPE.N_EXERCISE_START);
            return packet.SendPacketEx(false) ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_E_EXERCISE_START(PacketRead reader)
        {
            WaitingUI.Active(false);
            byte result = reader.ReadByte();
            return new Result(result);
        }

        /// <summary>
        /// A count byte is followed by pairs of an int32 item index and a remaining-battery byte. A
        /// card that FindPlayerCard cannot find is skipped, but its five bytes have already been
        /// read, so the later pairs stay aligned.
        /// </summary>
        public static Result OnRecv_E_EXERCISE_MATCHSTART(PacketRead reader)
        {
            byte count = reader.ReadByte();
            for(int i = 0; i < count;++i)
            {
                int itemindex = reader.ReadInt32();
                int remain_battery = reader.ReadByte();
                PlayerBase card = Manage.Utility.FindPlayerCard(itemindex);
                if (card != null)
                {
                    card.remainRecharter = remain_battery;
                }
            }
            return Result.OK;
        }
    }   //class GProtocol

}   //namespace Net

#region FOR_AX

namespace Net
{
    public static partial class GProtocol //#ax
    {
        #region AX
        /// <summary>
        /// Join request in the AX protocol family, sent with SendPacketAx. The payload is
        /// versusMgr.matchID, playerID and versionName (both written with SerializeA), and the
        /// market byte. The match ID must already be set, for example by OnRecv_E_MATCH_RECREATE
        /// through SetMatchInfo.
        /// </summary>
        public static Result OnSend_R_USER_JOIN(string playerID, string versionName, byte buildMarket)
        {
            if (!Packet.Lock(PROTOCOL_TYPE_AX.R_USER_JOIN))
                return Result.Locked;
            WaitingUI.Active();
            var packet = netMgr.PacketEx(PROTOCOL_TYPE_AX.R_USER_JOIN);
            packet.Serialize(versusMgr.matchID);
            packet.SerializeA(playerID);
            packet.SerializeA(versionName);
            packet.Serialize(buildMarket);

            return packet.SendPacketAx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Result 0 loads the whole match into versusMgr.matchDataMgr. Result 1 disconnects from
        /// SERVER_TYPE.ASERVER. Any other value does nothing beyond unlocking. In every case the
        /// result byte is returned.
        /// </summary>
        public static Result OnRecv_A_USER_JOIN(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_AX.R_USER_JOIN);
            WaitingUI.Active(false);

            byte result = reader.ReadByte();
            Debug.LogWarning(string.Format("A_USER_JOIN {0}", result));
            switch (result)
            {
                case 0:
                    {
                        // Header fields: the local side, match status, play type, game rule, mode
                        // byte and stadium ID. The play type and mode byte together choose the
                        // Versus mode type.
                        byte user_position = reader.ReadByte();
                        byte matchstatus = reader.ReadByte();
                        byte playtype = reader.ReadByte();
                        byte gamerule = reader.ReadByte();
                        byte modeType = reader.ReadByte();
                        int stadiumID = reader.ReadInt32();

                        Versus.eModeType _modeType = Versus.Utility.GetModeType(playtype, modeType);
                        Match.PlayType _playType = Versus.Utility.GetPlayType(playtype);

                        // Mode type and match status are stored before the data manager is filled,
                        // because VersusModeInfo.MakeModeInfo and GetVersusInfo later read them
                        // from versusMgr.
                        versusMgr.SetModeType(_modeType);
                        versusMgr.SetMatchStatus((Match.MatchStatus)matchstatus);
                        Debug.LogErrorFormat("Versus ({0}) : join >> match status : {1}", _modeType.ToString(), matchstatus);

                        Match.DataLoader matchData = new Match.DataLoader();
                        Match.GameLoader gameData = new Match.GameLoader();

                        // Both flags are always set to true on this path.
                        gameData.isNetMode = true;
                        gameData.isContinue = true;

                        // The unsigned match ID is cast to int for the game number.
                        matchData.gameNo = (int)versusMgr.matchID;

                        gameData.playType = _playType;

                        matchData.gameRule = (Match.GameRule)gamerule;
                        matchData.gameLevel = Match.GameLevel.Normal;

                        #region Team Data : Away
                        {
                            matchData.awayTeamData.userID = reader.ReadInt32();
                            matchData.awayTeamData.teamName = reader.ReadString();
                            matchData.awayTeamData.teamID = reader.ReadInt32();
                            OnRead_TEAMDECK(reader, ref matchData.awayTeamData.teamDeckIDs);

                            // The wire uniform ID becomes a spec ID first. GetGameUniformID then
                            // reads that stored spec ID, so the two assignments cannot swap
                            // places.
                            int teamUniformID = reader.ReadInt32();
                            Match.xTeamLoadData awayTeam = matchData.awayTeamData;
                            if (awayTeam != null)
                            {
                                awayTeam.teamUniformID = Manage.Utility.GetUniformSpecID(teamUniformID);
                                awayTeam.awayUniformID = Manage.Utility.GetGameUniformID(FieldType.Away, awayTeam.teamUniformID);
                            }

                            matchData.awayTeamData.countryCode = reader.ReadByte();
                            matchData.awayTeamData.starter = reader.ReadByte();
                            // The local side comes from user_position: 0 marks away as the user's
                            // team and 1 marks home.
                            matchData.awayTeamData.isUserTeam = user_position == 0 ? true : false;

                            gameData.awayTeamInfo.userID = matchData.awayTeamData.userID;
                            gameData.awayTeamInfo.teamID = matchData.awayTeamData.teamID;
                        }
                        #endregion

                        // Ranking, ranking points, winning streak and status sit between the two
                        // team blocks in the packet. Previous ranking is not sent and is fixed at
                        // 0.
                        int awayUserRanking = reader.ReadInt32();
                        int awayUserRankingPoint = reader.ReadInt32();
                        int awayUserSuccessive = reader.ReadInt32();
                        int awayUserPreRanking = 0;
                        byte awayUserStatus = reader.ReadByte();

                        #region Team Data : Home
                        {
                            matchData.homeTeamData.userID = reader.ReadInt32();
                            matchData.homeTeamData.teamName = reader.ReadString();
                            matchData.homeTeamData.teamID = reader.ReadInt32();
                            OnRead_TEAMDECK(reader, ref matchData.homeTeamData.teamDeckIDs);

                            // Same spec-then-game uniform conversion as the away block, using
                            // FieldType.Home.
                            int teamUniformID = reader.ReadInt32();
                            Match.xTeamLoadData homeTeam = matchData.homeTeamData;
                            if (homeTeam != null)
                            {
                                homeTeam.teamUniformID = Manage.Utility.GetUniformSpecID(teamUniformID);
                                homeTeam.homeUniformID = Manage.Utility.GetGameUniformID(FieldType.Home, homeTeam.teamUniformID);
                            }

                            matchData.homeTeamData.countryCode = reader.ReadByte();
                            matchData.homeTeamData.starter = reader.ReadByte();
                            matchData.homeTeamData.isUserTeam = user_position == 1 ? true : false;

                            gameData.homeTeamInfo.userID = matchData.homeTeamData.userID;
                            gameData.homeTeamInfo.teamID = matchData.homeTeamData.teamID;
                        }
                        #endregion

                        int homeUserRanking = reader.ReadInt32();
                        int homeUserRankingPoint = reader.ReadInt32();
                        int homeUserSuccessive = reader.ReadInt32();
                        int homeUserPreRanking = 0;
                        byte homeUserStatus = reader.ReadByte();

                        Debug.LogWarningFormat("A_USER_JOIN : Match({0}), Team({1}, {2})",
                            versusMgr.matchStatus,
                            matchData.awayTeamData.teamName,
                            matchData.homeTeamData.teamName
                            );

                        #region Data : Away / Home
                        {
                            // The eight list sections arrive in this fixed order: away players,
                            // home players, away changes, home changes, away synergy, home
                            // synergy, away records and home records.
                            OnRead_A_USER_JOIN_P_LIST(reader, out matchData.awayTeamData.players);
                            OnRead_A_USER_JOIN_P_LIST(reader, out matchData.homeTeamData.players);
                            OnRead_A_USER_JOIN_P_CHANGE(reader, out gameData.awayTeamInfo.changeDatas);
                            OnRead_A_USER_JOIN_P_CHANGE(reader, out gameData.homeTeamInfo.changeDatas);
                            OnRead_A_USER_JOIN_SYNERGY(reader, ref matchData.awayTeamData.synergyIDs);
                            OnRead_A_USER_JOIN_SYNERGY(reader, ref matchData.homeTeamData.synergyIDs);
                            OnRead_A_USER_JOIN_SEASON_RECORD(reader, ref gameData.awayTeamInfo);
                            OnRead_A_USER_JOIN_SEASON_RECORD(reader, ref gameData.homeTeamInfo);
                        }
                        #endregion

                        #region GAME_INFO
                        var info = versusMgr.GetVersusInfo(_modeType);
                        if (null != info)
                        {
                            // Friendly matches use the stadium from the header. Other modes take
                            // the stadium from the home team's ID. The game starts at the top of
                            // inning 1, and none of this is set when no info exists for the mode.
                            matchData.stadiumID = (_modeType == Versus.eModeType.Friendly) ? stadiumID : Manage.Utility.GetStadiumIDFromTeamID(gameData.homeTeamInfo.teamID);
                            matchData.gameInning = (int)info.inningType;

                            gameData.playInning = 1;
                            gameData.playInningType = Match.InningType.Top;
                        }
                        #endregion GAME_INFO

                        #region APPLY
                        Match.DataManager dataMgr = versusMgr.matchDataMgr;

                        if(null != info)
                        {
                            // A penalty switches play to View before ApplyMatchData and
                            // ApplyGameLoader run, so the game loader carries View. The local
                            // _playType also becomes View, which changes the module type chosen at
                            // the end.
                            if (info.isPenalty)
                            {
                                _playType = Match.PlayType.View;
                                gameData.playType = Match.PlayType.View;
                                dataMgr.isPanelty = true;
                            }
                        }

                        // User info and mode info are applied only when ApplyMatchData returns
                        // true. OnMatchMode and SetModuleType below run either way.
                        if (matchData.ApplyMatchData(dataMgr))
                        {
                            dataMgr.ApplyGameLoader(gameData);

                            {
                                var awayTeamInfo = dataMgr.teamMgr.awayTeam;
                                if (null != awayTeamInfo)
                                {
                                    awayTeamInfo.userInfo = new Match.UserInfo();
                                    awayTeamInfo.userInfo.userStatus = (Match.MatchPlayerStatus)awayUserStatus;
                                    awayTeamInfo.userInfo.nowRanking = awayUserRanking;
                                    awayTeamInfo.userInfo.nowRankingPoint = awayUserRankingPoint;
                                    // A negative streak is stored as 0; for example, -3 becomes 0.
                                    awayTeamInfo.userInfo.nowSuccessive = awayUserSuccessive < 0 ? 0 : awayUserSuccessive;
                                    awayTeamInfo.userInfo.prevRanking = awayUserPreRanking;
                                }
                            }

                            {
                                var homeTeamInfo = dataMgr.teamMgr.homeTeam;
                                if (null != homeTeamInfo)
                                {
                                    homeTeamInfo.userInfo = new Match.UserInfo();
                                    homeTeamInfo.userInfo.userStatus = (Match.MatchPlayerStatus)homeUserStatus;
                                    homeTeamInfo.userInfo.nowRanking = homeUserRanking;
                                    homeTeamInfo.userInfo.nowRankingPoint = homeUserRankingPoint;
                                    homeTeamInfo.userInfo.nowSuccessive = homeUserSuccessive < 0 ? 0 : homeUserSuccessive;
                                    homeTeamInfo.userInfo.prevRanking = homeUserPreRanking;
                                }
                            }

                            {
                                // Built from versusMgr after SetModeType and SetMatchStatus above,
                                // so it reflects this join.
                                var gameMode = VersusModeInfo.MakeModeInfo(versusMgr);
                                dataMgr.ApplyGameModeInfo(gameMode);
                            }
                        }

                        Debug.LogFormat("[VERSUS] match status : {0}", versusMgr.matchStatus);
                        {
                            GameData.OnMatchMode(Match.GameMode.Versus);
                        }

                        // Uses _playType as it stands after any penalty change above.
                        dataMgr.SetModuleType(Versus.Utility.GetModuleType(_playType));
                        #endregion
                    }
                    break;
                case 1:     //server check error
                    {
                        netMgr.Disconnect(SERVER_TYPE.ASERVER);
                    }
                    break;
            }
            return new Result(result);
        }

        #region IN_PACKET
        /// <summary>
        /// Reads a count byte, then per player 25 bytes of fixed fields, 14 add-stat bytes and 6
        /// int32 equipment IDs, 63 bytes in all per player. Any nonzero rental byte counts as true.
        /// The list is always created, and holds no entries when the count is 0.
        /// </summary>
        static void OnRead_A_USER_JOIN_P_LIST(PacketRead reader, out List<Match.xPlayerData> list)
        {
            int cnt = (int)reader.ReadByte();

            list = new List<Match.xPlayerData>(cnt);
            for (int i = 0; i < cnt; ++i)
            {
                Match.xPlayerData p = new Match.xPlayerData();
                p.uniqueID = reader.ReadInt32();
                p.playerID = reader.ReadInt32();
                p.enchant = reader.ReadByte();
                p.skillID = reader.ReadInt32();
                p.exp = reader.ReadInt32();
                p.isRental = reader.ReadByte() > 0 ? true : false;
                p.staminaScaling = reader.ReadUInt16();
                p.condition = reader.ReadByte();
                p.pitcher_pos = reader.ReadByte();
                p.pitcher_idx = reader.ReadByte();
                p.batter_pos = reader.ReadByte();
                p.batter_idx = reader.ReadByte();

                for (int ai = 0; ai < 14; ++ai)
                    p.SetAddStat(ai, reader.ReadByte());

                p.equipItemIDs = new int[6];
                for (int ii = 0; ii < 6; ++ii)
                    p.equipItemIDs[ii] = reader.ReadInt32();

                list.Add(p);
            }
        }

        /// <summary>
        /// Each change is three int32 values, 12 bytes. The list is sorted with xChangeData.Compare
        /// only when it has two or more entries, because a list of 0 or 1 entries is already in
        /// order.
        /// </summary>
        static void OnRead_A_USER_JOIN_P_CHANGE(PacketRead reader, out List<Match.xChangeData> list)
        {
            int cnt = (int)reader.ReadByte();

            list = new List<Match.xChangeData>(cnt);
            for (int i = 0; i < cnt; ++i)
            {
                Match.xChangeData change = new Match.xChangeData();
                change.seqNO = reader.ReadInt32();
                change.outPlayerID = reader.ReadInt32();
                change.inPlayerID = reader.ReadInt32();
                list.Add(change);
            }

            if(1 < cnt)
                list.Sort(Match.xChangeData.Compare);
        }

        /// <summary>
        /// Appends the IDs to the existing Synergy.IDs passed by ref. It does not clear them first.
        /// </summary>
        static void OnRead_A_USER_JOIN_SYNERGY(PacketRead reader, ref Synergy.IDs data)
        {
            byte cnt = reader.ReadByte();
            for (int i = 0; i < cnt; ++i)
                data.Add(reader.ReadInt32());
        }

        /// <summary>
        /// Each situation entry takes 16 bytes: two int32 values and eight bytes. Entries are added
        /// through Happend and sorted once after all of them are read.
        /// </summary>
        static void OnRead_A_USER_JOIN_SITUATION(PacketRead reader, out Match.GameSituation data)
        {
            int cnt = (int)reader.ReadByte();

            data = new Match.GameSituation(cnt);
            for (int i = 0; i < cnt; ++i)
            {
                Match.GameSituationInfo info = new Match.GameSituationInfo();
                info.sequence = reader.ReadInt32();
                info.playerID = reader.ReadInt32();
                info.inning = reader.ReadByte();
                info.inningType = (Match.InningType)reader.ReadByte();
                info.situation = (Match.GameSituationType)reader.ReadByte();
                info.enchant = reader.ReadByte();
                info.position = (PlayerPosition)reader.ReadByte();
                info.index = reader.ReadByte();
                info.overall = reader.ReadByte();
                info.extraValue = reader.ReadByte();
                data.Happend(info);
            }

            data.Sort();
        }

        /// <summary>
        /// Replaces the team's season records with a new list. Batters are read first and pitchers
        /// after, each section starting with its own count byte. Every record is an int32 pattern
        /// UID, passed as both constructor IDs, followed by 18 int16 values, 40 bytes in all.
        /// </summary>
        static void OnRead_A_USER_JOIN_SEASON_RECORD(PacketRead reader, ref Match.xTeamLoadInfo team)
        {
            team.seasonRecords = new List<IRecord>(32);

            BatterRecord batter = null;
            int cnt = (int)reader.ReadByte();
            for (int i = 0; i < cnt; ++i)
            {
                int patternUID = reader.ReadInt32();
                batter = new BatterRecord(patternUID, patternUID, team.teamID);
                for(int ri = 0; ri < 18; ++ri)
                {
                    batter[ri] = reader.ReadInt16();
                }
                team.seasonRecords.Add(batter);
            }

            PitcherRecord pitcher = null;
            cnt = (int)reader.ReadByte();
            for (int i = 0; i < cnt; ++i)
            {
                int patternUID = reader.ReadInt32();
                pitcher = new PitcherRecord(patternUID, patternUID, team.teamID);
                for (int ri = 0; ri < 18; ++ri)
                {
                    pitcher[ri] = reader.ReadInt16();
                }
                team.seasonRecords.Add(pitcher);
            }
        }
        #endregion IN_PACKET
        
        /// <summary>
        /// The server has recreated the match. The R_USER_JOIN lock is released, but the waiting UI
        /// is turned on and nothing here turns it off. The new match ID is stored with the current
        /// IP and port, ready for the next join request.
        /// </summary>
        public static Result OnRecv_E_MATCH_RECREATE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE_AX.R_USER_JOIN);
            WaitingUI.Active();

            uint serverMatchID = reader.ReadUInt32();

            versusMgr.SetMatchInfo(serverMatchID, versusMgr.matchNetIP, versusMgr.matchNetPort);

            return Result.OK;
        }



        /// <summary>
        /// Always reads exactly two entries, each an int32 user key followed by a status byte, and
        /// passes each pair to versusMgr.UpdateUserStatus.
        /// </summary>
        public static Result OnRecv_E_PLAYER_STATUS(PacketRead reader)
        {
            Match.MatchPlayerStatus matchPlayerStatus;

            for (int i = 0; i < 2; ++i)
            {
                int userKey = reader.ReadInt32();   //use id
                
                matchPlayerStatus = (Match.MatchPlayerStatus)reader.ReadByte();
                versusMgr.UpdateUserStatus(userKey, matchPlayerStatus);
            }
            return Result.OK;
        }

        /// <summary>
        /// The local status changes before the send, so it stays changed even when SendPacketAx
        /// returns false. The status goes out as one byte.
        /// </summary>
        public static Result OnSend_N_MATCH_STATUS(Match.MatchStatus matchStatusType)
        {
            // 클라이언트 임의로 매치 상태를 막아버림. 
            versusMgr.SetMatchStatus(matchStatusType);

            var packet = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_STATUS);
            packet.Serialize((byte)matchStatusType);

            return packet.SendPacketAx(false) ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Only Buff and Ready update versusMgr. Every other status is just passed back through the
        /// out parameter.
        /// </summary>
        public static Result OnRecv_E_MATCH_STATUS(PacketRead reader, out Match.MatchStatus status)
        {
            status = (Match.MatchStatus)reader.ReadByte();
            Debug.LogWarningFormat("E_MATCH_STATUS {0}", status);
            switch (status)
            {
                case Match.MatchStatus.Buff:
                    versusMgr.SetMatchStatus(Match.MatchStatus.Buff);
                    break;
                case Match.MatchStatus.Ready:
                    versusMgr.SetMatchStatus(Match.MatchStatus.Ready);
                    break;
            }
            return Result.OK;
        }

        /// <summary>
        /// Marks the match as Buff locally, then sends an empty notification.
        /// </summary>
        public static Result OnSend_N_MATCH_BUFFITEM()
        {
            // 클라이언트 임의로 매치 상태를 막아버림. 
            versusMgr.SetMatchStatus(Match.MatchStatus.Buff);


            var packet = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_BUFFITEM);

            return packet.SendPacketAx(false) ? Result.OK : Result.Failed;
        }

        // 타임동기
        public static Result OnRecv_E_MATCH_LATENCY(PacketRead reader, out uint uTime, out uint uLatencyGap)
        {
            // Reads the time and latency gap as two uint32 values and hands them to the caller
            // without storing them.
            uTime = reader.ReadUInt32();
            uLatencyGap = reader.ReadUInt32();

            return Result.OK;
        }

        /// <summary>
        /// Sends the given time as a single uint32.
        /// </summary>
        public static Result OnSend_N_MATCH_LATENCY(uint uTime)
        {
            var packet = netMgr.PacketEx(PROTOCOL_TYPE_AX.N_MATCH_LATENCY);
            packet.Serialize(uTime);

            return packet.SendPacketAx(false) ? Result.OK : Result.Failed;
        }

        #endregion AX


    }
}
#endregion FOR_AX
