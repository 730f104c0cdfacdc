/*
 * Client-side request and reply handlers for piece exchange, the recruit lobby, roulette, scouting
 * and the season mode. Most OnSend_ methods take a per-protocol lock with Packet.Lock, show the
 * waiting UI, build a packet through netMgr.PacketEx and send it. The matching OnRecv_ method
 * releases that lock, hides the waiting UI, and usually reads a leading result byte where zero
 * means success. It then reads the remaining fields in a fixed order and pushes them into shared
 * managers such as userBase, scoutMgr, rouletteMgr, seasonMgr and playerPieceMgr. Reads are
 * positional, so the order of every Read call must match the packet layout exactly.
 */
using UnityEngine;
using Match;

namespace Net
{
	public static partial class GProtocol
	{
		#region Receive Manual Handling

		/// <summary>
		/// Fills the caller's info only when the result byte is zero; on any other code info keeps
		/// its previous contents and only the wrapped result code is returned.
		/// </summary>
		public static Result OnRecv_A_PIECE_EXCHANGE(PacketRead reader, ref PieceExchangeResultInfo info)
		{
			// Unlocking comes first so that a failed exchange still lets the next request of this
			// type pass Packet.Lock.
			Packet.Unlock(PROTOCOL_TYPE.R_PIECE_EXCHANGE);

			WaitingUI.Active(false);

			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				#region success
				// PacketRead is consumed strictly in sequence, so moving or dropping one of these
				// reads shifts every later value.
				info.slotNo = reader.ReadByte();
				info.useGold = reader.ReadInt32();
				info.remainGold = reader.ReadInt64();
				info.playerUID = reader.ReadInt32();
				info.btEnchant = reader.ReadByte();
				info.playerPrice = reader.ReadInt64();
				info.usePiece = reader.ReadUInt16();

				// InitPrevExchange is called before each currency setter in this file, here before
				// the gold balance is replaced with remainGold.
				userBase.InitPrevExchange();
				userBase.Point_Change(info.remainGold);
				// 오늘 교환한 수 : 조각 화면의 오늘 교환 (로비의 값도 함께)
				playerPieceMgr.SetTodayPiece(info.usePiece);

				#endregion
			}

			return new Result(btResult);
		}

		public static Result OnSend_R_PIECE_DAILYCOUNT_EXTEND()
		{
			// Lock fails while a request of this type is still awaiting its reply; the method then
			// returns Locked without showing the waiting UI or sending.
			if (!Packet.Lock(PROTOCOL_TYPE.R_PIECE_DAILYCOUNT_EXTEND))
				return Result.Locked;

			WaitingUI.Active();

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_PIECE_DAILYCOUNT_EXTEND, PACKET_ENCRYPT_TYPE.pET_NONE);

			// On Failed the lock and the waiting UI set above stay active; only the matching
			// OnRecv_ handler clears them.
			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// On success the reply carries the new daily piece cap followed by the remaining cash
		/// balance.
		/// </summary>
		public static Result OnRecv_A_PIECE_DAILYCOUNT_EXTEND(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_PIECE_DAILYCOUNT_EXTEND);

			WaitingUI.Active(false);

			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				#region success
				ushort usTodayMaxPiece = reader.ReadUInt16();
				long nRemainCash = reader.ReadInt64();

				// The cap is stored before the cash change, and both are skipped for a nonzero
				// result code.
				playerPieceMgr.playerPieceData.UpdateTodayMaxPiece(usTodayMaxPiece);

				userBase.InitPrevExchange();
				userBase.Cash_Change(nRemainCash);

				#endregion
			}

			return new Result(btResult);
		}

		public static Result OnSend_R_RECRUIT_LOBBY_INFO()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_RECRUIT_LOBBY_INFO))
				return Result.Locked;

			WaitingUI.Active();

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_RECRUIT_LOBBY_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// This reply has no result byte and always returns OK. Its layout is five auction bytes,
		/// three scout option bytes, a counted scouter list, a counted scouter event list, then the
		/// piece summary.
		/// </summary>
		public static Result OnRecv_A_RECRUIT_LOBBY_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_RECRUIT_LOBBY_INFO);

			WaitingUI.Active(false);

			Auction.LobbyInfo info = new Auction.LobbyInfo();
			info.btSell = reader.ReadByte();
			info.btSellMax = reader.ReadByte();
			info.usSold = reader.ReadUInt16();
			info.btEventPer = reader.ReadByte();
			info.btEventSell = reader.ReadByte();

			// The auction lobby values are applied before anything else in the packet is read.
			auctionMgr.lobbyInfo.SetData(info);

			// Exactly three option bytes follow, and the loop index is cast to
			// SCOUTER_OPTION_TYPE, so they map to enum values 0, 1 and 2 in that order.
			for (int j = 0; j < 3; j++)
			{
				byte type = reader.ReadByte();

				scoutMgr.AddScoutOptionEventInfo((SCOUTER_OPTION_TYPE)j, type);
			}

			/* Scouter */
			byte scouterLen = reader.ReadByte();
			// Each scouter entry is five bytes: a kind byte and an expiry in seconds.
			for (int i = 0; i < scouterLen; ++i)
			{
				Scouter scouter = new Scouter();

				byte btScoutKind = reader.ReadByte();
				int nExpireSecond = reader.ReadInt32();

				scouter.btScoutKind = btScoutKind;
				scouter.nExpireSecond = nExpireSecond;

				// The timestamp array is created lazily with four slots, one per scout kind from 1
				// to 4.
				if (scoutMgr.m_EnterLobbySceneTime == null)
					scoutMgr.m_EnterLobbySceneTime = new System.DateTime[4];

				// Kinds are 1-based. Kind 3 stamps index 2, while kind 0 or 5 only logs an error,
				// and that scouter is still passed on below.
				if (btScoutKind >= 1 && btScoutKind <= scoutMgr.m_EnterLobbySceneTime.Length)
					scoutMgr.m_EnterLobbySceneTime[btScoutKind - 1] = System.DateTime.Now;
				else
					Debug.LogError("Out of Range Scout Kind = " + btScoutKind);
				// A warning is logged for every scouter entry, including those that failed the
				// range check.
				Debug.LogWarning("Scout : ScoutKind = " + btScoutKind);
				scoutMgr.RefreshLobbyScouterInfo(scouter);
			}

			/* Scouter Event */
			byte scouterEventLen = reader.ReadByte();
			// Each event entry is five bytes, and btKind is used only as the key passed to
			// SetScouterEventInfo.
			for (int i = 0; i < scouterEventLen; ++i)
			{
				byte btKind = reader.ReadByte();
				byte btPer = reader.ReadByte();
				byte btSale = reader.ReadByte();
				byte btType = reader.ReadByte();
				byte btSelectFlag = reader.ReadByte();
				ScouterEvent scouterEvent = new ScouterEvent(btPer, btSale, btType, btSelectFlag);

				scoutMgr.SetScouterEventInfo(btKind, scouterEvent);
			}

			#region Piece

			// The piece section comes last and lines up only if both counted loops above consumed
			// exactly their entries.
			byte btTodayPieceCount = reader.ReadByte();
			int buyGold = reader.ReadInt32();
			ushort todayMaxPieceCount = reader.ReadUInt16();
			PlayerPiece.PieceLobbyInfo pieceLobbyInfo = new PlayerPiece.PieceLobbyInfo(btTodayPieceCount, buyGold, todayMaxPieceCount);

			playerPieceMgr.SetPieceLobbyInfo(pieceLobbyInfo);

			#endregion

			return Result.OK;
		}

		/// <summary>
		/// Requests the roulette state; the request has no payload.
		/// </summary>
		public static Result OnSend_R_ROULETTE_INFO()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_ROULETTE_INFO))
				return Result.Locked;

			WaitingUI.Active();

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ROULETTE_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// On success the reply carries the roulette settings and then a counted list of slot
		/// items. For a nonzero code nothing else is read.
		/// </summary>
		public static Result OnRecv_A_ROULETTE_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_ROULETTE_INFO);

			WaitingUI.Active(false);

			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				int rouletteIndex = reader.ReadInt32();
				byte btRouletteType = reader.ReadByte();
				float goldRate = reader.ReadFloat();
				float cashRate = reader.ReadFloat();
				byte btFreeRouletteCount = reader.ReadByte();
				int nFreeRemainTime = reader.ReadInt32();

				// Cleanup runs before every setter, so the values below are applied after whatever
				// it resets.
				rouletteMgr.Cleanup();

				rouletteMgr.SetRouletteIndex(rouletteIndex);
				rouletteMgr.SetRouletteEventInfo(Roulette.eType.GOLD, goldRate);
				rouletteMgr.SetRouletteEventInfo(Roulette.eType.CASH, cashRate);
				rouletteMgr.SetFreeRouletteCount(btFreeRouletteCount);
				rouletteMgr.SetFreeRemainTime(nFreeRemainTime);
				rouletteMgr.SetRouletteEventValue(btRouletteType);

				// data caches the RouletteData for the last type seen and is fetched again only
				// when the type changes. For entry types GOLD, GOLD, CASH that means two lookups.
				Roulette.RouletteData data = null;
				byte len = reader.ReadByte();
				for (byte i = 0; i < len; i++)
				{
					byte type = reader.ReadByte();
					byte slotIndex = reader.ReadByte();

					// 메세지에서는 각 아이템 의 인덱스를 1부터 시작하여 보내고 있으니 1빼준다
					byte slot = (byte)(slotIndex - 1);
					// Each item entry is ten bytes: type, 1-based slot, item UID and price.
					int itemUID = reader.ReadInt32();
					int itemPrice = reader.ReadInt32();
					if (data == null || (Roulette.eType)type != data.type)
					{
						data = rouletteMgr.GetRouletteData((Roulette.eType)type);
					}

					// An entry is skipped when its type has no data or the slot is past the array.
					// A slotIndex of 0 wraps to 255 and is dropped unless the array exceeds 255
					// entries. Its bytes were already read, so later entries stay aligned.
					if (data != null && slot < data.items.Length)
					{
						data.items[(int)slot] = new ItemUnitEx(itemUID, itemPrice);
					}
				}
			}

			return new Result(btResult);
		}

		/// <summary>
		/// Writes the roulette index, type, free-spin flag and item UID in that order; an nItemUID
		/// of 0 marks a spin without an item.
		/// </summary>
		public static Result OnSend_R_ROULETTE_RECV(int rouletteIndex, byte btRouletteType, bool isFreeRoulette, int nItemUID)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_ROULETTE_RECV))
				return Result.Locked;

			WaitingUI.Active();

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_ROULETTE_RECV, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(rouletteIndex);
			writer.Serialize(btRouletteType);
			writer.Serialize(isFreeRoulette);
			writer.Serialize(nItemUID);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// On success resultInfo is replaced with a new object. On failure, and on the early
		/// item-lookup return, it is left untouched.
		/// </summary>
		public static Result OnRecv_A_ROULETTE_RECV(PacketRead reader, ref RouletteResultInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_ROULETTE_RECV);

			WaitingUI.Active(false);

			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				int usedItemID = 0;
				int UsedItemUID = reader.ReadInt32();
				byte btRouletteType = reader.ReadByte();
				byte receiveSlot = reader.ReadByte();
				byte btFreeRouletteCount = reader.ReadByte();
				// The server slot is 1-based. receiveSlot 3 becomes revisedSlot 2, and 0 wraps to
				// 255.
				byte revisedSlot = (byte)(receiveSlot - 1);

				// A nonzero UID means an inventory item paid for the spin. Zero means a free spin,
				// and then only the free spin count is updated.
				if (UsedItemUID != 0)
				{
					ItemData findedData = null;
					if (!itemMgr.GetItemByUniqueID(UsedItemUID, out findedData))
					{
						Debug.LogErrorFormat("Find Error UniqueID : {0}", UsedItemUID);

						// This returns before resultInfo is built and before the three balances
						// are read, so the currency values stay unapplied.
						return new Result(0, 1001);
					}
					else
					{
						usedItemID = findedData.nItemID;
						// One unit of the used item is consumed locally after its item ID is
						// captured for the result.
						itemMgr.UseItem(UsedItemUID, 1);
					}
				}
				else
				{
					usedItemID = 0;
					rouletteMgr.SetFreeRouletteCount(btFreeRouletteCount);
				}

				resultInfo = new RouletteResultInfo();
				resultInfo.usedItemID = usedItemID;
				// The index comes from rouletteMgr as set by the last roulette info reply, not
				// from this packet.
				resultInfo.rouletteIndex = rouletteMgr.rouletteIndex;
				resultInfo.rouletteType = btRouletteType;
				resultInfo.rouletteSlotIndex = revisedSlot;
				resultInfo.freeRouletteCount = btFreeRouletteCount;

				// The three balances follow the slot data and are read in the order point, cash,
				// mileage.
				long remainPoint = reader.ReadInt64();
				long remainCash = reader.ReadInt64();
				long remainMileage = reader.ReadInt64();
				userBase.InitPrevExchange();
				userBase.Point_Change(remainPoint);
				userBase.Cash_Change(remainCash);
				userBase.Mileage_Change(remainMileage);
			}

			return new Result(btResult);
		}

		public static Result OnSend_R_SCOUT_INFO()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SCOUT_INFO))
				return Result.Locked;

			WaitingUI.Active();

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// On success the reply carries a counted list of active scouters, ten bytes each, followed
		/// by a counted list of free-event entries.
		/// </summary>
		public static Result OnRecv_A_SCOUT_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_INFO);

			WaitingUI.Active(false);
			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				byte len = reader.ReadByte();

				for (int i = 0; i < len; ++i)
				{
					Scouter scouter = new Scouter();

					byte btScoutKind = reader.ReadByte();
					int nScoutIndex = reader.ReadInt32();
					byte btScoutCount = reader.ReadByte();
					int nExpireSecond = reader.ReadInt32();

					scouter.btScoutKind = btScoutKind;
					scouter.nScoutIndex = nScoutIndex;
					scouter.btScoutCount = btScoutCount;
					scouter.nExpireSecond = nExpireSecond;
					// IsEmpty 0 marks the scouter as occupied, the same value the dispatch reply
					// sets.
					scouter.IsEmpty = 0;

					// This is m_EnterSceneTime, separate from the m_EnterLobbySceneTime used by
					// the lobby handler; both use the same 1-based kind mapping and four slots.
					if (scoutMgr.m_EnterSceneTime == null)
						scoutMgr.m_EnterSceneTime = new System.DateTime[4];

					if (btScoutKind >= 1 && btScoutKind <= scoutMgr.m_EnterSceneTime.Length)
						scoutMgr.m_EnterSceneTime[btScoutKind - 1] = System.DateTime.Now;
					else
						Debug.LogError("Out of Range Scout Kind = " + btScoutKind);
					scoutMgr.AddScouterInfo(scouter);
				}

				// Each free event here is built with flag 1, whereas the dispatch reply passes the
				// flag byte sent by the server.
				byte freeEventCount = reader.ReadByte();
				for (int i = 0; i < freeEventCount; i++)
				{
					byte btScoutKind = reader.ReadByte();
					int nFreeRemainTime = reader.ReadInt32();

					ScoutFreeEvent eventInfo = new ScoutFreeEvent(1, nFreeRemainTime);
					scoutMgr.SetScoutFreeEvent(btScoutKind, eventInfo);
				}
			}

			return new Result(btResult);
		}

		/// <summary>
		/// Requests the player list of one scouter kind; the reply is read by
		/// OnRecv_A_SCOUT_DETAIL_INFO.
		/// </summary>
		public static Result OnSend_R_SCOUT_DETAIL_INFO(byte btScoutKind)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SCOUT_DETAIL_INFO))
				return Result.Locked;

			WaitingUI.Active();

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_DETAIL_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(btScoutKind);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// The result byte and the kind are both read before the result is checked, so the kind is
		/// consumed even on failure.
		/// </summary>
		public static Result OnRecv_A_SCOUT_DETAIL_INFO(PacketRead reader, ref Scouter scouter)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_DETAIL_INFO);

			WaitingUI.Active(false);
			byte btResult = reader.ReadByte();
			byte btKind = reader.ReadByte();
			if (btResult == 0)
			{
				byte len = reader.ReadByte();
				// The caller's scouter is replaced by the manager's instance for this kind. If
				// that is null, entries are still read to keep the stream aligned but are
				// discarded.
				scouter = scoutMgr.GetScouterByKind(btKind);

				// tmpCount counts entries with IsScoutComplete equal to 1. Afterwards btScoutCount
				// becomes 1 if any were complete, so two complete players still give 1, and none
				// gives 0.
				byte tmpCount = 0;
				for (int i = 0; i < len; ++i)
				{
					ScouterPlayer player = new ScouterPlayer();

					int nScoutIndex = reader.ReadInt32();
					byte btPlayerIndex = reader.ReadByte();
					int nPlayerID = reader.ReadInt32();
					byte btEnchantValue = reader.ReadByte();
					int nScoutCost = reader.ReadInt32();
					byte IsScoutComplete = reader.ReadByte();

					player.nScoutIndex = nScoutIndex;
					player.btPlayerIndex = btPlayerIndex;
					player.nPlayerID = nPlayerID;
					player.btEnchantValue = btEnchantValue;
					player.nScoutCost = nScoutCost;
					player.IsScoutComplete = IsScoutComplete;
					if (player.IsScoutComplete == 1)
						tmpCount++;
					// Players are appended to whatever lstPlayerData already holds.
					if (scouter != null)
						scouter.lstPlayerData.Add(player);
				}
				if (scouter != null)
					scouter.btScoutCount = tmpCount > 0 ? (byte)1 : (byte)0;
				// The kind is marked selected even when no scouter was found for it.
				scoutMgr.SetSelectScouter(btKind);
			}

			return new Result(btResult);
		}

		/// <summary>
		/// Writes the kind and then every int in optionData; no count is written, so the array
		/// length alone decides how many values go out.
		/// </summary>
		public static Result OnSend_R_SCOUT_DISPATCH(byte btScoutKind, int[] optionData)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SCOUT_DISPATCH))
				return Result.Locked;

			WaitingUI.Active();

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_DISPATCH, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(btScoutKind);
			for (int i = 0; i < optionData.Length; i++)
			{
				writer.Serialize(optionData[i]);
			}

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Mutates the caller's scouter in place, so a non-null instance is required. On success it
		/// is filled, registered with scoutMgr and selected.
		/// </summary>
		public static Result OnRecv_A_SCOUT_DISPATCH(PacketRead reader, ref Scouter scouter)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_DISPATCH);

			WaitingUI.Active(false);
			byte btResult = reader.ReadByte();
			if (btResult == 0)
			{
				byte btKind = reader.ReadByte();
				long nPoint = reader.ReadInt64();
				long nCash = reader.ReadInt64();

				byte btFreeEventFlag = reader.ReadByte();
				int nFreeEventRemainTime = reader.ReadInt32();
				ScoutFreeEvent eventInfo = new ScoutFreeEvent(btFreeEventFlag, nFreeEventRemainTime);

				byte playerCount = reader.ReadByte();

				// The scout index is set to the kind value, and the expiry is a fixed 3600 seconds
				// rather than a value read from the packet.
				scouter.btScoutKind = btKind;
				scouter.nScoutIndex = btKind;
				scouter.btScoutCount = 0;
				scouter.nExpireSecond = 3600;
				scouter.IsEmpty = 0;
				// The kind is 1-based, so kind 2 stamps index 1; this line needs m_EnterSceneTime
				// already created by an earlier scout info or lobby handler.
				scoutMgr.m_EnterSceneTime[btKind - 1] = System.DateTime.Now;

				userBase.InitPrevExchange();
				userBase.Point_Change(nPoint);
				userBase.Cash_Change(nCash);
				scoutMgr.SetScoutFreeEvent(btKind, eventInfo);

				// Player entries here are eleven bytes and, unlike the detail reply, carry no
				// scout index.
				for (byte i = 0; i < playerCount; i++)
				{
					ScouterPlayer player = new ScouterPlayer();
					byte btPlayerIndex = reader.ReadByte();
					int nPlayerID = reader.ReadInt32();
					byte btEnchantValue = reader.ReadByte();
					int nScoutCost = reader.ReadInt32();
					byte IsScoutComplete = reader.ReadByte();

					player.btPlayerIndex = btPlayerIndex;
					player.nPlayerID = nPlayerID;
					player.btEnchantValue = btEnchantValue;
					player.nScoutCost = nScoutCost;
					player.IsScoutComplete = IsScoutComplete;

					scouter.lstPlayerData.Add(player);
				}

				// Registration, selection and the option-state reset run only after the whole
				// player list is attached.
				scoutMgr.AddScouterInfo(scouter);
				scoutMgr.SetSelectScouter(btKind);
				scoutMgr.ResetSelectedScouterOptionState();

			}

			return new Result(btResult);
		}

		/// <summary>
		/// Sends the scouter kind and the index of the player to recruit, each as one byte.
		/// </summary>
		public static Result OnSend_R_SCOUT_RECRUIT(byte btScoutKind, byte btPlayerIndex)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SCOUT_RECRUIT))
				return Result.Locked;

			WaitingUI.Active();

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_RECRUIT, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(btScoutKind);
			writer.Serialize(btPlayerIndex);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Kind, player index, remaining points and the full-inventory flag are read before the
		/// result check, so info carries them even on failure. The recruited player fields are read
		/// only on success.
		/// </summary>
		public static Result OnRecv_A_SCOUT_RECRUIT(PacketRead reader, ref ScoutPlayerInfo info)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_RECRUIT);

			WaitingUI.Active(false);
			byte btResult = reader.ReadByte();
			info.btScoutKind = reader.ReadByte();
			info.btPlayerIndex = reader.ReadByte();
			info.nRemainPoint = reader.ReadInt64();
			info.IsFullInven = reader.ReadByte();

			if (btResult == 0)
			{
				info.nUniqueID = reader.ReadInt32();
				info.nPlayerUID = reader.ReadInt32();
				info.btEnchant = reader.ReadByte();
				info.btRecharter = reader.ReadByte();
				info.nSkillUID = reader.ReadInt32();
				info.nPlayerPrice = reader.ReadInt64();
				info.btRecharterAble = reader.ReadByte();

				userBase.InitPrevExchange();
				userBase.Point_Change(info.nRemainPoint);
				// After the points change, the player is marked complete and the scouter's list is
				// broken up for that kind.
				scoutMgr.CompleteScoutPlayer(info.btScoutKind, info.btPlayerIndex);
				scoutMgr.SetScoutListBreak(info.btScoutKind);
			}

			return new Result(btResult);
		}

		/// <summary>
		/// This request uses no Packet.Lock, so it never returns Locked and repeated sends are not
		/// blocked; its reply handler likewise calls no Unlock.
		/// </summary>
		public static Result OnSend_R_SCOUT_RELEASE(byte btScoutKind)
		{
			WaitingUI.Active();

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SCOUT_RELEASE, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize(btScoutKind);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// releaseKind is set from the packet whatever the result, so the caller always learns
		/// which kind the reply refers to.
		/// </summary>
		public static Result OnRecv_A_SCOUT_RELEASE(PacketRead reader, out byte releaseKind)
		{
			WaitingUI.Active(false);
			byte btResult = reader.ReadByte();
			byte btKind = reader.ReadByte();
			releaseKind = btKind;
			if (btResult == 0)
			{
				scoutMgr.SetScoutListBreak(btKind);
				userBase.InitPrevExchange();
			}
			return new Result(btResult);
		}
		public static Result OnSend_R_SEASON_INFO()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_INFO))
				return Result.Locked;

			WaitingUI.Active();

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Result 1 means no season: status Create and an early return. Result 0 parses the season.
		/// Any other code reads nothing more and is returned as is.
		/// </summary>
		public static Result OnRecv_A_SEASON_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_INFO);

			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (result == 1)
			{
				#region season not found
				seasonMgr.OnStatus(SeasonStatus.Create);

				return new Result(1, 1001);
				#endregion
			}

			if (result == 0)
			{
				#region season found
				// The whole fixed header is read before any checks, so the early returns below
				// leave only the variable sections unread.
				int teamID = reader.ReadInt32();
				int seasonYear = reader.ReadUInt16();
				int sereiesInfo = reader.ReadByte();
				int seasonLevel = reader.ReadByte();
				int gameCount = reader.ReadByte();
				int state = reader.ReadByte();
				int hrdCount = reader.ReadByte();
				int all_state = reader.ReadByte();
				int result_prev_rank = reader.ReadByte();
				int result_type = reader.ReadByte();
				int result_money = reader.ReadByte();
				int season_mission_member_id = reader.ReadInt32();
				int season_using_stamina_half = reader.ReadByte();
				int season_url = reader.ReadInt32();
				int season_misiion_reward_type = reader.ReadInt32();
				int season_mission_reward_item_id = reader.ReadInt32();
				int season_mission_state = reader.ReadByte();
				int season_action_point = reader.ReadInt32();

				// Series value 8 sets status Create and 7 sets Ending. Both return before the
				// ranking, condition and resume sections are read.
				if (sereiesInfo == 8)
				{
					seasonMgr.OnStatus(SeasonStatus.Create);

					return new Result(0, 1001);
				}

                if (sereiesInfo == 7)
                {
                        seasonMgr.OnStatus(SeasonStatus.Ending);

                        return new Result(0, 1002);
                }

				// An invalid level and team pair only logs an error. Everything after the header
				// is left unread and result 0 is returned.
				if (!Season.Utility.IsVaildSeason(seasonLevel, teamID))
				{
					Debug.LogErrorFormat("[SEASON] season(year.{0}, team.{1}) data error!", seasonYear, teamID);
				}
				else
				{
					seasonMgr.Start(seasonYear, seasonLevel, teamID, false);
					seasonMgr.Reset((SeasonSeries)sereiesInfo, gameCount, (SeasonMatchStatus)state);
					// Any positive result_money counts as true.
					seasonMgr.Result(result_type, result_prev_rank, (0 < result_money) ? true : false);      // last season result
					seasonMgr.SetHRDerby(hrdCount);
					seasonMgr.SetAllStar(all_state);
					seasonMgr.SetActionPoint(season_action_point);

					seasonMgr.matchMission.ApplyMission(season_mission_member_id, season_using_stamina_half, season_misiion_reward_type, season_mission_reward_item_id, season_url, season_mission_state);

					// Ranking
					byte teamCount = reader.ReadByte();
					// Each team record is twelve bytes. Teams not found after ID conversion are
					// skipped, but their bytes are still consumed.
					for (int teamIndex = 0; teamIndex < teamCount; ++teamIndex)
					{
						int tTeamID = reader.ReadInt32();
						byte tGameCount = reader.ReadByte();
						byte tWin = reader.ReadByte();
						byte tDraw = reader.ReadByte();
						short tGB = reader.ReadInt16();
						byte tFreeHit = reader.ReadByte();
						byte tCloseHit = reader.ReadByte();
						byte tStreak = reader.ReadByte();

						// Server team IDs are mapped into the client's ID space before lookup.
						tTeamID = seasonMgr.ConvertToUserTeamID(tTeamID);

						Season.Team team = seasonMgr.teamMgr.FindTeam(tTeamID);
						if (team != null)
						{
							team.rankInfo.ApplyTeamRecord(tGameCount, tWin, tDraw, tGB);
							team.recordInfo.ApplyOtherRecord(tFreeHit, tCloseHit, tStreak);
							team.SetGameCountFromRankInfo();
						}
					}

					// Rankings are recomputed once, after every team record has been applied, and
					// only if at least one record arrived.
					if (0 < teamCount)
						seasonMgr.teamRanking.ApplyRanking();

					// Player Condition
					byte conditionCount = reader.ReadByte();
					for (int condIndex = 0; condIndex < conditionCount; ++condIndex)
					{
						// Each entry is seven bytes. Players not found by FindPlayerCard are
						// skipped.
						int conditionPlayerID = reader.ReadInt32();
						int conditionValue = reader.ReadByte();
						int staminaScaling = reader.ReadInt16();

						PlayerBase playerBase = Manage.Utility.FindPlayerCard(conditionPlayerID);
						if (playerBase != null)
						{
							playerBase.condition = (ConditionState)conditionValue;
							playerBase.staminaScaling = staminaScaling;
						}
					}

					// next step
					seasonMgr.OnStatus(SeasonStatus.Load_MyRecord);

					// A match state of 1 adds a ten-byte resume block: inning, inning half cast to
					// Match.InningType, and the home and away scores.
					if (state == 1)
					{
						int resumeLastInning = reader.ReadByte();
						int resumeLastInningSub = reader.ReadByte();
						int resumeScoreHome = reader.ReadInt32();
						int resumeScoreAway = reader.ReadInt32();

						seasonMgr.resumeInfo.SetInning(resumeLastInning, (Match.InningType)resumeLastInningSub);
						seasonMgr.resumeInfo.SetScore(resumeScoreHome, resumeScoreAway);
					}
					#endregion
				}
			}

			return new Result(result);
		}

		public static Result OnSend_R_SEASON_LIST()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_LIST))
				return Result.Locked;

			WaitingUI.Active();

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_LIST, PACKET_ENCRYPT_TYPE.pET_NONE);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// This reply has no result byte and always returns OK. Each season entry is eleven bytes
		/// and is appended to createInfo.
		/// </summary>
		public static Result OnRecv_A_SEASON_LIST(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_LIST);

			WaitingUI.Active(false);

			byte successType = 0;
			byte successLevel = 0;

			byte seasonCount = reader.ReadByte();
			for (int seasonIndex = 0; seasonIndex < seasonCount; ++seasonIndex)
			{
				byte level = reader.ReadByte();
				byte status = reader.ReadByte();
				int openYear = reader.ReadInt32();
				int openTime = reader.ReadInt32();
				byte using_success = reader.ReadByte();

				// successLevel ends as the level of the last flagged entry. For levels 1, 2, 3
				// with flags 0, 1, 1 it becomes 3.
				if (using_success > 0)
				{
					successType = 1;
					successLevel = level;
				}

				Season.CreateBaseInfo info = new Season.CreateBaseInfo(level, status, openYear, openTime);
				seasonMgr.createInfo.AddCreateInfo(info);
			}
			seasonMgr.createInfo.SetNewSeasonOpenState((successType == 1) ? true : false, successLevel);

			return Result.OK;
		}

		public static Result OnSend_R_SEASON_START(SeasonSetInfo setInfo)
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_START))
				return Result.Locked;

			WaitingUI.Active();

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_START, PACKET_ENCRYPT_TYPE.pET_NONE);

			// The year is narrowed to ushort and the level to byte, so out-of-range values wrap;
			// level 300 would be sent as 44.
			writer.Serialize((ushort)setInfo.seasonYear);
			writer.Serialize((byte)setInfo.seasonLevel);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_A_SEASON_START(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_SEASON_START);

			WaitingUI.Active(false);

			// On success the reply holds the team and season, the mission values, 18 batter and 18
			// pitcher totals, then win, lose and draw counts.
			byte result = reader.ReadByte();
			if (result == 0)
			{
				int teamID = reader.ReadInt32();
				int seasonYear = reader.ReadUInt16();
				int seasonLevel = reader.ReadByte();

				int using_stamina = reader.ReadInt32();
				int mission_type = reader.ReadByte();
				int reward_type = reader.ReadInt32();
				int reward_index = reader.ReadInt32();

				// team record
				TeamTotalRecord record = new TeamTotalRecord(seasonMgr.userTeamID, seasonMgr.userTeamID);
				// All 18 batter values must be read to stay aligned, but only indices 0 to 14 are
				// stored.
				for (int i = 0; i < 18; ++i)
				{
					int value = reader.ReadInt32();

					if (i < 15)
						record.batterRecords.SetRecord((BatterRecord.Type)i, value);
				}

				for (int i = 0; i < 18; ++i)
				{
					int value = reader.ReadInt32();

					if (i < 18)
						record.pitcherRecords.SetRecord((PitcherRecord.Type)i, value);
				}

				Season.OtherRecord seasonResult = new Season.OtherRecord();
				seasonResult.winCount = reader.ReadInt32();
				seasonResult.loseCount = reader.ReadInt32();
				seasonResult.drawCount = reader.ReadInt32();

				// Debug.Break pauses the Unity editor on invalid data, and no season state is
				// changed on that path.
				if (!Season.Utility.IsVaildSeason(seasonLevel, teamID))
				{
					Debug.LogErrorFormat("[SEASON] season(level.{0}, team.{1}) data error!", seasonLevel, teamID);

					Debug.Break();
				}
				else
				{
					// Stamina is filled before Start and Reset set up the new season with true as
					// the last argument, zero games and Waiting status.
					Season.Utility.ApplyFillFullStamina();

					seasonMgr.Start(seasonYear, seasonLevel, teamID, true);
					seasonMgr.Reset(SeasonSeries.PennantRace, 0, SeasonMatchStatus.Waiting);
					seasonMgr.matchMission.ApplyMission(using_stamina, mission_type, reward_type, reward_index, 0, 0);

                    // The user team is looked up only after Start, and then receives the record
                    // and win/lose/draw totals parsed above.
                    Season.Team userTeam = seasonMgr.teamMgr.FindTeam(seasonMgr.userTeamID);
                    if (userTeam == null)
                    {
                        Debug.LogErrorFormat("[SEASON] user team({0}) find is failed!", seasonMgr.userTeamID);
                        
                        Debug.Break();
                    }
                    else
                    {
                        userTeam.SetTotalSeasonRecord(record);
                        userTeam.SetTotalSeasonResult(seasonResult);
                    }

					// Playing is set only when ApplyNextRound succeeds; otherwise the editor is
					// paused and the status is left as it was.
					if (seasonMgr.ApplyNextRound())
					{
						seasonMgr.OnStatus(SeasonStatus.Playing);
					}
					else
					{
						Debug.LogError("!!!--ERROR--!!!");

						Debug.Break();
					}
				}
			}

			return new Result(result);
		}

		public static Result OnSend_R_SEASON_ROUND()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_ROUND))
				return Result.Locked;

			WaitingUI.Active();

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_ROUND, PACKET_ENCRYPT_TYPE.pET_NONE);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Round results may arrive over several packets. The lock and waiting UI are released only
		/// on the packet whose leading byte is positive, which isLast reports to the caller.
		/// </summary>
		public static Result OnRecv_A_SEASON_ROUND(PacketRead reader, out bool isLast)
		{
			isLast = (0 < reader.ReadByte()) ? true : false;
			if (isLast)
			{
				Packet.Unlock(PROTOCOL_TYPE.R_SEASON_ROUND);

				WaitingUI.Active(false);
			}

			Season.PennantRace race = seasonMgr.pennantRace;
			// An invalid season or pennant race is logged and the editor paused, but reading
			// continues with race.
			if (seasonMgr.isValid == false || seasonMgr.pennantRace.isValid == false)
			{
				Debug.LogErrorFormat("[SEASON] Pennant-Race object isn't valid!");

				Debug.Break();
			}

			int teamMatchCount = reader.ReadUInt16();
			// Each match entry is 21 bytes. The count is a ushort, so it can exceed 255.
			for (int matchIndex = 0; matchIndex < teamMatchCount; ++matchIndex)
			{
				int round = reader.ReadByte();
				int idx_1st = reader.ReadInt32();
				int idx_2nd = reader.ReadInt32();
				int scoreHome = reader.ReadInt16();
				int scoreAway = reader.ReadInt16();
				int e_score_1st = reader.ReadInt32();
				int e_score_2nd = reader.ReadInt32();

				// Both team IDs are converted before the schedule lookup; unmatched entries are
				// logged and skipped after their bytes are read.
				idx_1st = seasonMgr.ConvertToUserTeamID(idx_1st);
				idx_2nd = seasonMgr.ConvertToUserTeamID(idx_2nd);

				Season.MatchInfo matchInfo = race.matchSchedule.Find(round, idx_1st, idx_2nd);
				if (matchInfo != null)
				{
					matchInfo.Result(scoreHome, scoreAway);
					matchInfo.ResultEx(e_score_1st, e_score_2nd);
				}
				else
				{
					Debug.LogErrorFormat("[SEASON] round({0}) match({1} vs {2}) find is faild!", round, idx_1st, idx_2nd);
				}
			}

			return Result.OK;
		}

		/// <summary>
		/// Requests season record data with an empty payload under the R_SEASON_RECORD_I lock.
		/// </summary>
		public static Result OnSend_R_SEASON_RECORD_I()
		{
			if (!Packet.Lock(PROTOCOL_TYPE.R_SEASON_RECORD_I))
				return Result.Locked;

			WaitingUI.Active();

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_SEASON_RECORD_I, PACKET_ENCRYPT_TYPE.pET_NONE);

			return writer.SendPacketEx() ? Result.OK : Result.Failed;
		}

		#endregion
	}
}
