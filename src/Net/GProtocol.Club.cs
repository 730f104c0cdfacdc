/*
 * Client side of the club network protocol, written as request and reply pairs. Most OnSend_
 * methods claim the protocol type with Packet.Lock, show the waiting UI, write their arguments in
 * a fixed order and send, returning Locked, OK or Failed. The matching OnRecv_ method unlocks that
 * same type, hides the waiting UI, reads a leading result byte and, only for certain codes, reads
 * further fields in exactly the order the server writes them. Replies update the shared clubMgr
 * and userBase state or hand data back through out parameters, and return a Result wrapping the
 * code. E_ handlers take pushed events without locking, and OnSend_N_CLUB_DAILY_UPDATE sends
 * without Packet.Lock or the waiting UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



namespace Net
{
    public static partial class GProtocol
    {
        #region CLUB_JOIN_RECV_CONFIRM

        /// <summary>
        /// Approves a pending join request by writing the applicant's userKey and then the caller's
        /// authLevel. The lock taken here stays held until OnRecv_A_CLUB_JOIN_RECV_CONFIRM releases
        /// it, so another approval cannot be sent before that reply arrives.
        /// </summary>
        public static Result OnSend_R_CLUB_JOIN_RECV_CONFIRM(int userKey, byte authLevel)
        {
            // When an earlier request of this type is still unanswered, the method returns before
            // it shows the waiting UI or sends, so repeated taps do not send duplicate requests.
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_CONFIRM)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);
            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_CONFIRM);
            w.Serialize(userKey);
            w.Serialize(authLevel);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// JoinUserIndex ends up as the accepted user's key on code 0 and stays 0 for every other
        /// code. The confirm byte and the userKey are read for every code, but the member fields
        /// follow only for code 0.
        /// </summary>
        public static Result OnRecv_A_CLUB_JOIN_RECV_CONFIRM(PacketRead reader, out int JoinUserIndex)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_CONFIRM);
            WaitingUI.Active(false, null);

            JoinUserIndex = 0;
            byte confirm = reader.ReadByte();
            int userKey = reader.ReadInt32();

            // Codes that have no case here change no local state. Their value still reaches the
            // caller through the returned Result.
            switch (confirm)
            {
                case 0: // 승인
                    {
                        // The applicant leaves the pending list before being added as a member, so
                        // the user is never shown in both lists.
                        clubMgr.waitingUsers.Remove(userKey);
                        Club.User joinUser = new Club.User();
                        joinUser.userKey = userKey;
                        joinUser.userName = reader.ReadString();
                        joinUser.teamNO = reader.ReadByte();
                        joinUser.nationNO = reader.ReadByte();
                        joinUser.authLevel = (ClubMemberLevel)reader.ReadByte();
                        // A new member starts the week with no experience. The reply carries no
                        // weekEXP value.
                        joinUser.weekEXP = 0;
                        JoinUserIndex = joinUser.userKey;

                        // Any entry that already uses this key is removed before the Add. If the
                        // approval is processed twice, the entry is replaced and not listed twice.
                        clubMgr.userClub.members.Remove(joinUser.userKey);
                        clubMgr.userClub.members.Add(joinUser);
                        // The member count is recomputed from the collection's length and not
                        // incremented, so it matches the list even after the replace above.
                        clubMgr.clubBase.curMemberCnt = (uint)clubMgr.members.length;
                        // Mathf.Max keeps the pending-request counter from going negative. A
                        // counter of 0 stays at 0 and does not become -1.
                        clubMgr.joinRecvCount = Mathf.Max(0, clubMgr.joinRecvCount - 1);
                    }
                    break;
                case 1: // 이미 승인, 거절 되었을 때
                    break;
                // For these three codes the request can no longer be fulfilled. It is dropped from
                // the pending list and the counter, and no member is added.
                case 2: // 이미 가입된 유저
                case 5: // 가입 최대 인원 초과
                case 7: // 가입 될 수 없는 SafeLevel
                    {
                        clubMgr.waitingUsers.Remove(userKey);
                        clubMgr.joinRecvCount = Mathf.Max(0, clubMgr.joinRecvCount - 1);
                    }
                    break;
            }
            return new Result(confirm);
        }
        #endregion

        #region CLUB_JOIN_RECV_DENY
        /// <summary>
        /// Denies several join requests in one packet. The layout is authLevel, then a count byte,
        /// then each key as an Int32. Because the count is written as a byte, the list must hold at
        /// most 255 keys. With 256 keys the count would be written as 0 and still be followed by
        /// all 256 keys.
        /// </summary>
        public static Result OnSend_R_CLUB_JOIN_RECV_DENY(List<int> userKeys, byte authLevel)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_DENY)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);
            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_DENY);
            w.Serialize(authLevel);
            w.Serialize((byte)userKeys.Count);
            for (int i = 0; i < userKeys.Count; i++)
                w.Serialize(userKeys[i]);

            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Codes 0, 2 and 6 all carry the list of keys that were removed. For any other code
        /// nothing more is read.
        /// </summary>
        public static Result OnRecv_A_CLUB_JOIN_RECV_DENY(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_DENY);
            WaitingUI.Active(false, null);

            byte result = reader.ReadByte();
            switch (result)
            {
                case 0:
                case 2:
                case 6: // 권한이 없을 경우
                    {
                        byte count = reader.ReadByte();
                        for (int i = 0; i < count; i++)
                        {
                            int userKey = reader.ReadInt32();
                            clubMgr.waitingUsers.Remove(userKey);
                        }
                        // The counter drops by the number of keys removed, clamped at zero. A
                        // counter of 3 with 5 denied keys ends at 0.
                        clubMgr.joinRecvCount = Mathf.Max(0, clubMgr.joinRecvCount - count);
                    }
                    break;
            }
            return new Result(result);
        }
        #endregion

        #region CLUB_INVITE_SEND
        /// <summary>
        /// Sends an invitation for the named friend, serialized as a single string.
        /// </summary>
        public static Result OnSend_R_CLUB_INVITE_SEND(string friendName)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_INVITE_SEND)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);
            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_INVITE_SEND);
            w.Serialize(friendName);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// friendName is read only on success and stays null for every other result code.
        /// </summary>
        public static Result OnRecv_A_CLUB_INVITE_SEND(PacketRead reader, out string friendName)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_INVITE_SEND);
            WaitingUI.Active(false, null);

            friendName = null;
            byte nResult = reader.ReadByte();
            if (nResult == 0)
            {
                friendName = reader.ReadString();
            }
            return new Result(nResult);
        }
        #endregion

        #region CLUB_INVITE_RECV_INFO
        public static Result OnSend_R_CLUB_INVITE_RECV_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_INVITE_RECV_INFO)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);

            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_INVITE_RECV_INFO);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// The reply holds two counters, each a byte widened to int, and then a byte-counted list
        /// of clubs. Each club is a detail block followed by exactly five Int32 buff UIDs.
        /// </summary>
        public static Result OnRecv_A_CLUB_INVITE_RECV_INFO(PacketRead reader, out SearchResultInfo resultInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_INVITE_RECV_INFO);
            WaitingUI.Active(false, null);

            resultInfo = null;
            byte nResult = reader.ReadByte();
            if (nResult == 0)
            {
                resultInfo = new SearchResultInfo();
                resultInfo.joinSendCount = (int)reader.ReadByte();
                resultInfo.inviteColunt = (int)reader.ReadByte();
                int count = (int)reader.ReadByte();
                resultInfo.lstSearch = new List<Club.ClubSearch>(count);
                for (int i = 0; i < count; i++)
                {
                    Club.ClubSearch search = new Club.ClubSearch();
                    // OnRead_ClubDetail fills search.clubBase through the ref parameter and
                    // advances the reader past the detail block.
                    OnRead_ClubDetail(reader, ref search.clubBase);
                    // If no club base was produced, the method stops with Result(nResult, 1001).
                    // resultInfo keeps the clubs read so far, and the rest of the packet is left
                    // unread.
                    if (search == null || search.clubBase == null) {
                        return new Result(nResult, 1001);
                    }
                    // The buff set is initialised for the club's level before any buff is
                    // equipped, so the equips below work on a buff set prepared for that level.
                    search.buffs.Initialize(search.clubBase.level);
                    // All five UIDs must be read even when some are not needed, to keep the reader
                    // aligned with the next club. Each UID is equipped with j as the first
                    // argument and 0 as the third.
                    for (int j = 0; j < 5; j++) {
                        int buffUID = reader.ReadInt32();
                        search.buffs.Equip(j, buffUID, 0);
                    }
                    resultInfo.lstSearch.Add(search);
                }
            }
            return new Result(nResult);
        }
        #endregion

        #region CLUB_QUIT
        public static Result OnSend_R_CLUB_QUIT()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_QUIT)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);

            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_QUIT);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// On success, QuitClubIndex takes the key of the club that was left. Otherwise it is 0.
        /// </summary>
        public static Result OnRecv_A_CLUB_QUIT(PacketRead reader, out int QuitClubIndex)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_QUIT);
            WaitingUI.Active(false, null);

            QuitClubIndex = 0;
            byte nResult = reader.ReadByte();

            if (nResult == 0)
            {
                // The key is read before OnLeaveClub runs, so it comes from the club state as it
                // was before leaving.
                QuitClubIndex = clubMgr.userClub.clubBase.clubKey;
                clubMgr.OnLeaveClub();
            }
            return new Result(nResult);
        }
        #endregion

        #region CLUB_MEMBER_EXPEL
        /// <summary>
        /// Writes the target userKey first and then the caller's level. This is the reverse of the
        /// level-change request, which puts the caller's level first.
        /// </summary>
        public static Result OnSned_R_CLUB_MEMBER_EXPEL(int userKey, byte myAuthLevel)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MEMBER_EXPEL)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);

            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_MEMBER_EXPEL);
            w.Serialize(userKey);
            w.Serialize(myAuthLevel);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// On code 0 the reply carries the expelled key and then an Int64 club-point total.
        /// userName and ExpelUserIndex come from the local member entry.
        /// </summary>
        public static Result OnRecv_A_CLUB_MEMBER_EXPEL(PacketRead reader, out string userName, out int ExpelUserIndex)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MEMBER_EXPEL);
            WaitingUI.Active(false, null);

            userName = null;
            ExpelUserIndex = 0;
            byte nResult = reader.ReadByte();

            if (nResult == 0) // 클럽 내보내기 성공
            {
                int userKey = reader.ReadInt32();
                Club.User user = clubMgr.userClub.members.Find(userKey);
                // If the expelled user is not in the local list, the method returns Failed at
                // once. The trailing point value is left unread and userName stays null.
                if (user == null) {
                    return Result.Failed;
                }
                userName = user.userName;
                ExpelUserIndex = userKey;
                clubMgr.userClub.members.Remove(userKey);
                // As in the join path, the count is recomputed from the collection after the
                // removal.
                clubMgr.clubBase.curMemberCnt = (uint)clubMgr.members.length;
                // 누적 클럽 포인트
                long point = reader.ReadInt64();
                // Only non-negative values replace the stored club points. A value of -1 leaves
                // clubPoint unchanged, while 0 sets it to 0.
                if (-1 < point) {
                    clubMgr.userClub.clubBase.clubPoint = point;
                }
            }
            return new Result(nResult, 0);
        }
        /// <summary>
        /// Handles a pushed expulsion, so no lock or waiting UI is involved. The userKey is read to
        /// consume its field.
        /// </summary>
        public static Result OnRecv_E_CLUB_EXPELLED(PacketRead reader)
        {
            int userKey = reader.ReadInt32();
            // OnExpelClub(true) runs only when OnLeaveClub reports success. Otherwise the event
            // returns Failed and changes nothing more.
            if (clubMgr.OnLeaveClub())
            {
                clubMgr.OnExpelClub(true);
                return Result.OK;
            }
            return Result.Failed;
        }
        #endregion

        #region CLUB_MEMBER_LEVEL_CHANGE

        /// <summary>
        /// The layout is the caller's level, then the target key, then the new level for the
        /// target.
        /// </summary>
        public static Result OnSend_R_CLUB_MEMBER_LEVEL_CHANGE(byte myAuthLevel, int userKey, byte authLevel)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MEMBER_LEVEL_CHANGE)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);

            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_MEMBER_LEVEL_CHANGE);
            w.Serialize(myAuthLevel);
            w.Serialize(userKey);
            w.Serialize(authLevel);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Code 0 carries the target key and both levels as decided by the server. Code 2 carries
        /// only a key, and other codes carry nothing more.
        /// </summary>
        public static Result OnRecv_A_CLUB_MEMBER_LEVEL_CHANGE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MEMBER_LEVEL_CHANGE);
            WaitingUI.Active(false, null);

            byte nResult = reader.ReadByte();

            switch (nResult)
            {
                case 0:
                    {
                        int userKey = reader.ReadInt32();
                        byte myAuthLevel = reader.ReadByte(); // 변경되는 나의 AuthLevel 값
                        byte authLevel = reader.ReadByte(); // 변경되는 유저의 AuthLevel 값

                        Club.User user = clubMgr.userClub.members.Find(userKey);
                        // The target's level is changed only when the target is in the local
                        // member list. An unknown key is ignored.
                        if (user != null) clubMgr.members.AuthLevelChange(userKey, (ClubMemberLevel)authLevel);

                        Club.User myUser = clubMgr.myMemberInfo;
                        // The caller's own level is rewritten only when the server's value differs
                        // from the stored one. This covers requests that also change the sender's
                        // own rank.
                        if (myUser != null && myUser.authLevel != (ClubMemberLevel)myAuthLevel) {
                            clubMgr.members.AuthLevelChange(myUser.userKey, (ClubMemberLevel)myAuthLevel);
                        }
                    }
                    break;

                case 2: // 승급/강등에 따른 정원 차이로 보이는 오류메세지 처리(서버에서 처리하지 않고 자동으로 탈퇴 진행 함)
                    {
                        // In this case the member is removed locally and the count is recomputed
                        // from the collection.
                        int userKey = reader.ReadInt32();
                        clubMgr.members.Remove(userKey);
                        clubMgr.clubBase.curMemberCnt = (uint)clubMgr.members.length;
                    }
                    break;
            }

            return new Result(nResult);
        }
        #endregion

        #region CLUB_ATTENDANCE
        public static Result OnSend_R_CLUB_ATTENDANCE_RECV()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_ATTENDANCE_RECV)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);

            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_ATTENDANCE_RECV);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Codes 0 and 2 both carry the attendance record. Only code 0 adds club totals and
        /// currency balances after it.
        /// </summary>
        public static Result OnRecv_A_CLUB_ATTENDANCE_RECV(PacketRead reader, out int RewardCP, out int RewardExp)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_ATTENDANCE_RECV);
            WaitingUI.Active(false, null);

            RewardCP = 0;
            RewardExp = 0;
            byte nResult = reader.ReadByte();

            // 이미 출석체크 했어도 일단 받아서 백업 진행함
            if (nResult == 0 || nResult == 2)
            {
                // The layout is month, day, then three fields that are discarded, then experience
                // before CP. This is the reverse of the out-parameter order.
                clubMgr.dailyCheck.month = reader.ReadByte();
                clubMgr.dailyCheck.day = reader.ReadByte();
                // These three values are read and dropped only so that the reward fields that
                // follow are read from the right place.
                reader.ReadByte(); //stateBonus
                reader.ReadInt32(); //index
                reader.ReadInt32(); //outOfDate
                RewardExp = reader.ReadInt32();
                RewardCP = reader.ReadInt32();

                // Apply runs after month and day are stored, so it works on the new date.
                clubMgr.dailyCheck.Apply();
            }
            if(nResult == 0) 
            {
                // These are totals from the server and are assigned outright, not added to the
                // current values.
                clubMgr.clubBase.clubExp = reader.ReadInt64();
                clubMgr.clubBase.actionPoint = reader.ReadInt64();
                clubMgr.clubBase.clubPoint = reader.ReadInt64();

                long point = reader.ReadInt64(); // 주급
                long cash = reader.ReadInt64(); // 캐쉬
                long mileage = reader.ReadInt64(); // 마일리지

                // InitPrevExchange runs before the three balance changes, in the same order as in
                // the daily mission reward handler.
                userBase.InitPrevExchange();
                userBase.Point_Change(point);
                userBase.Cash_Change(cash);
                userBase.Mileage_Change(mileage);
            }
            return new Result(nResult);
        }
        #endregion

        #region CLUB_LEVEL_UP
        /// <summary>
        /// Sends the level the client requests, as a single byte.
        /// </summary>
        public static Result OnSend_R_CLUB_LEVELUP(byte clubLevel)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_LEVEL_UP)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);

            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_LEVEL_UP);
            w.Serialize(clubLevel);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_CLUB_LEVELUP(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_LEVEL_UP);
            WaitingUI.Active(false, null);

            byte nResult = reader.ReadByte();
            if (nResult == 0)
            {
                // The new level and member cap are taken from the reply, not from the requested
                // value.
                clubMgr.userClub.clubBase.level = reader.ReadByte();
                clubMgr.userClub.clubBase.maxMemberCnt = reader.ReadUInt32();
                int point = reader.ReadInt32(); // 소모된 Point
            }
            return new Result(nResult);
        }
        #endregion

        #region CLUB_MISSION
        public static Result OnSend_R_CLUB_MISSION_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MISSION_INFO)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);

            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_MISSION_INFO);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// On success the reply has two Int32 timers, a byte-counted daily list and then a
        /// byte-counted weekly list.
        /// </summary>
        public static Result OnRecv_A_CLUB_MISSION_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MISSION_INFO);
            WaitingUI.Active(false, null);

            byte nResult = reader.ReadByte();
            if (nResult == 0)
            {
                // Existing missions are cleared first, so a repeated info reply replaces the lists
                // instead of appending to them.
                clubMgr.mission.Clear();

                int timerD = reader.ReadInt32();
                int timerW = reader.ReadInt32();
                clubMgr.mission.dayTimer.Active(timerD);
                clubMgr.mission.weeklyTimer.Active(timerW);

                byte m_cnt = reader.ReadByte();
                for (int m = 0; m < m_cnt; m++)
                {
                    Club.MissionDailyData d_mission = new Club.MissionDailyData();
                    d_mission.uID = reader.ReadInt32();
                    d_mission.condition = reader.ReadByte();
                    // A daily entry is an Int32 uID, a byte condition and a byte btRecv.
                    d_mission.btRecv = reader.ReadByte();

                    // An entry whose Setting fails is not added. Its bytes were already read, so
                    // the entries after it still parse correctly.
                    if (d_mission.Setting())
                    {
                        clubMgr.mission.AddDaily(d_mission);
                    }
                    else
                    {
                        // In the Unity editor, Debug.Break pauses play mode. The error log that
                        // follows names the rejected uID.
                        Debug.Break();
                        Debug.LogErrorFormat("Club Mission Data is Not Fine !! - uID : {0}", d_mission.uID);
                    }
                }
                // Sorting runs once, after every daily entry has been added.
                clubMgr.mission.SortDailyMission();

                byte w_cnt = reader.ReadByte();
                for (int w = 0; w < w_cnt; w++)
                {
                    Club.MissionWeeklyData w_mission = new Club.MissionWeeklyData();
                    w_mission.uID = reader.ReadInt32();
                    // A weekly condition is an Int32, not a byte as in daily entries. Reading it
                    // with the daily width would shift every field after it.
                    w_mission.condition = reader.ReadInt32();
                    w_mission.btRecv = reader.ReadByte();

                    if (w_mission.Setting())
                    {
                        clubMgr.mission.AddWeekly(w_mission);
                    }
                    else
                    {
                        Debug.Break();
                        Debug.LogErrorFormat("Club Mission Data is Not Fine !! - uID : {0}", w_mission.uID);
                    }
                }
                clubMgr.mission.SortWeeklyMission();
            }
            return new Result(nResult);
        }
        #endregion

        #region CLUB_DAILY_MISSION_REWARD
        /// <summary>
        /// Claims daily mission rewards. The layout is a count byte followed by Int32 UIDs, so at
        /// most 255 UIDs fit.
        /// </summary>
        public static Result OnSend_R_CLUB_MISSION_REWARD(List<int> dailyUIDs)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MISSION_REWARD)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);

            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_MISSION_REWARD);
            w.Serialize((byte)dailyUIDs.Count);
            for (int i = 0; i < dailyUIDs.Count; i++)
            {
                w.Serialize(dailyUIDs[i]);
            }
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// The out lists are created before the result is checked, so callers receive empty lists,
        /// not null, when the claim fails.
        /// </summary>
        public static Result OnResv_A_CLUB_MISSION_REWARD(PacketRead reader, out List<int> dailyUIDs, out List<Club.MissionReward> rewards, out List<Club.MissionReward> exps, out int RewardCP, out int RewardExp)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MISSION_REWARD);
            WaitingUI.Active(false, null);

            byte nResult = reader.ReadByte();
            dailyUIDs = new List<int>();
            rewards = new List<Club.MissionReward>();
            exps = new List<Club.MissionReward>();
            RewardCP = 0;
            RewardExp = 0;
            if (nResult == 0)
            {
                byte m_cnt = reader.ReadByte();
                for (int i = 0; i < m_cnt; i++)
                {
                    int uID = reader.ReadInt32();
                    dailyUIDs.Add(uID);
                }

                //주급을 미리 UI에 표시해주기 위해
                for (int uIndex = 0; uIndex < m_cnt; uIndex++)
                {
                    MissionClubData data = MissionClubDailyTBL.GetData(dailyUIDs[uIndex]);
                    if (data == null) continue;

                    int exp_UID = data.expUID;
                    int exp_cnt = data.expCount;
                    int reward_UID = data.rewardUID;
                    int reward_cnt = data.rewardCount;

                    exps.Add(new Club.MissionReward(exp_UID, exp_cnt));
                    rewards.Add(new Club.MissionReward(reward_UID, reward_cnt));
                }

                // After the UID list come experience, then CP, then three Int32 values that are
                // read and discarded.
                RewardExp = reader.ReadInt32();
                RewardCP = reader.ReadInt32();
                reader.ReadInt32();
                reader.ReadInt32();
                reader.ReadInt32();
                long club_exp = reader.ReadInt64();
                long club_ap = reader.ReadInt64();
                long club_cp = reader.ReadInt64();
                long point = reader.ReadInt64(); // 주급
                long cash = reader.ReadInt64(); // 캐쉬
                long mileage = reader.ReadInt64(); // 마일리지
                // A byte-counted list of uID and count pairs closes the packet. It is read only to
                // advance the reader.
                byte e_cnt = reader.ReadByte();
                for (int e = 0; e < e_cnt; e++)
                {
                    int uID = reader.ReadInt32();
                    int count = reader.ReadInt32();
                }

                // State is updated only after the whole reply has been read, so an exception while
                // reading leaves the club totals untouched.
                clubMgr.clubBase.clubExp = club_exp;
                clubMgr.clubBase.actionPoint = club_ap;
                clubMgr.clubBase.clubPoint = club_cp;
                userBase.InitPrevExchange();
                userBase.Point_Change(point);
                userBase.Cash_Change(cash);
                userBase.Mileage_Change(mileage);
            }
            return new Result(nResult);
        }
        #endregion

        #region CLUB_WEEKLY_MISSION_REWARD
        public static Result OnSend_R_CLUB_WEEKLY_MISSION_REWARD(List<int> weeklyUIDs)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_WEEKLY_MISSION_REWARD)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);

            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_WEEKLY_MISSION_REWARD);
            w.Serialize((byte)weeklyUIDs.Count);
            for (int i = 0; i < weeklyUIDs.Count; i++)
            {
                w.Serialize(weeklyUIDs[i]);
            }
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// The layout differs from the daily reply. After experience and CP come the three club
        /// Int64 totals straight away, with no discarded Int32 fields and no point, cash or mileage
        /// values.
        /// </summary>
        public static Result OnResv_A_CLUB_WEEKLY_MISSION_REWARD(PacketRead reader, out List<int> weeklyUIDs, out List<Club.MissionReward> rewards, out List<Club.MissionReward> exps, out int RewardCP, out int RewardExp)
        {

            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_WEEKLY_MISSION_REWARD);
            WaitingUI.Active(false, null);

            byte nResult = reader.ReadByte();
            weeklyUIDs = new List<int>();
            rewards = new List<Club.MissionReward>();
            exps = new List<Club.MissionReward>();
            RewardCP = 0;
            RewardExp = 0;
            if (nResult == 0)
            {
                byte m_cnt = reader.ReadByte();
                for (int i = 0; i < m_cnt; i++)
                {
                    int uID = reader.ReadInt32();
                    weeklyUIDs.Add(uID);
                }

                for (int uIndex = 0; uIndex < m_cnt; uIndex++)
                {
                    MissionClubWeeklyData data = MissionClubWeeklyTBL.GetData(weeklyUIDs[uIndex]);
                    if (data == null) continue;

                    // Weekly reward data comes from the defaultData of the table entry. UIDs
                    // missing from MissionClubWeeklyTBL are skipped, as in the daily handler.
                    int exp_UID = data.defaultData.expUID;
                    int exp_cnt = data.defaultData.expCount;
                    int reward_UID = data.defaultData.rewardUID;
                    int reward_cnt = data.defaultData.rewardCount;

                    exps.Add(new Club.MissionReward(exp_UID, exp_cnt));
                    rewards.Add(new Club.MissionReward(reward_UID, reward_cnt));
                }

                RewardExp = reader.ReadInt32();
                RewardCP = reader.ReadInt32();
                long club_exp = reader.ReadInt64();
                long club_ap = reader.ReadInt64();
                long club_cp = reader.ReadInt64();

                clubMgr.clubBase.clubExp = club_exp;
                clubMgr.clubBase.actionPoint = club_ap;
                clubMgr.clubBase.clubPoint = club_cp;
                userBase.InitPrevExchange();
                // The trailing uID and count pairs are read after the club totals are assigned and
                // are not stored.
                byte e_cnt = reader.ReadByte();
                for (int e = 0; e < e_cnt; e++)
                {
                    int uID = reader.ReadInt32();
                    int count = reader.ReadInt32();
                }
            }
            return new Result(nResult);
        }
        #endregion

        #region CLUB_DAILY_UPDATE

        /// <summary>
        /// Sent without Packet.Lock or the waiting UI, so nothing in this file has to unlock it.
        /// </summary>
        public static Result OnSend_N_CLUB_DAILY_UPDATE()
        {
            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_CLUB_DAILY_UPDATE);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnSend_R_CLUB_STADIUM_INFO()
        {
            return Result.OK;
        }

        public static Result OnRecv_A_CLUB_STADIUM_INFO()
        {
            return Result.OK;
        }

        public static Result OnSend_R_CLUB_OCCUPY_MATCH_INFO()
        {
            return Result.OK;
        }

        public static Result OnRecv_A_CLUB_OCCUPY_MATCH_INFO()
        {
            return Result.OK;
        }
        #endregion

        #region CLUB_BUFF_INFO
        public static Result OnSend_R_CLUB_BUFF_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_BUFF_INFO)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);

            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_BUFF_INFO);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// On success the reply is a byte-counted list of owned buffs and then a byte-counted list
        /// of roster equips.
        /// </summary>
        public static Result OnRecv_A_CLUB_BUFF_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_BUFF_INFO);
            WaitingUI.Active(false, null);

            byte nResult = reader.ReadByte();
            if (nResult == 0)
            {
                // Owned buffs are cleared first, so the list is rebuilt in full from this reply.
                clubMgr.buffs.Clear();
                int count = (int)reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    int buffUID = reader.ReadInt32();
                    Club.BuffUserData buff = new Club.BuffUserData();
                    // Each buff is initialised from its UID before its count, read as an Int32, is
                    // assigned.
                    buff.SetData(buffUID);
                    buff.count = reader.ReadInt32();
                    clubMgr.buffs.Add(buff);
                }
                // Type assignment and the slot reset run after the full buff list is loaded and
                // before any equip. The equips below therefore start from empty slots.
                clubMgr.buffs.SetBuffType();
                clubMgr.buffs.ResetSlot();
                int rosterCount = reader.ReadByte();
                for (int i = 0; i < rosterCount; i++)
                {
                    // A roster entry is a byte roster index, an Int32 buff UID and an Int32 slot
                    // index.
                    int rosterIndex = reader.ReadByte();
                    int buffUID = reader.ReadInt32();
                    int slotIndex = reader.ReadInt32();
                    clubMgr.buffs.Equip(rosterIndex, buffUID, slotIndex);
                }
                // SetBuffEmptyList runs last, after every equip from the reply has been applied.
                clubMgr.buffs.SetBuffEmptyList();
            }
            return new Result(nResult);
        }
        #endregion

        #region CLUB_TOP_RANK
        /// <summary>
        /// Requests one page of the ranking, with the page number sent as a single byte.
        /// </summary>
        public static Result OnSend_R_CLUB_TOP_RANK(byte pageNO)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_TOP_RANK)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);

            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_TOP_RANK);
            w.Serialize(pageNO);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// The list of clubs is followed by an Int32 for the player's own club ranking. Each club
        /// is a detail block followed by an Int32 previous rank.
        /// </summary>
        public static Result OnRecv_A_CLUB_TOP_RANK(PacketRead reader, out Top100Info top100info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_TOP_RANK);
            WaitingUI.Active(false, null);

            top100info = null;
            byte nResult = reader.ReadByte();
            if (nResult == 0)
            {
                int count = (int)reader.ReadByte();
                top100info = new Top100Info();
                top100info.lstRank = new List<Club.ClubRank>(count);
                for (int i = 0; i < count; i++)
                {
                    Club.ClubRank rank = new Club.ClubRank();
                    OnRead_ClubDetail(reader, ref rank.clubBase);
                    // As in the invite info reply, a missing club base ends the method with code
                    // 1001. In that case myClubRanking is never read and top100info holds only the
                    // clubs read so far.
                    if (rank == null || rank.clubBase == null) {
                        return new Result(nResult, 1001);
                    }
                    rank.prevRank = reader.ReadInt32();
                    top100info.lstRank.Add(rank);
                }
                top100info.myClubRanking = reader.ReadInt32();
            }
            return new Result(nResult);
        }
        #endregion

        #region CLUB_MEMBER_LIST
        /// <summary>
        /// The uID argument is sent as one Int32, and the reply is parsed by
        /// OnRecv_A_CLUB_MEMBER_LIST.
        /// </summary>
        public static Result OnSend_R_CLUB_MEMBER_LIST(int uID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MEMBER_LIST)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);

            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_MEMBER_LIST);
            w.Serialize(uID);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }
        /// <summary>
        /// Each member record must be read in exactly this order: key, division, name, team, level,
        /// nation, accumulated and weekly experience, join time, login flag, last login time and
        /// overall.
        /// </summary>
        public static Result OnRecv_A_CLUB_MEMBER_LIST(PacketRead reader, out MemberListInfo listInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MEMBER_LIST);
            WaitingUI.Active(false, null);

            listInfo = null;
            byte nResult = reader.ReadByte();
            if (nResult == 0)
            {
                listInfo = new MemberListInfo();
                listInfo.clubKey = reader.ReadInt32();
                int count = (int)reader.ReadByte();
                listInfo.users = new List<Club.User>(count);
                for (int i = 0; i < count; i++)
                {
                    Club.User user = new Club.User();
                    user.clubKey = listInfo.clubKey;
                    user.userKey = reader.ReadInt32();
                    user.divisionNo = reader.ReadByte();
                    user.userName = reader.ReadString();
                    user.teamNO = reader.ReadByte();
                    user.authLevel = (ClubMemberLevel)reader.ReadByte();
                    user.nationNO = reader.ReadByte();
                    user.accExp = reader.ReadInt64();
                    user.weekEXP = reader.ReadInt64();
                    // Join time is converted through Club.Utility.GetLocalTime, while
                    // lastLoginTime is kept as the raw Int32.
                    user.joinDate = Club.Utility.GetLocalTime(reader.ReadInt32());
                    user.isLogin = reader.ReadBoolean();
                    user.lastLoginTime = reader.ReadInt32();
                    user.overall = reader.ReadByte();
                    listInfo.users.Add(user);
                }

                // ACC_EXP 정렬을 수행 후 가져온 정보로 랭킹 구함, 정렬 순서가 뒤집어져 다시 ACC_EXP으로 오름차순 정렬.
                listInfo.users.Sort(Club.Utility.RankMemberByAccExp);
                Singleton<RankingMaker>.Inst.Start();
                for (int i = 0; i < listInfo.users.Count; i++)
                {
                    // Ranks are assigned from accumulated experience while the list is in the
                    // order set by RankMemberByAccExp.
                    listInfo.users[i].rank = Singleton<RankingMaker>.Inst.GetRanking(listInfo.users[i].accExp);
                }
                listInfo.users.Sort(Club.Utility.CompareByAccExpAsc);

                // The shared member and online lists are replaced only when the reply is for the
                // club the player has joined. Lists for other clubs are handed back only through
                // listInfo.
                if (clubMgr.isJoin && clubMgr.clubBase.clubKey == listInfo.clubKey)
                {
                    int total_overall = 0;
                    // Both collections are cleared and rebuilt, so members missing from the reply
                    // disappear locally.
                    clubMgr.members.Clear();
                    clubMgr.online.Clear();
                    for (int i = 0; i < listInfo.users.Count; i++)
                    {
                        // The sum uses the overall from the packet. For the player's own entry the
                        // value is added before it is overwritten below, so the club average
                        // includes the server's value for the player.
                        total_overall += listInfo.users[i].overall;
                        clubMgr.members.Add(listInfo.users[i]);
                        // The player's own record is found by comparing against userBase.nUserKey,
                        // and that entry becomes myMemberInfo.
                        if (listInfo.users[i].userKey == userBase.nUserKey) {
                            clubMgr.myMemberInfo = listInfo.users[i];
                            // 로스터 변경 이후에 CLUB_MEMBER_LIST를 요청하면 내 로스터가 변경되기 전의 오버롤이 오기 때문에 임시로 넣어 줌.
                            clubMgr.myMemberInfo.overall = (byte)Manage.Utility.GetLineupTotalOverall(Roster.defRosterNo);
                        }
                        if (listInfo.users[i].isLogin) {
                            clubMgr.online.Add(listInfo.users[i]);
                        }
                    }
                    clubMgr.members.SortByAccPointAsc();
                    // Integer division truncates the average. A total of 250 over 3 members gives
                    // 83.
                    clubMgr.clubBase.overall = total_overall / clubMgr.members.length;
                }
            }
            return new Result(nResult);
        }
        #endregion

        #region E_CLUB_MISSION_CHECK

        /// <summary>
        /// Handles a pushed mission check. Only a positive uID yields OK, so 0 or -5 returns
        /// Result(0, 1001). The uID is written to the ref argument in either case.
        /// </summary>
        public static Result OnRecv_E_CLUB_MISSION_CHECK(PacketRead reader, ref int uID)
        {
            uID = reader.ReadInt32();
            return uID > 0 ? Result.OK : new Result(0, 1001);
        }
        #endregion

        #region CLUB_ATTENDANCE_INFO
        public static Result OnSend_R_CLUB_ATTENDANCE_INFO()
        {

            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_ATTENDANCE_INFO)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);

            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_ATTENDANCE_INFO);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// The list is created before the result check, so it is empty, not null, when the request
        /// fails.
        /// </summary>
        public static Result OnRecv_A_CLUB_ATTENDANCE_INFO(PacketRead reader, out List<int> teamNameList)
        {

            Packet.Unlock(PROTOCOL_TYPE.R_CLUB_ATTENDANCE_INFO);
            WaitingUI.Active(false, null);

            byte nResult = reader.ReadByte();
            teamNameList = new List<int>();
            if (nResult == 0)
            {                
                // The member count is read only to advance the reader.
                int count_member = reader.ReadInt32();
                byte index = reader.ReadByte();    // index : 클럽 출석체크 진행하는 인덱스
                // The loop count is the index byte. Each entry is an Int32 idx followed by a
                // string, and only the idx is kept in the list.
                for (int cnt = 0; cnt < index; ++cnt)
                {
                    int idx = reader.ReadInt32();    // idx
                    string strName = reader.ReadString(); //클럽 멤버 별(대기실에서 출력하는 목록)
                    teamNameList.Add(idx);
                }
            }
            return new Result(nResult);
        }
        #endregion

        #region CLUB_MONEY_DONATION_INFO
        /// <summary>
        /// Requests the donation info with an empty payload. Until the reply unlocks this protocol
        /// type, further calls return Locked.
        /// </summary>
        public static Result OnSend_R_CLUB_MONEY_DONATE_INFO()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_MONEY_DONATION_INFO)) {
                return Result.Locked;
            }
            WaitingUI.Active(true, null);

            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_MONEY_DONATION_INFO);
            return w.SendPacketEx() ? Result.OK : Result.Failed;
        }
        #endregion
    }
}
