/*
 * Client-side request and response handlers for the shop, mission packages, hall of fame and
 * homerun mode, all kept in one static partial class. Each OnSend_ method claims a per-protocol
 * lock with Packet.Lock and gives up with Result.Locked if the lock is refused. Some senders first
 * drop cached goods of one category, and most show the waiting UI before sending the packet. The
 * matching OnRecv_ method unlocks the same request type, hides the waiting UI, reads fields one
 * after another in the server's order and pushes them into the shared managers (goodsMgr,
 * missionPackageMgr, halloffameMgr, homerunMgr, userBase). Because PacketRead is read strictly in
 * sequence, every field must be read, even ones that are then thrown away; otherwise every later
 * value shifts.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using System.Reflection.Emit;
using System.Security.Cryptography;


namespace Net
{    
    public static partial class GProtocol
    {
        // 상점 리스트 전체 수신
        #region A_SHOP_LIST
        public static Result OnRecv_A_SHOP_LIST(PacketRead reader)
        {
            // The answer releases the lock taken under the request type R_SHOP_LIST, not under an
            // A_ type. This lets a later list request be sent again.
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_LIST);
            WaitingUI.Active(false);

            // The remaining mileage time is copied into goodsMgr as it arrives, before any goods
            // are parsed.
            int mileageRemainTime = reader.ReadInt32();
            goodsMgr.nMileageRemainTime = mileageRemainTime;

            // The count is a single byte, so one packet carries at most 255 goods.
            byte goodsCnt = reader.ReadByte();

            // Each pass reads one complete goods record. No early exit is possible: every field
            // must be consumed to keep the stream aligned for the next record.
            for (int i = 0; i < goodsCnt; ++i)
            {
                GoodsData goods = new GoodsData();
                goods.goodsID = reader.ReadInt32();
                goods.btGoodsCategory = reader.ReadByte();
                goods.subCategory = reader.ReadByte();
                goods.btBuyMethod = reader.ReadByte();
                goods.itemUID = reader.ReadInt32();
                goods.chargeID = reader.ReadInt32();

                // All slotMaxCount slot records are always present on the wire and all are read,
                // but only the filled ones are kept.
                for (byte slotIndex = 0; slotIndex < GoodsData.slotMaxCount; ++slotIndex)
                {
                    GoodsSlotData slotData = new GoodsSlotData();
                    slotData.saleCount = reader.ReadInt32();
                    slotData.salePrice = reader.ReadInt32();
                    slotData.realPrice = reader.ReadInt32();
                    slotData.bonusItemUID = reader.ReadInt32();
                    slotData.bonusCount = reader.ReadInt32();

                    // Slots with a sale count of zero or less are dropped, so slotData indexes are
                    // compacted. For example, sale counts 1, 0, 10 produce a two-entry list, and
                    // the 10-count slot sits at index 1, not 2.
                    if (0 < slotData.saleCount)
                        goods.slotData.Add(slotData);
                }

                goods.chargeTag = reader.ReadByte();
                goods.btTag = reader.ReadByte();
                goods.tagText = reader.ReadString();
                goods.btBackGround = reader.ReadByte();
                goods.order = reader.ReadInt32();
                goods.btGoodsEventType = reader.ReadByte();
                goods.limitCount = reader.ReadInt32();
                goods.nEndSaleTime = reader.ReadInt32();
                goods.limitNowCount = reader.ReadInt32();

                goods.btGroupPurchase = reader.ReadByte();

                goods.btShowData = reader.ReadByte();

                goods.clubLevel = reader.ReadByte();

                // The item lookup happens only after the whole record is read. Goods whose item is
                // unknown to ItemTBL are skipped without breaking stream alignment.
                ItemTBLData itemTBLData = ItemTBL.GetData(goods.itemUID);

                if (itemTBLData != null)
                {
                    goodsMgr.AddGoods(goods);
                }
            }

            // Sorting is done once after the whole batch rather than on each AddGoods call.
            goodsMgr.SortGoods();

            return Result.OK;
        }
        #endregion

        #region R_SHOP_SPECIAL_LIST
        /// <summary>
        /// Requests the special-category goods. Cached special goods are cleared only after the
        /// lock is obtained, so a refused request leaves the current list intact.
        /// </summary>
        public static Result OnSend_R_SHOP_SPACIAL_LIST()
        {
            // When Lock returns false, nothing is cleared, no waiting UI is shown and nothing is
            // sent.
            bool retPacket = Packet.Lock(PROTOCOL_TYPE.R_SHOP_SPACIAL_LIST);
            if (!retPacket)
                return Result.Locked;

            // 기존 데이터 삭제
            goodsMgr.RemoveGoods(GoodsCategory.Spacial);

            // The waiting UI stays up until OnRecv_A_SHOP_SPACIAL_LIST turns it off.
            WaitingUI.Active(true);

            // The request has no body; only the protocol type is sent, unencrypted.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_SPACIAL_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        // 응답패킷의 데이터는 하나의 패킷으로 보낼 수 있는 구분이므로 처리해 주어야 함
        public static Result OnRecv_A_SHOP_SPACIAL_LIST(PacketRead reader, ref byte goodsCnt)
        {
            // Every response chunk unlocks and hides the waiting UI, even when several chunks
            // answer one request.
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_SPACIAL_LIST);
            WaitingUI.Active(false);

            // This is the number of goods in this packet only, not the total for the category.
            byte packetGoodsCnt = reader.ReadByte();

            for (int i = 0; i < packetGoodsCnt; ++i)
            {
                GoodsData goods = new GoodsData();
                goods.goodsID = reader.ReadInt32();
                goods.btGoodsCategory = reader.ReadByte();
                goods.subCategory = reader.ReadByte();
                goods.btBuyMethod = reader.ReadByte();
                goods.itemUID = reader.ReadInt32();
                goods.chargeID = reader.ReadInt32();

                // This layout always holds exactly three slot records per goods entry, regardless
                // of GoodsData.slotMaxCount.
                for (byte slotIndex = 0; slotIndex < 3; ++slotIndex)
                {
                    GoodsSlotData slotData = new GoodsSlotData();
                    slotData.saleCount = reader.ReadInt32();
                    slotData.salePrice = reader.ReadInt32();
                    slotData.realPrice = reader.ReadInt32();
                    slotData.bonusItemUID = reader.ReadInt32();
                    slotData.bonusCount = reader.ReadInt32();

                    if (0 < slotData.saleCount)
                        goods.slotData.Add(slotData);
                }

                goods.chargeTag = reader.ReadByte();
                goods.btTag = reader.ReadByte();
                goods.tagText = reader.ReadString();
                // Unlike the full shop list, this layout has an extra tagTitle string between
                // tagText and btBackGround.
                goods.tagTitle = reader.ReadString();
                goods.btBackGround = reader.ReadByte();
                goods.order = reader.ReadInt32();
                goods.btGoodsEventType = reader.ReadByte();
                goods.limitCount = reader.ReadInt32();
                goods.nEndSaleTime = reader.ReadInt32();

                // Goods with an unknown item are read but not added, so fewer goods than
                // packetGoodsCnt may end up in goodsMgr.
                ItemTBLData itemTBLData = ItemTBL.GetData(goods.itemUID);

                if (itemTBLData != null)
                {
                    goodsMgr.AddGoods(goods);
                }
            }

            goodsMgr.SortGoods();

            // The caller gets the raw packet count, including goods dropped by the item-table
            // check, so it can judge whether more chunks follow.
            goodsCnt = packetGoodsCnt;

            return Result.OK;
        }
        #endregion

        #region R_SHOP_MONTHLY_LIST
        /// <summary>
        /// Requests the monthly goods. It clears only the Monthly category, after the lock
        /// succeeds.
        /// </summary>
        public static Result OnSend_R_SHOP_MONTHLY_LIST()
        {
            bool retPacket = Packet.Lock(PROTOCOL_TYPE.R_SHOP_MONTHLY_LIST);
            if (!retPacket)
                return Result.Locked;

            // 기존 데이터 삭제
            goodsMgr.RemoveGoods(GoodsCategory.Monthly);

            // The waiting UI is shown here and hidden again by OnRecv_A_SHOP_MONTHLY_LIST.
            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_MONTHLY_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        // 응답패킷의 데이터는 하나의 패킷으로 보낼 수 있는 구분이므로 처리해 주어야 함
        public static Result OnRecv_A_SHOP_MONTHLY_LIST(PacketRead reader, ref byte goodsCnt)
        {
            // The monthly response also unlocks on each chunk it receives.
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_MONTHLY_LIST);
            WaitingUI.Active(false);

            byte packetGoodsCnt = reader.ReadByte();

            for (int i = 0; i < packetGoodsCnt; ++i)
            {
                GoodsData goods = new GoodsData();
                goods.goodsID = reader.ReadInt32();
                goods.btGoodsCategory = reader.ReadByte();
                // This layout has no subCategory byte between the category and the buy method.
                goods.btBuyMethod = reader.ReadByte();
                goods.itemUID = reader.ReadInt32();
                goods.chargeID = reader.ReadInt32();

                // Three slot records are always read per goods entry, as in the special list.
                for (byte slotIndex = 0; slotIndex < 3; ++slotIndex)
                {
                    GoodsSlotData slotData = new GoodsSlotData();
                    slotData.saleCount = reader.ReadInt32();
                    slotData.salePrice = reader.ReadInt32();
                    slotData.realPrice = reader.ReadInt32();
                    slotData.bonusItemUID = reader.ReadInt32();
                    slotData.bonusCount = reader.ReadInt32();

                    if (0 < slotData.saleCount)
                        goods.slotData.Add(slotData);
                }

                goods.chargeTag = reader.ReadByte();
                goods.btTag = reader.ReadByte();
                goods.tagText = reader.ReadString();
                // There is no tagTitle or background byte in this layout; order comes straight
                // after tagText.
                goods.order = reader.ReadInt32();
                goods.btGoodsEventType = reader.ReadByte();
                goods.limitCount = reader.ReadInt32();
                goods.nEndSaleTime = reader.ReadInt32();
                goods.limitNowCount = reader.ReadInt32();
                // btPurchase is the final field of each monthly record and is specific to this
                // list.
                goods.btPurchase = reader.ReadByte();

                ItemTBLData itemTBLData = ItemTBL.GetData(goods.itemUID);

                if (itemTBLData != null)
                {
                    goodsMgr.AddGoods(goods);
                }
            }

            goodsMgr.SortGoods();

            // The raw count is reported back through the ref parameter, as in the special list.
            goodsCnt = packetGoodsCnt;

            return Result.OK;
        }
        #endregion

        #region R_SHOP_COMEBACK_LIST
        /// <summary>
        /// Requests the comeback package goods. Only the ComebackPakage category is cleared before
        /// sending.
        /// </summary>
        public static Result OnSend_R_SHOP_COMEBACK_LIST()
        {
            bool retPacket = Packet.Lock(PROTOCOL_TYPE.R_SHOP_COMEBACK_LIST);
            if (!retPacket)
                return Result.Locked;

            // 기존 데이터 삭제
            goodsMgr.RemoveGoods(GoodsCategory.ComebackPakage);

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_COMEBACK_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        // 응답패킷의 데이터는 하나의 패킷으로 보낼 수 있는 구분이므로 처리해 주어야 함
        public static Result OnRecv_A_SHOP_COMEBACK_LIST(PacketRead reader)
        {
            // Releases the comeback list lock and hides the waiting UI.
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_COMEBACK_LIST);
            WaitingUI.Active(false);

            // The count is read but not used as a loop bound: exactly one goods record follows,
            // and the count is returned to the caller as the Result code.
            byte goodsCnt = reader.ReadByte();

            GoodsData goods = new GoodsData();
            goods.goodsID = reader.ReadInt32();
            goods.btGoodsCategory = reader.ReadByte();
            goods.btBuyMethod = reader.ReadByte();
            goods.itemUID = reader.ReadInt32();
            goods.chargeID = reader.ReadInt32();

            // Three slot records are always read, and empty ones are skipped as in the other
            // lists.
            for (byte slotIndex = 0; slotIndex < 3; ++slotIndex)
            {
                GoodsSlotData slotData = new GoodsSlotData();
                slotData.saleCount = reader.ReadInt32();
                slotData.salePrice = reader.ReadInt32();
                slotData.realPrice = reader.ReadInt32();
                slotData.bonusItemUID = reader.ReadInt32();
                slotData.bonusCount = reader.ReadInt32();

                if (0 < slotData.saleCount)
                    goods.slotData.Add(slotData);
            }

            goods.chargeTag = reader.ReadByte();
            goods.btTag = reader.ReadByte();
            goods.tagText = reader.ReadString();
            goods.order = reader.ReadInt32();
            goods.btGoodsEventType = reader.ReadByte();
            goods.limitCount = reader.ReadInt32();
            goods.nEndSaleTime = reader.ReadInt32();
            goods.limitNowCount = reader.ReadInt32();

            // A group-purchase byte ends the comeback record.
            goods.btGroupPurchase = reader.ReadByte();

            ItemTBLData itemTBLData = ItemTBL.GetData(goods.itemUID);

            // The single goods entry is added only when its item exists in ItemTBL.
            if (itemTBLData != null)
            {
                goodsMgr.AddGoods(goods);
            }

            goodsMgr.SortGoods();

            // The Result wraps the count byte rather than Result.OK, so the caller receives the
            // number sent by the server.
            return new Result(goodsCnt);
        }
        #endregion

        #region N_SHOP_CHAIN_LIST
        // 보기 요청이므로 WaitingUI는 보이지 않게 설정함
        public static Result OnSend_N_SHOP_CHAIN_LIST()
        {
            // The lock is still taken here, even though no waiting UI is shown.
            bool retPacket = Packet.Lock(PROTOCOL_TYPE.N_SHOP_CHAIN_LIST);
            if (!retPacket)
                return Result.Locked;

            // 기존 데이터 삭제
            goodsMgr.RemoveGoods(GoodsCategory.Chain);

            // The request has no body; only the protocol type is sent.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_SHOP_CHAIN_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Handles the chain goods reply. A non-zero leading byte is an error code, and reading
        /// stops there.
        /// </summary>
        public static Result OnRecv_E_SHOP_CHAIN_LIST(PacketRead reader)
        {
            // Unlocks the N_ request type that OnSend_N_SHOP_CHAIN_LIST locked.
            Packet.Unlock(PROTOCOL_TYPE.N_SHOP_CHAIN_LIST);

            // Zero means success. Any other value is returned as the Result before any goods data
            // is read.
            byte resultCnt = reader.ReadByte();

            if (resultCnt != 0)
            {
                return new Result(resultCnt);
            }
            else
            {
                // nowIndexCnt and hasDataTime are held until all goods are added and are then
                // passed to InitChainGoods.
                byte nowIndexCnt = reader.ReadByte();                
                int hasDataTime = reader.ReadInt32();

                byte listCnt = reader.ReadByte();

                // An empty list is reported as CONNECTION_NO_CHAIN_DATA. The Chain category was
                // already emptied by the sender, so it stays empty.
                if (listCnt == 0)
                {
                    return new Result((ushort)SystemErrorType.INTERNAL, (ushort)CustomErrorType.CONNECTION_NO_CHAIN_DATA);
                }

                for (int i = 0; i < listCnt; ++i)
                {
                    GoodsData goods = new GoodsData();
                    goods.goodsID = reader.ReadInt32();
                    goods.btGoodsCategory = reader.ReadByte();
                    goods.btBuyMethod = reader.ReadByte();
                    goods.itemUID = reader.ReadInt32();
                    goods.chargeID = reader.ReadInt32();

                    // Chain records use slotMaxCount slots, like the full shop list, not the fixed
                    // three of the special list.
                    for (byte slotIndex = 0; slotIndex < GoodsData.slotMaxCount; ++slotIndex)
                    {
                        GoodsSlotData slotData = new GoodsSlotData();
                        slotData.saleCount = reader.ReadInt32();
                        slotData.salePrice = reader.ReadInt32();
                        slotData.realPrice = reader.ReadInt32();
                        slotData.bonusItemUID = reader.ReadInt32();
                        slotData.bonusCount = reader.ReadInt32();

                        if (0 < slotData.saleCount)
                            goods.slotData.Add(slotData);
                    }

                    goods.chargeTag = reader.ReadByte();
                    goods.btTag = reader.ReadByte();
                    goods.tagText = reader.ReadString();
                    goods.order = reader.ReadInt32();
                    goods.btGoodsEventType = reader.ReadByte();
                    goods.limitCount = reader.ReadInt32();
                    goods.nEndSaleTime = reader.ReadInt32();
                    goods.limitNowCount = reader.ReadInt32();

                    goods.btGroupPurchase = reader.ReadByte();

                    ItemTBLData itemTBLData = ItemTBL.GetData(goods.itemUID);

                    if (itemTBLData != null)
                    {
                        goodsMgr.AddGoods(goods);
                    }

                }


                // InitChainGoods runs after every chain goods entry has been added and before
                // sorting.
                goodsMgr.InitChainGoods(nowIndexCnt, hasDataTime);

                goodsMgr.SortGoods();

                // The goods are kept, but the reply is still flagged when the current index has
                // reached the list length. For example, listCnt 3 with nowIndexCnt 3 returns
                // CONNECTION_END_CHAIN_DATA, while nowIndexCnt 2 returns OK.
                if (listCnt <= nowIndexCnt)
                {
                    return new Result((ushort)SystemErrorType.INTERNAL, (ushort)CustomErrorType.CONNECTION_END_CHAIN_DATA);
                }

                return Result.OK;
            }
        }


        #endregion


        #region R_SHOP_BUY
        /// <summary>
        /// Sends a purchase of one goods slot. slotIndex is sent as a byte, so values above 255
        /// wrap around.
        /// </summary>
        public static Result OnSend_R_SHOP_BUY(int goodsID, int slotIndex, byte[] buyOption, byte clubAuthLevel = 0)
        {
            // While this lock is held, a second purchase request is refused with Result.Locked.
            bool retPacket = Packet.Lock(PROTOCOL_TYPE.R_SHOP_BUY);
            if (!retPacket)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_BUY, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(goodsID);
            // The slot index is narrowed to a byte before sending.
            writer.Serialize((byte)slotIndex);
            // Exactly four option bytes are always written. A null buyOption sends four zeros, and
            // a non-null array must hold at least four bytes.
            for (int i = 0; i < 4; ++i)
            {
                writer.Serialize(buyOption != null ? buyOption[i] : (byte)0);
            }
            // The club authority level goes last and defaults to 0.
            writer.Serialize(clubAuthLevel);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Parses the purchase reply. Every field is read into data whatever the result code, so
        /// callers always receive a filled GoodsBuyData.
        /// </summary>
        public static Result OnRecv_A_SHOP_BUY(PacketRead reader, out GoodsBuyData data)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_BUY);
            WaitingUI.Active(false);

            // The result code comes first but is checked only after the full record has been read.
            byte resultCnt = reader.ReadByte();
            
            data = new GoodsBuyData();            

            data.goodsID = reader.ReadInt32();
            data.slotIndex = reader.ReadByte();
            data.remainPoint = reader.ReadInt64();
            data.remainCash = reader.ReadInt64();
            data.remainMileage = reader.ReadInt64();
            data.remainClubGold = reader.ReadInt64();
            data.itemInvenUID = reader.ReadInt32();
            data.itemUID = reader.ReadInt32();
            data.itemCount = reader.ReadInt32();
            data.expireTime = reader.ReadInt32();
            // A value of 1 brings the waiting UI straight back after it was hidden above.
            byte reopenLogin = reader.ReadByte();
            if (reopenLogin == 1)
            {
                WaitingUI.Active(true);
            }

            // Balances are applied on success and also on the two named error codes, because the
            // server still reports current balances in those cases.
            if (resultCnt == 0 || resultCnt == (byte)SystemErrorType.SHOP_ITEM_OPTION_NOT_FOUND || resultCnt == (byte)SystemErrorType.ALREADY_HAVE_COMEBACK_PAKAGE_ITEM)
            {
                // The previous-exchange state is reset before any balance changes, so that the
                // changes below form one exchange.
                userBase.InitPrevExchange();

                // A negative remaining value means no update for that currency. Zero is still
                // applied.
                if (0L <= data.remainCash)
                    userBase.Cash_Change(data.remainCash);

                if (0L <= data.remainPoint)
                    userBase.Point_Change(data.remainPoint);

                if (0L <= data.remainMileage)
                    userBase.Mileage_Change(data.remainMileage);

                // The club gold goes directly into clubMgr.clubBase.clubPoint rather than through
                // a userBase change method.
                if (0 <= data.remainClubGold)
                    clubMgr.clubBase.clubPoint = data.remainClubGold;
            }
            
            // Goods state and inventory are updated only on success or when the comeback package
            // is already owned, not on SHOP_ITEM_OPTION_NOT_FOUND.
            if (resultCnt == 0 || resultCnt == (byte)SystemErrorType.ALREADY_HAVE_COMEBACK_PAKAGE_ITEM)
            {
                // The goods is looked up in goodsMgr by ID. If it is no longer cached, the chain
                // and event-state steps are skipped.
                GoodsData goods = goodsMgr.GetGoodsData(data.goodsID);
                if(goods != null)
                {
                    // 연계 상품이면 다음 상품 불러옴
                    if (goods.category == GoodsCategory.Chain)
                    {
                        // Buying a chain goods advances the chain so that the next goods becomes
                        // current.
                        goodsMgr.NextChainGoods();
                    }
                    Singleton<GoodsManager>.Inst.Adjust_EventGoodsState(goods, data);
                }

                // The granted item is checked against ItemTBL by its own itemUID, separately from
                // the goods lookup above.
                ItemTBLData itemTBLData = ItemTBL.GetData(data.itemUID);

                // The item is added only when it exists in the table and the server gave a
                // positive inventory UID.
                if (itemTBLData != null && 0 < data.itemInvenUID)
                {
                    Singleton<ItemManager>.Inst.AddItem(data.itemInvenUID, itemTBLData.uID, data.itemCount, false, data.expireTime, 0);

                    // Uniform and player-equipment items do not raise the inventory notice mark;
                    // every other effect category does.
                    if (itemTBLData.effectCategory != ITEM_EFFECT_CATEGORY.Uniform 
                                && itemTBLData.effectCategory != ITEM_EFFECT_CATEGORY.PlayerEquip )
                    {
                        Manage.Utility.CheckNoticeMark_Inventory(true);
                    }
                }
            }

            return new Result(resultCnt);
        }
        #endregion
        

        /// -----------------------
        /// Mission Base
        #region R_SHOP_MISSION_LIST
        public static Result OnSend_R_SHOP_MISSION_LIST()
        {
            // Locks the mission package list request; a refused lock returns Locked.
            bool result = Packet.Lock(PROTOCOL_TYPE.R_SHOP_MISSION_LIST);
            if (false == result)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_MISSION_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Parses mission package goods and then the purchase history, in that order.
        /// </summary>
        public static Result OnRecv_A_SHOP_MISSION_LIST(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_SHOP_MISSION_LIST);
            WaitingUI.Active(false);

            byte goodsCnt = reader.ReadByte();

            for (int i = 0; i < goodsCnt; ++i)
            {
                // This layout has no category or subCategory bytes; the buy method follows the
                // goods ID directly.
                GoodsData goods = new GoodsData();
                goods.goodsID = reader.ReadInt32();
                goods.btBuyMethod = reader.ReadByte();
                goods.itemUID = reader.ReadInt32();
                goods.chargeID = reader.ReadInt32();

                // Slot records use slotMaxCount here, and empty slots are dropped.
                for (byte slotIndex = 0; slotIndex < GoodsData.slotMaxCount; ++slotIndex)
                {
                    GoodsSlotData slotData = new GoodsSlotData();
                    slotData.saleCount = reader.ReadInt32();
                    slotData.salePrice = reader.ReadInt32();
                    slotData.realPrice = reader.ReadInt32();
                    slotData.bonusItemUID = reader.ReadInt32();
                    slotData.bonusCount = reader.ReadInt32();

                    if (0 < slotData.saleCount)
                        goods.slotData.Add(slotData);
                }

                goods.chargeTag = reader.ReadByte();
                goods.btTag = reader.ReadByte();
                goods.tagText = reader.ReadString();
                goods.order = reader.ReadInt32();
                goods.btGoodsEventType = reader.ReadByte();
                goods.limitCount = reader.ReadInt32();
                goods.nEndSaleTime = reader.ReadInt32();
                goods.limitNowCount = reader.ReadInt32();

                goods.btGroupPurchase = reader.ReadByte();

                // Mission goods go to missionPackageMgr with no ItemTBL check, unlike the shop
                // lists.
                missionPackageMgr.AddGoodsData(goods);
            }

            // Only the purchase history is cleared before it is refilled; the goods added above
            // are not cleared here.
            missionPackageMgr.ClearPurchaseData();
            // 구매이력
            byte purchaseCnt = reader.ReadByte();
            // The history count is a byte, so there are at most 255 entries.
            for (byte purchaseIndex = 0; purchaseIndex < purchaseCnt; ++purchaseIndex)
            {
                PackagePurchaseData data = new PackagePurchaseData();
                data.nMissionProductUID = reader.ReadInt32();
                data.nCurrentAchievementCount = reader.ReadInt32();
                data.btCurrentRecvCount = reader.ReadByte();
                int cumulative_expireTime = reader.ReadInt32();
                // The raw expire value is passed into the entry's expireTime through Active.
                data.expireTime.Active(cumulative_expireTime);
                // Every entry that arrives in the history is marked as purchased.
                data.isPurchased = true;

                missionPackageMgr.AddPurchaseData(data);                
            }
            return Result.OK;
        }
        #endregion

        #region R_MISSION_PRODUCT_RECV
        /// <summary>
        /// Requests a reward for one mission product. The recvIndex byte is sent after the product
        /// UID.
        /// </summary>
        public static Result OnSend_R_MISSION_PRODUCT_RECV(int missionProductUID, byte recvIndex)
        {
            bool ret = Packet.Lock(PROTOCOL_TYPE.R_MISSION_PRODUCT_RECV);
            if (false == ret)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_MISSION_PRODUCT_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);

            packet.Serialize(missionProductUID);
            packet.Serialize(recvIndex);

            return packet.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// On failure, data is set to null and the code is returned. Callers must check the result
        /// before using data.
        /// </summary>
        public static Result OnRecv_A_MISSION_PRODUCT_RECV(PacketRead reader, ref PackagePurchaseData data)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MISSION_PRODUCT_RECV);
            WaitingUI.Active(false);

            byte resultCnt = reader.ReadByte();
            // Any code other than SUCCESS stops parsing before the product fields.
            if (resultCnt != (byte)RESULT_CODE.SUCCESS)
            {
                data = null;
                return new Result(resultCnt);
            }

            int nMissionProductUID = reader.ReadInt32();
            byte btCurrentRecvCount = reader.ReadByte();

            // Writes into the object the caller passed by ref, so it must be non-null on the
            // success path.
            data.nMissionProductUID = nMissionProductUID;
            data.btCurrentRecvCount = btCurrentRecvCount;
            // The manager is refreshed with the same UID and received count copied into data.
            missionPackageMgr.RefreshPurchaseData(nMissionProductUID, btCurrentRecvCount);

            return new Result(resultCnt);
        }
        #endregion

        #region R_MISSION_LOBBY_INFO
        /// <summary>
        /// Sends the lobby info request under R_MISSION_LOBBY_INFO and shows the waiting UI until
        /// the reply arrives.
        /// </summary>
        public static Result OnSend_A_MISSION_LOBBY_INFO()
        {
            bool ret = Packet.Lock(PROTOCOL_TYPE.R_MISSION_LOBBY_INFO);
            if (false == ret)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_MISSION_LOBBY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

            return packet.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Returns three counters to the caller and also refreshes the hall-of-fame weekly timer.
        /// </summary>
        public static Result OnRecv_A_MISSION_LOBBY_INFO( PacketRead reader, out int daily, out int achievement, out int collection)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_MISSION_LOBBY_INFO);
            WaitingUI.Active(false);

            // Each counter is a 16-bit value on the wire, widened to int for the out parameters.
            daily = reader.ReadInt16();
            achievement = reader.ReadInt16();
            collection = reader.ReadInt16();

            int expireTime = reader.ReadInt32();
            // The expire time read here sets the HallofFameManager weekly rank timer, the same
            // timer A_HOF_LIST sets.
            Singleton<HallofFameManager>.Inst.WekklyRankExpireTime.Active(expireTime);

            return Result.OK;
        }

        #endregion




        #region R_HOF_LIST
        
        /// <summary>
        /// Requests the hall-of-fame summary lists. The request has no body.
        /// </summary>
        public static Result OnSend_R_HOF_LIST()
        {
            bool result = Packet.Lock(PROTOCOL_TYPE.R_HOF_LIST);
            if ( !result )
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_HOF_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Reads four sections in fixed order: daily players, total players, daily national, total
        /// national. Each section starts with its own byte count.
        /// </summary>
        public static Result OnRecv_A_HOF_LIST( PacketRead reader )
        {
            Packet.Unlock(PROTOCOL_TYPE.R_HOF_LIST);
            WaitingUI.Active(false);

            int week = reader.ReadInt32();
            // The week number and its expiry timer are stored before any ranking rows.
            halloffameMgr.Weekly = week;
            int expireTime = reader.ReadInt32();
            halloffameMgr.WekklyRankExpireTime.Active(expireTime);

            byte cnt = reader.ReadByte();
            for (byte i = 0; i < cnt; ++i)
            {
                // Rank, nation and grade are read only to keep the stream aligned; ApplyData does
                // not receive them.
                int UID = reader.ReadInt32();
                long record = reader.ReadInt64();
                int subType = reader.ReadInt32();
                int rank = reader.ReadInt32();
                byte natioonID = reader.ReadByte();
                string playerName = reader.ReadString();
                byte TeamID = reader.ReadByte();
                byte Grade = reader.ReadByte();

                // Daily player rows are applied under the DAILY type with the row's own name and
                // team.
                halloffameMgr.ApplyData((int)HallofFameManager.TYPE.DAILY, UID, record, subType, playerName, TeamID);
            }
            //--All--
            cnt = reader.ReadByte();
            // The same row layout is repeated for the total ranking.
            for (byte i = 0; i < cnt; ++i)
            {
                int UID = reader.ReadInt32();
                long record = reader.ReadInt64();
                int subType = reader.ReadInt32();
                int rank = reader.ReadInt32();
                byte natioonID = reader.ReadByte();
                string playerName = reader.ReadString();
                byte TeamID = reader.ReadByte();
                byte Grade = reader.ReadByte();

                halloffameMgr.ApplyData((int)HallofFameManager.TYPE.TOTAL, UID, record, subType, playerName, TeamID);
            }

            //--D-Nation
            cnt = reader.ReadByte();
            // National rows are shorter: only UID, record and subType.
            for(byte i=0; i< cnt; ++i)
            {
                int UID = reader.ReadInt32();
                long record = reader.ReadInt64();
                int subType = reader.ReadInt32();

                // Each row is applied once with an empty name and team -1.
                halloffameMgr.ApplyData( (int)HallofFameManager.TYPE.DAILY, UID, record, subType, string.Empty, -1);
                // A NATIONAL subtype row is applied a second time with the local user's team name
                // and number.
                if (subType == (int)HallofFameManager.VALUE_TYPE.NATIONAL)
                {
                    halloffameMgr.ApplyData( (int)HallofFameManager.TYPE.DAILY, UID, record, subType, 
                        userBase.TeamName,                  userBase.TeamNo);
                }
            }
            //--T-Nation
            cnt = reader.ReadByte();
            for(byte i = 0; i< cnt; ++i)
            { 
                int UID = reader.ReadInt32();
                long record = reader.ReadInt64();
                int subType = reader.ReadInt32();

                // Total national rows repeat the daily national handling under the TOTAL type.
                halloffameMgr.ApplyData( (int)HallofFameManager.TYPE.TOTAL, UID, record, subType, string.Empty, -1);
                if (subType == (int)HallofFameManager.VALUE_TYPE.NATIONAL)
                {
                    halloffameMgr.ApplyData( (int)HallofFameManager.TYPE.TOTAL, UID, record, subType,
                        userBase.TeamName,
                        userBase.TeamNo
                        );
                }
            }


            return Result.OK;
        }
        #endregion

        #region R_HOF_RANK
        /// <summary>
        /// Requests one ranking page. The type byte, UID and weekly index are written in that
        /// order.
        /// </summary>
        public static Result OnSend_R_HOF_RANK(byte type, int UID, int weekly)
        {
            bool result = Packet.Lock(PROTOCOL_TYPE.R_HOF_RANK);
            if (result == false)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_HOF_RANK, PACKET_ENCRYPT_TYPE.pET_NONE);

            writer.Serialize(type);
            writer.Serialize(UID);
            writer.Serialize(weekly);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Builds a ranking list with the local player's entry in front, then hands it to
        /// halloffameMgr.
        /// </summary>
        public static Result OnRecv_A_HOF_RANK( PacketRead reader, out HofRankTypeInfo typeInfo )
        {
            Packet.Unlock( PROTOCOL_TYPE.R_HOF_RANK );
            WaitingUI.Active( false );

            typeInfo = new HofRankTypeInfo();
            // The echoed type byte is cast straight to HallofFameManager.TYPE.
            typeInfo.type = (HallofFameManager.TYPE)reader.ReadByte();
            typeInfo.subType = reader.ReadInt32();
            typeInfo.weekly = reader.ReadInt32();

            List<HallofFameRankingData> list = new List<HallofFameRankingData>();
            // 본인 정보
            reader.ReadInt32();
            // The user's own record and rank follow one skipped int.
            long nRecord = reader.ReadInt64();
            int rank = reader.ReadInt32();
            // The own entry is built from userBase's team, name and nation, with -1 in the grade
            // and subType slots.
            HallofFameRankingData myInfo = new HallofFameRankingData( typeInfo.subType, rank, userBase.TeamNo, userBase.TeamName, nRecord, -1, -1, userBase.nNation );
            byte cnt = reader.ReadByte();
            for (byte i = 0; i < cnt; ++i)
            {
                int UID = reader.ReadInt32();
                long record = reader.ReadInt64();
                int ranking = reader.ReadInt32();
                int subType = reader.ReadInt32();
                byte gradeLevel = reader.ReadByte();
                string playerName = reader.ReadString();
                byte teamID = reader.ReadByte();
                // The national ID is one byte on the wire, widened to int.
                int nationalID = reader.ReadByte();
                // Every entry takes the requested typeInfo.subType as its first argument; the
                // row's own subType goes to a later parameter.
                list.Add(new HallofFameRankingData( typeInfo.subType, ranking, teamID, playerName, record, gradeLevel, subType, nationalID));
            }
            cnt = (byte)list.Count;
            // Rows are sorted by ascending rank, so rank 1 comes before rank 2 before the own
            // entry is inserted.
            list.Sort((HallofFameRankingData a, HallofFameRankingData b) =>
            {
                return a.rank.CompareTo(b.rank);
            });             // 항상 정렬되어 있다고 할 수 없다. 서버에서 본인의 랭크 위치에 따라서 끊어서 줌

            // 본인 정보를 앞으로 옮김
            list.Insert(0, myInfo);
            
            // 기존 리스트 교체
            if (typeInfo.type == HallofFameManager.TYPE.TOTAL)
            {
                // TOTAL rankings are stored under weekly -1; other types use the echoed weekly
                // index.
                halloffameMgr.ApplyRankingPlayer(-1, typeInfo.subType,       list);
            }
            else
            {
                halloffameMgr.ApplyRankingPlayer(typeInfo.weekly, typeInfo.subType,    list);
            }
            return Result.OK;
        }
        #endregion


        #region E_HOF_REWARD

        /// <summary>
        /// A server-pushed reward notice. No lock is released here, because no request of this type
        /// was sent.
        /// </summary>
        public static Result OnRecv_E_HOF_REWARD( PacketRead reader, ref List<HallofFameRankingData> ranks)
        {
            // The count is one byte, widened to int.
            int cnt = reader.ReadByte();

            // With zero rows, ranks is left as the caller passed it and an error Result is
            // returned.
            if (cnt == 0)
            {
                return new Result((ushort)SystemErrorType.INTERNAL, (ushort)CustomErrorType.CONNECTION_NO_CHAIN_DATA);
            }
            // A new list replaces whatever ranks referred to before.
            ranks = new List<HallofFameRankingData>( cnt );
            for (int i = 0; i < cnt; ++i)
            {
                int subtype     = reader.ReadInt32();
                long record     = reader.ReadInt64();
                int ranking     = reader.ReadInt32();
                // The reward grade is read to keep the stream aligned but is not stored.
                int rewardGrade = reader.ReadInt32();
                ranks.Add( new HallofFameRankingData( subtype, ranking, 0, string.Empty, record, -1, -1, -1 ) );
            }

            // The hall-of-fame notice mark is checked only after all rows have been read.
            Manage.Utility.CheckNoticeMark_HallofFame();

            return Result.OK;
        }
        #endregion


        /// -----------------------
        /// Homerun Mode
        #region R_HOMERUNMODE_INFO
        public static Result OnSend_R_HOMERUNMODE_INFO()
        {
            // Locks and sends the homerun mode info request, which has no body.
            bool ret = Packet.Lock(PROTOCOL_TYPE.R_HOMERUNMODE_INFO);
            if (false == ret)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_HOMERUNMODE_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

            return packet.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// Fills homerun base info, the user's own record, the special ball event and the full
        /// ranking in server order.
        /// </summary>
        public static Result OnRecv_A_HOMERUNMODE_INFO(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_HOMERUNMODE_INFO);
            WaitingUI.Active(false);

            // 기본 정보
            Homerun.BaseInfo pBaseInfo = homerunMgr.GetBaseInfo();

            // The weekly index is written into the object returned by GetBaseInfo, not into a
            // copy.
            int nWeeklyIndex = reader.ReadInt32();

            pBaseInfo.weeklyIndex = nWeeklyIndex;

            int nRankRemainTime = reader.ReadInt32();

            // 랭킹 리셋까지 시간
            pBaseInfo.rankRemainTime.Active(nRankRemainTime);

            // 본인 기록
            int nRecordCombo    = reader.ReadInt32();
            int nRecordHomerun  = reader.ReadInt32();
            // The point record and the player ID below are read for alignment and not used.
            int nRecordPoint    = reader.ReadInt32();
            byte playerID      = reader.ReadByte();

            // The rank info is reset before GetRankInfo is called below, so the list is rebuilt
            // from empty on each reply.
            homerunMgr.ResetRankInfo();

            // 기본정보 end

            // 기록 관련
            Homerun.RankRecordInfo tmpRecordInfo = new Homerun.RankRecordInfo(nRecordHomerun, nRecordCombo);
            
            // The rank info is fetched after the reset, and the own record and all rows are added
            // to that object.
            Homerun.RankListInfo pRankInfo = homerunMgr.GetRankInfo();
            // RankRecordInfo takes homerun before combo, the reverse of the wire order, and the
            // arguments are swapped accordingly.
            pRankInfo.SetMyRankInfo( tmpRecordInfo );

            homerunMgr.AddRecordInfo( tmpRecordInfo );

            // 기록 관련 end


            // 특수공조 이벤트 정보
            Homerun.SpecialBallEventInfo pEventInfo = homerunMgr.GetSpecialBallInfo();

            // 이벤트 ID
            int nEventID = reader.ReadInt32();
            // The event ID becomes the special ball group ID that OnSend_R_HOMERUNMODE_START sends
            // back.
            homerunMgr.SetSpecialBallGroupID(nEventID);

            // 이벤트 설명
            string strEventDesc = reader.ReadString();
            pEventInfo.SetEventDesc(strEventDesc);

            // 이벤트 남은시간
            int nEventRemainTime = reader.ReadInt32();
            pEventInfo.SetEventRemainTime(nEventRemainTime);

            // 전체 랭킹
            byte cnt    = reader.ReadByte();
            
            // Each ranking row is combo, homerun, point, nation, team number, stage, name and a
            // one-byte ranking.
            for (byte i = 0; i < cnt; ++i)
            {
                int nCOMBO      = reader.ReadInt32();
                int nHOMERUN    = reader.ReadInt32();
                int nPOINT      = reader.ReadInt32();
                byte btNation   = reader.ReadByte();
                int nTeamNo     = reader.ReadInt32();
                byte btStage    = reader.ReadByte();
                string playerName   = reader.ReadString();
                byte nRanking       = reader.ReadByte();

                Homerun.UserRankInfo tmpUserInfo = new Homerun.UserRankInfo();
                tmpUserInfo.recordInfo = new Homerun.RankRecordInfo(nHOMERUN, nCOMBO);

                // The team number is read as a 32-bit int here, unlike the byte team IDs in the
                // hall-of-fame rows.
                tmpUserInfo.SetUserRankInfo( nTeamNo, nRanking, btStage, playerName, nPOINT, btNation );
                
                pRankInfo.AddUserRankInfo( tmpUserInfo );
            }
            
            // The filled rank info is passed back to homerunMgr once all rows have been added.
            homerunMgr.AddRankInfo(pRankInfo);

            return Result.OK;
        }
        #endregion


        #region R_HOMERUNMODE_TICKET
        /// <summary>
        /// Requests the free ticket count with an empty body.
        /// </summary>
        public static Result OnSend_R_HOMERUNMODE_TICKET()
        {
            bool ret = Packet.Lock(PROTOCOL_TYPE.R_HOMERUNMODE_TICKET);
            if (false == ret)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_HOMERUNMODE_TICKET, PACKET_ENCRYPT_TYPE.pET_NONE);

            return packet.SendPacketEx() ? Result.OK : Result.Failed;
        }

        public static Result OnRecv_A_HOMERUNMODE_TICKET(PacketRead reader)
        {
            Packet.Unlock(PROTOCOL_TYPE.R_HOMERUNMODE_TICKET);
            WaitingUI.Active(false);

            Homerun.BaseInfo pBaseInfo = homerunMgr.GetBaseInfo();

            // Only the free ticket count is updated; other base info is left as it was.
            pBaseInfo.freeTicketCount = reader.ReadInt32();

            return Result.OK;
        }
        #endregion


        #region R_HOMERUNMODE_START
        /// <summary>
        /// Sends the game start request with four buff flags, then the special ball group and the
        /// buff costs.
        /// </summary>
        public static Result OnSend_R_HOMERUNMODE_START(Homerun.GameSetInfo info)
        {
            bool ret = Packet.Lock(PROTOCOL_TYPE.R_HOMERUNMODE_START);
            if (false == ret)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_HOMERUNMODE_START, PACKET_ENCRYPT_TYPE.pET_NONE);
            {
                // Each buff is sent as one byte, 1 or 0, in the fixed order Power, Combo_Add,
                // Combo_Shield, Time.
                packet.Serialize((byte)(info.selectBuffItemInfo.GetBuffItemState(BuffItemEffectType.Buff_Power) ? 1 : 0));
                packet.Serialize((byte)(info.selectBuffItemInfo.GetBuffItemState(BuffItemEffectType.Buff_Combo_Add) ? 1 : 0));
                packet.Serialize((byte)(info.selectBuffItemInfo.GetBuffItemState(BuffItemEffectType.Buff_Combo_Shield) ? 1 : 0));
                packet.Serialize((byte)(info.selectBuffItemInfo.GetBuffItemState(BuffItemEffectType.Buff_Time) ? 1 : 0));

                packet.Serialize(homerunMgr.GetSpecialBallInfo().specialBallGroupID);

                // Both point and cash costs are sent, whichever currency the buffs were chosen
                // with.
                int costPoint = homerunMgr.GetBuffItemCost(E_GAME_MONEY.eGM_POINT);
                int costCash = homerunMgr.GetBuffItemCost(E_GAME_MONEY.eGM_CASH);

                packet.Serialize(costPoint);
                packet.Serialize(costCash);

            }
            return packet.SendPacketEx() ? Result.OK : Result.Failed;
        }

        /// <summary>
        /// On result 0, applies the confirmed buffs and the new balances; any other result is
        /// returned without reading further.
        /// </summary>
        public static Result OnRecv_A_HOMERUNMODE_START(PacketRead reader)
        {
        	Packet.Unlock(PROTOCOL_TYPE.R_HOMERUNMODE_START);
            WaitingUI.Active(false);

            byte nRes = reader.ReadByte();

            if ( 0 == nRes)
            {
                Homerun.GameSetInfo pInfo = homerunMgr.GetGameSetInfo();
                // Missing game set info stops processing: it logs an error, pauses the editor with
                // Debug.Break and returns without reading the buff and balance fields.
                if ( null == pInfo)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                    return new Result((ushort)SystemErrorType.INTERNAL, (ushort)CustomErrorType.HOMERUNMODE_WRONG_PROGRAM_FLOW);
                }

                // The loop index is cast to BuffItemEffectType. The enum's values 0 to 3 are
                // relied on to match the order the sender wrote.
                for ( int i = 0; i < 4; ++i)
                {
                    byte nEffect = 0;
                        nEffect = reader.ReadByte();    
                    pInfo.ActiveBuffItem((BuffItemEffectType)i, (nEffect == 1));
                }

                // The previous-exchange state is reset before the new balances are applied.
                userBase.InitPrevExchange();
                
                long nMyPoint = reader.ReadInt64();
                long nMyCash = reader.ReadInt64();
                // Only positive balances are applied here, so a zero balance leaves the user's
                // value unchanged. The purchase reply, by contrast, applies zero.
                if ( 0 < nMyPoint)
                {
                    userBase.Point_Change(nMyPoint);
                }

                if ( 0 < nMyCash)
                {
                    userBase.Cash_Change(nMyCash);
                }
            }

            // The raw result byte becomes the Result, so 0 is returned on success.
            return new Result(nRes);
        }
        #endregion

        #region R_HOMERUNMODE_END
        /// <summary>
        /// Sends the final records and the used special balls. specialBallList must be non-null.
        /// </summary>
        public static Result OnSend_R_HOMERUNMODE_END( int recordPoint, int recordHomrun, int recordCombo, int recordDistance, int playerInvenUID, int [] specialBallList)
        {
            bool ret = Packet.Lock(PROTOCOL_TYPE.R_HOMERUNMODE_END);
            if (false == ret)
                return Result.Locked;

            WaitingUI.Active(true);

            PacketWriter packet = netMgr.PacketEx(PROTOCOL_TYPE.R_HOMERUNMODE_END, PACKET_ENCRYPT_TYPE.pET_NONE);


            packet.Serialize(recordPoint);
            packet.Serialize(recordHomrun);
            packet.Serialize(recordCombo);
            packet.Serialize(recordDistance);
            packet.Serialize(playerInvenUID);

            // The length is sent as a byte while every entry is still written. It must stay at 255
            // or fewer; 256 would send a count of 0 followed by 256 ints.
            int count = specialBallList.Length;

            packet.Serialize((byte)count);
            for ( int i = 0; i < count; ++i)
            {
                packet.Serialize(specialBallList[i]);
            }

            return packet.SendPacketEx() ? Result.OK : Result.Failed;
        }
        #endregion


    }
}
