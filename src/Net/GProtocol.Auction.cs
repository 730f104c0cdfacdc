/*
 * Builds client requests and decodes server replies for the auction screens, plus achievement
 * notices and team-card recharter, release and lock. Each OnSend_R_ method takes a per-protocol
 * lock through Packet.Lock and shows the waiting UI. It then serializes its arguments into a
 * packet from PacketEx and sends it with SendPacketEx. The matching OnRecv_A_ handler releases the
 * same R_ lock, hides the waiting UI and reads fields in the exact order the server wrote them;
 * most read a status flag first and parse the payload only when it is 0. Replies update shared
 * state: auctionMgr counters and lists, userBase points, PlayerPriceManager and the player card
 * collection.
 */
#region

using System;
using System.Collections.Generic;
using Auction;
using LitJson;
using Manage;
using UnityEngine;

#endregion

namespace Net
{
    public static partial class GProtocol
    {

        /// <summary>
        /// Handles a pushed achievement message with no lock or waiting UI. The wire layout is an
        /// int32 uID, an int32 count and a one-byte level, 9 bytes in all, and it always returns
        /// OK.
        /// </summary>
        public static Result OnRecv_E_ACHIEVEMENT_CHECK(PacketRead reader, out AchievementCheckInfo checkInfo)
        {
            checkInfo = new AchievementCheckInfo();
            checkInfo.uID = reader.ReadInt32();
            checkInfo.count = reader.ReadInt32();
            checkInfo.level = reader.ReadByte();

            return Result.OK;
        }

        /// <summary>
        /// Same record as the check handler, but the message carries only the two int32 fields (8
        /// bytes); level is set to 0 here instead of being read, so a reader for this message must
        /// not consume a ninth byte.
        /// </summary>
        public static Result OnRecv_E_GOOGLE_ACHIEVEMENT(PacketRead reader, out AchievementCheckInfo checkInfo)
        {
            checkInfo = new AchievementCheckInfo();
            checkInfo.uID = reader.ReadInt32();
            checkInfo.count = reader.ReadInt32();
            checkInfo.level = 0;

            return Result.OK;
        }

        #region 변경된 프로토콜 (250624)

        /// <summary>
        /// 거래소 최초 진입 (구)
        /// </summary>
        public static Result OnSend_R_AUCTION_INITIAL_LIST()
        {
            // When Packet.Lock returns false for this protocol type, the method returns Locked
            // before touching the UI or the network. The lock is keyed by the R_ request type, and
            // the matching OnRecv handler unlocks that same type.
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_INITIAL_LIST)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            // The request has no body; only the protocol header goes out, unencrypted (pET_NONE).
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_INITIAL_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_INITIAL_LIST(PacketRead reader)
        {
            // Unlock uses the R_ request type rather than the A_ reply type, because that is the
            // key the send method locked.
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_INITIAL_LIST);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            // The list is cleared before filling, so each reply replaces the previous IDs rather
            // than appending to them.
            auctionMgr.recruitInfo.lstPlayerID.Clear();
            // This reply has no status flag: the first byte is the entry count, followed by that
            // many int32 player IDs.
            byte len = reader.ReadByte();
            for (int i = 0; i < len; i++)
            {
                auctionMgr.recruitInfo.lstPlayerID.Add(reader.ReadInt32());
            }
            return Result.OK;
        }

        public static Result OnSend_R_AUCTION_BASEPRICE(List<int> lstPlayerID)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BASEPRICE, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The count goes out as one byte, so the list should hold at most 255 IDs; in an
            // unchecked context a list of 300 would be written as count 44 (300 mod 256) followed
            // by all 300 IDs.
            writer.Serialize((byte)lstPlayerID.Count);
            for (int i = 0; i < lstPlayerID.Count; i++) writer.Serialize(lstPlayerID[i]);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 거래소 기준
        /// </summary>
        public static Result OnRecv_A_AUCTION_BASEPRICE(PacketRead reader, out List<DefaultInfo> lstInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            // No status flag here either. After the count byte, each entry is an int32 playerID
            // and an int64 price, 12 bytes, so a count of 3 is followed by 36 bytes.
            byte len = reader.ReadByte();
            lstInfo = new List<DefaultInfo>(len);
            for (int i = 0; i < len; i++)
            {
                DefaultInfo info = new DefaultInfo();
                info.playerID = reader.ReadInt32();
                info.price = reader.ReadInt64();

                lstInfo.Add(info);
            }

            return Result.OK;
        }

        public static Result OnSend_R_AUCTION_WEEKLY_PRICE(int playerID, int enchant)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_WEEKLY_PRICE)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_WEEKLY_PRICE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(playerID);
            // Enchant is narrowed to one byte on the wire, so the packet body is 5 bytes: int32
            // playerID then the enchant byte.
            writer.Serialize((byte)enchant);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_WEEKLY_PRICE(PacketRead reader, out WeeklyPrice info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_WEEKLY_PRICE);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            // A four-byte status; only 0 is followed by a payload, and any other value leaves info
            // as a freshly created, empty WeeklyPrice.
            int flag = reader.ReadInt32();
            info = new WeeklyPrice();
            if (flag == 0)
            {
                info.playerID = reader.ReadInt32();
                info.enchant = reader.ReadByte();
                // On the wire the today price (int64) comes before the today count (int32), while
                // SetToday takes count first; both reads must stay in this order to keep the
                // stream aligned.
                long todayPrice = reader.ReadInt64();
                int todayCount = reader.ReadInt32();
                info.SetToday(todayCount, todayPrice);

                // Each daily entry is an int32 count then an int64 price, 12 bytes; entries are
                // appended in arrival order and reordered by Sort afterwards.
                byte len = reader.ReadByte();
                for (int i = 0; i < len; i++)
                {
                    int count = reader.ReadInt32();
                    long price = reader.ReadInt64();

                    WeeklyPrice.DayInfo dayInfo = new WeeklyPrice.DayInfo(count, price);
                    info.AddAuctionInfo(dayInfo);
                }

                // 시간순 정렬
                info.Sort();

                // Passes the playerID, enchant and todayPrice of the parsed WeeklyPrice to
                // Utility.RefreshPlayerPrice. This runs only on a successful reply and after the
                // whole payload has been read.
                Utility.RefreshPlayerPrice(info.playerID, info.enchant, info.todayPrice);
            }
            // The raw flag becomes the Result, so the caller sees the server's status code, not
            // just success or failure.
            return new Result(flag);
        }

        /// <summary>
        /// 거래소 구매 기록 (완)
        /// </summary>
        public static Result OnSend_R_AUCTION_BUY_HISTORY()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BUY_HISTORY)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BUY_HISTORY, PACKET_ENCRYPT_TYPE.pET_NONE);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_BUY_HISTORY(PacketRead reader, out List<DefaultInfo> lstInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BUY_HISTORY);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            int flag = reader.ReadInt32();
            // The list is created before the flag check so the out value is never null; on a
            // nonzero flag it is returned empty.
            lstInfo = new List<DefaultInfo>();
            if (flag == 0)
            {
                byte len = reader.ReadByte();
                for (int i = 0; i < len; i++)
                {
                    DefaultInfo info = new DefaultInfo();
                    // Each history entry is 21 bytes: int64 tradeNo, int32 playerID, one-byte
                    // enchant, int64 price.
                    info.tradeNo = reader.ReadInt64();
                    info.playerID = reader.ReadInt32();
                    info.enchant = reader.ReadByte();
                    info.price = reader.ReadInt64();
                    lstInfo.Add(info);
                }
            }
            return new Result(flag);
        }

        /// <summary>
        /// 거래소 구매 (완)
        /// </summary>
        /// <param name="playerID"></param>
        /// <param name="price"></param>
        /// <returns></returns>
        public static Result OnSend_R_AUCTION_BUY(int playerID, int enchant, long price)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BUY)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_BUY, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(playerID);
            writer.Serialize((byte)enchant);
            // Body layout is int32 playerID, one-byte enchant, int64 price, 13 bytes in total.
            writer.Serialize(price);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_BUY(PacketRead reader, out DefaultInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BUY);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            int flag = reader.ReadInt32();
            info = new DefaultInfo();
            if (flag == 0)
            {
                info.tradeNo = reader.ReadInt64();
                info.playerID = reader.ReadInt32();
                info.enchant = reader.ReadByte();
                info.price = reader.ReadInt64();
                // The trailing int64 is the user's point value after the purchase; it is read only
                // after the four item fields.
                long point = reader.ReadInt64();

                // InitPrevExchange is called before Point_Change in every point update in this
                // file. The long read from the packet is passed to Point_Change as is, not added
                // to the current value here.
                userBase.InitPrevExchange();
                userBase.Point_Change(point);
            }
            return new Result(flag);
        }

        public static Result OnSend_R_AUCTION_REGIST_COUNT()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT, PACKET_ENCRYPT_TYPE.pET_NONE);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_REGIST_COUNT(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            // Two bytes with no status flag, the maximum first and then the current count, both
            // stored directly on auctionMgr.
            auctionMgr.registCountMax = reader.ReadByte();
            auctionMgr.registCount = reader.ReadByte();

            return Result.OK;
        }

        public static Result OnSend_R_AUCTION_REGIST_INFO(int uniqueID, int playerID, int enchant)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Body is int32 uniqueID, int32 playerID and a one-byte enchant, 9 bytes.
            writer.Serialize(uniqueID);
            writer.Serialize(playerID);
            writer.Serialize((byte)enchant);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_REGIST_INFO(PacketRead reader, out DefaultRegistInfo info, out List<DefaultInfo> lstInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            int flag = reader.ReadInt32();
            info = new DefaultRegistInfo();
            lstInfo = new List<DefaultInfo>();
            if (flag == 0)
            {
                info.uID = reader.ReadInt32();
                // The uID is also stored in auctionMgr.registUID, so it remains available after
                // the caller discards the out value.
                auctionMgr.registUID = info.uID;
                info.defInfo.playerID = reader.ReadInt32();
                info.defInfo.enchant = reader.ReadByte();
                info.minPrice = reader.ReadInt64();
                info.maxPrice = reader.ReadInt64();
                info.avgPrice = reader.ReadInt64();

                byte len = reader.ReadByte();
                for (int i = 0; i < len; i++)
                {
                    DefaultInfo defInfo = new DefaultInfo();
                    // Per-enchant entries do not carry a player ID on the wire; each copies it
                    // from the header. An entry is one-byte enchant, int64 price and int32 count,
                    // 13 bytes.
                    defInfo.playerID = info.defInfo.playerID;
                    defInfo.enchant = reader.ReadByte();
                    defInfo.price = reader.ReadInt64();
                    defInfo.count = reader.ReadInt32();
                    lstInfo.Add(defInfo);
                }
                // 강화 단계 순으로 정렬
                lstInfo.Sort(auctionMgr.MultyCompareByEnchantPrice);
            }
            return new Result(flag);
        }

        public static Result OnSend_R_AUCTION_REGIST(int uniqueID, long price, byte isLock)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(uniqueID);
            writer.Serialize(price);
            // isLock is already a byte, so it is written as a single byte after uniqueID (int32)
            // and price (int64), giving 13 bytes.
            writer.Serialize(isLock);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_REGIST(PacketRead reader, out DefaultRegistInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            int flag = reader.ReadInt32();
            info = new DefaultRegistInfo();
            if (flag == 0)
            {
                // Reply order is playerID, enchant, uID, tradeNo, registration count, then points;
                // changing any read shifts every later field.
                info.defInfo.playerID = reader.ReadInt32();
                info.defInfo.enchant = reader.ReadByte();

                info.uID = reader.ReadInt32();
                info.defInfo.tradeNo = reader.ReadInt64();

                // The server's registration count overwrites the one fetched earlier by the
                // REGIST_COUNT request.
                auctionMgr.registCount = reader.ReadByte();

                long point = reader.ReadInt64();

                userBase.InitPrevExchange();
                userBase.Point_Change(point);
            }
            return new Result(flag);
        }

        /// <summary>
        /// 재판매신청 정보 요청
        /// </summary>
        /// <param name="tradeNo"></param>
        /// <returns></returns>
        public static Result OnSend_R_AUCTION_REREGIST_INFO(long tradeNo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REREGIST_INFO)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REREGIST_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Body is the int64 trade number of the listing to be re-registered.
            writer.Serialize(tradeNo);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_REREGIST_INFO(PacketRead reader, out DefaultRegistInfo info, out List<DefaultInfo> lstInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REREGIST_INFO);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            info = new DefaultRegistInfo();
            lstInfo = new List<DefaultInfo>();

            int flag = reader.ReadInt32();
            if (flag == 0)
            {
                info.defInfo.playerID = reader.ReadInt32();
                info.defInfo.enchant = reader.ReadByte();

                info.defInfo.tradeNo = reader.ReadInt64();
                // The trade number is copied into oldTradeNo, so the record keeps the current
                // listing's number alongside defInfo.
                info.oldTradeNo = info.defInfo.tradeNo;

                info.prevPrice = reader.ReadInt64(); // 이전 등록가
                info.minPrice = reader.ReadInt64();
                info.maxPrice = reader.ReadInt64();
                info.avgPrice = reader.ReadInt64();
                // The status byte is cast straight to AuctionRegistState; no range check is made
                // on the value.
                info.stat = (AuctionRegistState)reader.ReadByte();

                // Entries use the same 13-byte layout as the REGIST_INFO reply, but this handler
                // leaves them in arrival order instead of sorting them.
                byte len = reader.ReadByte();
                for (int i = 0; i < len; i++)
                {
                    DefaultInfo defInfo = new DefaultInfo();
                    defInfo.playerID = info.defInfo.playerID;
                    defInfo.enchant = reader.ReadByte();
                    defInfo.price = reader.ReadInt64();
                    defInfo.count = reader.ReadInt32();
                    lstInfo.Add(defInfo);
                }
            }
            return new Result(flag);
        }

        /// <summary>
        /// 재판매신청 throw back
        /// </summary>
        /// <param name="playerID"></param>
        /// <returns></returns>
        public static Result OnSend_R_AUCTION_REREGIST(long tradeNo, byte stat, int playerID, int enchant, long rePrice)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REREGIST)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REREGIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Body order is int64 tradeNo, one-byte stat, int32 playerID, one-byte enchant, int64
            // rePrice, 22 bytes in total.
            writer.Serialize(tradeNo);
            writer.Serialize(stat);
            writer.Serialize(playerID);
            writer.Serialize((byte)enchant);
            writer.Serialize(rePrice);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_REREGIST(PacketRead reader, out DefaultRegistInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REREGIST);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            int flag = reader.ReadInt32();
            info = new DefaultRegistInfo();
            if (flag == 0)
            {
                // The reply carries the previous trade number first and the newly issued one
                // second.
                info.oldTradeNo = reader.ReadInt64();
                info.defInfo.tradeNo = reader.ReadInt64();
                info.expireTime = reader.ReadInt32();
                info.defInfo.playerID = reader.ReadInt32();
                info.defInfo.enchant = reader.ReadByte();
                info.defInfo.price = reader.ReadInt64();
                // The state is not sent by the server; a successful re-registration is marked Sale
                // locally.
                info.stat = AuctionRegistState.Sale;

                auctionMgr.registCount = reader.ReadByte();

                long point = reader.ReadInt64();

                userBase.InitPrevExchange();
                userBase.Point_Change(point);
            }
            return new Result(flag);
        }

        /// <summary>
        /// 거래소 등록 이력, 보상 요청
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_AUCTION_REGIST_HISTORY()
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_REGIST_HISTORY)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_REGIST_HISTORY, PACKET_ENCRYPT_TYPE.pET_NONE);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 거래소 등록 이력, 보상 수신
        /// </summary>
        /// <param name="reader"></param>
        public static Result OnRecv_A_AUCTION_REGIST_HISTORY(PacketRead reader, out List<DefaultRegistInfo> info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_REGIST_HISTORY);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            int flag = reader.ReadInt32();
            info = new List<DefaultRegistInfo>();
            if (flag == 0)
            {
                // The updated registration count comes first in the successful payload, before the
                // entry list.
                auctionMgr.registCount = reader.ReadByte();

                // Each entry is 27 bytes: tradeNo (8), playerID (4), enchant (1), price (8),
                // expireTime (4), stat (1), event-sell flag (1). One more byte follows the whole
                // list and must be read only after the loop.
                byte len = reader.ReadByte();
                for (int i = 0; i < len; i++)
                {
                    DefaultRegistInfo regInfo = new DefaultRegistInfo();
                    regInfo.defInfo.tradeNo = reader.ReadInt64();
                    regInfo.defInfo.playerID = reader.ReadInt32();
                    regInfo.defInfo.enchant = reader.ReadByte();
                    regInfo.defInfo.price = reader.ReadInt64();
                    regInfo.expireTime = reader.ReadInt32();
                    regInfo.stat = (AuctionRegistState)reader.ReadByte();
                    regInfo.btEventSell = reader.ReadByte();
                    info.Add(regInfo);
                }

                // 타임세일 이벤트
                auctionMgr.registInfo.btEventSell = reader.ReadByte();
            }
            return new Result(flag);
        }

        /// <summary>
        /// 거래소 판매 보상 요청
        /// </summary>
        /// <param name="lstTradeNo"></param>
        /// <returns></returns>
        public static Result OnSend_R_AUCTION_SOLD_RECV(List<long> lstTradeNo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_SOLD_RECV)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            // The writer comes from Singleton<NetworkManager>.Inst here. The body is a count byte
            // followed by one int64 per trade number, so 2 numbers give 1 + 16 = 17 bytes.
            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_AUCTION_SOLD_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize((byte)lstTradeNo.Count);
            for (int i = 0; i < lstTradeNo.Count; i++) writer.Serialize(lstTradeNo[i]);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_SOLD_RECV(PacketRead reader, out RegistReward info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_SOLD_RECV);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            info = new RegistReward();
            int flag = reader.ReadInt32();
            if (flag == 0)
            {
                // Reward fields arrive as total, commission percent (byte), commission gold,
                // discount percent (byte), discount gold and final reward gold.
                info.totalGold = reader.ReadInt64();
                info.commissionPercent = reader.ReadByte();
                info.commissionGold = reader.ReadInt64();
                info.discountPercent = reader.ReadByte();
                info.discountGold = reader.ReadInt64();
                info.rewardGold = reader.ReadInt64();

                // The point value is read before the trade-number list but applied only after the
                // list has been read, so a reply parses fully before userBase changes.
                long point = reader.ReadInt64();
                byte len = reader.ReadByte();
                for (int i = 0; i < len; i++)
                {
                    long tradeNo = reader.ReadInt64();
                    // Each int64 read is appended to the reward's trade-number list, in the order
                    // sent.
                    info.lstRewardTradeNo.Add(tradeNo);
                }

                userBase.InitPrevExchange();
                userBase.Point_Change(point);
            }
            return new Result(flag);
        }

        public static Result OnSend_R_AUCTION_FAILED_RECV(long tradeNo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_FAILED_RECV)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_AUCTION_FAILED_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(tradeNo);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_FAILED_RECV(PacketRead reader, out DefaultInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_FAILED_RECV);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            info = new DefaultInfo();
            int flag = reader.ReadInt32();
            if (flag == 0)
            {
                // A successful reply gives only tradeNo, playerID and enchant; no point value is
                // read or applied for this operation.
                info.tradeNo = reader.ReadInt64();
                info.playerID = reader.ReadInt32();
                info.enchant = reader.ReadByte();
            }
            return new Result(flag);
        }

        public static Result OnSend_N_AUCTION_FAVORITE_ADD(int playerID)
        {
            // Favorites are fire-and-forget: there is no lock and no waiting UI, the SendPacketEx
            // result is discarded, and the method always returns OK.
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.N_FAVARITE_ADD, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(playerID);
            writer.SendPacketEx();

            return Result.OK;
        }

        public static Result OnSend_N_AUCTION_FAVORITE_REMOVE(int playerID)
        {
            // Removal mirrors the add request, with a single int32 playerID body.
            var writer = netMgr.PacketEx(PROTOCOL_TYPE.N_FAVARITE_REMOVE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(playerID);
            writer.SendPacketEx();

            return Result.OK;
        }

        public static Result OnSend_R_AUCTION_BASEPRICE_EX(List<PriceKey> lstReq)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE_EX)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_AUCTION_BASEPRICE_EX, PACKET_ENCRYPT_TYPE.pET_NONE);

            // Each key is written as int32 playerID plus one enchant byte, 5 bytes, so 3 keys give
            // 1 + 15 = 16 bytes including the count.
            writer.Serialize((byte)lstReq.Count);
            for (int i = 0; i < lstReq.Count; i++)
            {
                writer.Serialize(lstReq[i].playerID);
                writer.Serialize((byte)lstReq[i].enchant);
            }

            // The send result is not checked, so this method returns OK whenever the lock was
            // obtained.
            writer.SendPacketEx();

            return Result.OK;
        }

        /// <summary>
        /// 거래소 기준
        /// </summary>
        public static Result OnRecv_A_AUCTION_BASEPRICE_EX(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_BASEPRICE_EX);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            // No status flag. Each entry is playerID (4), enchant (1), price (8) and count (4), 17
            // bytes, and each is handed to PlayerPriceManager.
            byte len = reader.ReadByte();
            for (int i = 0; i < len; i++)
            {
                int pID = reader.ReadInt32();
                byte e = reader.ReadByte();
                long p = reader.ReadInt64();
                int c = reader.ReadInt32();

                PlayerPrice priceInfo = new PlayerPrice(pID, e, p, c);
                Singleton<PlayerPriceManager>.Inst.Add(priceInfo);
            }

            // Always reports success with a Result built from 0.
            return new Result(0);
        }

        public static Result OnSend_R_AUCTION_GOODS_GRAPH(int playerID, int enchant)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_GOODS_GRAPH)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_GOODS_GRAPH, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(playerID);
            // Body is int32 playerID and a one-byte enchant.
            writer.Serialize((byte)enchant);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_GOODS_GRAPH(PacketRead reader, out List<DefaultInfo> lstInfo, out WeeklyPrice graph)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_GOODS_GRAPH);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            // Both out values are created up front; a nonzero flag returns them empty.
            int flag = reader.ReadInt32();
            lstInfo = new List<DefaultInfo>();
            graph = new WeeklyPrice();
            if (flag == 0)
            {
                // Header order is playerID, enchant byte, todayCount (int32), todayPrice (int64);
                // count comes before price here, the opposite of the weekly-price reply.
                int pID = reader.ReadInt32();
                int e = reader.ReadByte();
                int todayCount = reader.ReadInt32();
                long todayPrice = reader.ReadInt64();

                // Two lists follow the header. The first is per-enchant entries (enchant, price,
                // count); the second is daily count/price pairs, each preceded by its own count
                // byte.
                byte len1 = reader.ReadByte();
                for (int i = 0; i < len1; i++)
                {
                    DefaultInfo info = new DefaultInfo();
                    info.playerID = pID;

                    info.enchant = reader.ReadByte();
                    info.price = reader.ReadInt64();
                    info.count = reader.ReadInt32();

                    lstInfo.Add(info);
                }

                graph.playerID = pID;
                graph.enchant = e;
                graph.SetToday(todayCount, todayPrice);

                byte len2 = reader.ReadByte();
                for (int i = 0; i < len2; i++)
                {
                    int count = reader.ReadInt32();
                    long price = reader.ReadInt64();

                    WeeklyPrice.DayInfo dayInfo = new WeeklyPrice.DayInfo(count, price);
                    graph.AddAuctionInfo(dayInfo);
                }

                // 시간순 정렬
                graph.Sort();
            }
            return new Result(flag);
        }

        /// <summary>
        /// 거래소 판매
        /// </summary>
        public static Result OnRecv_E_AUCTION_ITEM_SOLD(PacketRead reader, out long tradeNo)
        {
            // 판매건 수 수신
            var regCount = reader.ReadByte();
            // Pushed by the server with no lock or waiting UI. The same byte updates both the
            // registration count and the lobby's sell badge.
            auctionMgr.registCount = regCount;
            auctionMgr.lobbyInfo.btSell = regCount;

            // 거래번호
            tradeNo = reader.ReadInt64();

            // 금조각 증정 이벤트
            byte ub_Reward = reader.ReadByte();
            // The reward byte is stored as is in lobbyInfo.usSold.
            auctionMgr.lobbyInfo.usSold = ub_Reward;

            return Result.OK;
        }

        /// <summary>
        /// 거래소 타임 세일 정보 요청
        /// </summary>
        /// <param name="tradeNo"></param>
        /// <returns></returns>
        public static Result OnSend_R_AUCTION_EVENT_SELL_INFO(long tradeNo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL_INFO)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Body is the int64 trade number of the listing in question.
            writer.Serialize(tradeNo);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_EVENT_SELL_INFO(PacketRead reader, out EventSellInfo info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL_INFO);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            // The status here is a single byte, unlike the four-byte flags read by most other
            // handlers, and is widened to int for the Result.
            int flag = reader.ReadByte();

            info = new EventSellInfo();

            if (flag == 0)
            {
                // Successful layout: tradeNo, playerID, enchant, two int64 prices, two commission
                // bytes, then the max and min int64 limits.
                info.playerInfo.tradeNo = reader.ReadInt64();
                info.playerInfo.playerID = reader.ReadInt32();
                info.playerInfo.enchant = reader.ReadByte();

                info.priceScout = reader.ReadInt64();   // 구매가
                info.priceSell = reader.ReadInt64();    // 예약가

                info.commisionBase = reader.ReadByte(); // 수수료 기본
                info.commisiionPer = reader.ReadByte(); // 수수료 할증 %

                info.priceMax = reader.ReadInt64();     // 최대 한계가
                info.priceMin = reader.ReadInt64();     // 최소 한계가
            }

            return new Result(flag);
        }

        /// <summary>
        /// 거래소 타임 세일 요청
        /// </summary>
        /// <param name="tradeNo"></param>
        /// <returns></returns>
        public static Result OnSend_R_AUCTION_EVENT_SELL(long tradeNo)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Body is the int64 trade number only.
            writer.Serialize(tradeNo);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_AUCTION_EVENT_SELL(PacketRead reader, out EventSellResult info)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            // The status is again one byte wide, as in the sell-info reply.
            int flag = reader.ReadByte();

            info = new EventSellResult();

            if (flag == 0)
            {
                info.playerInfo.tradeNo = reader.ReadInt64();
                info.playerInfo.playerID = reader.ReadInt32();
                info.playerInfo.enchant = reader.ReadByte();

                info.rewardGold = reader.ReadInt64();   // 보상금
                long point = reader.ReadInt64();        // 최종 포인트 (보상금 포함)
                // The point value is applied only when it is greater than 0; a zero or negative
                // value leaves the user's points unchanged.
                if (point > 0)
                {
                    userBase.InitPrevExchange();
                    userBase.Point_Change(point);
                }
            }

            return new Result(flag);
        }

        /// <summary>
        /// 팀카드 재계약 요청
        /// </summary>
        public static Result OnSend_R_TEAMCARD_RECHARTER(List<int> uIDs)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_RECHARTER)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_RECHARTER, PACKET_ENCRYPT_TYPE.pET_NONE);
            // Count byte followed by one int32 per card uID.
            writer.Serialize((byte)uIDs.Count);
            for (int i = 0; i < uIDs.Count; i++) writer.Serialize(uIDs[i]);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 팀카드 재계약 수신
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_RECHARTER(PacketRead reader, ref RecharterResultInfo resultInfo)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_RECHARTER);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            // One-byte status; any nonzero value skips parsing and is returned as the Result.
            byte flag = reader.ReadByte();
            if (flag == 0)
            {
                byte len = reader.ReadByte();
                if (len == 0)
                {
                    // An empty list on a successful status returns a Result built from (0, 1001)
                    // before the gold value is read, and resultInfo keeps whatever the caller
                    // passed in.
                    return new Result((ushort)0, (ushort)1001);
                }
                // The caller's ref argument is replaced with a new RecharterResultInfo sized for
                // len entries.
                resultInfo = new RecharterResultInfo(len);
                for (int i = 0; i < len; i++)
                {
                    int uID = reader.ReadInt32();
                    // Each entry is an int32 uID and a one-byte limit level, 5 bytes.
                    int limitLevel = reader.ReadByte();

                    // 필요한 정보들만 갱신
                    var player = Manage.Utility.FindPlayerCard(uID);
                    // Both fields are already consumed before the lookup, so a uID with no local
                    // card is only logged and the stream stays aligned for the next entry.
                    if (player != null)
                    {
                        resultInfo.Add(player, limitLevel);
                        Debug.LogFormat("[선수:재계약] uID.({0}) pID.({1}) name({2}) recharter({3}>{4})", player.uniqueID, player.playerID, player.name, player.remainRecharter, limitLevel);
                    }
                    else
                    {
                        Debug.LogErrorFormat("[선수:재계약] 재계약 선수가 존재하지 않습니다. ({0}:{1})", uID, limitLevel);
                    }
                }
                // The gold value follows the entry list and is applied once, after every entry has
                // been handled.
                long remainGold = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(remainGold);
            }
            return new Result((int)flag);
        }

        /// <summary>
        /// 팀카드 방출 요청
        /// </summary>
        public static Result OnSend_R_TEAMCARD_RELEASE(List<int> uIDs)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_RELEASE)) return Result.Locked;

            WaitingUI.Active(true); // 대기 UI 활성화

            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_RELEASE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize((byte)uIDs.Count);
            for (int i = 0; i < uIDs.Count; i++) writer.Serialize(uIDs[i]);

            var send = writer.SendPacketEx();
            return send ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// 팀카드 방출 수신
        /// </summary>
        public static Result OnRecv_A_TEAMCARD_RELEASE(PacketRead reader, ref List<PlayerBase> players)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_RELEASE);

            WaitingUI.Active(false); // 대기 UI 활성화 해제

            // The reply layout matches the recharter reply, except that entries carry only a uID.
            byte flag = reader.ReadByte();
            if (flag == 0)
            {
                byte len = reader.ReadByte();
                if (len == 0)
                {
                    return new Result((ushort)0, (ushort)1001);
                }
                // 로컬 갱신 (제거만)
                players = new List<PlayerBase>(len);
                // The caller's ref list is replaced. It receives one clone per released card that
                // exists locally; a uID with no local card is skipped without a log.
                for (int i = 0; i < len; i++)
                {
                    int uID = reader.ReadInt32();

                    // 필요한 정보들만 갱신
                    var player = Manage.Utility.FindPlayerCard(uID);
                    if (player != null)
                    {
                        // The clone is taken before RemovePlayerCard, so the returned list still
                        // describes cards that are no longer in the collection.
                        players.Add(player.Clone());
                        Debug.LogFormat("[선수:방출] uID.({0}) pID.({1}) name({2})", player.uniqueID, player.playerID, player.name);
                        Manage.Utility.RemovePlayerCard(player);
                    }
                }
                long remainGold = reader.ReadInt64();
                userBase.InitPrevExchange();
                userBase.Point_Change(remainGold);
                // Notice marks are rechecked only after all removals and the point update are
                // done.
                Manage.Utility.CheckNoticeMark_Enchant();
            }
            return new Result((int)flag);
        }

        public static Result OnSend_R_TEAMCARD_LOCK(int uID, bool isLock)
        {
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_LOCK)) return Result.Locked;

            WaitingUI.Active(true);         // 대기 UI 활성화

            // This is the only request in the file built with AES encryption (pET_AES).
            var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_LOCK, PACKET_ENCRYPT_TYPE.pET_AES);
            // A leading byte of 1 is written before the uID.
            writer.Serialize((byte)1);
            writer.Serialize(uID);
            // The conditional yields an int, so the lock state goes out as four bytes (1 or 0),
            // not as a byte or bool.
            writer.Serialize(isLock ? 1 : 0);
            var send = writer.SendPacketEx();
            return send ? Result.OK: Result.Failed;
        }
        #endregion
    }
}
