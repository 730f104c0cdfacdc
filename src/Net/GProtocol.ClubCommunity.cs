/*
 * Builds and parses the client's packets for club territory matches, the club shop and the club
 * community server. Most request methods take a per-protocol lock through Packet.Lock, show the
 * waiting UI, write fields in a fixed order and send with SendPacketEx or, for PROTOCOL_TYPE_CX
 * protocols, SendPacketCx. The matching answer handler releases that lock, hides the waiting UI
 * and usually reads a result byte first. Every handler reads fields in exactly the order the
 * sender wrote them. Parsed data goes into shared managers such as clubMgr, goodsMgr and the match
 * GameManager, and event handlers update that same state without any lock.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using LitJson;
using static Club.Board;

namespace Net {
	public static partial class GProtocol {
		/// <summary>
		/// Answers the inning-change request. The lock is released and the inning pause lifted
		/// before the result byte is read, so both happen even on failure or when gKeeper is null.
		/// On success the packet's inning type and inning are only compared with the keeper for
		/// logging, and the resume info is set from the keeper's own values, not from the packet.
		/// </summary>
		public static Result OnRecv_A_CLUB_OCCUPY_MATCH_INNING_CHANGE(PacketRead reader, Match.GameKeeper gKeeper)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_INNING_CHANGE);

			Match.GameKeeper.UnPauseInningChange();

			byte rc = reader.ReadByte();
			if (rc == 0 && gKeeper != null) {
				byte inningType = reader.ReadByte();
				byte inning = reader.ReadByte();
				if (gKeeper.playInning != inning || (int)gKeeper.playInningType != inningType) {
					Debug.LogError("[INGAME] OnRecv_A_CLUB_OCCUPY_MATCH_INNING_CHANGE error!");
				}
				seasonMgr.resumeInfo.SetInning(gKeeper.playInning, gKeeper.playInningType);
			}

			return new Result((int)rc);
		}

		/// <summary>
		/// Requests a substitution for one side. It returns Locked while an earlier request of the
		/// same type is unanswered; the lock is held until OnRecv_A_CLUB_OCCUPY_MATCH_PLAYER_CHANGE
		/// or a failed send releases it.
		/// </summary>
		public static Result OnSend_R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE(bool isAway, List<Match.ChangeData> changeList)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE))
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize((byte)(isAway ? (int)FieldType.Away : (int)FieldType.Home));
			// The count is sent as one byte, so the list must hold at most 255 entries for the
			// receiver to read the right number of ID pairs.
			writer.Serialize((byte)changeList.Count);
			for (int i = 0; i < changeList.Count; ++i) {
				writer.Serialize(changeList[i].outPlayerID);
				writer.Serialize(changeList[i].inPlayerID);
			}

			// A failed send releases the lock here because no answer will arrive to release it,
			// and later substitution requests would otherwise keep returning Locked.
			if (!writer.SendPacketEx(false))
			{
				Debug.LogError("[INGAME] OnSend_R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE error!");
				Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE);
				return Result.Failed;
			}

			return Result.OK;
		}

		/// <summary>
		/// Applies a confirmed substitution. teamType stays FieldType.Max unless rc is 0, so
		/// callers can tell that no team was read. The lock release and UI hide come before rc is
		/// read, so they also happen on failure.
		/// </summary>
		public static Result OnRecv_A_CLUB_OCCUPY_MATCH_PLAYER_CHANGE(PacketRead reader, Match.GameManager gameMgr, out FieldType teamType)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_PLAYER_CHANGE);

			WaitingUI.Active(false);

			teamType = FieldType.Max;
			byte rc = reader.ReadByte();
			if (rc == 0)
			{
				// Runner IDs are taken from the current state before ChangePlayer, which receives
				// them. Slot i holds the player at ePP_RUNNER_1B + i; a slot with no player keeps
				// 0, and all three stay 0 when IsEmptyRunner reports no runners.
				int[] runnerIDs = new int[3];
				if (!gameMgr.playerMgr.IsEmptyRunner())
				{
					Match.Player runner = null;
					for (int i = 0; i < 3; ++i) {
						runner = gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B + i);
						if (runner != null) {
							runnerIDs[i] = runner.playerID;
						}
					}
				}

				teamType = (FieldType)reader.ReadByte();

				byte changeCnt = reader.ReadByte();
				List<Match.ChangeData> changeData = new List<Match.ChangeData>((int)changeCnt);
				for (int i = 0; i < changeCnt; ++i) {
					int outPlayerID = reader.ReadInt32();
					int inPlayerID = reader.ReadInt32();
					// The wire order is out then in, but ChangeData's constructor takes the in ID
					// first. For example, a pair read as out 101, in 205 becomes new
					// ChangeData(205, 101).
					changeData.Add(new Match.ChangeData(inPlayerID, outPlayerID));
				}

				gameMgr.ChangePlayer(teamType, changeData, runnerIDs);
				gameMgr.SetGameState(Match.StateType.ChangePlayer, true);
			}

			return new Result((int)rc);
		}

		/// <summary>
		/// Reports one side's hold condition. Unlike the requests, it takes no lock and shows no
		/// waiting UI. The condition is cast to one byte, so 3 is sent as 3, while 300 would arrive
		/// as 44.
		/// </summary>
		public static Result OnSend_N_CLUB_OCCUPY_MATCH_UPDATE_HOLD_CONDITION(bool isAway, Match.GameManager gameMgr)
		{
			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.N_CLUB_OCCUPY_MATCH_UPDATE_HOLD_CONDITION, PACKET_ENCRYPT_TYPE.pET_NONE);

			FieldType fieldType = isAway ? FieldType.Away : FieldType.Home;
			int holdCondition = isAway ? gameMgr.gameRecorder.awayTeam.holdCondition : gameMgr.gameRecorder.homeTeam.holdCondition;
			writer.Serialize((byte)fieldType);
			writer.Serialize((byte)holdCondition);

			if (!writer.SendPacketEx(false))
			{
				Debug.LogError("[INGAME] OnSend_N_CLUB_OCCUPY_MATCH_UPDATE_HOLD_CONDITION error!");
				return Result.Failed;
			}

			return Result.OK;
		}

		/// <summary>
		/// The lock taken here is released by OnRecv_A_CLUB_OCCUPY_MATCH_END.
		/// </summary>
		public static Result OnSend_R_CLUB_OCCUPY_MATCH_END(int stadiumID, int matchID, int homeScore, int awayScore)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_END))
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_END, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(stadiumID);
			writer.Serialize(matchID);
			writer.Serialize(homeScore);
			writer.Serialize(awayScore);
			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Stores the match reward. resultInfo is cleared and refilled from the payload whatever rc
		/// holds, so the returned Result is the only sign of failure.
		/// </summary>
		public static Result OnRecv_A_CLUB_OCCUPY_MATCH_END(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_OCCUPY_MATCH_END);

			WaitingUI.Active(false);

			byte rc = reader.ReadByte();

			clubMgr.occupyMgr.matchInfo.resultInfo.Clear();

			clubMgr.occupyMgr.matchInfo.resultInfo.stadiumID = reader.ReadInt32();
			clubMgr.occupyMgr.matchInfo.resultInfo.fieldIdx = reader.ReadByte();
			clubMgr.occupyMgr.matchInfo.resultInfo.rewardGold = reader.ReadInt32();

			// The mileage sits between the gold and point fields, so it is read here to keep the
			// reader aligned. A negative value skips Point_Change and 0 or more is applied, so -1
			// leaves points alone while 0 still calls Point_Change. InitPrevExchange runs either
			// way.
			long nMileage = reader.ReadInt64();

			clubMgr.occupyMgr.matchInfo.resultInfo.rewardPoint = reader.ReadInt32();
			clubMgr.occupyMgr.matchInfo.resultInfo.remainPoint = reader.ReadInt64();
			clubMgr.occupyMgr.matchInfo.resultInfo.remainPartyPoint = reader.ReadInt64();
			clubMgr.occupyMgr.matchInfo.resultInfo.rank = reader.ReadByte();

			userBase.InitPrevExchange();
			if (0 <= nMileage) {
				userBase.Point_Change(nMileage);
			}

			return new Result((int)rc);
		}

		/// <summary>
		/// Reads a player list: a one-byte count, then 49 bytes per player. That is 21 bytes of
		/// fixed fields, six Int32 equipment IDs and four bytes of pitcher and batter slots. A
		/// count of 0 yields an empty list.
		/// </summary>
		static void OnRead_A_CLUB_OCCUPY_MATCH_P_LIST(PacketRead reader, out List<Match.xPlayerData> list)
		{
			int playerCnt = reader.ReadByte();
			list = new List<Match.xPlayerData>(playerCnt);

			for (int i = 0; i < playerCnt; ++i)
			{
				Match.xPlayerData pData = new Match.xPlayerData();
				pData.uniqueID = reader.ReadInt32();
				pData.playerID = reader.ReadInt32();
				pData.enchant = reader.ReadByte();
				pData.skillID = reader.ReadInt32();
				pData.exp = reader.ReadInt32();
				// Any nonzero byte means rental.
				pData.isRental = (reader.ReadByte() > 0) ? true : false;
				pData.staminaScaling = reader.ReadUInt16();
				pData.condition = reader.ReadByte();

				pData.equipItemIDs = new int[6];
				for (int j = 0; j < 6; ++j) {
					pData.equipItemIDs[j] = reader.ReadInt32();
				}

				pData.pitcher_pos = reader.ReadByte();
				pData.pitcher_idx = reader.ReadByte();

				pData.batter_pos = reader.ReadByte();
				pData.batter_idx = reader.ReadByte();

				list.Add(pData);
			}
		}

		/// <summary>
		/// Appends IDs to the caller's set without clearing it, so earlier entries stay.
		/// </summary>
		private static void OnRead_A_CLUB_OCCUPY_SYNERGY(PacketRead reader, ref Synergy.IDs data)
		{
			int synergyCnt = reader.ReadByte();
			for (int i = 0; i < synergyCnt; ++i)
			{
				data.Add(reader.ReadInt32());
			}
		}

		/// <summary>
		/// Applies extra stats to players already in list. Each entry is an Int32 uniqueID, a stat
		/// type byte and a value byte. The last matched player is cached, so a run of entries for
		/// the same ID searches list only once. The search has no break, so when IDs repeat in list
		/// the last match wins. Entries whose ID is not found are read and dropped.
		/// </summary>
		static void OnRead_A_CLUB_OCCUPY_P_STAT(PacketRead reader, ref List<Match.xPlayerData> list)
		{
			Match.xPlayerData cachedInfo = null;
			int statCnt = reader.ReadByte();
			for (int i = 0; i < statCnt; ++i)
			{
				int uniqueID = reader.ReadInt32();
				int statType = reader.ReadByte();
				int value = reader.ReadByte();

				if (cachedInfo == null || cachedInfo.uniqueID != uniqueID)
				{
					cachedInfo = null;
					foreach (Match.xPlayerData info in list)
					{
						if (info.uniqueID == uniqueID) {
							cachedInfo = info;
						}
					}
				}

				if (cachedInfo != null) {
					cachedInfo.SetAddStat(statType, value);
				}
			}
		}

		/// <summary>
		/// Reads substitution history. Sorting with xChangeData.Compare is skipped for zero or one
		/// entry, where the order cannot change.
		/// </summary>
		static void OnRead_A_CLUB_OCCUPY_P_CHANGE(PacketRead reader, out List<Match.xChangeData> list)
		{
			int changeCnt = reader.ReadByte();
			list = new List<Match.xChangeData>(changeCnt);

			for (int i = 0; i < changeCnt; ++i)
			{
				Match.xChangeData pData = new Match.xChangeData();

				pData.seqNO			= reader.ReadInt32();
				pData.outPlayerID	= reader.ReadInt32();
				pData.inPlayerID	= reader.ReadInt32();

				list.Add(pData);
			}

			if (1 < changeCnt) {
				list.Sort(Match.xChangeData.Compare);
			}
		}

		/// <summary>
		/// Each record is an Int32 player ID followed by two bytes, type and value, so values above
		/// 255 cannot be carried.
		/// </summary>
		static void OnRead_A_CLUB_OCCUPY_P_RECORD(PacketRead reader, out List<Match.xPlayerRecord> list)
		{
			int recordCnt = reader.ReadByte();
			list = new List<Match.xPlayerRecord>(recordCnt);
			for (int i = 0; i < recordCnt; ++i)
			{
				int playerID	= reader.ReadInt32();
				int recordType	= reader.ReadByte();

				int value		= reader.ReadByte();
				list.Add(new Match.xPlayerRecord(playerID, recordType, value));
			}
		}

		/// <summary>
		/// All situations are gathered through Happend before a single Sort call, so the stored
		/// order comes from Sort, not from arrival.
		/// </summary>
		static void OnRead_A_CLUB_OCCUPY_SITUATION(PacketRead reader, out Match.GameSituation data)
		{
			int situationCnt = reader.ReadByte();
			data = new Match.GameSituation(situationCnt);
			for (int i = 0; i < situationCnt; ++i)
			{
				Match.GameSituationInfo situationInfo = new Match.GameSituationInfo();
				situationInfo.sequence	= reader.ReadInt32();
				situationInfo.playerID	= reader.ReadInt32();
				situationInfo.inning	= reader.ReadByte();
				situationInfo.inningType = (Match.InningType)reader.ReadByte();
				situationInfo.situation	= (Match.GameSituationType)reader.ReadByte();
				situationInfo.enchant	= reader.ReadByte();
				situationInfo.position	= (PlayerPosition)reader.ReadByte();
				situationInfo.index		= reader.ReadByte();
				situationInfo.overall	= reader.ReadByte();
				situationInfo.extraValue = reader.ReadByte();

				data.Happend(situationInfo);
			}

			data.Sort();
		}

		/// <summary>
		/// Reads two Int32 IDs, pitcher first, then runner.
		/// </summary>
		static void OnRead_A_CLUB_OCCUPY_RUNNER(PacketRead reader, out Match.xRunnerData data)
		{
			int pitcherID	= reader.ReadInt32();
			int runnerID	= reader.ReadInt32();
			data = new Match.xRunnerData(pitcherID, runnerID);
		}

		/// <summary>
		/// Drops the cached goods of this category before asking, so the answer refills a clean
		/// list. The removal happens even if the send then fails.
		/// </summary>
		public static Result OnSend_R_SHOP_CLUB_LIST(byte category )
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SHOP_CLUB_LIST))
			{
				return Result.Locked;
			}

			goodsMgr.RemoveGoods(category);

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_CLUB_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize( category );

			return writer.SendPacketEx(false) ? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Fills goodsMgr from the shop answer. There is no result byte: the remaining time comes
		/// first, and the method returns OK.
		/// </summary>
		public static Result OnRecv_A_SHOP_CLUB_LIST(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SHOP_CLUB_LIST);

			WaitingUI.Active(false);

			int nRemainTime = reader.ReadInt32();
			
			goodsMgr.nMileageRemainTime = nRemainTime;
			
			byte goodsCnt = reader.ReadByte();
			for(int i = 0; i < goodsCnt; ++ i )
			{
				GoodsData goodsData = new GoodsData();
				
				goodsData.goodsID = reader.ReadInt32();
				goodsData.btGoodsCategory = reader.ReadByte();
				goodsData.subCategory = reader.ReadByte();
				goodsData.btBuyMethod = reader.ReadByte();
				goodsData.itemUID = reader.ReadInt32();
				goodsData.chargeID = reader.ReadInt32();
				// Every goods entry carries GoodsData.slotMaxCount slots of five Int32 each, and
				// all are read to keep alignment. Only slots with a positive saleCount are kept.
				for (byte j = 0; j < GoodsData.slotMaxCount; ++j ) {
					GoodsSlotData data = new GoodsSlotData();
					data.saleCount = reader.ReadInt32();
					data.salePrice = reader.ReadInt32();
					data.realPrice = reader.ReadInt32();
					data.bonusItemUID = reader.ReadInt32();
					data.bonusCount = reader.ReadInt32();
					if (data.saleCount > 0 )
						goodsData.slotData.Add(data );
				}
				goodsData.chargeTag = reader.ReadByte();
				goodsData.btTag = reader.ReadByte();
				goodsData.tagText = reader.ReadString();
				goodsData.btBackGround = reader.ReadByte();
				goodsData.order = reader.ReadInt32();
				goodsData.btGoodsEventType = reader.ReadByte();
				goodsData.limitCount = reader.ReadInt32();
				goodsData.nEndSaleTime = reader.ReadInt32();
				goodsData.limitNowCount = reader.ReadInt32();
				goodsData.btGroupPurchase = reader.ReadByte();
				
				goodsData.btShowData = reader.ReadByte();

				goodsData.clubLevel = reader.ReadByte();

				// Goods whose itemUID has no ItemTBL entry are fully read but not added.
				ItemTBLData itemData = ItemTBL.GetData(goodsData.itemUID);
				if (itemData != null) {
					goodsMgr.AddGoods(goodsData);
				}
			}

			// Sorting runs once, after all goods are added.
			goodsMgr.SortGoods();

			return Result.OK;
		}

		/// <summary>
		/// Joins the club server. The ID and version strings are written with SerializeA, while the
		/// other strings in these methods use Serialize. No waiting UI is shown.
		/// </summary>
		public static Result OnSend_R_CLUB_USERJOIN(string pID, string versionName, byte buildMarket, int clubKey)
		{
			if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_USERJOIN))
			{
				return Result.Locked;
			}

			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_USERJOIN, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.SerializeA(pID);
			writer.SerializeA(versionName);
			writer.Serialize(buildMarket);
			writer.Serialize(clubKey);

			return writer.SendPacketCx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// A nonzero rc is returned without logging.
		/// </summary>
		public static Result OnRecv_A_CLUB_USERJOIN(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_USERJOIN);

			byte rc = reader.ReadByte();
			if (rc == 0) {
				Debug.Log("[CLUB] CServer Connected !!");
			}

			return new Result((int)rc);
		}

		public static Result OnSend_R_CLUB_COMMUNITY_INFO(int clubKey)
		{
			if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_COMMUNITY_INFO))
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_COMMUNITY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize(clubKey);

			return writer.SendPacketCx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Rebuilds the notice board, chat and news feed from one answer. Each section is a
		/// one-byte count followed by its entries. Each list is cleared before filling, so a
		/// section with count 0 ends empty. Notice and chat text passes through ReplaceSlang before
		/// it is stored.
		/// </summary>
		public static Result OnRecv_A_CLUB_COMMUNITY_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_COMMUNITY_INFO);

			WaitingUI.Active(false);

			byte rc = reader.ReadByte();
			if (rc == 0)
			{
				// notice board
				clubMgr.community.notice.Clear();
				byte nCnt = reader.ReadByte();
				for (byte i = 0; i < nCnt; ++i) {
					int idx = reader.ReadInt32();
					string writer = reader.ReadString();
					string desc = reader.ReadString();
					int qty = reader.ReadInt32();
					desc = CommonClubSlangTBL.ReplaceSlang(desc);
					clubMgr.community.notice.Add(new Line(idx, desc, writer, qty));
				}
				clubMgr.community.notice.SortNotice();

				// chatting 
				clubMgr.community.chatting.Clear();
				byte cCnt = reader.ReadByte();
				for (byte i = 0; i < cCnt; ++i) {
					int idx = reader.ReadInt32();
					string writer = reader.ReadString();
					string desc = reader.ReadString();
					int qty = reader.ReadInt32();
					desc = CommonClubSlangTBL.ReplaceSlang(desc);
					clubMgr.community.chatting.Add(new Line(idx, desc, writer, qty));
				}
				clubMgr.community.chatting.SortByIndex();
				
				// main news feed
				clubMgr.community.newsfeed.Clear();
				byte fCnt = reader.ReadByte();
				for (byte i = 0; i < fCnt; ++i) {
					int idx = reader.ReadInt32();
					Club.NewsFeeds.FeedType type = (Club.NewsFeeds.FeedType)reader.ReadByte();
					string headlines = reader.ReadString();
					int param1 = reader.ReadInt32();
					int param2 = reader.ReadInt32();
					int param3 = reader.ReadInt32();
					Club.NewsFeeds.Feed item = new Club.NewsFeeds.Feed(idx, type, headlines, param1, param2, param3);
					// mainfeed is set on every entry, so it ends as the last feed in packet order,
					// before the sort. With zero feeds it keeps its previous value.
					clubMgr.community.mainfeed = item;
					clubMgr.community.newsfeed.Add(item);
				}
				clubMgr.community.newsfeed.SortByIndex();
			}

			return new Result((int)rc);
		}

		/// <summary>
		/// The slot index is written before the text, the reverse of the parameter order.
		/// </summary>
		public static Result OnSend_R_CLUB_REGIST_NOTICE(int clubKey, byte userLevel, string desc, byte slotIndex)
		{
			if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_REGIST_NOTICE))
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_REGIST_NOTICE, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize(clubKey);
			writer.Serialize(userLevel);
			writer.Serialize(slotIndex);
			writer.Serialize(desc);

			return writer.SendPacketCx(false) ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_A_CLUB_REGIST_NOTICE(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_REGIST_NOTICE);

			WaitingUI.Active(false);

			byte rc = reader.ReadByte();

			return new Result((int)rc);
		}

		/// <summary>
		/// Updates or adds one notice. The index is read as a single byte here, while the info
		/// answer carries it as Int32. A notice with the same index is rewritten in place, stamped
		/// with local time, and the method returns at that first match. Only a new notice is added,
		/// with qty 0, and only that path calls SortNotice.
		/// </summary>
		public static Result OnRecv_E_CLUB_NOTICE(PacketRead reader)
		{
			int idx = reader.ReadByte();
			string writer = reader.ReadString();
			string desc = reader.ReadString();
			
			desc = CommonClubSlangTBL.ReplaceSlang(desc);

			for (int i = 0; i < clubMgr.community.notice.Count; i++) {
				Line line = clubMgr.community.notice[i];
				if (line != null && line.idx == idx) {
					line.writer = writer;
					line.desc = desc;
					line.regDate = DateTime.Now;
					return Result.OK;
				}
			}

			clubMgr.community.notice.Add(new Line(idx, desc, writer, 0));
			clubMgr.community.notice.SortNotice();

			return Result.OK;
		}

		public static Result OnSend_R_CLUB_CHAT(int clubKey, byte authLevel, string desc)
		{
			if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_CHAT))
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_CHAT, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize(clubKey);
			writer.Serialize(authLevel);
			writer.Serialize(desc);

			return writer.SendPacketCx(false) ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_A_CLUB_CHAT(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_CHAT);

			WaitingUI.Active(false);

			byte rc = reader.ReadByte();

			return new Result((int)rc);
		}

		/// <summary>
		/// Adds one chat line pushed by the server. The club key is read to keep the reader aligned
		/// and is not compared. The line's time is the local clock at receipt.
		/// </summary>
		public static Result OnRecv_E_CLUB_CHAT(PacketRead reader)
		{
			Line line = new Line();

			int respClubKey = reader.ReadInt32();
			line.idx = reader.ReadInt32();
			line.writer = reader.ReadString();
			line.desc = reader.ReadString();
			line.regDate = DateTime.Now;

			line.desc = CommonClubSlangTBL.ReplaceSlang(line.desc);
			// Once 50 or more lines are held, the first one is removed before adding, so a list of
			// 50 stays at 50. A longer list loaded by the info answer loses only one line per
			// message.
			if (50 <= clubMgr.community.chatting.Count) {
				clubMgr.community.chatting.RemoveFirst();
			}

			clubMgr.community.chatting.Add(line);
			clubMgr.community.chatting.SortByIndex();

			return Result.OK;
		}

		/// <summary>
		/// Adds a pushed feed, makes it the main feed and re-sorts the list. The new feed is also
		/// handed back to the caller through feed.
		/// </summary>
		public static Result OnRecv_E_CLUB_NEWSFEED(PacketRead reader, out Club.NewsFeeds.Feed feed)
		{
			int idx = reader.ReadInt32();
			Club.NewsFeeds.FeedType type = (Club.NewsFeeds.FeedType)reader.ReadByte();
			string headlines = reader.ReadString();
			int param1 = reader.ReadInt32();
			int param2 = reader.ReadInt32();
			int param3 = reader.ReadInt32();
			feed = new Club.NewsFeeds.Feed(idx, type, headlines, param1, param2, param3);
			clubMgr.community.mainfeed = feed;
			clubMgr.community.newsfeed.Add(feed);
			clubMgr.community.newsfeed.SortByIndex();
			return Result.OK;
		}

		public static Result OnSend_R_CLUB_NEWSFEED_INFO(int clubKey, byte pageNO)
		{
			if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_NEWSFEED_INFO))
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_NEWSFEED_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize(clubKey);
			writer.Serialize(pageNO);

			return writer.SendPacketCx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Replaces the feed list with one page. rc 0 and rc 1 both carry page data, and other
		/// codes leave the list untouched. mainfeed is not changed here.
		/// </summary>
		public static Result OnRecv_A_CLUB_NEWSFEED_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_NEWSFEED_INFO);

			WaitingUI.Active(false);

			byte rc = reader.ReadByte();
			if (rc == 0 || rc == 1)
			{
				// cur page #
				int pageNO = reader.ReadByte();
				// item counts
				int itemCnt = reader.ReadByte();
				clubMgr.community.newsfeed.Clear();
				// cur page #
				clubMgr.community.newsfeed.pageNo = pageNO;
				for (int i = 0; i < itemCnt; ++i) {
					int idx = reader.ReadInt32();
					Club.NewsFeeds.FeedType type = (Club.NewsFeeds.FeedType)reader.ReadByte();
					string headlines = reader.ReadString();
					int param1 = reader.ReadInt32();
					int param2 = reader.ReadInt32();
					int param3 = reader.ReadInt32();
					Club.NewsFeeds.Feed item = new Club.NewsFeeds.Feed(idx, type, headlines, param1, param2, param3);
					clubMgr.community.newsfeed.Add(item);
				}
				clubMgr.community.newsfeed.SortByIndex();
			}

			return new Result((int)rc);
		}

		public static Result OnSend_R_CLUB_ONLINE_MEMBER()
		{
			if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_ONLINE_MEMBER))
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_ONLINE_MEMBER, PACKET_ENCRYPT_TYPE.pET_NONE);

			return writer.SendPacketCx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Marks every member offline, then marks online each listed user key found in members.
		/// Keys that are not found are skipped. No result byte is read.
		/// </summary>
		public static Result OnRecv_A_CLUB_ONLINE_MEMBER(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_ONLINE_MEMBER);

			WaitingUI.Active(false);

			for (int i = 0; i < clubMgr.members.length; ++i) {
				clubMgr.members[i].isLogin = false;
			}

			byte loginCount = reader.ReadByte();
			for (int i = 0; i < loginCount; ++i) {
				int userKey = reader.ReadInt32();
				Club.User member = clubMgr.members.Find(userKey);
				if (member != null) {
					member.isLogin = true;
				}
			}

			return Result.OK;
		}

		/// <summary>
		/// Adds a joined member only if the packet's club key matches the user's club. On a
		/// mismatch the rest of the entry is left unread and Failed is returned. After an add, the
		/// member count is taken from clubMgr.members.
		/// </summary>
		public static Result OnRecv_E_CLUB_NEW_MEMBERJOIN(PacketRead reader)
		{
			int clubKey = reader.ReadInt32();
			if (clubMgr.userClub.clubBase.clubKey == clubKey)
			{
				Club.User member = new Club.User();
				member.userKey = reader.ReadInt32();
				member.userName = reader.ReadString();
				member.teamNO = reader.ReadByte();
				member.authLevel = (ClubMemberLevel)reader.ReadByte();
				member.nationNO = reader.ReadByte();
				clubMgr.userClub.members.Add(member);
				clubMgr.clubBase.curMemberCnt = (uint)clubMgr.members.length;
				return Result.OK;
			}

			return Result.Failed;
		}

		/// <summary>
		/// Removes the member by user key, with no club key check, and then recomputes the count.
		/// </summary>
		public static Result OnRecv_E_CLUB_OTHER_MEMBER_EXPEL(PacketRead reader)
		{
			int userKey = reader.ReadInt32();
			clubMgr.userClub.members.Remove(userKey);
			clubMgr.clubBase.curMemberCnt = (uint)clubMgr.members.length;
			return Result.OK;
		}

		/// <summary>
		/// All fields are read before the club key is compared, so the reader is fully consumed
		/// either way. On a match the club base values are replaced, and buffs are unlocked for the
		/// new level.
		/// </summary>
		public static Result OnRecv_E_CLUB_LEVEL_UP(PacketRead reader)
		{
			int clubKey = reader.ReadInt32();
			byte level = reader.ReadByte();
			long clubExp = reader.ReadInt64();
			long actionPoint = reader.ReadInt64();
			long clubPoint = reader.ReadInt64();
			byte memberCount = reader.ReadByte();
			byte memberMaxCount = reader.ReadByte();

			if (clubMgr.clubBase.clubKey == clubKey) {
				clubMgr.clubBase.level = level;
				clubMgr.clubBase.clubExp = clubExp;
				clubMgr.clubBase.actionPoint = actionPoint;
				clubMgr.clubBase.clubPoint = clubPoint;
				clubMgr.clubBase.curMemberCnt = memberCount;
				clubMgr.clubBase.maxMemberCnt = memberMaxCount;
				clubMgr.buffs.UnLock(clubMgr.clubBase.level);
			}
			return Result.OK;
		}

		public static Result OnSend_R_CLUB_BUFF_CHANGE_CONFIRM(byte memAuth, byte slotIdx, int buffID, byte useCount)
		{
			if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM))
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize(memAuth);
			writer.Serialize(slotIdx);
			writer.Serialize(buffID);
			writer.Serialize(useCount);

			return writer.SendPacketCx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// On success the slot is equipped, the buff's use count refreshed, and the empty-slot list
		/// and buff type recomputed, in that order.
		/// </summary>
		public static Result OnRecv_A_CLUB_BUFF_CHANGE_CONFIRM(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_BUFF_CHANGE_CONFIRM);

			WaitingUI.Active(false);

			byte rc = reader.ReadByte();
			if (rc == 0) {
				byte slotIdx = reader.ReadByte();
				int buffID = reader.ReadInt32();
				int useCapacity = reader.ReadInt32();
				int useCount = reader.ReadInt32();

				clubMgr.buffs.Equip(slotIdx, buffID, useCapacity);
				clubMgr.buffs.RefreshCount(buffID, useCount);
				clubMgr.buffs.SetBuffEmptyList();
				clubMgr.buffs.SetBuffType();
			}

			return new Result((int)rc);
		}

		/// <summary>
		/// Applies a buff change made by another member. Only Equip runs here, while the confirm
		/// answer also refreshes counts and lists.
		/// </summary>
		public static Result OnRecv_E_CLUB_BUFF_CHANGE(PacketRead reader)
		{
			byte slotIdx = reader.ReadByte();
			int buffID = reader.ReadInt32();
			int useCapacity = reader.ReadInt32();

			clubMgr.buffs.Equip(slotIdx, buffID, useCapacity);
			
			return Result.OK;
		}

		public static Result OnSend_R_CLUB_OCCUPY_PARTY_LIST()
		{
			if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_LIST))
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);

			return writer.SendPacketCx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Rebuilds the club's field list. The stadium byte is read, but each field takes
		/// myClub.stadiumID, and two further bytes per field are skipped to stay aligned. isJoin is
		/// true only for the field whose index equals curFieldIdx. Sort_Field runs after each add.
		/// </summary>
		public static Result OnRecv_A_CLUB_OCCUPY_PARTY_LIST(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_LIST);

			WaitingUI.Active(false);

			byte rc = reader.ReadByte();
			if (rc == 0)
			{
				clubMgr.occupyMgr.myClub.fields.Clear();
				byte stadiumID = reader.ReadByte(); 
				byte curFieldIdx = reader.ReadByte();
				byte fieldCnt = reader.ReadByte();
				for (int i = 0; i < fieldCnt; ++i) {
					Club.OccupyField field = new Club.OccupyField();
					field.stadiumID = clubMgr.occupyMgr.myClub.stadiumID;
					field.fieldIdx = reader.ReadByte();
					reader.ReadByte();
					reader.ReadByte();
					field.myRank = reader.ReadByte();
					field.fieldPoint = reader.ReadInt64();
					field.joinCount = reader.ReadInt32();
					field.isJoin = (field.fieldIdx == curFieldIdx);

					clubMgr.occupyMgr.myClub.Add(field);
					clubMgr.occupyMgr.myClub.Sort_Field();
				}
			}

			return new Result((int)rc);
		}

		public static Result OnSend_R_CLUB_OCCUPY_PARTY_DETAIL(int fieldIdx)
		{
			if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_DETAIL))
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_DETAIL, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize((byte)fieldIdx);

			return writer.SendPacketCx(false) ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Parses one field's party. When rc is not 0, fieldIdx is 0 and party is a new empty
		/// party, so callers still get non-null output.
		/// </summary>
		public static Result OnRecv_A_CLUB_OCCUPY_PARTY_DETAIL(PacketRead reader, out int fieldIdx, out Club.OccupyParty party)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_DETAIL);

			WaitingUI.Active(false);

			byte rc = reader.ReadByte();
			fieldIdx = 0;
			party = new Club.OccupyParty();

			if (rc == 0)
			{
				fieldIdx = reader.ReadByte();
				party.fieldIdx = fieldIdx;
				party.SetUsers();

				byte membercount = reader.ReadByte();
				for (int i = 0; i < membercount; ++i) {
					Club.OccupyUser member = new Club.OccupyUser();
					member.fieldIdx = fieldIdx;
					member.slotIdx = reader.ReadByte();
					member.userKey = reader.ReadInt32();
					member.point.point = reader.ReadInt64();
					member.point.win = reader.ReadInt32();
					member.point.draw = reader.ReadInt32();
					member.point.lose = reader.ReadInt32();
					member.btMatching = reader.ReadByte();
					member.changeInfo.cancelTime = reader.ReadInt32();
					member.btJoin = reader.ReadByte();
					member.changeInfo.reqUserKey = reader.ReadInt32();

					// A party member that is also in clubMgr.members copies its data into that
					// user through CopyTo; others are kept only in the party.
					Club.User user = clubMgr.members.Find(member.userKey);
					if (user != null) {
						member.CopyTo(user);
					}

					party.Add(member);
				}
				party.Sort_Party();

				clubMgr.occupyMgr.myClub.Add(party);
			}

			return new Result((int)rc);
		}

		/// <summary>
		/// Both indexes are sent as single bytes, so they must lie from 0 to 255 to arrive
		/// unchanged.
		/// </summary>
		public static Result OnSend_R_CLUB_OCCUPY_PARTY_REGIST(int fieldIdx, int slotIdx)
		{
			if (!Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST))
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize((byte)fieldIdx);
			writer.Serialize((byte)slotIdx);

			return writer.SendPacketCx(false) ? Result.OK : Result.Failed;
		}
	}
}
