/*
 * Client-side request and reply handlers for team-card trades, enchanting, training slots, roster
 * purchase and uniform equipping, all in the static GProtocol class. Most OnSend_ methods take a
 * per-protocol lock through Packet.Lock, show the waiting UI, serialize their arguments in a fixed
 * order and send, returning Locked, OK or Failed. The matching OnRecv_ method releases that lock,
 * hides the waiting UI and reads the reply field by field in the order the server writes it. On a
 * success code the receivers push new point and cash totals into userBase, update shared managers
 * such as cardMgr, trainingMgr, itemMgr and rosterMgr, and hand UI-ready data back through out or
 * ref parameters. Fields are read purely by position, so a change to any field's order or width
 * must be made on both ends.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Manage;
using UnityEngine;
	namespace Net {
	public static partial class GProtocol {

		#region : TRADE
		
		/// <summary>
		/// Requests trade offers: four option bytes, then a one-byte card count, then one int32 per
		/// card UID, so three UIDs make a 4 + 1 + 12 = 17 byte body.
		/// </summary>
		public static Result OnSend_R_TEAMCARD_TRADE( byte offerUp, byte overallUp, byte selectLeague, byte selectRegion, List<int> uid )
		{

			WaitingUI.Active(true);

			var writer = NetworkManager.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_TRADE, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize( offerUp );
			writer.Serialize( overallUp );
			writer.Serialize( selectLeague );
			writer.Serialize( selectRegion );
			// The count is cast to byte, so a list of 256 cards would send a count of 0 while the
			// loop below still writes all 256 UIDs.
			writer.Serialize( (byte)uid.Count );
			for( int i = 0; i < uid.Count; i++ )
			{
				writer.Serialize( uid[i] );
			}

			bool isSent = writer.SendPacketEx();

			return isSent ? Result.OK : Result.Failed;

		}

		/// <summary>
		/// Parses the trade reply. The header is read for every result, but suggestions and
		/// consumed material cards are read only on NET_RESULT_OK; otherwise both outputs stay
		/// null.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_TRADE( PacketRead reader, out List<TradeSuggestData> lstData, out TradeInfo tradeInfo )
		{
			// Releases the per-protocol lock before any parsing, so the lock is freed even when
			// the result is a failure code.
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_TRADE);

			WaitingUI.Active(false);

			// Result, the four option bytes, point, cash and the suggestion count are all read
			// before the result check, so they sit in the packet whatever the outcome.
			byte result = reader.ReadByte();

			byte isUpOffer = reader.ReadByte();
			byte isUpOverall = reader.ReadByte();
			byte league = reader.ReadByte();
			byte division = reader.ReadByte();


			long userPoint = reader.ReadInt64();
			long userCash = reader.ReadInt64();

			byte resultCount = reader.ReadByte();

			lstData = null;
			tradeInfo = null;


			if( result == (byte)PROTOCOL_RESULT_CODE.NET_RESULT_OK ) 
			{
				// 유저 캐쉬 , 유저 포인트 업데이트
				userBase.InitPrevExchange();
				userBase.Point_Change( userPoint );
				userBase.Cash_Change( userCash );

				lstData = new List<TradeSuggestData>();

				tradeInfo = new TradeInfo();
				tradeInfo.listMatData = new List<TradeMatData>();

				// Any nonzero byte counts as true, so 1 and 2 both turn the flag on.
				tradeInfo.IsUpOffer = isUpOffer > 0 ? true : false;
				tradeInfo.IsUpOverall = isUpOverall > 0 ? true : false;
				tradeInfo.league = league;
				tradeInfo.division = division;

				// Each suggestion takes 18 bytes: offer index and type bytes, obtain money int32,
				// player UID int32 and price int64.
				for( int i =0; i < resultCount; i++ )
				{
					TradeSuggestData data = new TradeSuggestData();

					data.btOfferIndex = reader.ReadByte();
					data.btOfferType = reader.ReadByte();
					data.nObtainMoney = reader.ReadInt32();
					data.nPlayerUID = reader.ReadInt32();
					data.playerPrice = reader.ReadInt64();

					lstData.Add( data );
				}

				// The material section follows the suggestions. Each UID is looked up in the local
				// card collection; found cards are recorded with their player ID and enchant, then
				// removed locally, while UIDs not found are still read, so the stream stays
				// aligned.
				byte materialCount = reader.ReadByte();
				for( int i =0; i < materialCount; i++ )
				{
					int uid = reader.ReadInt32();
						
					PlayerBase pc = Utility.FindPlayerCard( uid );
					if( pc != null)
					{
						TradeMatData matData = new TradeMatData();
						matData.playerID = pc.playerID;
						matData.enchantValue = pc.playerEnchant;

						tradeInfo.listMatData.Add( matData );

						Utility.RemovePlayerCard( pc );

					}
				}
					
			}

			// Wraps the raw result byte, so callers see the server's own code even on failure.
			return new Result( result );
		}

		#endregion

		#region : TRADE_SELECT
			
		/// <summary>
		/// Picks one suggested offer by index; returns Locked without sending if a select request
		/// is already pending.
		/// </summary>
		public static Result OnSend_R_TEAMCARD_TRADE_SELECT( byte index )
		{
			if( Packet.Lock( PROTOCOL_TYPE.R_TEAMCARD_TRADE_SELECT ) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_TRADE_SELECT, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize( index );

			bool isSent = writer.SendPacketEx();

			return isSent ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Reply layout: result, the isStecck code, a trade point value and the user point; the new
		/// card's fields follow only when the result is OK. info is null unless a card outcome code
		/// arrives.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_TRADE_SELECT( PacketRead reader, out TradeSelectInfo info )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_TEAMCARD_TRADE_SELECT );
			WaitingUI.Active(false);
			info =null;

			byte result = reader.ReadByte();
			byte isStecck = reader.ReadByte();
			// This value is read as a 4-byte int even though it is held in a long, so its width on
			// the wire is four bytes.
			long traPoint = reader.ReadInt32();
			long userPoint = reader.ReadInt64();

			if( result == (byte)PROTOCOL_RESULT_CODE.NET_RESULT_OK ) 
			{
				// 선수 카드 추가
				int uniqueID = reader.ReadInt32();
				// The card fields are read on every OK result, before isStecck is checked, so they
				// are consumed even when no card is built.
				int playerID = reader.ReadInt32();
				byte enchant = reader.ReadByte();
				byte recharge = reader.ReadByte();

				int skillUID		= reader.ReadInt32();
				long price			= reader.ReadInt64();
				byte rented	= reader.ReadByte();

				// 포인트 업데이트
				userBase.InitPrevExchange();
				// The point total is applied on any OK result, whether or not a card is granted
				// below.
				userBase.Point_Change( userPoint );
					
				// A card is built only when isStecck equals NET_RESULT_OK or TRADESTECK_SUCCESS;
				// for any other code info stays null while the result still reads as OK.
				if( isStecck == (byte)PROTOCOL_RESULT_CODE.NET_RESULT_OK || isStecck == (byte)PROTOCOL_RESULT_CODE.TRADESTECK_SUCCESS )
				{
					info = new TradeSelectInfo();

					// info already exists at this point, so if BuildCard yields nothing or a
					// non-PlayerBase, the caller gets an info with default playerID and overall.
					PlayerBase card = cardMgr.BuildCard( uniqueID, playerID, enchant ) as PlayerBase;
					if( card != null)
					{
						// The new card starts with zero training EXP and points and is unlocked;
						// recharge count, rental state, skill UID and price come from the reply.
						card.trainingEXP = 0;
						card.trainingPoint = 0;
						card.remainRecharter = recharge;
						card.SetRentalState(rented);
						card.isLock = false;

						//스킬UID.
						card.skillUID = skillUID;
						card.price = price;

						info.playerID = playerID;
						// overall is read after all card fields are assigned, so it reflects the
						// card as built.
						info.overall = card.overall;

						// Registers the new card with the collection manager, then refreshes the
						// enchant notice mark.
						collectionMgr.CheckingCard( card );	// 컬렉션

						Utility.CheckNoticeMark_Enchant( );
					}
				}
			}

			return new Result( result );
		}
		#endregion

		#region : TRADE_REOFFER_CHECK			
		/// <summary>
		/// Asks whether a re-offer is possible; the request carries no fields beyond the protocol
		/// header.
		/// </summary>
		public static Result OnSend_R_TEAMCARD_OFFER_CHECK( )
		{
			if( Packet.Lock( PROTOCOL_TYPE.R_TEAMCARD_OFFER_CHECK ) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_OFFER_CHECK , PACKET_ENCRYPT_TYPE.pET_NONE);

			bool isSent = writer.SendPacketEx();

			return isSent ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// The result code decides whether a suggestion list follows. Cool-time and reset-open
		/// codes carry no list, leaving lstData null and reoffer false; RESET_SUCCESS and
		/// TRADE_COUNTNOT carry one; any other code also yields null.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_OFFER_CHECK( PacketRead reader, out List<TradeSuggestData> lstData, out bool reoffer )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_TEAMCARD_OFFER_CHECK );
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			// The count byte is read for every result, before the switch, so it is always part of
			// the reply.
			byte resultCount = reader.ReadByte();

			lstData = null;
			reoffer = false;

			switch( result )
			{
				case (byte)PROTOCOL_RESULT_CODE.NET_RESULT_OFFER_COOLTIME:
				case (byte)PROTOCOL_RESULT_CODE.NET_RESULT_OFFER_COOLTIME_RESET:
				case (byte)PROTOCOL_RESULT_CODE.NET_RESULT_RESET_OPEN:
					break;

				case (byte)PROTOCOL_RESULT_CODE.NET_RESULT_RESET_SUCCESS:
				case (byte)PROTOCOL_RESULT_CODE.NET_RESULT_TRADE_COUNTNOT:
					lstData = new List<TradeSuggestData>();

					// Same 18-byte suggestion layout as the trade reply.
					for( int i =0; i < resultCount; i++ )
					{
						TradeSuggestData data = new TradeSuggestData();

						data.btOfferIndex = reader.ReadByte();
						data.btOfferType = reader.ReadByte();
						data.nObtainMoney = reader.ReadInt32();
						data.nPlayerUID = reader.ReadInt32();
						data.playerPrice = reader.ReadInt64();

						lstData.Add( data );
					}

					// reoffer is true only for NET_RESULT_TRADE_COUNTNOT; a successful reset
					// reports false.
					reoffer = result == (byte)PROTOCOL_RESULT_CODE.NET_RESULT_RESET_SUCCESS ? false : true;

					break;
				default:
					break;
			}

			return new Result( result );
		}

		#endregion

		#region : REOFFER
			
		/// <summary>
		/// Requests a new set of offers; btIsCash is sent as one byte chosen by the caller.
		/// </summary>
		public static Result OnSend_R_TEAMCARD_TRADE_REOFFER( byte btIsCash )
		{
			if( Packet.Lock( PROTOCOL_TYPE.R_TEAMCARD_TRADE_REOFFER ) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_TRADE_REOFFER, PACKET_ENCRYPT_TYPE.pET_NONE);
			writer.Serialize( btIsCash );

			bool isSent = writer.SendPacketEx();

			return isSent ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Same header and suggestion layout as the trade reply, but no material section follows
		/// and tradeInfo.listMatData is not assigned here.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_TRADE_REOFFER( PacketRead reader, out List<TradeSuggestData> lstData, out TradeInfo tradeInfo )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_TEAMCARD_TRADE_REOFFER );
			WaitingUI.Active(false);

			byte result = reader.ReadByte();

			byte isUpOffer = reader.ReadByte();
			byte isUpOverall = reader.ReadByte();
			byte league = reader.ReadByte();
			byte division = reader.ReadByte();


			long userPoint = reader.ReadInt64();
			long userCash = reader.ReadInt64();

			byte resultCount = reader.ReadByte();

			lstData = null;
			tradeInfo = null;

			// On any failure both outputs stay null, although the whole header has already been
			// consumed.
			if( result == (byte)PROTOCOL_RESULT_CODE.NET_RESULT_OK ) 
			{
				// 유저 캐쉬 , 유저 포인트 업데이트
				userBase.InitPrevExchange();
				userBase.Point_Change( userPoint );
				userBase.Cash_Change( userCash );

				lstData = new List<TradeSuggestData>();

				tradeInfo = new TradeInfo();

				tradeInfo.IsUpOffer = isUpOffer > 0 ? true : false;
				tradeInfo.IsUpOverall = isUpOverall > 0 ? true : false;
				tradeInfo.league = league;
				tradeInfo.division = division;

				for( int i =0; i < resultCount; i++ )
				{
					TradeSuggestData data = new TradeSuggestData();

					data.btOfferIndex = reader.ReadByte();
					data.btOfferType = reader.ReadByte();
					data.nObtainMoney = reader.ReadInt32();
					data.nPlayerUID = reader.ReadInt32();
					data.playerPrice = reader.ReadInt64();

					lstData.Add( data );
				}
			}

			return new Result( result );
		}
		#endregion

		#region : ENCHANT

		/// <summary>
		/// Enchant request: target card UID, material card UID, a protection byte and an int32
		/// protection cost, 13 bytes in all.
		/// </summary>
		public static Result OnSend_R_TEAMCARD_ENCHANT( int destPlayer, int srcPlayer, byte btProtect, int protectCost )
		{
			if( Packet.Lock( PROTOCOL_TYPE.R_TEAMCARD_ENCHANT ) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_TEAMCARD_ENCHANT, PACKET_ENCRYPT_TYPE.pET_NONE );

			writer.Serialize( destPlayer );
			writer.Serialize( srcPlayer );
			writer.Serialize( btProtect );
			writer.Serialize( protectCost );

			bool isSent = writer.SendPacketEx( );

			return isSent ? Result.OK : Result.Failed;

		}

		/// <summary>
		/// enchantPB always has three slots: [0] the target before the attempt, [1] the material
		/// card, [2] the target after the change. A slot stays null when its card is not found
		/// locally, and all stay null on failure.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_ENCHANT( PacketRead reader, out PlayerBase[] enchantPB, out bool isSuccess, out bool isProtected, out int obtainEnchantPoint)
		{
			Packet.Unlock( PROTOCOL_TYPE.R_TEAMCARD_ENCHANT );

			WaitingUI.Active(false);

			byte result = reader.ReadByte();

			enchantPB = new PlayerBase[3];
			isSuccess = false;
			isProtected = false;
			obtainEnchantPoint = 0;

			if( result == (byte)PROTOCOL_RESULT_CODE.NET_RESULT_OK ) 
			{
				// Only the value 1 counts as success; 0 or any other value is treated as failure.
				byte isSus		= reader.ReadByte(); // 0 : 실패, 1 : 성공
				isSuccess = isSus == 1 ? true : false;

                // Only the value 1 marks the attempt as protected.
                byte isPro = reader.ReadByte(); // 0 : none, 1 : 보호
                isProtected = isPro == 1 ? true : false;

                int destPlayerUid		= reader.ReadInt32(); 
				byte destPlayerEnchant	= reader.ReadByte();

				int srcPlayerUid	    = reader.ReadInt32();

				long point		= reader.ReadInt64();
				long cash		= reader.ReadInt64();
				long destPlayerPrice	= reader.ReadInt64();

				int playerEnchantPoint = reader.ReadInt32();
				// Multiplies the received point by 0.000001f and truncates toward zero, so
				// 2,500,000 gives 2 and any value below 1,000,000 gives 0.
				obtainEnchantPoint = (int)(playerEnchantPoint * 0.000001f);

				// 유저 캐쉬 , 유저 포인트 업데이트
				userBase.InitPrevExchange();			
				userBase.Point_Change(point);
				userBase.Cash_Change(cash);

				PlayerBase destPB = Utility.FindPlayerCard( destPlayerUid );
				if( destPB != null )
				{
					// Cloned before any field changes, so slot 0 keeps the pre-enchant state.
					enchantPB[0] = destPB.Clone();
				}

				PlayerBase srcPB  = Utility.FindPlayerCard( srcPlayerUid );
				if( srcPB != null)
				{
					enchantPB[1] = srcPB.Clone();
				}

				// 로스터 체인지
				for( int i=0 ; i< rosterMgr.rosterCount; i++)
				{
					rosterMgr[i].AdjustLineup(srcPlayerUid, destPB);
				}

				// Card fields change only when both cards exist locally; otherwise the array keeps
				// whichever clones were made and the material card is not removed.
				if( destPB != null && srcPB != null )
				{
					// On success the target takes the server's enchant level and price, and its
					// accumulated enchant point resets to 0.
					if(isSuccess == true)
					{
						destPB.playerEnchant = destPlayerEnchant;
						destPB.price = destPlayerPrice;
						destPB.playerEnchantPoint = 0;
					}
					else
					{
                        // An unprotected failure drops the target to enchant level 1 and takes the
                        // new price; a protected one keeps level and price. Both store the
                        // received enchant point.
                        if (isPro == 0)
                        {
                            destPB.playerEnchant = 1;
                            destPB.price = destPlayerPrice;
                        }

						destPB.playerEnchantPoint = playerEnchantPoint;
					}

					// The after-state clone is taken before the material card is removed, so slot
					// 1 still holds the material card as it was.
					enchantPB[ 2 ] = destPB.Clone();

					Utility.RemovePlayerCard( srcPB );

					Utility.CheckNoticeMark_Enchant();
				}


			}

			return new Result( result );
		}

		#endregion


		#region : ENCHANT CARD PRICE

		/// <summary>
		/// Asks the server for the price of a card at its current enchant value and at the next
		/// one.
		/// </summary>
		public static Result OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE( int playerID, byte nowEnchantValue )
		{
			if( Packet.Lock( PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_CARD_PRICE ) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_CARD_PRICE, PACKET_ENCRYPT_TYPE.pET_NONE );

			writer.Serialize( playerID );
			writer.Serialize( nowEnchantValue );

			bool isSent = writer.SendPacketEx( );

			return isSent ? Result.OK : Result.Failed;

		}

		/// <summary>
		/// Reads no result byte: the five ref values are overwritten in order (int32, byte, int64,
		/// byte, int64, 22 bytes) and the call always returns OK.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_ENCHANT_CARD_PRICE( PacketRead reader, ref int playerID, ref byte nowEnchantValue, ref long nowPlayerCardPrice, ref byte newEnchantValue, ref long newPlayerCardPrice)
		{
			Packet.Unlock( PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_CARD_PRICE );
			WaitingUI.Active(false);

			playerID = reader.ReadInt32();

			nowEnchantValue = reader.ReadByte();

			nowPlayerCardPrice = reader.ReadInt64();

			newEnchantValue = reader.ReadByte();

			newPlayerCardPrice = reader.ReadInt64();

			return new Result( (int)PROTOCOL_RESULT_CODE.NET_RESULT_OK );
		}

		#endregion

		#region : BUILDING - INFO

		/// <summary>
		/// Requests the full list of training slots; the body is empty.
		/// </summary>
		public static Result OnSend_R_TRAINING_INFO()
		{
			if( Packet.Lock( PROTOCOL_TYPE.R_TRAINING_INFO ) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_TRAINING_INFO, PACKET_ENCRYPT_TYPE.pET_NONE );

			bool isSent = writer.SendPacketEx( );

			return isSent ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Rebuilds the slot list from scratch: Cleanup runs first, then count entries of 11 bytes
		/// each are added, and the call always returns OK since no result byte is sent.
		/// </summary>
		public static Result OnRecv_A_TRAINING_INFO( PacketRead reader )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_TRAINING_INFO );
			WaitingUI.Active(false);

			byte count = reader.ReadByte();

			trainingMgr.Cleanup();
			for(int i=0; i<count; i++)
			{
				byte		slotIndex		= reader.ReadByte();
				int			cardUID			= reader.ReadInt32();
				// Remaining time is read as a single byte in this reply.
				int			remainTime		= reader.ReadByte();
				byte		trainingStep	= reader.ReadByte();
				int			enchantStep     = reader.ReadInt32();

				// A card UID of 0 or below marks an empty slot and is added with a null card;
				// other UIDs are resolved through cardMgr.
				trainingMgr.Add(slotIndex, (cardUID <= 0) ? null : cardMgr.FindCard(cardUID), trainingStep, enchantStep);
			}

			return Result.OK;
		}

		#endregion

		#region : BUILDING - BUY

		/// <summary>
		/// The slot index goes out as a four-byte int.
		/// </summary>
		public static Result OnSend_R_TRAINING_SLOT_ADD( int addSlotIndex )
		{
			if( Packet.Lock( PROTOCOL_TYPE.R_TRAINING_SLOT_ADD ) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TRAINING_SLOT_ADD, PACKET_ENCRYPT_TYPE.pET_NONE );

			writer.Serialize( addSlotIndex );

			bool isSent = writer.SendPacketEx( );

			return isSent ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// slotNo stays -1 unless the result is OK; on success the server's new slot count becomes
		/// the new slot's number, so a count of 3 adds slot 3, empty with step and enchant 0.
		/// </summary>
		public static Result OnRecv_A_TRAINING_SLOT_ADD( PacketRead reader, out int slotNo )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_TRAINING_SLOT_ADD );
			WaitingUI.Active(false);

			slotNo = -1;
			byte result = reader.ReadByte();
			if (result == (byte)PROTOCOL_RESULT_CODE.NET_RESULT_OK)
			{
				byte    newTraningSlotCount         = reader.ReadByte();
				long    newCash                     = reader.ReadInt64();

				slotNo = newTraningSlotCount;
                trainingMgr.Add(newTraningSlotCount, null, 0, 0);

                userBase.Cash_Change(newCash);
			}
			return new Result(result);
		}

		#endregion

		#region : BUILDING - START

		/// <summary>
		/// Starts training: slot byte, card UID, trainer item unique ID and how many trainers to
		/// use, 13 bytes.
		/// </summary>
		public static Result OnSend_R_TRAINING_START( byte slotIndex, int cardUID, int trainerUniqueID, int trainerUseCnt )
		{
			if( Packet.Lock( PROTOCOL_TYPE.R_TRAINING_START ) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_TRAINING_START, PACKET_ENCRYPT_TYPE.pET_NONE  );
			writer.Serialize( slotIndex );
			writer.Serialize( cardUID );
			writer.Serialize( trainerUniqueID );
			writer.Serialize( trainerUseCnt );

			bool isSent = writer.SendPacketEx( );

			return isSent ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// The OK reply carries 27 bytes after the result. traningData is built only if the card is
		/// found locally, and its enchant step comes from the card, not from the reply's
		/// enchantStep.
		/// </summary>
		public static Result OnRecv_A_TRAINING_START( PacketRead reader, out TraningData traningData )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_TRAINING_START );
			WaitingUI.Active(false);

			traningData = null;

			byte result = reader.ReadByte();
			if( result == (byte)PROTOCOL_RESULT_CODE.NET_RESULT_OK )
			{
				int			trainerUniqueID		= reader.ReadInt32();
				int			trainerUseCnt		= reader.ReadInt32();
				long        userPoint           = reader.ReadInt64();
				byte		slotIndex	        = reader.ReadByte();
				int			cardUID		        = reader.ReadInt32();
				byte		enchantStep         = reader.ReadByte();
				byte        trainingStep        = reader.ReadByte();
				int			remainTime          = reader.ReadInt32();

				PlayerBase card = cardMgr.FindCard(cardUID);
				if(card != null)
				{
					traningData = new TraningData();
					traningData.slotNo = slotIndex;
					traningData.playerID = card.playerID;
					traningData.enchatStep = card.playerEnchant;
					traningData.trainingStep = trainingStep;
				}

				// Sets the trainer item's count to the value the server sends back.
				itemMgr.ChangeItemCount( trainerUniqueID, trainerUseCnt );

				TrainingSlotData data = trainingMgr.GetDataBySlotIDx(slotIndex);
				if(data != null)
				{
					// Card or enchant mismatches between reply and slot are only logged; the slot
					// is still activated with the server's step and remaining time.
					if(data.cardUID != cardUID) Debug.LogErrorFormat("[TRAINING] start error : card({0} != {1})", cardUID, data.cardUID );
					if(data.enchantStep != enchantStep) Debug.LogErrorFormat("[TRAINING] start error : card({0}) enchant({1} != {2})", cardUID, enchantStep , data.enchantStep);					
					data.Active(trainingStep, remainTime);
				}

				// The point total is applied after the slot update, without the InitPrevExchange
				// call the trade handlers make first.
				userBase.Point_Change( userPoint );	// 유저 포인트 변경
			}

			return new Result( result );
		}

		#endregion

		#region : BUILDING - END

		/// <summary>
		/// Ends training for the given slot; the body is the single slot byte.
		/// </summary>
		public static Result OnSend_R_TRAINING_END( byte slotIndex )
		{
			if( Packet.Lock( PROTOCOL_TYPE.R_TRAINING_END ) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_TRAINING_END, PACKET_ENCRYPT_TYPE.pET_NONE );
			writer.Serialize( slotIndex );

			bool isSent = writer.SendPacketEx( );

			return isSent ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// pbs always has two slots: the card before and after Finish when training completes.
		/// finish and completeTrainingStep are ref, so they keep the caller's values unless the
		/// result is OK.
		/// </summary>
		public static Result OnRecv_A_TRAINING_END( PacketRead reader, out PlayerBase[] pbs, ref bool finish, ref int completeTrainingStep, out TraningData data )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_TRAINING_END );
			WaitingUI.Active(false);
			data = null;

			byte result = reader.ReadByte();
			pbs = new PlayerBase[2];

			if( result == (byte)PROTOCOL_RESULT_CODE.NET_RESULT_OK )
			{
				int cardUID	            = reader.ReadInt32();
				long userPoint          = reader.ReadInt64();
				byte enable             = reader.ReadByte();
				byte playerEnchantValue = reader.ReadByte();
				byte nowTStep           = reader.ReadByte();
				byte completeTStep      = reader.ReadByte();

				finish = enable == 1 ? true : false;
				// The server's step is lowered by one after int promotion, so 3 becomes 2 and 0
				// becomes -1.
				completeTrainingStep = completeTStep - 1;

				// The slot is found by card UID, not slot index; if none matches, a
				// TRAINING_END_SLOT_NOT_FIND failure is returned after finish and
				// completeTrainingStep were already set.
				TrainingSlotData slotData = trainingMgr.GetDataByCardUID(cardUID);
				if(slotData == null) return new Result(ResultParam.Failed, (ushort)ErrorCode.TRAINING_END_SLOT_NOT_FIND ); // 실패

				if(slotData.cardUID != cardUID) Debug.LogErrorFormat("[TRAINING] start error : card({0} != {1})", cardUID,  slotData.cardUID );
				if(slotData.enchantStep != nowTStep) Debug.LogErrorFormat("[TRAINING] start error : card({0}) enchant({1} != {2})", cardUID ,  nowTStep , slotData.enchantStep);					
				
				// data is filled before Finish or AdjustStep, so it reports the slot as it stood
				// before this reply was applied.
				data = new TraningData();
				data.slotNo = slotData.slotIndex;
				data.playerID = slotData.player.playerID;
				data.enchatStep = slotData.enchantStep;
				data.trainingStep = slotData.trainingStep;

				if( enable == 1 )
				{
					PlayerBase pb = slotData.player;
					pb.SetTrainingState(false);
					pb.price = userPoint;

					if(pb == null) pb = cardMgr.FindCard(cardUID);	// 슬롯입장에서 대응이 안되면 직접찾는다.
					if(pb == null) return new Result(ResultParam.Failed, (ushort)ErrorCode.TRAINING_END_PLAYER_NOT_FIND ); // 실패

					if( pb != null )
					{
						// The card is cloned around Finish(playerEnchantValue) to capture its
						// state on each side, then Clear empties the slot.
						pbs[0] = pb.Clone();
						slotData.Finish(playerEnchantValue);
						pbs[1] = pb.Clone();
					}

					slotData.Clear();
				}
				else
				{
					// If training is not finished, the slot moves to the server's completed step
					// and its remaining time drops to 0.
					slotData.AdjustStep( completeTStep );
					slotData.AdjustTime(0);
				}
				
			}

			return new Result( result );
		}

		#endregion

		#region : BUILDING - USE_ITEM

		/// <summary>
		/// Speed-up request: slot byte, a one-byte item count, then each item's unique ID and stack
		/// count.
		/// </summary>
		public static Result OnSend_R_TRAINING_USE_ITEM( byte slotIndex, List<ItemData> lstItem )
		{
			if( Packet.Lock( PROTOCOL_TYPE.R_TRAINING_USE_ITEM ) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_TRAINING_USE_ITEM, PACKET_ENCRYPT_TYPE.pET_NONE );

			writer.Serialize( slotIndex );			
			writer.Serialize( (byte)lstItem.Count );
			foreach( ItemData id in lstItem )
			{
				writer.Serialize( id.nUniqueID );
				writer.Serialize( id.nStackCount );
			}
			bool isSent = writer.SendPacketEx( );

			return isSent ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Returns null data on failure. On OK, each entry carries an item unique ID and the count
		/// left after use.
		/// </summary>
		public static Result OnRecv_A_TRAINING_USE_ITEM( PacketRead reader, out TraningHourCurtailment data )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_TRAINING_USE_ITEM );
			WaitingUI.Active(false);

			data = null;

			byte result = reader.ReadByte();
			if( result == (byte)PROTOCOL_RESULT_CODE.NET_RESULT_OK )
			{
				data = new TraningHourCurtailment();
				data.hourCurtailment = new List<TraningItem>();

				byte                slotIndex	        = reader.ReadByte();
				byte                itemCount	        = reader.ReadByte();

				for( int i =0; i < itemCount; i++ )
				{
					int uniqueID	= reader.ReadInt32();
					int itemCnt			= reader.ReadInt32(); //! 잔량

					ItemData id = null;
					if(itemMgr.GetItemByUniqueID(uniqueID, out id))
					{
						TraningItem traningItem = new TraningItem();
						traningItem.itemID = id.nItemID;
						// Amount used equals the local stack before the update minus what remains:
						// 10 held and 7 remaining records 3. It must run before ChangeItemCount
						// overwrites the stack.
						traningItem.itemCount = id.nStackCount - itemCnt;
						
						data.hourCurtailment.Add(traningItem);
					}

					// The count is updated even for items not found locally; those are just left
					// out of the report.
					itemMgr.ChangeItemCount( uniqueID, itemCnt );
				}

				// The new remaining time follows the item entries, so it must be read after the
				// loop.
				int remainTime			= reader.ReadInt32();

				// If the slot is missing, data still returns with its item list but with default
				// slot fields.
				TrainingSlotData slot = trainingMgr.GetDataBySlotIDx(slotIndex);
				if(slot != null)
				{
					slot.AdjustTime( remainTime );

					data.slotNo = slotIndex;
					data.playerID = slot.player.playerID;
					data.enchatStep = slot.enchantStep;
					data.trainingStep = slot.trainingStep;
				}


			}

			return new Result( result );
		}

		#endregion

		#region : BUILDING - CANCEL

		/// <summary>
		/// Cancels training for the given slot; the body is the single slot byte.
		/// </summary>
		public static Result OnSend_R_TRAINING_CANCEL( byte slotIndex )
		{
			if( Packet.Lock( PROTOCOL_TYPE.R_TRAINING_CANCEL ) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_TRAINING_CANCEL, PACKET_ENCRYPT_TYPE.pET_NONE );
			writer.Serialize( slotIndex );

			bool isSent = writer.SendPacketEx( );

			return isSent ? Result.OK : Result.Failed;
		}

		public static Result OnRecv_A_TRAINING_CANCEL( PacketRead reader )
		{
			Packet.Unlock( PROTOCOL_TYPE.R_TRAINING_CANCEL );
			WaitingUI.Active(false);

			// The result byte is widened to int; on OK the slot index follows and the matching
			// slot, if present, is cancelled.
			int result = reader.ReadByte();
			if( result == (byte)PROTOCOL_RESULT_CODE.NET_RESULT_OK )
			{
				byte                slotIndex	        = reader.ReadByte();

				TrainingSlotData slotData = trainingMgr.GetDataBySlotIDx(slotIndex);
				if(slotData != null)
				{
					slotData.Cancel();
				}
			}

			return new Result( result );
		}


		#endregion

		#region : ROSTER

		/// <summary>
		/// The roster number is sent as one byte, so values above 255 wrap.
		/// </summary>
		public static Result OnSend_R_ROSTER_PURCHASE(int rosterNo)
		{
			if( Packet.Lock( PROTOCOL_TYPE.R_ROSTER_PURCHASE ) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = Singleton<NetworkManager>.Inst.PacketEx( PROTOCOL_TYPE.R_ROSTER_PURCHASE, PACKET_ENCRYPT_TYPE.pET_NONE  );
			writer.Serialize((byte)rosterNo);

			bool isSent = writer.SendPacketEx( );

			return isSent ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// purchaseRosterNo is set only on OK. If BuildRoster returns null, a
		/// ROSTER_PURCHASE_ROSTER_ID_MISSING failure is returned before cash is updated and with
		/// the lineup entries unread.
		/// </summary>
		public static Result OnRecv_A_ROSTER_PURCHASE( PacketRead reader, ref byte purchaseRosterNo)
		{
			Packet.Unlock( PROTOCOL_TYPE.R_ROSTER_PURCHASE );
			WaitingUI.Active(false);

			byte result = reader.ReadByte();
			if (result == (byte)PROTOCOL_RESULT_CODE.NET_RESULT_OK)
			{
				purchaseRosterNo = reader.ReadByte();
				long newCash                = reader.ReadInt64();
				byte	playerCount	        = reader.ReadByte();

				Roster roster = rosterMgr.BuildRoster(purchaseRosterNo);
				if (roster == null)
					return new Result(ResultParam.Failed, (ushort)ErrorCode.ROSTER_PURCHASE_ROSTER_ID_MISSING); // 실패

				for ( int i = 0; i < playerCount; i++)
				{
					// Each lineup entry is 8 bytes: line, position and lineup table ID bytes, a
					// card UID int32 and a changed flag.
					int		lineNo			= reader.ReadByte();
					int		pos				= reader.ReadByte();
					int		tbLineupId		= reader.ReadByte();
					int		cardUID			= reader.ReadInt32();
					byte	ischanged		= reader.ReadByte();

					bool changed = (ischanged > 0);

                    // The position byte is cast straight to PlayerPosition, and the FindCard
                    // result is passed through even when the card is absent.
                    roster.ApplyLineup(tbLineupId, (PlayerPosition)pos, cardMgr.FindCard(cardUID), changed);
				}

                // Cash is applied only after every lineup entry has been placed.
                userBase.InitPrevExchange();
				userBase.Cash_Change(newCash);
			}

			return new Result( result );
		}

		#endregion 

		#region : UNIFORM

		/// <summary>
		/// 유니폼 장비
		/// <para> 로스터 갱신은 플래그를 비교하여 TRUE인 값들만 갱신
		/// </para>
		/// </summary>
		/// <param name="flagRosterNo">로스터 플래그</param>
		/// <param name="invenID">유니폼 아이템 유니크 ID</param>
		public static Result OnSend_R_EQUIP_UNIFORM(Bit32Flag flagRosterNo, int invenID)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_EQUIP_UNIFORM) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_UNIFORM, PACKET_ENCRYPT_TYPE.pET_NONE);

			// The loop counts set flags from defRosterNo through maxRosterNo inclusive first,
			// because the count byte must come before the entries.
			int equipCount = 0;
			for ( int rosterNo = Roster.defRosterNo; rosterNo <= Roster.maxRosterNo; ++rosterNo)
			{
				if (flagRosterNo[rosterNo])
				{
					++equipCount;
				}
			}

			writer.Serialize((byte)equipCount);

			// Writes one pair per set flag in ascending roster order, each carrying the same
			// invenID, so it lines up with the count sent above.
			for (int rosterNo = Roster.defRosterNo; rosterNo <= Roster.maxRosterNo; ++rosterNo)
			{
				if (flagRosterNo[rosterNo])
				{
					writer.Serialize(invenID);
					writer.Serialize((byte)rosterNo);
				}
			}

			bool isSent = writer.SendPacketEx();

			return isSent ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// 유니폼 장비
		/// </summary>
		public static Result OnSend_R_EQUIP_UNIFORM(List<int> lstRosterNO, int invenID)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_EQUIP_UNIFORM) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_EQUIP_UNIFORM, PACKET_ENCRYPT_TYPE.pET_NONE);

			// One pair per list entry, each with the same invenID; duplicate roster numbers are
			// sent as given.
			writer.Serialize((byte)lstRosterNO.Count);

			for (int index = 0; index < lstRosterNO.Count; ++index)
			{
				writer.Serialize(invenID);
				writer.Serialize((byte)lstRosterNO[index]);
			}

			bool isSent = writer.SendPacketEx();

			return isSent ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// lstInfo is always non-null and stays empty on failure. Each 9-byte entry clears the
		/// roster's current uniform with UnEquipUniform(rosterNo, 0) before equipping.
		/// </summary>
		public static Result OnRecv_A_EQUIP_UNIFORM(PacketRead reader, out List<EquipInfo> lstInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_EQUIP_UNIFORM);

			WaitingUI.Active(false);

			lstInfo = new List<EquipInfo>();

			byte result = reader.ReadByte();

			if ( result == (byte)PROTOCOL_RESULT_CODE.NET_RESULT_OK)
			{
				byte count = reader.ReadByte();

				for( int i = 0; i < count; ++i )
				{
					int invenID = reader.ReadInt32();
					int tableID = reader.ReadInt32();
					byte rosterNo = reader.ReadByte();

					itemMgr.UnEquipUniform(rosterNo, 0);

					bool isSuccess = itemMgr.OnEquipUniform(rosterNo, invenID, tableID);

					// Only successful equips are reported, but the roster's uniform is still
					// applied below whether or not the equip succeeded.
					if (isSuccess) lstInfo.Add(new EquipInfo(invenID, rosterNo));

					Roster rtd = rosterMgr.FindRoster((int)rosterNo);

					if (rtd != null) rtd.ApplyTeamUniform(invenID);
				}
			}
			else
			{
				Debug.LogErrorFormat("#Network : OnRecv_A_EQUIP_UNIFORM Error {0}", result);
			}

			return new Result(result);
		}

		/// <summary>
		/// Sends a single pair, so the count byte is fixed at 1.
		/// </summary>
		public static Result OnSend_R_UNEQUIP_UNIFORM(Int32 rosterNO, int invenID)
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_UNEQUIP_UNIFORM) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_UNEQUIP_UNIFORM, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize((byte)1);
			writer.Serialize(invenID);
			writer.Serialize((byte)rosterNO);

			bool isSent = writer.SendPacketEx();

			return isSent ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// The two lists are indexed together, so lstInvenID must have at least as many entries as
		/// lstRosterNO.
		/// </summary>
		public static Result OnSend_R_UNEQUIP_UNIFORM( List<int> lstRosterNO, List<int> lstInvenID )
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_UNEQUIP_UNIFORM) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_UNEQUIP_UNIFORM, PACKET_ENCRYPT_TYPE.pET_NONE);

			writer.Serialize( (byte)lstRosterNO.Count );

			for( int i = 0; i < lstRosterNO.Count; ++i )
			{
					writer.Serialize( lstInvenID[ i ] );
					writer.Serialize( (byte)lstRosterNO[ i ] );
			}

			bool isSent = writer.SendPacketEx();

			return isSent ? Result.OK : Result.Failed;
		}

		/// <summary>
		/// Each 5-byte entry holds an item ID and roster number; only unequips that itemMgr reports
		/// as successful go into lstInfo.
		/// </summary>
		public static Result OnRecv_A_UNEQUIP_UNIFORM(PacketRead reader, out List<EquipInfo> lstInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_UNEQUIP_UNIFORM);

			WaitingUI.Active(false);

			lstInfo = new List<EquipInfo>();

			byte result = reader.ReadByte();

			if (result == (byte)PROTOCOL_RESULT_CODE.NET_RESULT_OK)
			{
				byte count = reader.ReadByte();

				for (int i = 0; i < count; ++i)
				{
					int invenID = reader.ReadInt32();
					byte rosterNo = reader.ReadByte();

					bool isSuccess = itemMgr.UnEquipUniform((int)rosterNo, invenID);

					if (isSuccess) lstInfo.Add(new EquipInfo(invenID, rosterNo));
				}
			}
			else
			{
				Debug.LogErrorFormat("#Network : OnRecv_A_UNEQUIP_UNIFORM Error {0}", result);
			}

			return new Result(result);
		}

		/// <summary>
		/// 1vs1 유저 정보 요청
		/// </summary>
		public static Result OnSend_R_TURNVERSUS_USER_INFO()
		{
			// Requests the 1vs1 user info; the body is empty beyond the protocol header.
			if (Packet.Lock(PROTOCOL_TYPE.R_TURNVERSUS_USER_INFO) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			var writer = netMgr.PacketEx(PROTOCOL_TYPE.R_TURNVERSUS_USER_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

			bool isSent = writer.SendPacketEx();

			return isSent ? Result.OK : Result.Failed;
		}

		#endregion
	}

}
