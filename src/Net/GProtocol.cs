/*
 * Builds outgoing requests and parses server replies for account login, team creation, the
 * post-login data load, daily attendance and gifts, banners, option updates and achievements. Most
 * request senders first take a per-protocol lock with Packet.Lock and show WaitingUI, then write
 * fields with PacketWriter. The matching receiver releases that lock, hides WaitingUI and reads
 * fields from PacketRead in exactly the order the server wrote them, since each read advances the
 * shared reader. A successful login or team creation locks the four E_LOAD protocols. Each E_LOAD
 * handler unlocks its own protocol and adds to GServer's load count, and the card, item and club
 * handlers call GServer.OnLogin(true) once the returned count reaches loadCompleteCount. Loaded
 * values are pushed into shared managers such as userBase, cardMgr, rosterMgr, itemMgr and
 * clubMgr.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Gong.Platform;
using System.IO;
using LitJson;
using Garlania.Service.Patch;
using System.Security.Cryptography;


namespace Net
{
    public static partial class GProtocol
    {
        /// <summary>
        /// The private setter means only GProtocol code, in any part of this partial class, can
        /// change the flag; other callers can only read it.
        /// </summary>
        public static bool isLogin { get; private set; }

        public static int loadDataCount { get; private set; }
        /// <summary>
        /// Fixed at 4, one for each E_LOAD protocol locked after login or team creation (game,
        /// card, item, club). The handlers compare the value returned by GServer.OnAddLoadDataCount
        /// against it.
        /// </summary>
        public static int loadCompleteCount { get { return 4; } }

        /// <summary>
        /// Asks the server whether a team name is usable. The name is trimmed, so leading and
        /// trailing spaces are never sent. Returns Locked without sending while a check is pending;
        /// otherwise returns OK or Failed from SendPacketEx.
        /// </summary>
        public static Result OnSend_R_TEAMNAME_CHECK(string teamName)
        {
            // The lock stays held until OnRecv_A_TEAMNAME_CHECK unlocks it, so a second request
            // sent before the answer arrives gets Result.Locked.
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAMNAME_CHECK) == false)
                return Result.Locked;

            WaitingUI.Active(true, null);

            // build packet
            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMNAME_CHECK,PACKET_ENCRYPT_TYPE.pET_AES);
            w.Serialize(teamName.Trim());

            return (w.SendPacketEx() ? Result.OK : Result.Failed);
        }

        /// <summary>
        /// Releases the lock and the waiting overlay taken by OnSend_R_TEAMNAME_CHECK. The single
        /// result byte is wrapped into the returned Result unchanged, so callers decide what each
        /// code means.
        /// </summary>
        public static Result OnRecv_A_TEAMNAME_CHECK(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMNAME_CHECK);

            WaitingUI.Active(false, null);

            // parse packet
            byte ret = reader.ReadByte();

            GPSDK.PushLog("##Network A_TEAMNAME_CHECK " + ret);

            return new Result((int)ret);
        }

        /// <summary>
        /// Writes the team number and trimmed name, then the batters, then the pitchers, with each
        /// list prefixed by its count as one byte. Every player takes four fields: ID, slot byte,
        /// position byte and a constant 1 byte. Counts are cast to byte, so a list of 256 entries
        /// would be announced as 0 while all 256 players are still written.
        /// </summary>
        public static Result OnSend_R_TEAM_CREATE(TeamCreateInfo teamInfo)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_TEAM_CREATE) == false)
                return Result.Locked;

            WaitingUI.Active(true, null);

            // build packet
            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAM_CREATE,PACKET_ENCRYPT_TYPE.pET_AES); // packet
            w.Serialize((byte)teamInfo.teamNo);
            w.Serialize(teamInfo.teamName.Trim());
            w.Serialize((byte)teamInfo.batters.Count);

            foreach (TeamCreateInfo.PlayerInfo player in teamInfo.batters)
            {
                w.Serialize(player.playerID);
                w.Serialize((byte)player.slotIndex);
                w.Serialize((byte)player.position);
                w.Serialize((byte)1);
            }
            // The pitcher count is written only after all batter entries, so the packet carries
            // batters first.
            w.Serialize((byte)teamInfo.pitchers.Count);

            foreach (TeamCreateInfo.PlayerInfo player in teamInfo.pitchers)
            {
                w.Serialize(player.playerID);
                w.Serialize((byte)player.slotIndex);
                w.Serialize((byte)player.position);
                w.Serialize((byte)1);
            }

            return (w.SendPacketEx() ? Result.OK : Result.Failed);
        }

        /// <summary>
        /// Unlocks the create request and hides the overlay. A zero result means the team was made.
        /// In that case the four E_LOAD protocols are locked ahead of the load packets, and the
        /// reply carries a new ticket for the game server slot.
        /// </summary>
        public static Result OnRecv_A_TEAM_CREATE(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAM_CREATE);

            WaitingUI.Active(false, null);

            // parse packet
            byte ret = reader.ReadByte();

            GPSDK.PushLog("##Network A_TEAM_CREATE " + ret);

            if (ret == 0)
            {
                Packet.Lock(PROTOCOL_TYPE.E_LOAD_GAMEINFO);
                Packet.Lock(PROTOCOL_TYPE.E_LOAD_CARDINFO);
                Packet.Lock(PROTOCOL_TYPE.E_LOAD_ITEMINFO);
                Packet.Lock(PROTOCOL_TYPE.E_LOAD_CLUBINFO);

                // The ticket follows the result byte only when the result is zero, which is why it
                // is read inside this branch.
                int ticket = reader.ReadInt32();
                // The ticket is stored under the index FindToken returns for GSERVER. The server
                // address is left as it was, unlike the login reply, which also updates it.
                int idx = netMgr.FindToken(SERVER_TYPE.GSERVER);
                netMgr.UpdateTicket(SERVER_TYPE.GSERVER, idx, ticket);
            }

            return new Result((int)ret);
        }

        /// <summary>
        /// First of the four load packets. Reads the team identity, the point, cash and mileage
        /// balances, the newbie flag, the roster count and the user key. It then reads notice
        /// counters, owned collection IDs, daily and roulette values, banners, monthly passes and
        /// the club key, strictly in that order.
        /// </summary>
        public static Result OnRecv_E_LOAD_GAMEINFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.E_LOAD_GAMEINFO);

            userBase.TeamNo = reader.ReadByte();
            userBase.TeamName = reader.ReadString();
            userBase.nNation = reader.ReadByte();

            userBase.SetMoney(E_GAME_MONEY.eGM_POINT, reader.ReadInt64());
            userBase.SetMoney(E_GAME_MONEY.eGM_CASH, reader.ReadInt64());
            userBase.SetMoney(E_GAME_MONEY.eGM_MILEAGE, reader.ReadInt64());

            byte isNewbie = reader.ReadByte();
            userBase.isNewbie = (0 != isNewbie);
            byte myRosterCnt = reader.ReadByte();
            userBase.nUserKey = reader.ReadInt32();

            Manage.Utility.ClearNotiData();
            // Exactly 27 Int16 counters follow, one per NoticeType value 0 through 26. After them,
            // club notice type 0 alone is passed 0, because this packet holds no club counters.
            for (byte i = 0; i < 27; i++)
            {
                Manage.Utility.CheckCondition((NoticeType)i, reader.ReadInt16());
            }
            for (byte i = 0; i < 1; i++)
            {
                Manage.Utility.CheckCondition((ClubNoticeType)i, 0);
            }

            List<int> haveCollection = new List<int>();
            // The collection count is one byte, so at most 255 IDs follow.
            byte havCount = reader.ReadByte();
            for (int i = 0; i < havCount; i++)
            {
                haveCollection.Add(reader.ReadInt32());
            }
            // These bytes are held in locals and applied only after the club key is read, because
            // banners and passes sit between them in the packet.
            byte loginDay = reader.ReadByte();
            byte loginMonth = reader.ReadByte();
            byte playCount = reader.ReadByte();
            byte rouletteRemainCount = reader.ReadByte();
            byte dayoftheweek = reader.ReadByte();
            byte emergencyType = reader.ReadByte();

            byte spotDone1 = reader.ReadByte();
            byte doneDaily = reader.ReadByte();
            byte spotDone2 = reader.ReadByte();
            byte initCount = reader.ReadByte();
            int money = reader.ReadInt32();
            byte tutorialCompleteCount = reader.ReadByte();

            // Banner and event popup data sits in the middle of this packet and is consumed here
            // from the same reader.
            OnRecv_LOAD_DirectBannerEvent(reader);

            // Each pass is an ID and a seconds value. The finished list replaces
            // userBase.lstMonthlyData wholesale further down.
            List<MonthlyPassData> passList = new List<MonthlyPassData>();
            byte count = reader.ReadByte();
            for(int i = 0; i < count; ++i)
            {
                MonthlyPassData data = new MonthlyPassData();
                data.monthlyPassID       = reader.ReadInt32();
                data.monthlyPassSeconds  = reader.ReadInt32();
                passList.Add(data);
            }

            clubMgr.clubBase.clubKey = reader.ReadInt32();
            // When isJoin is false right after the club key is stored, the E_LOAD_CLUBINFO lock is
            // released here and that packet's load step is counted now. Counting from zero with no
            // club, this handler adds 2, and the card and item packets then bring the total to 4.
            if (!clubMgr.clubBase.isJoin)
            {
                Packet.Unlock(PROTOCOL_TYPE.E_LOAD_CLUBINFO);
                GServer.OnAddLoadDataCount(1);
            }
            // Unlike the other three load handlers, this one never compares the returned count
            // with loadCompleteCount, so OnLogin is reached only from the card, item or club
            // handler.
            GServer.OnAddLoadDataCount(1);
            // dailyCheck is fixed at 0, so isLoadDailyCheck becomes true and the flag passed to
            // newDailyData.Apply is true on every load.
            byte dailyCheck = 0;
            dailyData.SetLoginData(loginDay, playCount, loginMonth);
            dailyData.isLoadDailyCheck = (dailyCheck == 0) ? true : false;
            rouletteMgr.SetFreeRouletteCount(rouletteRemainCount);
            collectionMgr.SettingInitCollection(haveCollection);
            cardMgr.ResetInvenCount(myRosterCnt);
            noticeMarkMgr.CheckNoticeMark();
            userBase.lstMonthlyData = passList;
            userBase.newDailyData.Apply(dayoftheweek, playCount, money, spotDone1, spotDone2, initCount, doneDaily, dailyCheck == 0 ? true : false, emergencyType);

            itemMgr.Initialize();
            Singleton<TutorialManager>.Inst.init();
            // CompleteCount is assigned after init(), so the server's tutorial count is the value
            // left in place.
            Singleton<TutorialManager>.Inst.CompleteCount = tutorialCompleteCount;
            return Result.OK;
        }

        /// <summary>
        /// Second load packet. Reads rosters with their team decks, inventory cards, per-card
        /// training stat entries, lineup slots, cards currently in training and auction favorite
        /// IDs, in that order.
        /// </summary>
        public static Result OnRecv_E_LOAD_CARDINFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.E_LOAD_CARDINFO);

            //카드 팀덱 매니저 구성
            byte rosterCount = reader.ReadByte();
            // Each roster is created by number before its deck is read into roster.teamDeckIDs.
            // This lets the lineup entries later in the packet find it through FindRoster.
            for (int i = 0; i < rosterCount; ++i)
            {
                int rosterNo = reader.ReadByte();
                Roster roster = rosterMgr.BuildRoster(rosterNo);
                OnRead_TEAMDECK(reader, ref roster.teamDeckIDs);
            }

            //인벤토리 카드 로딩
            byte cardCount = reader.ReadByte();
            // All eleven fields are read before BuildCard, so a card that fails to build still
            // consumes its bytes and the next entry starts at the right place.
            for (int i = 0; i < cardCount; ++i)
            {
                int uniqueID = reader.ReadInt32();
                int playerID = reader.ReadInt32();
                int durability = reader.ReadByte();
                int trainingEXP = reader.ReadInt32();
                int trainingPoint = reader.ReadInt32();
                int remainRCount = reader.ReadByte();
                bool boolLockMode = (reader.ReadByte() > 0) ? true : false;
                int skillUID = reader.ReadInt32();
                long price = reader.ReadInt64();
                byte rentalState = reader.ReadByte();
                int enchantPoint = reader.ReadInt32();

                PlayerBase player = cardMgr.BuildCard(uniqueID, playerID, durability);
                // A card for which BuildCard returns null is skipped, and its read values are
                // dropped.
                if (player != null)
                {
                    player.trainingEXP = trainingEXP;
                    player.trainingPoint = trainingPoint;
                    player.remainRecharter = remainRCount;
                    player.SetRentalState(rentalState);
                    player.isLock = boolLockMode;
                    player.skillUID = skillUID;
                    player.price = price;
                    player.playerEnchantPoint = enchantPoint;
                }
            }

            //카드 훈련 정보 로딩
            PlayerBase lastPlayer = null;
            // This count is 16-bit, unlike the byte counts elsewhere, which allows up to 65535
            // stat entries.
            UInt16 trainDataCount = reader.ReadUInt16();
            for (int i = 0; i < trainDataCount; i++)
            {
                int uniqueID = reader.ReadInt32();
                int trainingStatType = reader.ReadByte();
                int addStatValue = reader.ReadByte();
                // The card is looked up only when the ID differs from the previous entry. Entries
                // for cards 5, 5, 9 cost two FindCard calls, so entries grouped by card need one
                // lookup per card.
                if (lastPlayer == null || lastPlayer.uniqueID != uniqueID)
                    lastPlayer = cardMgr.FindCard(uniqueID);

                if (lastPlayer != null)
                {
                    lastPlayer.trainingStatus.Set((PlayerAddStat)trainingStatType, addStatValue);
                }
                else
                {
                    // An entry for an unknown card is logged and followed by Debug.DebugBreak. The
                    // loop keeps going, and all three fields were already read, so later entries
                    // stay aligned.
                    Debug.LogErrorFormat("[LOAD] card({0}) find is failed!", uniqueID);
                    Debug.DebugBreak();
                }
            }

            //로스터 라인업 로딩
            Roster lastRoster = null;
            // The lineup count is one byte, and each entry has five fields: roster number,
            // position, batting number, card ID and waiting flag.
            int lineUp = reader.ReadByte();
            for (int i = 0; i < lineUp; ++i)
            {
                int rosterNo = reader.ReadByte();
                int pos = reader.ReadByte();
                int batNum = reader.ReadByte();
                int uniqueID = reader.ReadInt32();
                bool boolWaiting = (reader.ReadByte() > 0) ? true : false;

                // Uses the same caching as the training loop: FindRoster runs only when the roster
                // number changes between consecutive entries.
                if (lastRoster == null || lastRoster.rosterNo != rosterNo)
                    lastRoster = rosterMgr.FindRoster(rosterNo);
                // An unknown roster is logged and the entry is skipped with continue. All five
                // fields were already read, so the stream stays aligned.
                if (lastRoster == null)
                {
                    Debug.LogErrorFormat("[LOAD] roster({0}) find is failed!", rosterNo);
                    Debug.DebugBreak();
                    continue;
                }

                PlayerBase player = null;

                // A uniqueID of zero or less means no card, and ApplyLineup then receives a null
                // player for that slot. A positive ID that cannot be found skips the slot entirely
                // instead of clearing it.
                if (uniqueID > 0)
                {
                    player = cardMgr.FindCard(uniqueID);
                    if (player == null)
                    {
                        Debug.LogErrorFormat("[LOAD] card({0}) find is failed!", uniqueID);
                        Debug.DebugBreak();
                        continue;
                    }
                }
                lastRoster.ApplyLineup(batNum, (PlayerPosition)pos, player, boolWaiting);
            }

            //카드 훈련 중인 정보 로딩
            int cardTrain1 = reader.ReadByte();
            // The slot and put time are read only to step past them. Only the training flag is set
            // on the found card, and unknown IDs are ignored without logging.
            for (int i = 0; i < cardTrain1; ++i)
            {
                byte trainingSlot = reader.ReadByte();
                int uniqueID = reader.ReadInt32();
                int cardPutTime = reader.ReadInt32();
                PlayerBase player = cardMgr.FindCard(uniqueID);
                if (player != null)
                    player.SetTrainingState(true);
            }

            // Runs after every inventory card has been built, so the collection check sees the
            // whole set.
            collectionMgr.CheckingCardLogin(cardMgr.cards.cards);

            // Load step for this packet. The favorites below are read after it, so OnLogin(true)
            // can run before lstPlayerID holds them.
            if (GServer.OnAddLoadDataCount(1) >= loadCompleteCount)
                GServer.OnLogin(true);

            byte bonusCnt = reader.ReadByte();
            for (int i = 0; i < bonusCnt; ++i)
            {
                // Favorite IDs are appended to the existing list; nothing in this handler clears
                // it first.
                int id = reader.ReadInt32();
                auctionMgr.favoriteInfo.lstPlayerID.Add(id);
            }

            return Result.OK;
        }

        /// <summary>
        /// Third load packet. Reads item stacks, discarded item IDs, equipped and used-equip data,
        /// then takes the load step. deleteItems is replaced with a new list on every call, so a
        /// list the caller passed in is never changed.
        /// </summary>
        public static Result OnRecv_E_LOAD_ITEMINFO(PacketRead reader, ref List<ItemTBLData> deleteItems)
        {
            Packet.Unlock(PROTOCOL_TYPE.E_LOAD_ITEMINFO);

            // 아이템 개별 리스트 받기
            UInt16 itemCnt = reader.ReadUInt16();
            // Each entry has six fields. The lock byte becomes lockState, with any nonzero value
            // meaning locked.
            for (int i = 0; i < itemCnt; ++i)
            {
                int itemUID = reader.ReadInt32();
                int itemID = reader.ReadInt32();
                int itemCount = reader.ReadInt32();
                byte lockByte = reader.ReadByte();
                int reamainTime = reader.ReadInt32();
                int usedCount = reader.ReadInt32();
                bool lockState = lockByte == 0 ? false : true;

                itemMgr.AddItem(itemUID, itemID, itemCount, lockState, reamainTime, usedCount);
            }

            // discard된 아이템 리스트 받기
            deleteItems = new List<ItemTBLData>();
            // IDs with no ItemTBL entry are left out, so deleteItems can end up shorter than
            // delCnt.
            byte delCnt = reader.ReadByte();
            for (int i = 0; i < delCnt; ++i)
            {
                int itemID = reader.ReadInt32();

                ItemTBLData item = ItemTBL.GetData(itemID);
                if (item != null)
                    deleteItems.Add(item);
            }

            // The equip and used-equip sections follow in this order and are read by their helpers
            // from the same reader before the load step.
            OnRead_A_EQUIP_ITEMs(reader);
            OnRead_A_USED_EQUIPs(reader);

            if (GServer.OnAddLoadDataCount(1) >= loadCompleteCount)
                GServer.OnLogin(true);

            return Result.OK;
        }

        /// <summary>
        /// Last load packet. Club details are present only when clubBase.isJoin is true. The five
        /// buff slots and the member fields are read either way, so the layout depends on the
        /// isJoin state in effect after E_LOAD_GAMEINFO stored the club key.
        /// </summary>
        public static Result OnRecv_E_LOAD_CLUBINFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.E_LOAD_CLUBINFO);

            Club.ClubBase clubbase = clubMgr.clubBase;
            if (clubbase.isJoin)
            {
                clubbase.clubPoint = reader.ReadInt64();
                clubbase.clubName = reader.ReadString();
                clubbase.emblem.emblemKey = reader.ReadInt32();
                clubbase.emblem.stadiumID = reader.ReadInt32();
                clubbase.emblem.winCount = reader.ReadByte();
                clubbase.level = reader.ReadByte();
                clubbase.curMemberCnt = reader.ReadByte();
                clubbase.maxMemberCnt = reader.ReadByte();
            }
            // Buffs are initialised with clubbase.level, which holds this packet's level only when
            // the player has joined a club. Exactly five itemUID and itemID pairs follow, equipped
            // at slot indexes 0 to 4.
            clubMgr.buffs.Initialize(clubbase.level);
            byte buffCount = 5;
            for (int i = 0; i < buffCount; ++i)
            {
                int itemUID = reader.ReadInt32();
                int itemID  = reader.ReadInt32();
                clubMgr.buffs.Equip(i, itemUID, itemID);
            }

            // The member record mixes local userBase values with fields read in place. The auth
            // level byte, accumulated exp, join time and division byte must stay in this read
            // order, with the Int32 join time converted through Club.Utility.GetLocalTime.
            clubMgr.myMemberInfo.clubKey    = clubbase.clubKey;
            clubMgr.myMemberInfo.userKey    = userBase.nUserKey;
            clubMgr.myMemberInfo.userName   = userBase.TeamName;
            clubMgr.myMemberInfo.teamNO     = (byte)userBase.TeamNo;
            clubMgr.myMemberInfo.authLevel  = (ClubMemberLevel)reader.ReadByte();
            clubMgr.myMemberInfo.nationNO   = (byte)userBase.nNation;
            clubMgr.myMemberInfo.accExp     = reader.ReadInt64();
            clubMgr.myMemberInfo.joinDate   = Club.Utility.GetLocalTime(reader.ReadInt32());
            clubMgr.myMemberInfo.divisionNo = reader.ReadByte();
            clubMgr.myMemberInfo.isLogin    = true;
            clubMgr.members.Add(clubMgr.myMemberInfo);

            // Load step for this packet. The notification counters are read after it, so
            // OnLogin(true) may run before they are applied.
            if (GServer.OnAddLoadDataCount(1) >= loadCompleteCount)
                GServer.OnLogin(true);

            short readShort = 0;

            // Each notification is a type byte plus an Int16. Unlike the fixed 27 counters in the
            // game info load, only the types listed here are updated.
            byte notificationCount = reader.ReadByte();
            for (int i = 0; i < notificationCount; ++i)
            {
                ClubNoticeType type = (ClubNoticeType)reader.ReadByte();
                readShort = reader.ReadInt16();
                Manage.Utility.CheckCondition(type, readShort);
            }

            return Result.OK;
        }

        /// <summary>
        /// Login request, written with the AES encryption type. String fields go through
        /// SerializeA. A null or empty game token or HiveUID is written as an empty string, so both
        /// fields are always present.
        /// </summary>
        public static Result OnSend_R_GAMEACCOUNT_LOGIN(
            string userID,
            string gameToken,
            string HiveUID,
            string versionName,
            byte buildMarket,
            string HiveDID,
            string DeviceName,
            byte language,
            int pushOption,
            bool nightPush,
            double deviceTime
        )
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN) == false)
                return Result.Locked;

            WaitingUI.Active(true, null);

            // build packet
            PacketWriter w = netMgr.PacketEx(
                PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN,PACKET_ENCRYPT_TYPE.pET_AES); // packet
            w.SerializeA(userID);                                // 유저 아이디
            if (gameToken != null && gameToken.Length > 0)
                w.SerializeA(gameToken);                        // 유저 토큰 or 암호    
            else
                w.SerializeA(string.Empty);
            if (HiveUID != null && HiveUID.Length > 0)
                w.SerializeA(HiveUID);                        // 하이브 UID    
            else
                w.SerializeA(string.Empty);
            w.SerializeA(versionName);    // 클라 버전 확인
            w.Serialize(buildMarket);
            w.SerializeA(HiveDID);
            w.SerializeA(DeviceName);
            // The client IP is taken from Garlania.Analytics rather than from a parameter.
            w.SerializeA(Garlania.Analytics.ClientIP);
            w.Serialize(language);
            // pushOption is narrowed to a byte, so 300 would be sent as 44 (300 − 256). The same
            // narrowing happens in OnSend_N_UPDATE_USER_PUSH_OPTION.
            w.Serialize((byte)pushOption);
            w.Serialize(nightPush);
            w.Serialize(deviceTime);       //서버와 클라의 시간동기를 맞추기 위한 변수
            // The table checksum defaults to the literal below when no resources JSON file exists.
            // Otherwise the crc32 of the file's "tbl" entry is sent instead.
            string tblCRC32 = "tblcrc32"; // 최초 설치 시에만
            if (System.IO.File.Exists(PatchDir.resourcesJsonPath))
            {
                ResourcesData data = new ResourcesData(System.IO.File.ReadAllText(PatchDir.resourcesJsonPath));
                tblCRC32 = data["tbl"].crc32;
            }
            w.SerializeA(tblCRC32);

            GPSDK.PushLog("[OnSend_R_GAMEACCOUNT_LOGIN] pw : " + w.ToString());

            return (w.SendPacketEx() ? Result.OK : Result.Failed);
        }

        /// <summary>
        /// The result byte picks the branch. Codes 0 and 77 read the ticket, server address, port
        /// and security token, point the game server slot at them and lock the four load packets.
        /// Codes 1 and 78 read the same fields but finish login at once through OnLogin(true) and
        /// OnLoadDataCount(0), with no load packets locked. Any other code shows an alert and
        /// disconnects GSERVER and CSERVER.
        /// </summary>
        public static Result OnRecv_A_GAMEACCOUNT_LOGIN(PacketRead reader, ref string securityToken)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN);

            WaitingUI.Active(false, null);

            // parse packet
            byte ret = reader.ReadByte();               //로그인 결과

            GPSDK.PushLog("##Network A_GAMEACCOUNT_LOGIN - return : " + ret);

            switch (ret)
            {
                case 0:  // 로그인 성공
                case 77:
                    Packet.Lock(PROTOCOL_TYPE.E_LOAD_GAMEINFO);
                    Packet.Lock(PROTOCOL_TYPE.E_LOAD_CARDINFO);
                    Packet.Lock(PROTOCOL_TYPE.E_LOAD_ITEMINFO);
                    Packet.Lock(PROTOCOL_TYPE.E_LOAD_CLUBINFO);

                    int ticketID = reader.ReadInt32();
                    string serverInfo = reader.ReadString();
                    ushort serverPort = reader.ReadUInt16();
                    // The token is read with ReadStringA, unlike the server string before it,
                    // which uses ReadString. It is handed back through the ref parameter.
                    securityToken = reader.ReadStringA();

                    // The address is updated first, then the ticket is stored at the index
                    // FindToken returns for GSERVER.
                    netMgr.UpdateAddress(SERVER_TYPE.GSERVER, serverInfo, serverPort);

                    int idx = netMgr.FindToken(SERVER_TYPE.GSERVER);
                    netMgr.UpdateTicket(SERVER_TYPE.GSERVER, idx, ticketID);
                    break;
                case 1:     // new ticket
                case 78:
                    int newTicket = reader.ReadInt32();
                    string newServerInfo = reader.ReadString();
                    ushort newServerPort = reader.ReadUInt16();
                    securityToken = reader.ReadStringA();

                    netMgr.UpdateAddress(SERVER_TYPE.GSERVER, newServerInfo, newServerPort);

                    int newIdx = netMgr.FindToken(SERVER_TYPE.GSERVER);
                    netMgr.UpdateTicket(SERVER_TYPE.GSERVER, newIdx, newTicket);

                    // This path skips the four E_LOAD packets entirely, so none of their handlers'
                    // load steps apply here.
                    GServer.OnLogin(true);

                    GServer.OnLoadDataCount(0);   // 재접속 성공
                    break;
                default:
                    // The alert text includes the raw result code.
                    GPSDK.ShowAlertDialog(string.Format("##Network A_GAMEACCOUNT_LOGIN {0}",ret));

                    netMgr.Disconnect(SERVER_TYPE.GSERVER);
                    netMgr.Disconnect(SERVER_TYPE.CSERVER);

                    break;
            }

            // The raw code is returned in every branch, including 77 and 78, so callers must treat
            // those as successes themselves.
            return new Result((int)ret);
        }

        /// <summary>
        /// Takes no lock and shows no waiting overlay, so nothing here waits for a reply. The
        /// certificate string is sent with the AES encryption type.
        /// </summary>
        public static Result OnSend_N_GAMEACCOUNT_VERIFY(string strCert)
        {
            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.N_GAMEACCOUNT_VERIFY,PACKET_ENCRYPT_TYPE.pET_AES); // packet

            w.SerializeA(strCert);

            return (w.SendPacketEx() ? Result.OK : Result.Failed);
        }

        /// <summary>
        /// Handles a logout pushed by the server: both GSERVER and CSERVER connections are dropped,
        /// and the logout type byte becomes the Result code.
        /// </summary>
        public static Result OnRecv_E_USER_LOGOUT(PacketRead reader)
        {
            byte nType = reader.ReadByte();
            GPSDK.PushLog("##Network E_USER_LOGOUT - logout type : " + nType);

            netMgr.Disconnect(SERVER_TYPE.GSERVER);
            netMgr.Disconnect(SERVER_TYPE.CSERVER);

            return new Result((int)nType);
        }

        /// <summary>
        /// Sends the two bytes unencrypted and without a lock.
        /// </summary>
        public static Result OnSend_N_DAILY_UPDATE(byte btOverallA,byte btOverallB)
        {
            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.N_DAILY_UPDATE,PACKET_ENCRYPT_TYPE.pET_NONE); // packet

            w.Serialize(btOverallA);
            w.Serialize(btOverallB);

            return (w.SendPacketEx() ? Result.OK : Result.Failed);
        }

        /// <summary>
        /// Adds each entry to BannerManager without calling Clear first. The load-time banner
        /// reader, by contrast, clears before adding.
        /// </summary>
        public static Result OnRecv_E_SPACIAL_EVENT(PacketRead reader)
        {
            byte count = reader.ReadByte();

            for (int i = 0; i < count; ++i)
            {
                BannerSpacialData data = new BannerSpacialData();

                data.titleName = reader.ReadString();
                data.expireTimer.Active(reader.ReadInt32());

                Singleton<BannerManager>.Inst.Add(data);
            }

            return Result.OK;
        }

        /// <summary>
        /// Values land in the same argument positions that E_LOAD_GAMEINFO fills. SetLoginData
        /// receives day, rcnt, cnt where the load passed loginDay, playCount, loginMonth. Apply
        /// receives chckOvrall1, rcnt, spcExcEvntLft, chckOvrall3, chckOvrall6, chckOvrall7,
        /// chckOvrall5 where the load passed dayoftheweek, playCount, money, spotDone1, spotDone2,
        /// initCount, doneDaily.
        /// </summary>
        public static Result OnRecv_E_DAILY_UPDATE(PacketRead reader)
        {
            GPSDK.PushLog("##Network E_DAILY_UPDATE");

            byte day = reader.ReadByte();
            byte cnt = reader.ReadByte();
            byte rfresh = reader.ReadByte();
            byte rcnt = reader.ReadByte();
            byte remote = reader.ReadByte();
            byte chckOvrall1 = reader.ReadByte();
            byte chckOvrall2 = reader.ReadByte();
            byte chckOvrall3 = reader.ReadByte();
            byte chckOvrall5 = reader.ReadByte();
            byte chckOvrall6 = reader.ReadByte();
            byte chckOvrall7 = reader.ReadByte();
            int spcExcEvntLft = reader.ReadInt32();

            dailyData.SetLoginData(day, rcnt, cnt);
            // isLoadDailyCheck and Apply's flag are false here, whereas the load sets both to
            // true.
            dailyData.isLoadDailyCheck = false;
            rouletteMgr.SetFreeRouletteCount(remote);
            userBase.newDailyData.Apply(chckOvrall1, rcnt, spcExcEvntLft, chckOvrall3, chckOvrall6, chckOvrall7, chckOvrall5, false, chckOvrall2);
            // Any nonzero refresh byte calls Mileage_Change(0).
            if (0 < rfresh)
                userBase.Mileage_Change(0);
            return Result.OK;
        }

        /// <summary>
        /// Clears BannerManager first, then reads banners and event popups, each list prefixed by a
        /// byte count. Always returns true, and OnRecv_E_LOAD_GAMEINFO ignores the value.
        /// </summary>
        static bool OnRecv_LOAD_DirectBannerEvent(PacketRead reader)
        {
            Singleton<BannerManager>.Inst.Clear();

            byte count = reader.ReadByte();

            for (int i = 0; i < count; ++i)
            {
                BannerData data = new BannerData();

                data.uIDx             = reader.ReadInt32();
                data.bannername       = reader.ReadString();
                data.openSceneCode    = reader.ReadInt16();
                data.openSceneSubCode = reader.ReadInt16();
                data.moveSceneCode    = reader.ReadInt16();
                data.moveSceneSubCode = reader.ReadInt16();
                data.expireTimer.Active(reader.ReadInt32());

                Singleton<BannerManager>.Inst.Add(data);
            }

            byte eventPopupCount = reader.ReadByte();

            for (int i = 0; i < eventPopupCount; ++i)
            {
                EventPopupData data = new EventPopupData();

                // Popup fields use a different order from banners: type and expiry come before the
                // title, description and URL.
                data.eventType   = reader.ReadByte();
                data.expireTimer.Active(reader.ReadInt32());
                data.title       = reader.ReadString();
                data.desc        = reader.ReadString();
                data.url         = reader.ReadString();
                data.mainLink    = reader.ReadInt16();
                data.subLink     = reader.ReadInt16();

                Singleton<BannerManager>.Inst.Add(data);
            }

            return true;
        }

        /// <summary>
        /// Sends an empty request. Because the method returns void, a held lock or a failed send is
        /// not reported to the caller.
        /// </summary>
        public static void OnSend_R_DAILY_UPDATE_ATTENDANCE()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE) == false)
                return;

            WaitingUI.Active(true, null);

            // build packet
            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE,PACKET_ENCRYPT_TYPE.pET_NONE); // packet
            w.SendPacketEx();
        }

        /// <summary>
        /// On result 0, fills the three ref outputs and resets the balances, with InitPrevExchange
        /// running before the three changes. On any other result the refs keep the caller's values.
        /// </summary>
        public static Result OnRecv_A_DAILY_UPDATE_ATTENDANCE(
            PacketRead reader,
            ref byte attendanceCnt,
            ref int rewardItemID,
            ref int rewardCnt)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE);

            WaitingUI.Active(false, null);

            // parse packet
            byte ret = reader.ReadByte();

            GPSDK.PushLog("##Network A_DAILY_UPDATE_ATTENDANCE - return : " + ret);

            if (ret == 0)
            {
                attendanceCnt = reader.ReadByte();
                rewardItemID = reader.ReadInt32();
                rewardCnt = reader.ReadInt32();
                long readPoint = reader.ReadInt64();
                long readCash = reader.ReadInt64();
                long readMileage = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(readPoint);
                userBase.Cash_Change(readCash);
                userBase.Mileage_Change(readMileage);
            }

            return new Result((int)ret);
        }

        public static void OnSend_R_DAILY_GIFT_ADD()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_DAILY_GIFT_ADD) == false)
                return;
            WaitingUI.Active(true, null);
            // build packet
            PacketWriter w = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_DAILY_GIFT_ADD, PACKET_ENCRYPT_TYPE.pET_NONE); // packet
            // Requests the next gift as the login count plus one, cast to byte. A count of 6 sends
            // 7, and 255 wraps to 0.
            w.Serialize((byte)(dailyData.GetLoginCount() + 1));
            w.SendPacketEx();
        }

        /// <summary>
        /// Hides the overlay before unlocking, the reverse of the other receivers. remainCash is
        /// both returned to the caller and applied as the cash balance.
        /// </summary>
        public static Result OnRecv_A_DAILY_GIFT_ADD(
            PacketRead reader,
            ref byte loginMonth,
            ref byte loginCount,
            ref long remainCash)
        {
            WaitingUI.Active(false, null);
            Packet.Unlock(PROTOCOL_TYPE.R_DAILY_GIFT_ADD);
            byte resultCode = reader.ReadByte();
            if (resultCode == 0)
            {
                loginMonth = reader.ReadByte();
                loginCount = reader.ReadByte();
                long readPoint = reader.ReadInt64();
                remainCash = reader.ReadInt64();
                long readMileage = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(readPoint);
                userBase.Cash_Change(remainCash);
                userBase.Mileage_Change(readMileage);
            }
            return new Result((int)resultCode);
        }

        public static void OnSend_R_DAILY_UPDATE_COMEBACK()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_DAILY_UPDATE_COMEBACK) == false)
                return;   
            WaitingUI.Active(true, null);

            // build packet
            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_UPDATE_COMEBACK, PACKET_ENCRYPT_TYPE.pET_NONE);
            w.SendPacketEx();
        }

        /// <summary>
        /// Same layout as the attendance reply. The three ref outputs change only on result 0, and
        /// the balances are applied after InitPrevExchange.
        /// </summary>
        public static Result OnRecv_A_DAILY_UPDATE_COMEBACK(
            PacketRead reader,
            ref byte attendanceCnt,
            ref int rewardItemCnt,
            ref int rewardCnt)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_DAILY_UPDATE_COMEBACK);

            WaitingUI.Active(false, null);

            // parse packet
            byte ret = reader.ReadByte();

            GPSDK.PushLog("##Network A_DAILY_UPDATE_COMEBACK - return : " + ret);

            if (ret == 0)
            {
                attendanceCnt = reader.ReadByte();
                rewardItemCnt = reader.ReadInt32();
                rewardCnt = reader.ReadInt32();
                long readPoint = reader.ReadInt64();

                long readCash = reader.ReadInt64();
                long readMileage = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(readPoint);
                userBase.Cash_Change(readCash);
                userBase.Mileage_Change(readMileage);
            }

            return new Result((int)ret);
        }

        /// <summary>
        /// upComming is written before language, even though the parameters come in the other
        /// order. Both are unencrypted bytes, and upComming defaults to 0.
        /// </summary>
        public static Result OnSend_R_EVENT_POPUP_INFO(byte language, byte upComming = 0)
        {
            if(Packet.Lock(PROTOCOL_TYPE.R_EVENT_POPUP_INFO) == false)
                return Result.Locked;

            WaitingUI.Active(true, null);
            
            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_EVENT_POPUP_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            w.Serialize(upComming);
            w.Serialize(language);

            return (w.SendPacketEx() ? Result.OK : Result.Failed);
        }
        
        /// <summary>
        /// Notification with no lock or overlay: one unencrypted language byte.
        /// </summary>
        public static void OnSend_N_UPDATE_USER_LANGUAGE_OPTION(byte language)
        {
            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.N_UPDATE_USER_LANGUAGE_OPTION, PACKET_ENCRYPT_TYPE.pET_NONE);
            w.Serialize(language);
            w.SendPacketEx();
        }

        /// <summary>
        /// Notification with no lock or overlay. The option type is narrowed to a byte, followed by
        /// the night push flag.
        /// </summary>
        public static void OnSend_N_UPDATE_USER_PUSH_OPTION(int optionType, bool nightPush)
        {
            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.N_UPDATE_USER_PUSH_OPTION, PACKET_ENCRYPT_TYPE.pET_NONE);
            w.Serialize((byte)optionType);
            w.Serialize(nightPush);
            w.SendPacketEx();
        }

        /// <summary>
        /// Sends an empty request. The lock is released by OnRecv_A_ACHIEVEMENT_INFO.
        /// </summary>
        public static Result OnSend_R_ACHIEVEMENT_INFO()
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_ACHIEVEMENT_INFO) == false)
                return Result.Locked;

            WaitingUI.Active(true, null);

            // build packet
            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_ACHIEVEMENT_INFO, PACKET_ENCRYPT_TYPE.pET_NONE); // packet

            return (w.SendPacketEx() ? Result.OK : Result.Failed);
        }

        /// <summary>
        /// Each entry is a UID, a current count and a clear level. CheckCompleteCount runs once,
        /// after every entry has been applied.
        /// </summary>
        public static Result OnRecv_A_ACHIEVEMENT_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ACHIEVEMENT_INFO);

            WaitingUI.Active(false, null);

            // parse packet
            byte count = reader.ReadByte();

            for (byte i = 0; i < count; ++i)
            {
                int UID = reader.ReadInt32();
                int nCurCount = reader.ReadInt32();
                byte nClearLevel = reader.ReadByte();
                achievementMgr.ApplyAchievementData(UID, nCurCount, nClearLevel);
            }
            achievementMgr.CheckCompleteCount();

            return Result.OK;
        }

        /// <summary>
        /// btLevel is read at the same index as nAchieveUID, so it needs at least as many entries.
        /// The pair count is written as one byte.
        /// </summary>
        public static Result OnSend_R_ACHIEVEMENT_REWARD(List<int> nAchieveUID, List<int> btLevel)
        {
            if (Packet.Lock(PROTOCOL_TYPE.R_ACHIEVEMENT_REWARD) == false)
                return Result.Locked;

            WaitingUI.Active(true, null);

            // build packet
            PacketWriter w = netMgr.PacketEx(PROTOCOL_TYPE.R_ACHIEVEMENT_REWARD, PACKET_ENCRYPT_TYPE.pET_NONE); // packet

            w.Serialize((byte)nAchieveUID.Count);
            for (int i = 0; i < nAchieveUID.Count; ++i)
            {
                w.Serialize(nAchieveUID[i]);
                w.Serialize((byte)btLevel[i]);
            }

            return (w.SendPacketEx() ? Result.OK : Result.Failed);
        }

        /// <summary>
        /// datalist is replaced before the result byte is read, so a nonzero result leaves the
        /// caller with an empty list.
        /// </summary>
        public static Result OnRecv_A_ACHIEVEMENT_REWARD(PacketRead reader, ref List<AchievementData> datalist)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_ACHIEVEMENT_REWARD);

            WaitingUI.Active(false, null);

            datalist = new List<AchievementData>();

            // parse packet
            byte ret = reader.ReadByte();

            if (ret == 0)
            {
                byte achieveCount = reader.ReadByte();
                for (int i = 0; i < achieveCount; i++)
                {
                    int nAchieveUID = reader.ReadInt32();
                    byte btLevel = reader.ReadByte();
                    AchievementData data = achievementMgr.GetAchievementData(nAchieveUID);
                    // An unknown achievement ends parsing with Result(0, 1001). The remaining
                    // entries, items and balances are left unread, and CheckCompleteCount is not
                    // called.
                    if (data == null)
                    {
                        return new Result((UInt16)0, (UInt16)1001);
                    }
                    // The stored level is the server byte plus one, so btLevel 2 becomes
                    // nClearLevel 3.
                    data.nClearLevel = btLevel + 1;
                    achievementMgr.ApplyAchievementData(data);
                    datalist.Add(data);
                }

                byte itemCount = reader.ReadByte();
                // Each item UID and ID pair is read only to step past it, so the three balances
                // after the items are read from the right place.
                for (int i = 0; i < itemCount; i++)
                {
                    // 아이템의 정보를 받는다.. -> 패킷으로 보내주지만 사용하지 않으니... 패싱
                    int itemUID = reader.ReadInt32();
                    int itemID = reader.ReadInt32();
                }

                achievementMgr.CheckCompleteCount();

                // Balances are read only after the achievement and item sections, then applied
                // after InitPrevExchange, in the same way as the daily replies.
                long readPoint = reader.ReadInt64();
                long readCash = reader.ReadInt64();
                long readMileage = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(readPoint);
                userBase.Cash_Change(readCash);
                userBase.Mileage_Change(readMileage);
            }
            return new Result((int)ret);
        }
    }
}
