/*
 * Client-side packet handling for a game's network protocol, covering the homerun mode, item use
 * and delete, card, package and box opening, costume change, the item exchange shop, the mailbox,
 * notices, broadcasts and player-piece events. Request senders lock their protocol type, show the
 * waiting UI, serialize arguments in a fixed order and send, returning Locked, OK or Failed. The
 * matching response readers unlock that same type, hide the waiting UI, read a result byte and, on
 * success, read the remaining fields in the exact wire order, writing them into shared managers
 * such as userBase, itemMgr, cardMgr and the reward-info objects. Because every read advances the
 * same PacketRead, each reader must consume fields in the server's order, including ones it
 * ignores. Mail receipt is split into five private readers that must run in sequence.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
    public static partial class GProtocol
    {
        #region [홈런 모드]
        
        /// <summary>
        /// [N199][응답] 홈런 플레이 결과
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="resultInfo"></param>
        /// <param name="rewardInfo"></param>
        /// <returns></returns>
        public static Result OnRecv_A_HOMERUNMODE_END(PacketRead reader, ref Homerun.ResultInfo resultInfo, ref Homerun.RewardInfo rewardInfo)
        {
            // 잠금 해지
            Packet.Unlock(PROTOCOL_TYPE.R_HOMERUNMODE_END);

            // 대기 UI 비활성화
            WaitingUI.Active(false);

            // 1. 결과 반환
            byte result = reader.ReadByte();

            // 성공시에만 이후 데이터 적용
            if (0 == result)
            {
                // 2.1 플레이 결과
                resultInfo = homerunMgr.GetResult();
                // A missing result object aborts before any further field is read, so the rest of
                // the packet is left unconsumed.
                if (null == resultInfo)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                    // Failure is reported as code 2001 with a zero first field, separate from the
                    // server's result byte.
                    return new Result((ushort)0, (ushort)2001);
                }

                if (null != resultInfo)
                {
                    // The four totals arrive in this order and are handed to Refresh in the same
                    // order.
                    int totalPoint = reader.ReadInt32();
                    int rewardPoint = reader.ReadInt32();
                    int rewardCount = reader.ReadInt32();
                    int minusCount = reader.ReadInt32();

                    resultInfo.Refresh(totalPoint, rewardPoint, rewardCount, minusCount);
                }

                // 2.2 보상 정보
                rewardInfo = homerunMgr.GetRewardInfo();
                // Code 2002 here, against 2001 above, lets the caller tell which manager lookup
                // failed.
                if (null == rewardInfo)
                {
                    Debug.LogError("!!!--ERROR--!!!");
                    Debug.Break();
                    return new Result((ushort)0, (ushort)2002);
                }

                // Clearing first keeps rewards from an earlier play from piling up.
                // InitPrevExchange runs before the balance changes below, the same order the other
                // handlers use.
                rewardInfo.Clear();
                userBase.InitPrevExchange();

                // 2.2.1 머니
                int nRewardGold = reader.ReadInt32();
                // Both amounts are always present on the wire, even when zero, so they are read
                // unconditionally.
                int nRewardCash = reader.ReadInt32();

                // Only a positive amount becomes a reward item. Gold is shown through the
                // item-table entry of the GameMoney category, and if that entry is missing the
                // gold is dropped from the list silently.
                if (0 < nRewardGold)
                {
                    ItemTBLData dataGold = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
                    if (null != dataGold)
                    {
                        ItemUnitEx itemGold = new ItemUnitEx(dataGold.uID, nRewardGold);
                        // Items that fail isValid are left out of the reward list.
                        if (itemGold.isValid)
                        {
                            rewardInfo.AddRewardItem(itemGold);
                        }
                    }
                }

                if (0 < nRewardCash)
                {
                    ItemTBLData dataCash = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Cash);
                    if (null != dataCash)
                    {
                        ItemUnitEx itemCash = new ItemUnitEx(dataCash.uID, nRewardCash);
                        if (itemCash.isValid)
                        {
                            rewardInfo.AddRewardItem(itemCash);
                        }
                    }
                }

                // The user's new totals arrive as 64-bit values, always read, after the two reward
                // amounts.
                long nUserGold = reader.ReadInt64();
                long nUserCash = reader.ReadInt64();

                // user gold, cash set
                if (0 < nUserGold)
                {
                    // The server sends absolute totals rather than deltas. A total of zero or less
                    // leaves the stored gold unchanged.
                    userBase.Point_Change(nUserGold);
                }

                if (0 < nUserCash)
                {
                    userBase.Cash_Change(nUserCash);
                }

                // 2.2.2 아이템
                byte countItem = reader.ReadByte();
                // The count is a single byte, so at most 255 entries follow, each made of an item
                // ID and a count (8 bytes).
                for (byte i = 0; i < countItem; ++i)
                {
                    int itemID = reader.ReadInt32();
                    int itemCount = reader.ReadInt32();

                    ItemUnitEx item = new ItemUnitEx(itemID, itemCount);
                    if (item.isValid)
                    {
                        rewardInfo.AddRewardItem(item);
                    }
                }
            }

            // 결과코드
            return new Result((int)result);
        }

        /// <summary>
        /// [N194][응답][주간 랭킹] 보상 리스트
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Result OnRecv_E_HOMERUNMODE_REWARD(PacketRead reader)
        {
            // This event handler neither unlocks a request nor touches the waiting UI; it only
            // rebuilds the weekly reward report.
            Homerun.WeeklyRewardInfo repoort = homerunMgr.GetWeeklyRewardInfo();
            if (null == repoort)
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();
                return new Result((ushort)0, (ushort)2001);
            }

            // 초기화
            repoort.Clear();

            // 1. 주차
            int nWeeklyIndex = reader.ReadInt32();
            // The week index comes first, followed by the player's own point, rank, kind and grade
            // fields.
            repoort.SetRewardWeeklyIndex(nWeeklyIndex);

            // 2. 나의 기록
            int nMyPoint = reader.ReadInt32();
            int nMyRank = reader.ReadInt32();
            int nMyKind = reader.ReadInt32();
            byte grade = reader.ReadByte();

            // The constructor takes rank before point, the reverse of the order they are read in.
            Homerun.RankRecordInfo myRecord = new Homerun.RankRecordInfo(nMyRank, nMyPoint);
            repoort.AddMyRecord(myRecord);

            // 3. 보상(머니)
            int nRewardGold = reader.ReadInt32();
            // The reward gold is stored in the report whether or not it is positive.
            repoort.SetRewardMoney(nRewardGold);

            // changed user gold
            if (0 < nRewardGold)
            {
                // The user's gold total is sent only when reward gold is positive. If nRewardGold
                // is 0, no Int64 is read here and the next byte is taken as the item count.
                userBase.InitPrevExchange();

                long nUserGold = reader.ReadInt64();

                // user gold set
                if (0 < nUserGold)
                {
                    userBase.Point_Change(nUserGold);
                }
            }

            // 4. 보상(아이템)
            byte countItem = reader.ReadByte();
            // Each item entry is two ints. Invalid items are skipped, but their bytes are still
            // consumed.
            for (byte i = 0; i < countItem; ++i)
            {
                int itemID = reader.ReadInt32();
                int itemCount = reader.ReadInt32();

                ItemUnitEx item = new ItemUnitEx(itemID, itemCount);
                if (item.isValid)
                {
                    repoort.AddRewardItemInfo(item);
                }
            }

            // Once the report exists, the result is always OK; no server result byte is read by
            // this handler.
            return Result.OK;
        }

        #endregion [홈런 모드]

        #region [N199][요청] 홈런 플레이 데이터 요청

        /// <summary>
        /// [N199][요청] 홈런 플레이 데이터 요청
        /// </summary>
        /// <param name="point"></param>
        /// <param name="isHomerun"></param>
        /// <param name="combo"></param>
        /// <param name="distance"></param>
        public static Result OnSend_N_HOMERUNMODE_DATA(int point, bool isHomerun, int combo, int distance)
        {
            // Unlike the R requests, this data send takes no lock and shows no waiting UI.
            // Example: point 120, homerun true, combo 3, distance 140 is written as 120, 1, 3,
            // 140.
            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.N_HOMERUNMODE_DATA, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(point);
            // The flag is sent as an int, 1 or 0, not as a bool.
            writer.Serialize(isHomerun ? 1 : 0);
            writer.Serialize(combo);
            writer.Serialize(distance);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }

        #endregion // [N199][요청] 홈런 플레이 데이터 요청

        #region [R127][요청] 아이템 사용

        /// <summary>
        /// [R127][요청] 아이템 사용
        /// </summary>
        public static Result OnSend_R_ITEM_USE(int nItemUniqueID, int nUseCount)
        {
            // The lock stops a second item-use request while one is pending. OnRecv_A_ITEM_USE
            // releases it.
            if (!Packet.Lock(PROTOCOL_TYPE.R_ITEM_USE))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ITEM_USE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(nItemUniqueID);
            writer.Serialize(nUseCount);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        #endregion // [R127][요청] 아이템 사용

        #region [A127][응답] 아이템 사용

        /// <summary>
        /// [A127][응답] 아이템 사용
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="useInfo"></param>
        /// <returns></returns>
        public static Result OnRecv_A_ITEM_USE(PacketRead reader, ref ItemUseInfo useInfo)
        {
            // 잠금 해지
            Packet.Unlock(PROTOCOL_TYPE.R_ITEM_USE);

            // 대기 UI 비활성화
            WaitingUI.Active(false);

            // #1. 요청 사용처리 결과 반환
            byte result = reader.ReadByte();
            // The item ID, remaining count and boost count are read before the result is examined,
            // so they are on the wire for every result.
            int nUseItemUniqueID = reader.ReadInt32();
            int nRemainCount = reader.ReadInt32();
            byte nBoostCount = reader.ReadByte();

            // A boost count of 1 turns the waiting UI back on right after it was hidden above, so
            // it stays visible.
            if (1 == nBoostCount)
            {
                WaitingUI.Active(true);
            }

            switch (result)
            {
                // Results 0 and 3 both apply the inventory change. Any other result is just
                // returned as its code.
                case 0:
                case 3:
                    // 사용한 아이템
                    ItemData useItem = null;
                    // If the item is not found locally, the error code 1001 is returned and
                    // useInfo keeps its previous value.
                    if (false == itemMgr.GetItemByUniqueID(nUseItemUniqueID, out useItem))
                    {
                        Debug.LogErrorFormat("Item unique id({0}) find failed!", nUseItemUniqueID);
                        return new Result((ushort)result, (ushort)1001);
                    }

                    useInfo = new ItemUseInfo();
                    useInfo.useItemID = useItem.nItemID;
                    useInfo.remainCount = nRemainCount;
                    // The used amount is taken from the stack size before ChangeItemCount
                    // overwrites it. Example: stack 10, remaining 7 gives useCount 3. Swapping
                    // these two lines would always yield 0.
                    useInfo.useCount = useItem.nStackCount - nRemainCount;
                    itemMgr.ChangeItemCount(nUseItemUniqueID, nRemainCount);

                    break;
            }

            // 결과코드
            return new Result((int)result);
        }
        #endregion // [A127][응답] 아이템 사용

        #region [R128][요청] 아이템 삭제

        /// <summary>
        /// [R128][요청] 아이템 삭제
        /// </summary>
        /// <param name="nItemUniqueID"></param>
        /// <param name="nDeleteCount"></param>
        /// <returns></returns>
        public static Result OnSend_R_ITEM_DELETE(int nItemUniqueID, int nDeleteCount)
        {
            // Same lock pattern as item use, released in OnRecv_A_ITEM_DELETE.
            if (!Packet.Lock(PROTOCOL_TYPE.R_ITEM_DELETE))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ITEM_DELETE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(nItemUniqueID);
            writer.Serialize(nDeleteCount);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        #endregion // [R128][요청] 아이템 삭제

        #region [A128][응답] 아이템 삭제

        /// <summary>
        /// [A128][응답] 아이템 삭제
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="useInfo"></param>
        /// <returns></returns>
        public static Result OnRecv_A_ITEM_DELETE(PacketRead reader, ref ItemUseInfo useInfo)
        {
            // 잠금 해지
            Packet.Unlock(PROTOCOL_TYPE.R_ITEM_DELETE);

            // 대기 UI 비활성화
            WaitingUI.Active(false);

            // #1. 요청 사용처리 결과 반환
            byte result = reader.ReadByte();

            // 성공시에만 이후 데이터 적용
            if (0 == result)
            {
                // These fields exist only on success, so they are read inside the result check.
                int nDeleteItemUniqueID = reader.ReadInt32();
                int nDeleteCount = reader.ReadInt32();
                int nRemainCount = reader.ReadInt32();

                // 삭제한 아이템
                ItemData deleteItem = null;
                if (false == itemMgr.GetItemByUniqueID(nDeleteItemUniqueID, out deleteItem))
                {
                    Debug.LogErrorFormat("Item unique id({0}) find failed!", nDeleteItemUniqueID);
                    return new Result((ushort)result, (ushort)1001);
                }

                useInfo = new ItemUseInfo();
                useInfo.useItemID = deleteItem.nItemID;
                // Unlike item use, the deleted count comes straight from the server instead of
                // being derived from the stack size.
                useInfo.useCount = nDeleteCount;
                useInfo.remainCount = nRemainCount;
                itemMgr.ChangeItemCount(nDeleteItemUniqueID, nRemainCount);
            }

            // 결과코드
            return new Result((int)result);
        }
        #endregion // [A128][응답] 아이템 삭제

        #region [E132][응답] 카드 열기

        /// <summary>
        /// [E132][응답] 카드 열기
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_E_CARD_OPEN(PacketRead reader, out CardOpenInfo openInfo)
        {
            // 대기 UI 비활성화
            WaitingUI.Active(false);

            // The out parameter is assigned first so every path hands back an object. This event
            // has no lock to release.
            openInfo = new CardOpenInfo(10);

            # region [Process] 아이템 보상 Recv

            // 열은 아이템 ID
			openInfo.openItemID = reader.ReadInt32();
			// Each card record is int, int, byte, byte, int, long, byte: 23 bytes in total. All of
			// them are read even when BuildCard returns null.
			byte cnt2 = reader.ReadByte();
			for(int j = 0; j < cnt2; ++j)
			{
                // 선수 인벤번호
                int nInvenNum = reader.ReadInt32();

                // 선수 ID
                int nPlayerID = reader.ReadInt32();

                // 선수 성장도
                int nKind = reader.ReadByte();

                // 선수 Remain
                int nRemainRecharge = reader.ReadByte();

                // 선수 스킬 고유번호
                int nSkillUID = reader.ReadInt32();

                // 선수 가격
                long nPrice = reader.ReadInt64();

                // 최초 선수 상태
                byte rentalState = reader.ReadByte();
                
                // The growth kind is read as a byte and widened to int for BuildCard.
                PlayerBase obtain = cardMgr.BuildCard(nInvenNum, nPlayerID, nKind);
                if (null != obtain)
                {
                    // A new card starts with zero training EXP and points and unlocked, and takes
                    // the recharge count, rental state, skill UID and price from the packet.
                    obtain.trainingEXP = 0;
                    obtain.trainingPoint = 0;
                    obtain.remainRecharter = nRemainRecharge;
                    obtain.SetRentalState(rentalState);

                    obtain.isLock = false;
                    obtain.skillUID = nSkillUID;
                    obtain.price = nPrice;

                    openInfo.obtainCards.Add(obtain);

                    // 컬렉션
                    collectionMgr.CheckingCard(obtain);
                }
            }
            #endregion // [Process] 아이템 보상 Recv

            // Success depends on openInfo.isValid, and 1001 reports an invalid result.
            return openInfo.isValid ? Result.OK : new Result((ushort)0, (ushort)1001);
        }

        #endregion // [E132][응답] 카드 열기


        #region [E133][응답] 패키지 열기

        /// <summary>
        /// [E133][응답] 패키지 열기
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_E_PACKAGE_OPEN(PacketRead reader, out ItemOpenInfo openInfo)
        {
            // 대기 UI 비활성화
            WaitingUI.Active(false);

            // The package type is the first field, but it is stored only at the end, after the
            // rest has been read.
            openInfo = new ItemOpenInfo(8);
            byte packageType = reader.ReadByte();

            #region [Process] 아이템 보상 Recv
			
			// Three lists follow in a fixed order: display items, inventory additions, and
			// equipment.
			byte cnt2 = reader.ReadByte();

            for (int j = 0; j < cnt2; ++j)
			{
                // 아이템 ID
                int nObtainItemID = reader.ReadInt32();
                // 아이템 count
                int nObtainCount = reader.ReadInt32();

                ItemUnitEx obtainItem = new ItemUnitEx(nObtainItemID, nObtainCount);
                if (obtainItem.isValid)
                {
                    openInfo.obtainItems.Add(obtainItem);
                }
            }

			// This second list updates the inventory directly and does not add to
			// openInfo.obtainItems.
			cnt2 = reader.ReadByte();
			for(int j = 0; j < cnt2; ++j)
			{
				int invenid = reader.ReadInt32(); 
				int itemid = reader.ReadInt32(); 
				int count = reader.ReadInt32();

                ItemUnitEx obtainItem = new ItemUnitEx(itemid, count);
                if (obtainItem.isValid)
                {
                    // 인벤 갱신
                    itemMgr.AddItem(invenid, itemid, count, false/*bUsingNotice*/, 0, 0);
                }
            }

			// Each equipment record is three ints and a byte (13 bytes). The record is added to
			// EquipManager as it is read.
			cnt2 = reader.ReadByte();
			for(int j = 0; j < cnt2; ++j)
			{
				int nInvenNum = reader.ReadInt32(); 
                int nEquipType = reader.ReadInt32(); 
                int nItemID = reader.ReadInt32();
                byte nEquipIndex = reader.ReadByte();
                
                EquipBase obtainEquip = new EquipBase(nInvenNum, nEquipType, nItemID, nEquipIndex);

                // 장비 추가
                Singleton<EquipManager>.Inst.AddEquip(obtainEquip);
			}

			int temp1 = reader.ReadInt32();
			int temp2 = reader.ReadInt32();
			int temp3 = reader.ReadInt32(); 
			
            // The remaining balances are stored for display only; this handler does not write them
            // to userBase.
            openInfo.remainPoint = reader.ReadInt64();
            openInfo.remainCash = reader.ReadInt64();
            openInfo.remainMileage = reader.ReadInt64();

            // 패키지 ID
            openInfo.openItemID = reader.ReadInt32();
            openInfo.packageType = packageType;

            #endregion // [Process] 아이템 보상 Recv

            return openInfo.isValid ? Result.OK : new Result((ushort)0, (ushort)1001);
        }

        #endregion // [E133][응답] 패키지 열기

        #region [E134][응답] 돈꾸러미 열기

        /// <summary>
        /// [E134][응답] 돈꾸러미 열기
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_E_MONEYPACK_OPEN(PacketRead reader, out ItemOpenInfo openInfo)
        {
            // 대기 UI 비활성화
            WaitingUI.Active(false);

            // The money-pack result holds at most one obtained entry, the gold.
            openInfo = new ItemOpenInfo(1);

            #region [Process] 아이템 보상 Recv

            // 돈 얻은 금액
			int gold = reader.ReadInt32();
			// Wire order is gold amount (int), remaining points (long), then the opened item ID
			// (int). The gold item is built only after all three are read.
			openInfo.remainPoint = reader.ReadInt64();

            
            // 열은 아이템 ID
            openInfo.openItemID = reader.ReadInt32();

			if(0 < gold)
			{
                ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
                if (null != data)
                {
                    openInfo.obtainItems.Add(new ItemUnitEx(data.uID, gold));
                }
			}
            #endregion // [Process] 아이템 보상 Recv

            return openInfo.isValid ? Result.OK : new Result((ushort)0, (ushort)1001);
        }

        #endregion // [E134][응답] 돈꾸러미 열기

        #region [E135][응답] 선수조각함 열기

        /// <summary>
        /// [E135][응답] 선수조각함 열기
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_E_PIECEBOX_OPEN(PacketRead reader, out ItemOpenInfo openInfo)
        {
            // 대기 UI 비활성화
            WaitingUI.Active(false);

            // The opened item ID comes first here, ahead of the piece list.
            openInfo = new ItemOpenInfo(8);

            #region [Process] 아이템 보상 Recv

			// 열은 아이템 ID
            openInfo.openItemID = reader.ReadInt32();

			// Each entry is a player ID and a 16-bit frame count.
			byte cnt2 = reader.ReadByte();
			for(int j = 0; j < cnt2; ++j)
			{
				int playerId = reader.ReadInt32(); 
				ushort frame = reader.ReadUInt16();

                PlayerData data = PlayerTBL.GetData(playerId);
                if (null != data)
                {
                    // A piece item ID of zero or less for the player's kind adds nothing.
                    int nPieceItemID = PlayerDefineKindTBL.GetPieceItemID(data.kind);
                    if (0 < nPieceItemID)
                    {
                        // One entry is added per frame; for example, frame 3 adds three entries.
                        for (int k = 0; k < frame; ++k)
                        {
                            ItemUnitEx obtainItem = new ItemUnitEx(nPieceItemID, playerId);
                            if (obtainItem.isValid)
                            {
                                openInfo.obtainItems.Add(obtainItem);
                            }
                        }
                    }
                }
			}

			// Gold and the remaining points follow the piece list. Gold is shown as a GameMoney
			// item only when positive.
			int nGold = reader.ReadInt32();
			openInfo.remainPoint = reader.ReadInt64();
			if(0 < nGold)
			{
                ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
                if (null != data)
                {
                    openInfo.obtainItems.Add(new ItemUnitEx(data.uID, nGold));
                }
            }

            #endregion // [Process] 아이템 보상 Recv

            return openInfo.isValid ? Result.OK : new Result((ushort)0, (ushort)1001);
        }

        #endregion // [E135][응답] 선수조각함 열기

        #region [R160][요청] 코스튬 변경 요청

        /// <summary>
        /// [R160][요청] 코스튬 변경 요청
        /// </summary>
        public static Result OnSend_R_TEAM_CHANGE(byte SelectTeamNo, int itemInvenUID)
        {
            // Locks R_TEAM_CHANGE until OnRecv_A_TEAM_CHANGE unlocks it.
            if (!Packet.Lock(PROTOCOL_TYPE.R_TEAM_CHANGE))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAM_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(SelectTeamNo);
            writer.Serialize(itemInvenUID);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        #endregion // [R160][요청] 코스튬 변경 요청

        #region [A160][응답] 코스튬 변경 요청

        /// <summary>
        /// [A160][응답] 코스튬 변경 요청
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="OldTeam"></param>
        /// <returns></returns>
        public static Result OnRecv_A_TEAM_CHANGE(PacketRead reader, out int OldTeam)
        {
            // 잠금 해지
            Packet.Unlock(PROTOCOL_TYPE.R_TEAM_CHANGE);

            // 대기 UI 비활성화
            WaitingUI.Active(false);

            // OldTeam stays 0 when the change fails.
            OldTeam = 0;

            // #1. 코스튬 변경 요청 결과 반환
            byte result = reader.ReadByte();

            if (0 == result)
            {
                byte selectTeamNo = reader.ReadByte();
                int itemUniqueID = reader.ReadInt32();
                int remainCount = reader.ReadInt32();

                // The previous team number is captured before being overwritten, so the caller can
                // compare the old and new teams.
                OldTeam = userBase.TeamNo;
                userBase.TeamNo = selectTeamNo;
                userBase.InitPrevExchange();

                // The costume item's stack is set to the remaining count the server reports.
                itemMgr.ChangeItemCount(itemUniqueID, remainCount);
            }

            // 결과코드
            return new Result((int)result);
        }

        #endregion // [A160][응답] 코스튬 변경 요청

        #region [아이템 교환소]

        #region [R304][요청] 아이템 교환 인포

        /// <summary>
        /// [R304][요청] 아이템 교환 인포
        /// </summary>
        /// <returns></returns>
        public static Result OnSend_R_ITEM_EXCHANGE_INFO()
        {
            // A request with an empty body; only the protocol type is sent.
            if (!Packet.Lock(PROTOCOL_TYPE.R_ITEM_EXCHANGE_INFO))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ITEM_EXCHANGE_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        #endregion // [R304][요청] 아이템 교환 인포

        #region [A304][응답] 아이템 교환 인포

        /// <summary>
        /// [A304][응답] 아이템 교환 인포
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Result OnRecv_A_ITEM_EXCHANGE_INFO(PacketRead reader)
        {
            // 잠금 해지
            Packet.Unlock(PROTOCOL_TYPE.R_ITEM_EXCHANGE_INFO);

            // 대기 UI 비활성화
            WaitingUI.Active(false);

            // A fresh ExchangeInfo is built on each reply and handed to ItemExchangeManager.Apply.
            ExchangeInfo exchangeinfo = new ExchangeInfo();

            // Each listing entry is an int UID and a 16-bit count.
            int useItemCount = reader.ReadByte();
            for (int i = 0; i < useItemCount; i++)
            { 
                //교환 매물 리스트
                 ExchangeItemInfo info = new ExchangeItemInfo();
                info.nExchangeUID = reader.ReadInt32();
                info.nCount = reader.ReadInt16();
                exchangeinfo.Itemlist.Add(info);
            }

            // The event block list follows the listing list.
            int useEventCount = reader.ReadByte();
            //교환 EVENT블럭 시간 리스트
            for (int i = 0; i < useEventCount; i++)
            {
                ExchangeEventItemInfo info = new ExchangeEventItemInfo();
                info.nSeq = reader.ReadInt32();
                info.nRemainSecond = reader.ReadInt32();
                info.nRewardItem = reader.ReadInt32();
                info.nMaxCount = reader.ReadInt16();
                info.nCost = reader.ReadInt32();
                info.nCount = reader.ReadInt16();

                // Every event has exactly four material slots of ID and count, so each event
                // record is 4+4+4+2+4+2+32 = 52 bytes.
                for (int j = 0; j < 4; j++)
                {
                    info.nMatItemUID[j] = reader.ReadInt32();
                    info.nMatItemCount[j] = reader.ReadInt32();
                }

                exchangeinfo.eventItemlist.Add(info);
            }

            // Apply receives the complete list only after both sections are parsed.
            Singleton<ItemExchangeManager>.Inst.Apply(exchangeinfo);

            return Result.OK;
        }
        #endregion // [A304][응답] 아이템 교환 인포

        #region [R302][요청] 아이템 교환 요청

        /// <summary>
        /// [R302][요청] 아이템 교환 요청
        /// </summary>
        public static Result OnSend_R_ITEM_EXCHANGE(byte isevnnt, int exchangeUID, int count, int[] invenid)
        {
            // Locks R_ITEM_EXCHANGE until OnRecv_A_ITEM_EXCHANGE unlocks it.
            if (!Packet.Lock(PROTOCOL_TYPE.R_ITEM_EXCHANGE))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ITEM_EXCHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The count is sent as a 16-bit value, matching the Int16 the server echoes back.
            writer.Serialize(isevnnt);
            writer.Serialize(exchangeUID);
            writer.Serialize((short)count);

            // Zero entries in invenid count as empty slots. The first pass counts the filled ones,
            // the second writes them. Example: {5, 0, 9, 0} sends count 2, then 5 and 9.
            int arrCount = 0;
            for (int i = 0; i < invenid.Length; i++)
            {
                if (invenid[i] == 0)
                    continue;
                arrCount++;
            }

            // The filled-slot count goes out as one byte ahead of the IDs.
            writer.Serialize((byte)arrCount);
            for (int i = 0; i < invenid.Length; i++)
            {
                if (invenid[i] == 0)
                    continue;

                writer.Serialize(invenid[i]);
            }
            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        #endregion // [R302][요청] 아이템 교환 요청

        #region [A302][응답] 아이템 교환 요청

        /// <summary>
        /// [A302][응답] 아이템 교환 요청
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="exchangeinfo"></param>
        /// <returns></returns>
        public static Result OnRecv_A_ITEM_EXCHANGE(PacketRead reader, out ExchangeResultInfo exchangeinfo)
        {
            // 잠금 해지
            Packet.Unlock(PROTOCOL_TYPE.R_ITEM_EXCHANGE);
            // 대기 UI 비활성화
            WaitingUI.Active(false);

            // Assigned before the result is read, so the out value exists even on failure.
            exchangeinfo = new ExchangeResultInfo();

            byte result = reader.ReadByte();

            if (0 == result)
            {
                exchangeinfo.nExchangeUID = reader.ReadInt32();
                exchangeinfo.nExchangeCount = reader.ReadInt16();
                exchangeinfo.nRewardItemUID = reader.ReadInt32();
                exchangeinfo.nRemainGold = reader.ReadInt64();

                // Each material entry is three ints: UID, count and inventory ID.
                byte count = reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    exchangeinfo.nMatItemUID[i] = reader.ReadInt32();
                    exchangeinfo.nMatItemCount[i] = reader.ReadInt32();
                    exchangeinfo.nMatItemInvenID[i] = reader.ReadInt32();
                }
                //결과 처리
                userBase.InitPrevExchange();
                // Gold is set to the server's remaining total, not adjusted by a difference.
                userBase.Point_Change(exchangeinfo.nRemainGold);

                // Each material's count is consumed from the inventory slot named by its inventory
                // ID.
                for (int i = 0; i < count; i++)
                    itemMgr.UseItem(exchangeinfo.nMatItemInvenID[i], exchangeinfo.nMatItemCount[i]);

                // The exchange manager is refreshed last, after gold and inventory reflect the
                // trade.
                Singleton<ItemExchangeManager>.Inst.Refresh(exchangeinfo);
            }
            // 결과코드
            return new Result((int)result);
        }
        #endregion // [A302][응답] 아이템 교환 요청

        #endregion //[아이템 교환소]

        #region 우편함
        #region [R170][요청] 우편 목록 요청
        /// <summary>
        /// [R170][요청] 우편 목록 요청
        /// </summary>
        public static Result OnSend_R_MAIL_LIST(int page)
        {
            // Locks R_MAIL_LIST until OnRecv_A_MAIL_LIST unlocks it.
            if (!Packet.Lock(PROTOCOL_TYPE.R_MAIL_LIST))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_MAIL_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
            // The page number is sent as one byte.
            writer.Serialize((byte)page);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        #endregion // [R170][요청] 우편 목록 요청

        #region [A170][응답] 우편 목록 요청

        /// <summary>
        /// [A170][응답] 우편 목록 요청
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="recvInfo"></param>
        /// <returns></returns>
        public static Result OnRecv_A_MAIL_LIST(PacketRead reader, out MailRecvInfo recvInfo)
        {
            // 잠금 해지
            Packet.Unlock(PROTOCOL_TYPE.R_MAIL_LIST);

            // 대기 UI 비활성화
            WaitingUI.Active(false);

            // 결과코드
            byte result = reader.ReadByte();

            // 전체 수
            int totalCount = reader.ReadInt32();

            // 받은 우편목록
            byte countS = reader.ReadByte();

            // The mail list is parsed whatever the result byte holds. totalCount is the full
            // mailbox size, and countS is how many mails this page carries.
            recvInfo = new MailRecvInfo(totalCount, countS);

            for (byte i = 0; i < countS; ++i)
            {
                MailData data = new MailData();
                // Each mail record is four ints, a byte and an Int16 (19 bytes).
                data.nMailUID = reader.ReadInt32();

                data.nMailType = reader.ReadInt32();
                data.nItemUID = reader.ReadInt32();  // 받을 아이템의 ID
                data.nItemCount = reader.ReadInt32();  // 받을 아이템의 수
                
                // 우편 보관 조건
                data.btConditionValue = reader.ReadByte();

                // 남은 시간
                data.wRemainHour = reader.ReadInt16();

                // 편지
                recvInfo.Add(data);
            }

            // # SpecialEvent
			int playerPieceEventChecker = reader.ReadInt32();
			// A positive value replaces any existing PlayerPiece event with a new one. Zero or
			// less leaves the current event untouched.
			if(playerPieceEventChecker > 0)
			{
				SpecialEvent evt = new SpecialEvent(DynamicEvent.Type.PlayerPiece, playerPieceEventChecker);
                // 기존 꺼 지우고
				if(dyncEventMgr.GetEventData(DynamicEvent.Type.PlayerPiece) != null)
				{
					dyncEventMgr.RemoveEventData(DynamicEvent.Type.PlayerPiece);
				}
                // 새로 꺼 추가				
                dyncEventMgr.AddEvent(evt.type, evt);
			}
      
            return Result.OK;
        }

        #endregion // [A170][응답] 우편 목록 요청

        #region [R171][요청] 우편 삭제 요청

        /// <summary>
        /// [R171][요청] 우편 삭제 요청
        /// </summary>
        public static Result OnSend_R_MAIL_DELETE(int mailUID)
        {
            // Locks R_MAIL_DELETE until OnRecv_A_MAIL_DELETE unlocks it.
            if (!Packet.Lock(PROTOCOL_TYPE.R_MAIL_DELETE))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_MAIL_DELETE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(mailUID);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        #endregion // [R171][요청] 우편 삭제 요청

        #region [A171][응답] 우편 삭제 요청

        /// <summary>
        /// [A171][응답] 우편 삭제 요청
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="mailUID"></param>
        /// <returns></returns>
        public static Result OnRecv_A_MAIL_DELETE(PacketRead reader, ref int mailUID)
        {
            // 잠금 해지
            Packet.Unlock(PROTOCOL_TYPE.R_MAIL_DELETE);

            // 대기 UI 비활성화
            WaitingUI.Active(false);

            // #1. 요청 우편 삭제 처리 결과 반환
            byte result = reader.ReadByte();

            // mailUID is overwritten only on success; otherwise it keeps the caller's value.
            if (0 == result)
            {
                mailUID = reader.ReadInt32();
            }

            // 결과코드
            return new Result((int)result);
        }

        #endregion // [A171][응답] 우편 삭제 요청

        #region [R172][요청] 우편 아이템 수령 요청

        /// <summary>
        /// [R172][요청] 우편 아이템 수령 요청
        /// </summary>
        public static Result OnSend_R_MAIL_RECV(List<MailData> lstMail)
        {
            // Locks R_MAIL_RECV until OnRecv_A_MAIL_RECV unlocks it.
            if (!Packet.Lock(PROTOCOL_TYPE.R_MAIL_RECV))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_MAIL_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);

            // The mail count is written as one byte. Each mail's fields go out as type, item ID,
            // item count, mail UID, condition, which differs from the order the list reply reads
            // them.
            writer.Serialize((byte)lstMail.Count);
            for (int i = 0; i < lstMail.Count; ++i)
            {
                MailData data = lstMail[i];

                writer.Serialize(data.nMailType);
                writer.Serialize(data.nItemUID);
                writer.Serialize(data.nItemCount);
                writer.Serialize(data.nMailUID);
                writer.Serialize(data.btConditionValue);
            }

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        #endregion // [R172][요청] 우편 아이템 수령 요청

        #region [A172][응답] 우편 아이템 수령 요청

        /// <summary>
        /// [A172][응답] 우편 아이템 수령 요청
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="openInfo"></param>
        /// <returns></returns>
        public static Result OnRecv_A_MAIL_RECV(PacketRead reader, ref MailOpenInfo openInfo)
        {
            // 잠금 해지
            Packet.Unlock(PROTOCOL_TYPE.R_MAIL_RECV);

            // 대기 UI 비활성화
            WaitingUI.Active(false);

            // #1. 수령 처리 결과 반환
            byte result = reader.ReadByte();

            // openInfo is replaced only on success. The five readers below must run in this order
            // because they share one reader.
            if (0 == result)
            {
                openInfo = new MailOpenInfo();

                //#1. 보상된 재화(돈, 캐시, 마일리지) 정보
                OnRead_A_MAIL_RECV_MONEY(reader, openInfo);

                //#2. 수령한 우편 정보
                OnRead_A_MAIL_RECV_UIDs(reader, openInfo);

                //#3. 보상된 아이템 정보
                OnRead_A_MAIL_RECV_ITEMs(reader, openInfo);

                //#4. 보상된 선수 정보
                OnRead_A_MAIL_RECV_PLAYERs(reader, openInfo);

                //#5. 보상된 장비 정보
                OnRead_A_MAIL_RECV_EQUIPs(reader, openInfo);
            }

            return new Result((int)result);
        }

        /// <summary>
        /// Reads obtained and remaining money, applies the balances to userBase, and records both
        /// for display.
        /// </summary>
        private static void OnRead_A_MAIL_RECV_MONEY(PacketRead reader, MailOpenInfo openInfo)
        {
            // The obtained amounts come as three Int32 values, followed by the remaining totals as
            // three Int64 values.
            int nGold = reader.ReadInt32();
            int nCash = reader.ReadInt32();
            int nMileage = reader.ReadInt32();

            long remainGold = reader.ReadInt64();
            long remainCash = reader.ReadInt64();
            long remainMileage = reader.ReadInt64();

            // All three balances are set to the reported totals unconditionally, unlike the
            // homerun handler, which skips values of zero or less.
            userBase.InitPrevExchange();
            userBase.Point_Change(remainGold);
            userBase.Cash_Change(remainCash);
            userBase.Mileage_Change(remainMileage);

            // Obtained and remaining amounts are both stored so the UI can show what was gained
            // and what is left.
            openInfo.SetObtainMoney(nGold, nCash, nMileage);
            openInfo.SetRamainMoney(remainGold, remainCash, remainMileage);

            // changed
            if (0 < nGold)
            {
                // 획득 머니
                ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
                if (null != data)
                {
                    openInfo.AddObtainItem(data.uID, nGold);
                }
            }

            if (0 < nCash)
            {
                // 획득 머니
                ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Cash);
                if (null != data)
                {
                    openInfo.AddObtainItem(data.uID, nCash);
                }
            }

            if (0 < nMileage)
            {
                ItemTBLData data = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.Mileage);
                if (null != data)
                {
                    openInfo.AddObtainItem(data.uID, nMileage);
                }
            }
        }

        private static void OnRead_A_MAIL_RECV_UIDs(PacketRead reader, MailOpenInfo openInfo)
        {
            // Each entry is a mail UID, item ID, player ID and a level byte (13 bytes).
            int cnt = reader.ReadByte();

            for (int i = 0; i < cnt; ++i)
            {
                // Every opened mail UID is recorded, whether or not its item data is found.
                openInfo.AddOpenMailUID(reader.ReadInt32());

                //UI에 출력될 보상에 대해 저장(전쪽 코드 에서 쓰던 별도의 클레스를 사용안함. 이유는 결국 같은데, 중간에 변환해줄 필요가 있어 보임)
                int itemID = reader.ReadInt32();
                int playerID = reader.ReadInt32();
                int playerLv = reader.ReadByte();

                ItemTBLData data = Manage.Utility.GetItemData(itemID);

                if (null != data)
                {
                    // A UserPack item builds a fresh display card from the player ID and level.
                    // Any other category goes into the display item list.
                    if (data.effectCategory == ITEM_EFFECT_CATEGORY.UserPack)
                    {
                        PlayerData obtainData = PlayerTBL.GetData(playerID);

                        if (null != obtainData)
                        {
                            // 영입 후 출력 갱신 용에 라벨링 - seperation
                            PlayerBase obtain = PlayerFactory.BuildNewCard(playerID, playerLv, 0);
                            // A display card starts with zero training values and unlocked.
                            if (null != obtain)
                            {
                                obtain.trainingEXP = 0;
                                obtain.trainingPoint = 0;
                                obtain.isLock = false;

                                openInfo.ShowobtainPlayers.Add(obtain);
                            }
                        }
                    }
                    else
                    {
                        openInfo.ShowobtainItems.Add(new ItemUnitEx(itemID, playerID));
                    }
                }


            }
        }

        /// <summary>
        /// Adds mailed items to the inventory, counts how many take inventory slots, and raises the
        /// inventory notice mark when any of them warrant it.
        /// </summary>
        private static void OnRead_A_MAIL_RECV_ITEMs(PacketRead reader, MailOpenInfo openInfo)
        {
            int nCountInven = 0;
            int nCountInvenNotice = 0;
            bool isUpdateAbility = false;

            int cnt = reader.ReadByte();

            for (int i = 0; i < cnt; ++i)
            {
                int uniqID = reader.ReadInt32();
                int itemID = reader.ReadInt32();
                int count = reader.ReadInt32();
                // A tranType of 0 marks an ordinary item. Any other value treats count as a number
                // of days until an expiry time.
                byte tranType = reader.ReadByte();

                if (tranType == 0)
                {
                    // 아이템 우편 트랜잭션
                    ItemTBLData data = Manage.Utility.GetItemData(itemID);

                    // An ordinary item is added only when its table data exists and its unique ID
                    // is positive.
                    if (null != data && 0 < uniqID)
                    {
                        if (data.effectCategory != ITEM_EFFECT_CATEGORY.Uniform)
                        {
                            nCountInven += 1;
                        }
                        else
                        {
                            isUpdateAbility = true;
                        }

                        // Items are added without a notice; the notice is handled by the mark at
                        // the end instead.
                        itemMgr.AddItem(uniqID, itemID, count, false, 0, 0);
                        // Categories listed in IsCancelInvenNotice do not count toward the notice
                        // mark.
                        if (false == GProtocol.IsCancelInvenNotice(data))
                        {
                            nCountInvenNotice += 1;
                        }
                    }
                }
                else
                {
                    // 창고먼지
                    TimeSpan addtime = new TimeSpan(count, 0, 0, 0);
                    // Example: a count of 7 gives an expiry of now plus seven days.
                    DateTime dust_time = DateTime.Now + addtime;

                    // The expiry is passed as an OLE Automation date, which counts days since 30
                    // December 1899, with the fraction of the day dropped by the int cast. The
                    // stack is always 1.
                    itemMgr.AddItem(uniqID, itemID, 1, false, (int)dust_time.ToOADate(), 0);

                    ItemTBLData data = Manage.Utility.GetItemData(itemID);
                    if (null != data && data.effectCategory != ITEM_EFFECT_CATEGORY.Uniform)
                    {
                        nCountInven += 1;
                    }
                    else
                    {
                        isUpdateAbility = true;
                    }

                    if (false == GProtocol.IsCancelInvenNotice(data))
                    {
                        nCountInvenNotice += 1;
                    }
                }

                // Every entry, of either kind, is also recorded in openInfo with its ID and count.
                openInfo.AddObtainItem(itemID, count);
            }

            // open info 슬롯수 저장
            openInfo.SetInvenItemCount(nCountInven);

            // # notice of un reading item
            if (0 < nCountInvenNotice)
            {
                // One mark covers all items, raised once if at least one item needs a notice.
                Manage.Utility.CheckNoticeMark_Inventory(true);
            }
        }

        private static void OnRead_A_MAIL_RECV_PLAYERs(PacketRead reader, MailOpenInfo openInfo)
        {
            // Player records use the same 23-byte layout as the card-open event.
            int cnt = reader.ReadByte();

            for (int j = 0; j < cnt; ++j)
            {
                // 선수 인벤번호
                int nInvenNum = reader.ReadInt32();

                // 선수 ID
                int nPlayerID = reader.ReadInt32();

                // 선수 성장도
                int nKind = reader.ReadByte();

                // 선수 Remain
                int nRemainRech = reader.ReadByte();

                // 선수 스킬 고유번호
                int nSkillUID = reader.ReadInt32();

                // 선수 가격
                long nPrice = reader.ReadInt64();

                // 최초 선수 상태
                byte rentalState = reader.ReadByte();

                // Cards that fail to build are skipped, but their fields have already been
                // consumed.
                PlayerBase cards = cardMgr.BuildCard(nInvenNum, nPlayerID, nKind);
                if (null != cards)
                {
                    cards.trainingEXP = 0;
                    cards.trainingPoint = 0;
                    cards.remainRecharter = nRemainRech;
                    cards.SetRentalState(rentalState);

                    cards.isLock = false;
                    cards.skillUID = nSkillUID;
                    cards.price = nPrice;

                    openInfo.AddObtainPlayer(cards);

                    // 컬렉션
                    collectionMgr.CheckingCard(cards);
                }
            }

            // The enchant notice is checked once when at least one player record arrived, even if
            // no card was built.
            if (0 < cnt)
            {
                // # notice of un reading item
                Manage.Utility.CheckNoticeMark_Enchant();
            }
        }

        private static void OnRead_A_MAIL_RECV_EQUIPs(PacketRead reader, MailOpenInfo openInfo)
        {
            // Equipment records are three ints and a byte, the same layout as in the package-open
            // event.
            int cnt = reader.ReadByte();

            for (int j = 0; j < cnt; ++j)
            {
                int nInvenNum = reader.ReadInt32();
                int nEquipType = reader.ReadInt32();
                int nItemID = reader.ReadInt32();
                byte nEquipIndex = reader.ReadByte();

                // Each equipment is registered with EquipManager and also recorded for display.
                EquipBase obtainEquip = new EquipBase(nInvenNum, nEquipType, nItemID, nEquipIndex);
                if (null != obtainEquip)
                {
                    Singleton<EquipManager>.Inst.AddEquip(obtainEquip);
                    openInfo.AddObtainEquip(obtainEquip);
                }
            }
        }
        #endregion // [A172][응답] 우편 아이템 수령 요청

        /// <summary>
        /// Returns true for currency, pack, uniform, equipment and ticket categories, which get no
        /// inventory notice. Null data and every other category return false.
        /// </summary>
        public static bool IsCancelInvenNotice(ItemTBLData data)
        {
            if (null == data)
            {
                return false;
            }

            switch (data.effectCategory)
            {
                case ITEM_EFFECT_CATEGORY.GameMoney:
                case ITEM_EFFECT_CATEGORY.Cash:
                case ITEM_EFFECT_CATEGORY.Mileage:
                case ITEM_EFFECT_CATEGORY.UserPack:
                case ITEM_EFFECT_CATEGORY.Uniform:
                case ITEM_EFFECT_CATEGORY.PlayerEquip:
                case ITEM_EFFECT_CATEGORY.VersusTicket:
                case ITEM_EFFECT_CATEGORY.HomerunTicket:
                    return true;

                default:
                    return false;
            }
        }
        #region [E101][응답] 강제 통지

        /// <summary>
        /// [E101][응답] 강제 통지
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_E_NOTICE(PacketRead reader)
        {
            // The notice text is stored as a forced broadcast, flagged true.
            string strMsg = reader.ReadString();

            // notice 통지 보관
            broadCastMgr.AddBroadCast(strMsg, true);

            // 처리
            return Result.OK;
        }

        #endregion // [E101][응답] 강제 통지
        #endregion // 우편함
        #region [E102][응답] 방송 메시지

        /// <summary>
        /// [E102][응답] 방송 메시지
        /// </summary>
        /// <returns></returns>
        public static Result OnRecv_E_BROADCAST_MESSAGE(PacketRead reader)
        {
            // CommonBroadCastTBL:BroadCastCode
            byte nMsgFormatIndex = reader.ReadByte();
            // Every field is read before the lookups, so an early return still leaves the whole
            // packet consumed.
            string strUserNickName = reader.ReadString();
            int playerID = reader.ReadInt32();
            byte resultCode = reader.ReadByte();
            long param = reader.ReadInt64();

            // The format's placeholders 0 to 5 receive the nickname, kind name, year text, player
            // name, result code and money text.
            string strMsgFormat = CommonBroadCastTBL.GetMsgFormat(nMsgFormatIndex);
            // A missing format returns 1001 and an unknown player returns 1002; in both cases no
            // broadcast is added.
            if (string.IsNullOrEmpty(strMsgFormat))
            {
                return new Result((ushort)0, (ushort)1001);
            } 

            PlayerData data = PlayerTBL.GetData(playerID);
            if (null == data)
            {
                return new Result((ushort)0, (ushort)1002);
            }

            // 선수
            string strMsg = string.Format(strMsgFormat, strUserNickName, Manage.Utility.GetKindNameKor(data.kind),
                Manage.Utility.GetPlayerSubYear(data.year), data.name, resultCode, Manage.Utility.GetMoneyText(param));
            // Ordinary broadcasts are flagged false, unlike the forced notice above.
            broadCastMgr.AddBroadCast(strMsg, false);

            // 처리
            return Result.OK;
        }

        #endregion // [E102][응답] 방송 메시지

        #region [R308][요청] 스페셜 이벤트 조각 리스트

        /// <summary>
        /// [R308][요청] 스페셜 이벤트 조각 리스트
        /// </summary>
        public static Result OnSend_R_PIECE_INFO()
        {
            // A request with an empty body, locked until OnRecv_A_PIECE_INFO unlocks it.
            if (!Packet.Lock(PROTOCOL_TYPE.R_PIECE_INFO))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_PIECE_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        #endregion // [R308][요청] 스페셜 이벤트 조각 리스트

        #region [A308][응답] 스페셜 이벤트 조각 리스트

        /// <summary>
        /// [A308][응답] 스페셜 이벤트 조각 리스트
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Result OnRecv_A_PIECE_INFO(PacketRead reader)
        {
            // 잠금 해지
            Packet.Unlock(PROTOCOL_TYPE.R_PIECE_INFO);

            // 대기 UI 비활성화
            WaitingUI.Active(false);

            // #1. 요청 조각 리스트 처리 결과 반환
            byte result = reader.ReadByte();

            // 성공시에만 이후 데이터 적용
            if (0 == result)
            {
                // The event header holds the target player, event name, current and target piece
                // counts, and the enamel reward.
                int playerID = reader.ReadInt32();
                string strEventName = reader.ReadString();
                ushort nCurrentPiece = reader.ReadUInt16();
                ushort nTargetPiece = reader.ReadUInt16();
                ushort nRewardEnamel = reader.ReadUInt16();


                PlayerPiece.PlayerPieceData data = new PlayerPiece.PlayerPieceData(playerID, strEventName, nCurrentPiece, nTargetPiece, nRewardEnamel);
    
                // Each slot record is byte, int, byte, long, ushort, int, ushort, byte (23 bytes).
                byte nCount = reader.ReadByte();
                for (byte i = 0; i < nCount; ++i)
                {
                    byte nSlotNo = reader.ReadByte();
                    int playerID_ = reader.ReadInt32();
                    byte nIsHave = reader.ReadByte();
                    long nPrice = reader.ReadInt64();

                    ushort nExchangeCoin = reader.ReadUInt16();
                    int nItemID = reader.ReadInt32();
                    ushort nItemCount = reader.ReadUInt16();
                    byte nRefillCount = reader.ReadByte();
                    // Each slot's exchange terms are attached to its player info before the info
                    // is added to the event data.
                    PlayerPiece.PiecePlayerInfo info = new PlayerPiece.PiecePlayerInfo(nSlotNo, playerID_, nIsHave, nPrice);
                    info.SetExchangeInfo(new PlayerPiece.PieceExchangeInfo(nExchangeCoin, nItemID, nItemCount, nRefillCount));
                    data.AddPiecePlayer(info);
                }

                // The manager receives the finished data only after every slot is parsed.
                playerPieceMgr.SetPlayerPieceData(data);
            }

            // 결과코드
            return new Result((int)result);
        }

        #endregion // [A308][응답] 스페셜 이벤트 조각 리스트

        #region [R309][요청] 스페셜 이벤트 선수 교환
        /// <summary>
        /// [R309][요청] 스페셜 이벤트 선수 교환
        /// </summary>
        /// <param name="slotNo"></param>
        /// <returns></returns>
        public static Result OnSend_R_PIECE_EXCHANGE(byte slotNo)
        {
            // Sends only the slot number, after locking R_PIECE_EXCHANGE.
            if (!Packet.Lock(PROTOCOL_TYPE.R_PIECE_EXCHANGE))
            {
                return Result.Locked;
            }

            WaitingUI.Active(true);

            PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_PIECE_EXCHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);
            writer.Serialize(slotNo);

            return writer.SendPacketEx() ? Result.OK : Result.Failed;
        }
        #endregion // [R309][요청] 스페셜 이벤트 선수 교환
    }
}
