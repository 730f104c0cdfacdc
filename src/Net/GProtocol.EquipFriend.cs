/*
 * Builds and parses the client's request/reply packets for equipment upgrades and deletion, the
 * friend list and mileage gifts, game-mode lobby info and the shop list. Each OnSend_ method calls
 * Packet.Lock for its protocol type and returns Result.Locked without writing anything if that
 * fails; otherwise it shows the waiting UI, serializes its fields and sends. The matching OnRecv_
 * method first calls Packet.Unlock and hides the waiting UI, so both happen even on a failure
 * reply. It then reads the result byte and, only on zero, reads the remaining fields in a fixed
 * order that must match the server layout exactly, because every read advances the same reader.
 * Parsed values go to the shared managers (equipMgr, itemMgr, cardMgr, friendMgr, userBase, the
 * season manager). The OnRead_ helpers have no lock or result byte.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>
		/// 강화 재료로 제련을 한다
		/// </summary>
		public static Result OnRecv_A_EQUIP_ITEM_MIX(PacketRead reader, out int NewUid, out List<int> nMatrialList)
		{
			// Unlocking before reading the result means a failure reply still releases the
			// R_EQUIP_ITEM_MIX lock and hides the waiting UI.
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_ITEM_MIX);
			WaitingUI.Active(false);

			// Both out values are assigned before anything is read, so on a nonzero result the
			// caller gets an empty list and a uid of -1.
			nMatrialList = new List<int>();
			NewUid = -1;
			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				// All six fields are read in this order before the material count, including ones
				// not applied below, so that the count byte is read from the right position.
				int nResultUID = reader.ReadInt32();
				int nResultEquipID = reader.ReadInt32();
				int nResultExp = reader.ReadInt32();
				long nPoint = reader.ReadInt64();
				int nCoupon = reader.ReadInt32();
				long nCash = reader.ReadInt64();

				NewUid = nResultUID;
				// The resulting equip is registered with 0 for both of the last two AddEquip
				// arguments, which the initial load in OnRead_A_EQUIP_ITEMs fills with exp and
				// transcend level.
				equipMgr.AddEquip(nResultUID, nResultEquipID, 0, 0);

				// The material count is one byte, so at most 255 materials; each uid is removed
				// from equipMgr and also reported back to the caller through nMatrialList.
				byte btMatCount = reader.ReadByte();
				for (byte i = 0; i < btMatCount; ++i)
				{
					int nMatUID = reader.ReadInt32();
					equipMgr.RemoveEquip(nMatUID);

					nMatrialList.Add(nMatUID);
				}

				// InitPrevExchange runs before the point and cash changes, the same order used by
				// the enchant and restore handlers.
				userBase.InitPrevExchange();
				userBase.Point_Change(nPoint);
				userBase.Cash_Change(nCash);
			}
			else
			{
				Debug.LogErrorFormat("#Network : OnRecv_A_EQUIP_ITEM_MIX Error {0}", btResult);
			}

			return new Result(btResult);
		}

		/// <summary>
		/// 경험치 강화
		/// </summary>
		public static Result OnSend_R_EQUIP_EXPUP(int eqUID, List<int> srcEquipUIDs, List<ItemData> itemDatas)
		{
			// Fails without sending if the equip list is null or if both lists are empty; for
			// example no equips but two items still passes on to the array overload.
			if (srcEquipUIDs == null || (srcEquipUIDs.Count <= 0 && itemDatas.Count <= 0)) return Result.Failed;

			// Copies the list into an array and hands off to the array overload, which does the
			// locking, serialization and sending.
			int[] pick = new int[srcEquipUIDs.Count];
			for (int i = 0; i < srcEquipUIDs.Count; i++)
			{
				pick[i] = srcEquipUIDs[i];
			}

			return OnSend_R_EQUIP_EXPUP(eqUID, pick, itemDatas);
		}
		public static Result OnSend_R_EQUIP_EXPUP(int eqUID, int[] srcEquipUIDs, List<ItemData> itemDatas)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_EQUIP_EXPUP) == false) return Result.Locked;
			WaitingUI.Active(true);

			PacketWriter write = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_EXPUP, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Wire layout: target uid, byte count of source equips and each uid, then byte count
			// of items and each item's unique id and stack count; both counts are one byte, so
			// each list is expected to hold at most 255 entries.
			write.Serialize(eqUID);
			write.Serialize((byte)srcEquipUIDs.Length);
			for (int i = 0; i < srcEquipUIDs.Length; i++)
			{
				write.Serialize(srcEquipUIDs[i]);
			}

			write.Serialize((byte)itemDatas.Count);
			for (int i = 0; i < itemDatas.Count; i++)
			{
				write.Serialize(itemDatas[i].nUniqueID);
				write.Serialize(itemDatas[i].nStackCount);
			}

			return (write.SendPacketEx() == true ? Result.OK : Result.Failed);
		}
		public static Result OnRecv_A_EQUIP_EXPUP(PacketRead reader, ref EquipExpUpResultInfo _eqInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_EXPUP);
			WaitingUI.Active(false);

			byte btResult = reader.ReadByte();
			switch (btResult)
			{
				case 0:
					{
						int nEqUId = reader.ReadInt32();
						// The target equip is looked up before its exp is overwritten, so its old
						// exp can be used to work out the gained exp further down.
						EquipBase baseData = equipMgr.FindEquip(nEqUId);

						byte btDelEqCount = reader.ReadByte();
						for (int i = 0; i < btDelEqCount; i++)
						{
							int nDelEquipUid = reader.ReadInt32();
							{
								// Each consumed equip is looked up before RemoveEquip so its
								// itemID can still be recorded in _eqInfo; a uid unknown locally
								// is removed without being recorded.
								EquipBase equip = equipMgr.FindEquip(nDelEquipUid);
								equipMgr.RemoveEquip(nDelEquipUid);
								if (equip != null) _eqInfo.AddDelItemID(equip.itemID);
							}
						}

						byte btDelItemCount = reader.ReadByte();
						for (int i = 0; i < btDelItemCount; i++)
						{
							int nDelItemUID = reader.ReadInt32();
							int nDelItemCount = reader.ReadInt32();
							{
								// The second value from the server goes straight to
								// ChangeItemCount for that item uid.
								itemMgr.ChangeItemCount(nDelItemUID, nDelItemCount);
							}
						}

						int nResultExp = reader.ReadInt32();
						if (baseData != null)
						{
							// Gained exp is new exp minus old exp, taken before SetExp replaces
							// the old value: old 1200 and server 1500 gives rewardExp 300.
							_eqInfo.rewardExp = nResultExp - baseData.exp;
							baseData.SetExp(nResultExp);
							_eqInfo.SetEquipBase(baseData);
						}
					}
					break;
				// Results 1 to 3 are returned to the caller without logging; any other nonzero
				// value is logged as an error.
				case 1: break;
				case 2: break;
				case 3: break;
				default:
					{
						Debug.LogErrorFormat("#Network : OnRecv_A_EQUIP_EXPUP Error {0}", btResult);
					}
					break;
			}

			return new Result(btResult);
		}

		/// <summary>
		/// 초월 강화
		/// </summary>
		public static Result OnSend_R_EQUIP_ENCHANT(int eqUID, List<TranscendItemInfo> srcItems)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_EQUIP_ENCHANT) == false) return Result.Locked;
			WaitingUI.Active(true);

			PacketWriter write = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_ENCHANT, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Wire layout: target uid, then a one-byte count and only the uID of each source item.
			write.Serialize(eqUID);

			write.Serialize((byte)srcItems.Count);
			for (int i = 0; i < srcItems.Count; i++)
			{
				write.Serialize(srcItems[i].uID);
			}

			return (write.SendPacketEx() == true ? Result.OK : Result.Failed);
		}
		/// <summary>
		/// Reads success flag, resulting transcend level, equip uid, exp and resulting item id; the
		/// refs report the equip before the change, its item id and the resulting item id.
		/// </summary>
		public static Result OnRecv_A_EQUIP_ENCHANT(PacketRead reader, ref EquipBase _eqBaseOrg, ref int _orgItemID, ref int _resultItemID, out byte _result)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_ENCHANT);
			WaitingUI.Active(false);

			byte btResult = reader.ReadByte();
			// _result is zeroed up front so a nonzero result byte also leaves a defined value in
			// the out parameter.
			_result = 0;
			if (btResult == 0)
			{
				byte tSuccess = reader.ReadByte();
				byte tResultLevel = reader.ReadByte();
				int tUID = reader.ReadInt32();
				int tResultExp = reader.ReadInt32();
				int tResultEqItemID = reader.ReadInt32();

				EquipBase baseData = equipMgr.FindEquip(tUID);
				_eqBaseOrg = baseData;
				// The original item id is captured before SetEquipBase can replace it; if the
				// equip is not found locally _orgItemID keeps whatever the caller passed.
				if (baseData != null) _orgItemID = baseData.itemID;
				_resultItemID = tResultEqItemID;

				// Success 1 replaces the item id, exp and level; success 0 only updates exp and
				// transcend level and keeps the item id; any other value changes the equip in
				// neither way, but the consumed items and currency below are still applied.
				if (tSuccess == 1)
				{
					if (baseData != null)
					{
						baseData.SetEquipBase(tResultEqItemID, tResultExp, tResultLevel);
						// For an equipped item the owning card gets OnEquip again with the new
						// itemID, so the card reflects the replaced item.
						if (baseData.isEquip)
						{
							PlayerBase card = cardMgr.FindCard(baseData.playerUniqueID);
							if (card != null) card.OnEquip(baseData.enum_EquipType, baseData.itemID);
						}
					}
				}
				else if (tSuccess == 0)
				{
					if (baseData != null)
					{
						baseData.SetExp(tResultExp);
						baseData.SetTranscend(tResultLevel);
					}
				}

				// Consumed items here go through itemMgr.UseItem, whereas the exp upgrade reply
				// applies its server count with ChangeItemCount.
				byte btDelItemCount = reader.ReadByte();
				for (int i = 0; i < btDelItemCount; ++i)
				{
					int tUseItemUID = reader.ReadInt32();
					int tDelCount = reader.ReadInt32();
					itemMgr.UseItem(tUseItemUID, tDelCount);
				}

				long point = reader.ReadInt64();
				long cash = reader.ReadInt64();

				userBase.InitPrevExchange();
				userBase.Point_Change(point);
				userBase.Cash_Change(cash);

				_result = tSuccess;
			}

			return new Result(btResult);
		}
		/// <summary>
		/// Same wire layout as the overload above, but the outcome is gathered into resultInfo:
		/// original item id, each consumed item and count, the equip and the success flag.
		/// </summary>
		public static Result OnRecv_A_EQUIP_ENCHANT(PacketRead reader, ref EquipTranscendResultInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_ENCHANT);
			WaitingUI.Active(false);

			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				byte tSuccess = reader.ReadByte();
				byte tResultLevel = reader.ReadByte();
				int tUID = reader.ReadInt32();
				int tResultExp = reader.ReadInt32();
				int tResultEqItemID = reader.ReadInt32();

				EquipBase baseData = equipMgr.FindEquip(tUID);
				// orgItemID is set before the success branch may change the equip's itemID.
				if (baseData != null) resultInfo.orgItemID = baseData.itemID;

				if (tSuccess == 1)
				{
					if (baseData != null)
					{
						baseData.SetEquipBase(tResultEqItemID, tResultExp, tResultLevel);
						if (baseData.isEquip)
						{
							PlayerBase card = cardMgr.FindCard(baseData.playerUniqueID);
							if (card != null) card.OnEquip(baseData.enum_EquipType, baseData.itemID);
						}
					}
				}
				else if (tSuccess == 0)
				{
					if (baseData != null)
					{
						baseData.SetExp(tResultExp);
						baseData.SetTranscend(tResultLevel);
					}
				}

				byte btDelItemCount = reader.ReadByte();
				for (int i = 0; i < btDelItemCount; ++i)
				{
					int tUseItemUID = reader.ReadInt32();
					int tDelCount = reader.ReadInt32();
					// Each consumed item is recorded in resultInfo before UseItem applies it to
					// the inventory.
					resultInfo.AddDelItemID(tUseItemUID, tDelCount);
					itemMgr.UseItem(tUseItemUID, tDelCount);
				}

				long point = reader.ReadInt64();
				long cash = reader.ReadInt64();

				userBase.InitPrevExchange();
				userBase.Point_Change(point);
				userBase.Cash_Change(cash);

				// baseData is passed on even when the local lookup failed, in which case it is
				// null.
				resultInfo.SetEquipBase(baseData);
				resultInfo.enchantResult = tSuccess;
			}

			return new Result(btResult);
		}

		/// <summary>
		/// 초월 정화
		/// </summary>
		public static Result OnSend_R_EQUIP_EXP_RESTORE(int eqUID, byte transcend)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_EQUIP_EXP_RESTORE) == false) return Result.Locked;
			WaitingUI.Active(true);

			PacketWriter write = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_EXP_RESTORE, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Wire layout: the equip uid, then the transcend value as a single byte.
			write.Serialize(eqUID);
			write.Serialize(transcend);

			return (write.SendPacketEx() == true ? Result.OK : Result.Failed);
		}
		public static Result OnRecv_A_EQUIP_EXP_RESTORE(PacketRead reader, ref int _eqUID, ref int _resultExp)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_EXP_RESTORE);
			WaitingUI.Active(false);

			byte btResult = reader.ReadByte();
			switch (btResult)
			{
				case 0:
					{
						// Reply layout: uid, exp, transcend level, point, cash; all five are read
						// before anything is applied.
						int eqUID = reader.ReadInt32();
						int newExp = reader.ReadInt32();
						byte newTranscend = reader.ReadByte();
						long nPoint = reader.ReadInt64();
						long nCash = reader.ReadInt64();

						EquipBase baseData = equipMgr.FindEquip(eqUID);
						if (baseData != null)
						{
							baseData.SetExp(newExp);
							baseData.SetTranscend(newTranscend);
						}

						// The refs are filled from the reply even if the equip was not found
						// locally.
						_eqUID = eqUID;
						_resultExp = newExp;

						userBase.InitPrevExchange();
						userBase.Point_Change(nPoint);
						userBase.Cash_Change(nCash);
					}
					break;
				case 1: break;
				case 2: break;
				case 3: break;
				default:
					{
						Debug.LogErrorFormat("#Network : OnRecv_A_EQUIP_EXPUP Error {0}", btResult);
					}
					break;
			}

			return new Result(btResult);
		}

		/// <summary>
		/// 장비삭제 ( 팔기 )
		/// </summary>
		public static Result OnSend_R_EQUIP_DELETE(int[] eqUID)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_EQUIP_DELETE) == false) return Result.Locked;
			WaitingUI.Active(true);

			PacketWriter write = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_DELETE, PACKET_ENCRYPT_TYPE.pET_NONE);
			// Wire layout: a one-byte count followed by each equip uid, so at most 255 equips per
			// request.
			write.Serialize((byte)eqUID.Length);
			for (int i = 0; i < eqUID.Length; i++)
			{
				write.Serialize(eqUID[i]);
			}

			return (write.SendPacketEx() == true ? Result.OK : Result.Failed);
		}
		public static Result OnRecv_A_EQUIP_DELETE(PacketRead reader, ref List<EquipBase> _lstEquips)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_DELETE);
			WaitingUI.Active(false);

			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				// A new list replaces the caller's only on success; on failure the caller's list
				// is left as it was.
				_lstEquips = new List<EquipBase>();

				byte nCount = reader.ReadByte();
				for (int i = 0; i < nCount; i++)
				{
					int equipUid = reader.ReadInt32();
					EquipBase eq = equipMgr.FindEquip(equipUid);
					// Only equips known locally are returned, and each is added to the list before
					// it is removed from equipMgr so the caller still holds the removed object.
					if (eq != null)
					{
						_lstEquips.Add(eq);
						equipMgr.RemoveEquip(equipUid);
					}
				}
			}
			else
			{
				Debug.LogErrorFormat("#Network : OnRecv_A_EQUIP_ITEM_MIX Error {0}", btResult);
			}

			return new Result(btResult);
		}

		/// <summary>
		/// 로비 씬 시 강화관련된 고정 정보 가져오기(장비유니크아이디, 레벨별 강화 비용[경험치 강화 시 사용])
		/// </summary>
		public static Result OnSend_R_EQUIPEVENT_INFO()
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_EQUIPEVENT_INFO) == false) return Result.Locked;
			WaitingUI.Active(true);

			// The request has no body beyond the protocol type.
			PacketWriter write = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIPEVENT_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

			return (write.SendPacketEx() == true ? Result.OK : Result.Failed);
		}
		public static Result OnRecv_A_EQUIPEVENT_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIPEVENT_INFO);
			WaitingUI.Active(false);

			// The reply has no result byte and starts directly with the entry count; the method
			// always returns a zero result.
			byte btCount = reader.ReadByte();
			for (int i = 0; i < btCount; i++)
			{
				// Each entry is cost level, reward exp and cost, passed to equipMgr one at a time
				// through SetEventInfo.
				byte btCostLv = reader.ReadByte();
				int nRewardExp = reader.ReadInt32();
				int nCost = reader.ReadInt32();

				EquipEventInfo tEqInfo = new EquipEventInfo(btCostLv, nRewardExp, nCost);
				equipMgr.SetEventInfo(tEqInfo);
			}
			return new Result(0);
		}

		/// <summary>
		/// Reads a 16-bit count, then per equip its uid, item id, exp and transcend level,
		/// registering each in equipMgr.
		/// </summary>
		public static void OnRead_A_EQUIP_ITEMs(PacketRead reader)
		{
			int nItemCount = reader.ReadInt16();
			for (int j = 0; j < nItemCount; j++)
			{
				int nUniqueID = reader.ReadInt32();
				int nItemID = reader.ReadInt32();
				int nExp = reader.ReadInt32();
				byte nTraceLv = reader.ReadByte();

				equipMgr.AddEquip(nUniqueID, nItemID, nExp, nTraceLv);
			}
		}
		/// <summary>
		/// Reads a 16-bit count of player-uid and equip-uid pairs; the equips and cards must
		/// already be loaded, since both are looked up rather than created.
		/// </summary>
		public static void OnRead_A_USED_EQUIPs(PacketRead reader)
		{
			int nUsedCount = reader.ReadInt16();
			for (int j = 0; j < nUsedCount; j++)
			{
				int nPlayerUniqueID = reader.ReadInt32();
				int nEquipUniqueID = reader.ReadInt32();

				EquipBase eqBase = equipMgr.FindEquip(nEquipUniqueID);
				if (eqBase != null)
				{
					PlayerBase pBase = cardMgr.FindCard(nPlayerUniqueID);
					if (pBase != null)
					{
						// The card is equipped with the item's type and id, and only then is the
						// equip marked with its owner's uid.
						pBase.OnEquip((EquipType)eqBase.equipType, eqBase.itemID);
						eqBase.playerUniqueID = nPlayerUniqueID;
					}
					else
					{
						// A missing card or equip is logged and the debugger break is requested,
						// but the loop continues with the next pair.
						Debug.LogErrorFormat("[LOAD] card({0}) find is failed!", nPlayerUniqueID);
						Debug.DebugBreak();
					}
				}
				else
				{
					Debug.LogErrorFormat("[LOAD] eqBase({0}) find is failed!", nEquipUniqueID);
					Debug.DebugBreak();
				}
			}
		}

		/// <summary>
		/// 친구 목록 알림(로그인 상태 변경)
		/// </summary>
		public static Result OnSend_R_FRIEND_LIST()
		{
			// The friend manager is cleared before the lock check, so the lists are emptied even
			// when Result.Locked is returned.
			friendMgr.Clear();

			if (Packet.Lock(PROTOCOL_TYPE.R_FRIEND_LIST) == false) return Result.Locked;
			WaitingUI.Active(true);

			PacketWriter write = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);

			return (write.SendPacketEx() == true ? Result.OK : Result.Failed);
		}
		public static Result OnRecv_A_FRIEND_LIST(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_LIST);
			WaitingUI.Active(false);

			// The reply has no result byte: four sections follow in order (accepted, requests,
			// responds, recommended), each with a one-byte count.
			FriendList accepts = friendMgr.GetFriends(FriendType.Accept);
			byte friendCnt = reader.ReadByte();
			for (int i = 0; i < friendCnt; i++)
			{
				FriendData info = new FriendData();
				info.regIndex = reader.ReadInt32();
				info.friendTeamNo = reader.ReadByte();
				info.friendIndex = reader.ReadInt32();
				info.friendDivision = reader.ReadByte();
				info.friendName = reader.ReadString();
				info.nation = reader.ReadByte();
				info.btSendOK = reader.ReadByte();
				info.btRecvOK = reader.ReadByte();
				// Accepted entries carry more fields than the other three sections; the last two
				// strings and values are read so the next entry starts at the right position.
				info.elapsedLoginTime = reader.ReadInt32();
				info.btOnline = reader.ReadByte();
                info.clubKey = reader.ReadInt32();
                string strLastLogoutTime = reader.ReadString();
                int versusPoint = reader.ReadInt32();
				accepts.Add(info);
			}
			// Only the accepted list is sorted, once all of its entries have been appended.
			accepts.Sort(FriendSortType.Added);

			FriendList requests = friendMgr.GetFriends(FriendType.Request);
			byte requestCnt = reader.ReadByte();
			for (int i = 0; i < requestCnt; i++)
			{
				// Request, respond and recommended entries share one layout: team number, index,
				// division, name and nation.
				FriendData info = new FriendData();
				info.friendTeamNo = reader.ReadByte();
				info.friendIndex = reader.ReadInt32();
				info.friendDivision = reader.ReadByte();
				info.friendName = reader.ReadString();
				info.nation = reader.ReadByte();
				requests.Add(info);
			}

			FriendList responds = friendMgr.GetFriends(FriendType.Respond);
			byte respondCnt = reader.ReadByte();
			for (int i = 0; i < respondCnt; i++)
			{
				FriendData info = new FriendData();
				info.friendTeamNo = reader.ReadByte();
				info.friendIndex = reader.ReadInt32();
				info.friendDivision = reader.ReadByte();
				info.friendName = reader.ReadString();
				info.nation = reader.ReadByte();
				responds.Add(info);
			}

			FriendList recommends = friendMgr.GetFriends(FriendType.Recommend);
			byte recommendCnt = reader.ReadByte();
			for (int i = 0; i < recommendCnt; i++)
			{
				FriendData info = new FriendData();
				info.friendTeamNo = reader.ReadByte();
				info.friendIndex = reader.ReadInt32();
				info.friendDivision = reader.ReadByte();
				info.friendName = reader.ReadString();
				info.nation = reader.ReadByte();
				recommends.Add(info);
			}

			return Result.OK;
		}

		/// <summary>
		/// 친구 요청(TC ID로 친구 찾기)
		/// </summary>
		public static Result OnSend_R_FRIEND_SEARCH(string name)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_FRIEND_SEARCH) == false) return Result.Locked;
			WaitingUI.Active(true);

			PacketWriter write = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_SEARCH, PACKET_ENCRYPT_TYPE.pET_NONE);
			write.Serialize(name);

			return (write.SendPacketEx() == true ? Result.OK : Result.Failed);
		}
		public static Result OnRecv_A_FRIEND_SEARCH(PacketRead reader, ref string name)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_SEARCH);
			WaitingUI.Active(false);

			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				// On success the ref name is replaced by the name the server returns; otherwise it
				// is left unchanged.
				name = reader.ReadString();
			}

			return new Result(btResult);
		}

		/// <summary>
		/// 친구 TC ID로 신청
		/// </summary>
		public static Result OnSend_R_FRIEND_REQUEST(string name)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REQUEST) == false) return Result.Locked;
			WaitingUI.Active(true);

			PacketWriter write = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REQUEST, PACKET_ENCRYPT_TYPE.pET_NONE);
			write.Serialize(name);

			return (write.SendPacketEx() == true ? Result.OK : Result.Failed);
		}
		public static Result OnRecv_A_FRIEND_REQUEST(PacketRead reader, out FriendData data)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_REQUEST);
			WaitingUI.Active(false);

			// data is never null for the caller; on a failure result it is an empty FriendData.
			data = new FriendData();
			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				data.friendTeamNo = reader.ReadByte();
				data.friendIndex = reader.ReadInt32();
				data.friendDivision = reader.ReadByte();
				data.friendName = reader.ReadString();

				// On success the friend is added to the Request list and removed from the
				// Recommend list by friendIndex; nation is not part of this reply.
				friendMgr.AddFriend(FriendType.Request, data, true);
				friendMgr.RemoveFriend(FriendType.Recommend, data.friendIndex);
			}

			return new Result(btResult);
		}

		public static Result OnRecv_E_FRIEND_REQUEST(PacketRead reader)
		{
			// The event packet body is not read; it only raises the friend notice mark with 1.
			Utility.CheckNoticeMark_Friend(1);
			return Result.OK;
		}

		/// <summary>
		/// 친구 신청 승인(친구 수락자가 수락했을 때 보냄)
		/// </summary>
		public static Result OnSend_R_FRIEND_CONFIRM(byte friendDivision, int friendIndex)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_FRIEND_CONFIRM) == false) return Result.Locked;
			WaitingUI.Active(true);

			PacketWriter write = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_CONFIRM, PACKET_ENCRYPT_TYPE.pET_NONE);
			write.Serialize(friendDivision);
			write.Serialize(friendIndex);

			return (write.SendPacketEx() == true ? Result.OK : Result.Failed);
		}
		public static Result OnRecv_A_FRIEND_CONFIRM(PacketRead reader, out FriendData data)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_CONFIRM);
			WaitingUI.Active(false);

			data = new FriendData();
			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				// Same layout as an accepted entry in the friend list reply except that the send
				// and receive flags are absent.
				data.regIndex = reader.ReadInt32();
				data.friendTeamNo = reader.ReadByte();
				data.friendIndex = reader.ReadInt32();
				data.friendDivision = reader.ReadByte();
				data.friendName = reader.ReadString();
				data.nation = reader.ReadByte();
				data.elapsedLoginTime = reader.ReadInt32();
				data.btOnline = reader.ReadByte();

                data.clubKey = reader.ReadInt32();
                string strLastLogoutTime = reader.ReadString();
                int versusPoint = reader.ReadInt32();

				// The new friend moves from the Respond list to the Accept list.
				friendMgr.AddFriend(FriendType.Accept, data, true);
				friendMgr.RemoveFriend(FriendType.Respond, data.friendIndex);
			}

			return new Result(btResult);
		}

		/// <summary>
		/// 친구 요청 취소
		/// </summary>
		public static Result OnSend_R_FRIEND_REQUEST_CANCEL(byte friendDevision, int friendIndex)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REQUEST_CANCEL) == false) return Result.Locked;
			WaitingUI.Active(true);

			PacketWriter write = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REQUEST_CANCEL, PACKET_ENCRYPT_TYPE.pET_NONE);
			write.Serialize(friendDevision);
			write.Serialize(friendIndex);

			return (write.SendPacketEx() == true ? Result.OK : Result.Failed);
		}
		public static Result OnRecv_A_FRIEND_REQUEST_CANCEL(PacketRead reader, out FriendData data)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_REQUEST_CANCEL);
			WaitingUI.Active(false);

			// data stays null on a failure result, and otherwise is whatever RemoveFriend returns
			// for the Request list.
			data = null;
			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				int tIndex = reader.ReadInt32();

				data = friendMgr.RemoveFriend(FriendType.Request, tIndex);
			}

			return new Result(btResult);
		}

		/// <summary>
		/// 친구 요청 거절 (받은 쪽이 거절할 때)
		/// </summary>
		public static Result OnSend_R_FRIEND_REQUEST_DENY(byte friendDivision, int friendIndex)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_FRIEND_REQUEST_DENY) == false) return Result.Locked;
			WaitingUI.Active(true);

			PacketWriter write = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_REQUEST_DENY, PACKET_ENCRYPT_TYPE.pET_NONE);
			write.Serialize(friendDivision);
			write.Serialize(friendIndex);

			return (write.SendPacketEx() == true ? Result.OK : Result.Failed);
		}
		public static Result OnRecv_A_FRIEND_REQUEST_DENY(PacketRead reader, out FriendData data)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_REQUEST_DENY);
			WaitingUI.Active(false);

			data = null;
			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				int index = reader.ReadInt32();

				// A denied request is removed from the Respond list by the index the server
				// echoes.
				data = friendMgr.RemoveFriend(FriendType.Respond, index);
			}

			return new Result(btResult);
		}

		/// <summary>
		/// 친구 삭제
		/// </summary>
		public static Result OnSend_R_FRIEND_DELETE(byte friendDivision, int friendIndex)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_FRIEND_DELETE) == false) return Result.Locked;
			WaitingUI.Active(true);

			PacketWriter write = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_DELETE, PACKET_ENCRYPT_TYPE.pET_NONE);
			write.Serialize(friendDivision);
			write.Serialize(friendIndex);

			return (write.SendPacketEx() == true ? Result.OK : Result.Failed);
		}
		public static Result OnRecv_A_FRIEND_DELETE(PacketRead reader, out FriendData data)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_DELETE);
			WaitingUI.Active(false);

			data = null;
			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				int tIndex = reader.ReadInt32();

				// A deleted friend is removed from the Accept list by the index the server
				// returns.
				data = friendMgr.RemoveFriend(FriendType.Accept, tIndex);
			}

			return new Result(btResult);
		}

		/// <summary>
		/// 마일리지 보내기
		/// </summary>
		public static Result OnSend_R_FRIEND_SEND_MILEAGE(List<FriendData> lstData)
		{
			// A null or empty list returns Result(0, 2001) before locking, so no packet is sent
			// and the waiting UI is not shown.
			if (lstData == null || lstData.Count == 0) return new Result(0, 2001);

			if (Packet.Lock(PROTOCOL_TYPE.R_FRIEND_SEND_MILEAGE) == false) return Result.Locked;
			WaitingUI.Active(true);

			PacketWriter write = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_SEND_MILEAGE, PACKET_ENCRYPT_TYPE.pET_NONE);
			write.Serialize((byte)lstData.Count);
			foreach (var data in lstData)
			{
				// Each entry is written index first, then division, the reverse of the confirm and
				// delete requests.
				write.Serialize(data.friendIndex);
				write.Serialize(data.friendDivision);
			}

			return (write.SendPacketEx() == true ? Result.OK : Result.Failed);
		}
		public static Result OnRecv_A_FRIEND_SEND_MILEAGE(PacketRead reader, out FriendsGiftInfo giftInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_SEND_MILEAGE);
			WaitingUI.Active(false);

			FriendList friends = friendMgr.GetFriends(FriendType.Accept);

			giftInfo = new FriendsGiftInfo();
			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				// Reply layout: a one-byte count, per friend a result byte and index, then
				// remaining mileage and gift count.
				int tTotalCount = (int)reader.ReadByte();
				giftInfo.friends = new List<FriendData>(tTotalCount);
				for (int i = 0; i < tTotalCount; i++)
				{
					int tCurResult = (int)reader.ReadByte();
					int tIndex = reader.ReadInt32();

					// Only entries with result 0 that are also in the Accept list are marked
					// isSendOK = false and collected; for results 0, 1, 0 at most two friends are
					// returned.
					if (tCurResult == 0)
					{
						FriendData tmp_data = friends.Find(tIndex);
						if (tmp_data != null)
						{
							tmp_data.isSendOK = false;
							giftInfo.friends.Add(tmp_data);
						}
					}
				}

				giftInfo.remainMileage = reader.ReadInt64();
				giftInfo.giftCount     = reader.ReadByte();
			}

			return new Result(btResult);
		}

		/// <summary>
		/// 마일리지 받기
		/// </summary>
		public static Result OnSend_R_FRIEND_RECV_MILEAGE(List<FriendData> lstData)
		{
			if (lstData == null || lstData.Count == 0) return new Result(0, 2001);

			if (Packet.Lock(PROTOCOL_TYPE.R_FRIEND_RECV_MILEAGE) == false) return Result.Locked;
			WaitingUI.Active(true);

			PacketWriter write = netMgr.PacketEx(PROTOCOL_TYPE.R_FRIEND_RECV_MILEAGE, PACKET_ENCRYPT_TYPE.pET_NONE);
			write.Serialize((byte)lstData.Count);
			foreach (var data in lstData)
			{
				write.Serialize(data.friendIndex);
				write.Serialize(data.friendDivision);
			}

			return (write.SendPacketEx() == true ? Result.OK : Result.Failed);
		}
		public static Result OnRecv_A_FRIEND_RECV_MILEAGE(PacketRead reader, out FriendsGiftInfo giftInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_FRIEND_RECV_MILEAGE);
			WaitingUI.Active(false);

			FriendList friends = friendMgr.GetFriends(FriendType.Accept);

			giftInfo = new FriendsGiftInfo();
			byte btResult = reader.ReadByte();
			// A nonzero result returns at once; unlike the send reply, remaining mileage comes
			// before the count here.
			if (btResult != 0) return new Result(btResult);
			{
				giftInfo.remainMileage = reader.ReadInt64();
				int tTotalCount = (int)reader.ReadByte();
				giftInfo.friends = new List<FriendData>(tTotalCount);
				for (int i = 0; i < tTotalCount; i++)
				{
					int tCurResult = (int)reader.ReadByte();
					int tIndex = reader.ReadInt32();

					if (tCurResult == 0)
					{
						FriendData tmp_data = friends.Find(tIndex);
						if (tmp_data != null)
						{
							// Successful entries found in the Accept list have isRecvOK cleared
							// and are collected for the caller.
							tmp_data.isRecvOK = false;
							giftInfo.friends.Add(tmp_data);
						}
					}
				}

				giftInfo.giftCount     = reader.ReadByte();
			}

			// Even with a zero result byte the call fails with Result(0, 1001) unless giftInfo
			// reports itself valid.
			return giftInfo.isValid ? Result.OK : new Result(0, 1001);
		}
        #region 0612
        /// <summary>
        /// 대전, 홈런 기록 전.현시즌 정보
        /// </summary>
        public static Result OnSend_R_GAMEMODE_LOBBY_INFO(byte isExistSeasonData)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_GAMEMODE_LOBBY_INFO) == false) return Result.Locked;
			WaitingUI.Active(true);

			PacketWriter write = netMgr.PacketEx(PROTOCOL_TYPE.R_GAMEMODE_LOBBY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			// The request body is just the one flag byte passed in.
			write.Serialize(isExistSeasonData);

			return (write.SendPacketEx() == true ? Result.OK : Result.Failed);
		}
		public static Result OnRecv_A_GAMEMODE_LOBBY_INFO(PacketRead reader, ref GameModeLobbyInfo lobbyInfo)
		{
            Packet.Unlock(PROTOCOL_TYPE.R_GAMEMODE_LOBBY_INFO);
			WaitingUI.Active(false);

            // The reply has no result byte; these seven season bytes are always read first so the
            // fields below stay aligned, even when the season manager is missing.
            byte btSeriesType = reader.ReadByte();
            byte btLevel = reader.ReadByte();
            byte btRound = reader.ReadByte();
            byte btWin = reader.ReadByte();
            byte btLose = reader.ReadByte();
            byte btDraw = reader.ReadByte();
            byte btConfirmedImmortal = reader.ReadByte();

            SeasonManager seasonMgr = Singleton<SeasonManager>.Inst;
            if (seasonMgr != null)
            {
                // Locally held season data takes priority, then lobby info stored earlier, and
                // only otherwise the server values; btConfirmedImmortal always comes from the
                // server.
                if (seasonMgr.seasonInfo.isExistSetInfo)
                {
                    btSeriesType = (byte)seasonMgr.seasonInfo.seriesType;
                    btLevel = (byte)seasonMgr.seasonInfo.seasonLevel;
                    btRound = (byte)seasonMgr.seasonInfo.roundIndex;
                    btWin = (byte)seasonMgr.userTeam.rankInfo.winCount;
                    btLose = (byte)seasonMgr.userTeam.rankInfo.loseCount;
                    btDraw = (byte)seasonMgr.userTeam.rankInfo.drawCount;
                }
                else if (seasonMgr.lobbyInfo.isInitialzed)
                {
                    btSeriesType = seasonMgr.lobbyInfo.btSeriesType;
                    btLevel = seasonMgr.lobbyInfo.btLevel;
                    btRound = seasonMgr.lobbyInfo.btRound;
                    btWin = seasonMgr.lobbyInfo.btWin;
                    btLose = seasonMgr.lobbyInfo.btLose;
                    btDraw = seasonMgr.lobbyInfo.btDraw;
                }

                seasonMgr.lobbyInfo.SetLobbyInfo(btSeriesType, btLevel, btRound, btWin, btLose, btDraw, btConfirmedImmortal);
			}

            // The rest is three blocks (versus, home run, turn versus), each beginning with an
            // expire time that is applied only after that block's other fields are read.
            int expireTimeTime = reader.ReadInt32();
            lobbyInfo.versusInfo.actionRanking = reader.ReadInt32();
            lobbyInfo.versusInfo.simulRanking = reader.ReadInt32();
            lobbyInfo.versusInfo.nActionRankPoint = reader.ReadInt32();
            lobbyInfo.versusInfo.nSimulRankPoint = reader.ReadInt32();

			lobbyInfo.versusInfo.btPlaying    = reader.ReadByte();
			lobbyInfo.versusInfo.btModeType   = reader.ReadByte();
			lobbyInfo.versusInfo.isActionEvent = reader.ReadByte();
			lobbyInfo.versusInfo.isSimulEvent = reader.ReadByte();
            lobbyInfo.versusInfo.expireTime.Active(expireTimeTime);

            // The same local variable is reused for each block's expire time, which is why each
            // Active call follows its own read.
            expireTimeTime = reader.ReadInt32();
            lobbyInfo.homerunInfo.nRank = reader.ReadInt32();
            lobbyInfo.homerunInfo.nPoint = reader.ReadInt32(); //점수
			lobbyInfo.homerunInfo.isEvent = reader.ReadByte();
            lobbyInfo.homerunInfo.expireTime.Active(expireTimeTime);

            expireTimeTime = reader.ReadInt32();
            lobbyInfo.turnVersusInfo.nActivePoint = reader.ReadInt32();
            lobbyInfo.turnVersusInfo.btTurnCount = reader.ReadByte();
            lobbyInfo.turnVersusInfo.isEvent = reader.ReadByte();
            lobbyInfo.turnVersusInfo.expireTime.Active(expireTimeTime);

            return Result.OK;
		}

		/// <summary>
		/// 상품 리스트 정보
		/// </summary>
		public static Result OnSend_R_SHOP_LIST(GoodsCategory category)
		{
			// The lock is taken before goods are removed, so a Locked return leaves that
			// category's goods untouched.
			if (Packet.Lock(PROTOCOL_TYPE.R_SHOP_LIST) == false) return Result.Locked;

			goodsMgr.RemoveGoods(category);
			WaitingUI.Active(true);

			PacketWriter write = netMgr.PacketEx(PROTOCOL_TYPE.R_SHOP_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);
			// The category is sent as a single byte.
			write.Serialize((byte)category);

			return (write.SendPacketEx() == true ? Result.OK : Result.Failed);
		}
        #endregion
    }
}
