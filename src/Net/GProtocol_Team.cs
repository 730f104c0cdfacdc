/*
 * Builds outgoing packets and parses server replies for player-card actions (lock, stat training
 * and reset, experience items, skill regrant, records) and for club features (connect, create,
 * search, join requests, own club, occupation, members). Most send methods take a per-protocol
 * lock through Packet.Lock, show the waiting UI, write fields in a fixed order and report OK,
 * Failed or Locked. The matching reply handlers release that lock, hide the UI, read a result byte
 * and, on success, read fields in exactly the order the server writes them. They either fill a ref
 * or out result object or update the shared clubMgr, userBase and itemMgr state. Any change to a
 * read or write order must be matched on the server, or every later field is misread.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Net
{
	using Club;

	/// <summary>
	/// 패킷 프로토콜 Static Class
	/// </summary>
	public static partial class GProtocol
	{
		/// <summary>
		/// Writes the id count as one byte, then each unique id, then the lock flag. This request
		/// is AES-encrypted, while the other requests here use pET_NONE.
		/// </summary>
		public static Result OnSend_R_TEAMCARD_LOCK(List<int> uIDs, bool isLock)
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_LOCK) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writter = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_LOCK, PACKET_ENCRYPT_TYPE.pET_AES);
			writter.Serialize((byte)uIDs.Count);
			for(int i = 0; i < uIDs.Count; ++i)
			{
				writter.Serialize(uIDs[i]);
			}
			// The conditional has type int, so the flag goes out through the int overload of
			// Serialize, not as the single byte used for the pitcher flag in the record request.
			writter.Serialize(isLock ? 1 : 0);

			return (writter.SendPacketEx())? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Unlocks and hides the waiting UI before reading anything, so both are released whatever
		/// the result code. On success it applies the returned lock state to each card found
		/// locally and collects those cards in lst. lst is cleared first, so afterwards it holds
		/// only the cards touched by this reply.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_LOCK(PacketRead reader, ref bool isLock, ref List<PlayerBase> lst)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_LOCK);
			WaitingUI.Active(false);

			byte nResult = reader.ReadByte();
			
			if(nResult == 0)
			{
				byte lockState = reader.ReadByte();
				// Any non-zero byte counts as locked, so 2 behaves like 1.
				isLock = (0 < lockState)? true : false;

				lst.Clear();
				byte count = reader.ReadByte();
				for(int i = 0; i < count; ++i)
				{
					var uID = reader.ReadInt32();
					// A missing card is logged and skipped, but its id has already been read, so
					// the following ids stay aligned.
					var player = Manage.Utility.FindPlayerCard(uID);
					if(player != null)
					{
						Debug.LogFormat("[선수:{3}] uID.({0}) pID.({1}) name({2})"
										, player.uniqueID, player.playerID, player.name
										, (0 < lockState)? "잠금" : "해제");

						player.isLock = isLock;

						lst.Add(player);
					}
					else
					{
						Debug.LogErrorFormat("[선수:{0}] 라인업관리자에 존재하지 않습니다.", uID);
					}
				}
			}

			return new Result(nResult);
		}

		/// <summary>
		/// Sends the card id, a one-byte entry count, then each training entry as two bytes: stat
		/// type and added value.
		/// </summary>
		public static Result OnSend_R_TEAMCARD_UPDATE_STAT(int nUniqueID, List<TrainingPoint> addStatList)
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_UPDATE_STAT) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writter = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_UPDATE_STAT, PACKET_ENCRYPT_TYPE.pET_NONE);
			writter.Serialize((int)nUniqueID);
			writter.Serialize((byte)addStatList.Count);
			for(int i = 0; i < addStatList.Count; ++i)
			{
				var row = addStatList[i];
				writter.Serialize((byte)row.type);
				writter.Serialize((byte)row.stat.statAddValue);
			}

			return (writter.SendPacketEx())? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Reply layout on success: card id, entry count, type and value byte pairs, then the
		/// remaining training points as an int. If the card is not found, the method returns
		/// Result(0, 1001) straight away. resultInfo keeps its old value and the rest of the reply
		/// is left unread.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_UPDATE_STAT(PacketRead reader, ref PlayerStatResultInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_UPDATE_STAT);
			WaitingUI.Active(false);

			byte	nResult		= reader.ReadByte();
			if(nResult == 0)
			{
				int uID	= reader.ReadInt32();
				var player = Manage.Utility.FindPlayerCard(uID);
				if(player == null)
				{
					return new Result(0, 1001);
				}

				// resultInfo is rebuilt for every successful reply, so stats from an earlier call
				// never carry over.
				resultInfo = new PlayerStatResultInfo(player);

				int cnt = reader.ReadByte();
				for(int i = 0; i < cnt; ++i)
				{
					var type	= reader.ReadByte();
					var addVal	= reader.ReadByte();

					resultInfo.AddStat(type, addVal);
				}
				// The training-point total comes after the stat list and must be read last.
				resultInfo.SetTrainingPoint(reader.ReadInt32());
			}
			return new Result(nResult);
		}

		public static Result OnSend_R_TEAMCARD_RESET_STAT(int nUniqueID)
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_RESET_STAT) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writter = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_RESET_STAT, PACKET_ENCRYPT_TYPE.pET_NONE);
			writter.Serialize((int)nUniqueID);

			return (writter.SendPacketEx())? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Reads card id, cash and training points before the card lookup. On success it zeroes
		/// every stat slot and stores the returned training points, then applies the new cash.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_RESET_STAT(PacketRead reader, ref PlayerStatResultInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_RESET_STAT);
			WaitingUI.Active(false);

			byte	nResult		= reader.ReadByte();
			if(nResult == 0)
			{
				int		uID			= reader.ReadInt32();
				long	cash		= reader.ReadInt64();
				int		tPoint		= reader.ReadInt32();

				var player = Manage.Utility.FindPlayerCard(uID);
				if(player == null)
				{
					return new Result(0, 1001);
				}

				resultInfo = new PlayerStatResultInfo(player);
				// Stat slots 0 through 13 are all set to 0, giving fourteen slots.
				for(byte s = 0; s < 14; ++s)
				{
					resultInfo.SetStat(s, 0);
				}
				resultInfo.SetTrainingPoint(tPoint);

				// Every currency change in this file comes right after InitPrevExchange. This one
				// happens only after the card was found, so an unknown card leaves the cash
				// untouched.
				userBase.InitPrevExchange();
				userBase.Cash_Change(cash);
			}
			return new Result(nResult);
		}

		/// <summary>
		/// Sends the card id, a one-byte entry count, then the inventory unique id and use count
		/// for each experience item.
		/// </summary>
		public static Result OnSend_R_TEAMCARD_USE_EXPITEM(int nUniqueID, List<ExpPoint> useExpList)
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_USE_EXPITEM) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writter = netMgr.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_USE_EXPITEM, PACKET_ENCRYPT_TYPE.pET_NONE);
			writter.Serialize((int)nUniqueID);
			writter.Serialize((byte)useExpList.Count);
			for(int i = 0; i < useExpList.Count; ++i)
			{
				writter.Serialize(useExpList[i].invenUID);
				writter.Serialize(useExpList[i].itemUseCount);
			}

			return (writter.SendPacketEx())? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Reply layout on success: card id, entry count byte, count pairs of inventory id and used
		/// count, then the previous level and previous experience. The count is read before the
		/// card lookup. When the card is missing, the method returns before reading any pair.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_USE_EXPITEM(PacketRead reader, ref PlayerExpResultInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_USE_EXPITEM);
			WaitingUI.Active(false);

			byte	nResult		= reader.ReadByte();
			if(nResult == 0)
			{
				int		uID		= reader.ReadInt32();
				var		cnt		= reader.ReadByte();

				var player = Manage.Utility.FindPlayerCard(uID);
				if(player == null)
				{
					return new Result(0, 1001);
				}
				// The result object is sized from the reply's count, but fewer items may be added
				// if some inventory ids are unknown locally.
				resultInfo = new PlayerExpResultInfo(player, cnt);

				for(byte i = 0; i < cnt; ++i)
				{
					int invenUID	= reader.ReadInt32();
					int itemCount	= reader.ReadInt32();

					ItemData usedItem = null;
					// Only items still present in the local inventory are consumed and recorded. A
					// pair for an unknown item is read and dropped, which keeps the stream
					// aligned.
					if(itemMgr.GetItemByUniqueID(invenUID, out usedItem))
					{
						itemMgr.UseItem(invenUID, itemCount);
						resultInfo.AddUseItem(usedItem, itemCount);
					}
				}

				// Both values must be read after the whole item list, since they follow it in the
				// reply.
				int prevLv	= reader.ReadInt32();
				int prevExp	= reader.ReadInt32();
				resultInfo.SetExpData(prevLv, prevExp);

				/*	레벨업에 의해 미션달성이 될 수 있으므로 Check 	*/
				Singleton<CollectionManager>.Inst.CheckingCard(resultInfo.player);
			}
			return new Result(nResult);
		}

		/// <summary>
		/// Sends only the card id.
		/// </summary>
		public static Result OnSend_R_TEAMCARD_SKILL_REGRANT(int pBaseUID)
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_SKILL_REGRANT) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writter = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_SKILL_REGRANT, PACKET_ENCRYPT_TYPE.pET_NONE);
			writter.Serialize(pBaseUID);

			return (writter.SendPacketEx())? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Reply layout on success: card id, new skill id, cash. The cash is applied before the
		/// card lookup, so it changes even when the card is missing and Result(0, 1001) is
		/// returned.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_SKILL_REGRANT(PacketRead reader, ref PlayerSkillResultInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_SKILL_REGRANT);
			WaitingUI.Active(false);

			byte nResult = reader.ReadByte();
			if(nResult == 0)
			{
				int   uID		= reader.ReadInt32();
				int   skillID	= reader.ReadInt32();
				long  cash		= reader.ReadInt64();

				userBase.InitPrevExchange();
				userBase.Cash_Change(cash);

				var player = Manage.Utility.FindPlayerCard(uID);
				if(player == null)
				{
					return new Result(0, 1001);
				}

				resultInfo = new PlayerSkillResultInfo(player);
				resultInfo.SetSkill(skillID);
			}
			return new Result(nResult);
		}

		/// <summary>
		/// Sends the card id and a one-byte pitcher flag: 1 for pitcher, 0 for batter.
		/// </summary>
		public static Result OnSend_R_TEAMCARD_RECORD(int nUniqueID, bool bPitcher)
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_TEAMCARD_RECORD) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);

			PacketWriter writter = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_TEAMCARD_RECORD, PACKET_ENCRYPT_TYPE.pET_NONE);
			writter.Serialize((int)nUniqueID);
			writter.Serialize((bPitcher) ? (byte)1 : (byte)0);

			return (writter.SendPacketEx())? Result.OK : Result.Failed;
		}
		/// <summary>
		/// This reply has no result byte: it starts with the card id and 18 Int16 totals. Then
		/// comes a count of extra blocks, each a type byte followed by 18 Int16 values. Type 0
		/// fills the season array and any other type fills the latest array. A repeated type
		/// overwrites the earlier block, and a missing block leaves its array at zero. The method
		/// returns OK unless the card is unknown.
		/// </summary>
		public static Result OnRecv_A_TEAMCARD_RECORD(PacketRead reader, ref PlayerRecordInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_TEAMCARD_RECORD);
			WaitingUI.Active(false);

			int[] vecPlayerRecord	= new int[18];
			int[] vecSeasonRecord	= new int[18];
			int[] vecLastRecord		= new int[18];

			// 선수 통합 기록 처리
			var nUID = reader.ReadInt32();
			for(int i = 0; i < 18; ++i)
			{
				vecPlayerRecord[i]	= reader.ReadInt16();
			}

			// 시즌 기록, 최신 기록을 처리
			byte cnt = reader.ReadByte();
			for(int i = 0; i < cnt; ++i)
			{
				var btType = reader.ReadByte();
				for(int j = 0; j < 18; ++j)
				{
					if(btType == 0)
					{
						vecSeasonRecord[j]	= reader.ReadInt16();
					}
					else
					{
						vecLastRecord[j]	= reader.ReadInt16();
					}
				}
			}

			// The lookup happens only after the whole reply is consumed, so an unknown card does
			// not leave unread data.
			var player = Manage.Utility.FindPlayerCard(nUID);
			if(player == null)
			{
				return new Result(0, 1001);
			}

			// The pitcher or batter branch below is picked from the card's own IsPitcher, not from
			// the flag sent with the request.
			resultInfo = new PlayerRecordInfo(player);

			//----------------------------------------
			// 통합 기록 처리
			//----------------------------------------
			if(player.IsPitcher())
			{
				PitcherRecord totalRecord;
				ApplyPitcherRecord(player, vecPlayerRecord, out totalRecord);
				PitcherRecord seasonRecord;
				ApplyPitcherRecord(player, vecSeasonRecord, out seasonRecord);
				PitcherRecord lastRecord;
				ApplyPitcherRecord(player, vecLastRecord, out lastRecord);

				resultInfo.SetRecord(totalRecord, seasonRecord, lastRecord);
			}
			else
			{
				BatterRecord totalRecord;
				ApplyBatterRecord(player, vecPlayerRecord, out totalRecord);
				BatterRecord seasonRecord;
				ApplyBatterRecord(player, vecSeasonRecord, out seasonRecord);
				BatterRecord lastRecord;
				ApplyBatterRecord(player, vecLastRecord, out lastRecord);

				resultInfo.SetRecord(totalRecord, seasonRecord,lastRecord);
			}
			
			return Result.OK;
		}
		/// <summary>
		/// Copies all 18 slots into PitcherRecord.Type values 0 to 17 in order, then stamps the
		/// card's enchant and main position.
		/// </summary>
		static void ApplyPitcherRecord(PlayerBase player, int[] vecRecord, out PitcherRecord record)
		{
			record = new PitcherRecord(player.uniqueID, player.playerID, 0);
			for(int i = 0; i < 18; ++i)
			{
				record.SetRecord((PitcherRecord.Type)i, vecRecord[i]);
			}
			record.SetBaseInfo(player.playerEnchant, (int)player.mainPosition);
		}
		/// <summary>
		/// Copies only slots 0 to 14 into BatterRecord.Type, so slots 15 to 17 of the batter arrays
		/// are ignored.
		/// </summary>
		static void ApplyBatterRecord(PlayerBase player, int[] vecRecord, out BatterRecord record)
		{
			record = new BatterRecord(player.uniqueID, player.playerID, 0);
			for(int i = 0; i < 15; ++i)
			{
				record.SetRecord((BatterRecord.Type)i, vecRecord[i]);
			}
			record.SetBaseInfo(player.playerEnchant, (int)player.mainPosition);
		}
		
		/// <summary>
		/// Shared reader for the club detail block used by search, join-request and own-club
		/// replies. A null clubBase is replaced by a new instance through the ref parameter, so the
		/// caller's field ends up holding it.
		/// </summary>
		static void OnRead_ClubDetail(PacketRead reader, ref ClubBase clubBase)
		{
			if(clubBase == null)
			{
				clubBase = new ClubBase();
			}

			clubBase.clubKey			= reader.ReadInt32();
			clubBase.clubName			= reader.ReadString();
			clubBase.emblemKey			= reader.ReadInt32();

			clubBase.emblem.stadiumID	= reader.ReadInt32();
			clubBase.emblem.winCount	= reader.ReadByte();
			clubBase.nationNO			= reader.ReadByte();
			clubBase.level				= reader.ReadByte();
			clubBase.curMemberCnt		= reader.ReadByte();
			clubBase.maxMemberCnt		= reader.ReadByte();
			clubBase.overall			= reader.ReadByte();
			clubBase.clubExp			= reader.ReadInt64();
			clubBase.actionPoint		= reader.ReadInt64();

			string introduce			= reader.ReadString();
			// The literal two-character sequence backslash-n is turned into real line breaks. For
			// example, Hi\nAll becomes two lines.
			clubBase.description		= introduce.Replace( "\\n", System.Environment.NewLine);

			// The creation time arrives as an int and is converted to local time by
			// Club.Utility.GetLocalTime.
			clubBase.createTime			= Club.Utility.GetLocalTime(reader.ReadInt32());
			clubBase.joinType			= (JoinType)reader.ReadByte();
			clubBase.accessType			= (AccessType)reader.ReadByte();
			clubBase.ranking			= reader.ReadInt32();
		}

		/// <summary>
		/// Unlike most requests, this one takes the lock but shows no waiting UI, and it carries no
		/// body.
		/// </summary>
		public static Result OnSend_R_CLUB_CONNECT()
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_CLUB_CONNECT) == false)
			{
				return Result.Locked;
			}

			PacketWriter writter = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_CONNECT, PACKET_ENCRYPT_TYPE.pET_NONE);
			
			return (writter.SendPacketEx())? Result.OK : Result.Failed;
		}
		/// <summary>
		/// On success it reads the club server address and port and registers them for
		/// SERVER_TYPE.CSERVER. The address is read with ReadStringA, not the ReadString used for
		/// other strings.
		/// </summary>
		public static Result OnRecv_A_CLUB_CONNECT(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_CONNECT);
			
			byte nResult		= reader.ReadByte();
			if(nResult == 0)
			{
				string ip = reader.ReadStringA();
				ushort port = reader.ReadUInt16();

				netMgr.UpdateServerInfo(SERVER_TYPE.CSERVER, ip, port);
			}
			return new Result(nResult);
		}

		/// <summary>
		/// The wire order differs from the parameter order: overall comes first, then name,
		/// introduce, emblemKey, joinType, accessType and nationID.
		/// </summary>
		public static Result OnSend_R_CLUB_CREATE(string name, string introduce, int emblemKey, byte joinType, byte accessType, byte overall, byte nationID)
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_CLUB_CREATE) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);
			
			PacketWriter writter = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_CREATE, PACKET_ENCRYPT_TYPE.pET_NONE);
			writter.Serialize(overall);
			writter.Serialize(name);
			writter.Serialize(introduce);
			writter.Serialize(emblemKey);
			writter.Serialize(joinType);
			writter.Serialize(accessType);
			writter.Serialize(nationID);
			
			return (writter.SendPacketEx())? Result.OK : Result.Failed;
		}
		/// <summary>
		/// On success it stores the new club key, applies SetDefault and makes the local member
		/// info Manager if one exists. Then it reads the point cost and cash cost.
		/// </summary>
		public static Result OnRecv_A_CLUB_CREATE(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_CREATE);
			WaitingUI.Active(false);

			byte nResult		= reader.ReadByte();
			if(nResult == 0)
			{
				clubMgr.userClub.clubBase.clubKey = reader.ReadInt32();
				clubMgr.userClub.clubBase.SetDefault();
				if(clubMgr.myMemberInfo != null)
				{
					clubMgr.myMemberInfo.authLevel = ClubMemberLevel.Manager;
				}
				
				long pointCost		= reader.ReadInt64();	//	구단생성비용 point
				long cashCost		= reader.ReadInt64();	//	구단생성비용 cash
				userBase.InitPrevExchange();	//	차감되는 경우입니다.

				// A cost of -1 means that currency is left unchanged. For example, pointCost -1
				// with cashCost 500 calls only Cash_Change(500).
				if(cashCost != -1)
				{
					userBase.Cash_Change(cashCost);
				}

				if(pointCost != -1)
				{
					userBase.Point_Change(pointCost);
				}
			}
			return new Result(nResult);
		}

		/// <summary>
		/// A null or empty name is sent as string.Empty, so the string field is always present.
		/// </summary>
		public static Result OnSend_R_CLUB_SEARCH(string name, byte level, byte filterType, byte searchType, byte pageNO)
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_CLUB_SEARCH) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);
			
			PacketWriter writter = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_SEARCH, PACKET_ENCRYPT_TYPE.pET_NONE);
			writter.Serialize((string.IsNullOrEmpty(name))? string.Empty : name);
			writter.Serialize(level);
			writter.Serialize(filterType);
			writter.Serialize(searchType);
			writter.Serialize(pageNO);

			return (writter.SendPacketEx())? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Results 0 and 1 both carry a page of clubs. 1 also marks the last page. Any other result
		/// leaves resultInfo null and sets nothing.
		/// </summary>
		public static Result OnRecv_A_CLUB_SEARCH(PacketRead reader, out SearchResultInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_SEARCH);
			WaitingUI.Active(false);

			resultInfo = null;

			byte nResult		= reader.ReadByte();
			if((0 <= nResult) && (nResult <= 1))
			{
				resultInfo = new SearchResultInfo();
				resultInfo.inviteColunt	= reader.ReadByte();

				int countClub = reader.ReadByte();
				resultInfo.lstSearch = new List<ClubSearch>(countClub);
				for(int i = 0; i < countClub; ++i)
				{
					// Each club is a detail block followed by five buff unique ids. These are
					// equipped at level 0, since search results carry no buff levels.
					ClubSearch club = new ClubSearch(null);
					OnRead_ClubDetail(reader, ref club.clubBase);
					if(club == null || club.clubBase == null)
					{
						return new Result(nResult, 1001);
					}
					club.buffs.Initialize(club.clubBase.level);
					for(int j = 0; j < 5; ++j)
					{
						var uID = reader.ReadInt32();
						club.buffs.Equip(j, uID, 0);
					}
					resultInfo.lstSearch.Add(club);
				}

				// Keys of clubs this user already applied to come next. Each one flags the
				// matching club on this page as waiting. Keys not on the page are read and
				// ignored. For example, key 42 flags only the entry whose clubKey is 42.
				resultInfo.joinSendCount = reader.ReadByte();
				for(int i = 0; i < resultInfo.joinSendCount; ++i)
				{
					var clubKey = reader.ReadInt32();
					for(int j = 0; j < resultInfo.lstSearch.Count; ++j)
					{
						if(resultInfo.lstSearch[j].clubKey == clubKey)
						{
							resultInfo.lstSearch[j].isWait = true;
						}
					}
				}
			}
			if(nResult == 1) // 마지막 페이지.
			{
				// Only result 1 sets isLastPage, and nothing here sets it back to false.
				clubMgr.searchInfo.isLastPage = true;
			}
			
			return new Result(nResult);
		}

		/// <summary>
		/// No lock is taken and no waiting UI is shown, so there is nothing to release later. Field
		/// order on the wire: clubKey, overall, introduce.
		/// </summary>
		public static Result OnSend_N_CLUB_JOIN_SEND(int clubKey, string introduce, byte overall)
		{
			PacketWriter writter = netMgr.PacketEx(PROTOCOL_TYPE.N_CLUB_JOIN_SEND, PACKET_ENCRYPT_TYPE.pET_NONE);
			writter.Serialize(clubKey);
			writter.Serialize(overall);
			writter.Serialize(introduce);

			return (writter.SendPacketEx())? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Does not touch any packet lock. Results 0 and 10 mean the user joined: the key is stored
		/// in clubMgr.clubBase and the local member becomes Athlete. Result 4 only returns the key.
		/// Any other result leaves clubKey at 0 and reads nothing more.
		/// </summary>
		public static Result OnRecv_E_CLUB_JOIN_FINISH(PacketRead reader, out int clubKey)
		{
			clubKey = 0;
			byte nResult		= reader.ReadByte();
			if(nResult == 0 || nResult == 10)	//	10은 Private 클럽으로 바로 가입되었을때임
			{
				clubKey = clubMgr.clubBase.clubKey = reader.ReadInt32();
				if(clubMgr.myMemberInfo != null)
				{
					clubMgr.myMemberInfo.authLevel = ClubMemberLevel.Athlete;
				}
			}
			else if(nResult == 4)	//	가입승인 요청 취소 상태
			{
				clubKey = reader.ReadInt32();
			}
			return new Result(nResult);
		}

		public static Result OnSend_R_CLUB_MYCLUB_INFO()
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_CLUB_MYCLUB_INFO) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);
			
			PacketWriter writter = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_MYCLUB_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			
			return (writter.SendPacketEx())? Result.OK : Result.Failed;
		}
		/// <summary>
		/// On success it reads the club detail into clubMgr.userClub.clubBase, then the club point,
		/// daily-check flag and received-request count. After that come five buff slots, each with
		/// a unique id and level.
		/// </summary>
		public static Result OnRecv_A_CLUB_MYCLUB_INFO(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MYCLUB_INFO);
			WaitingUI.Active(false);
			
			byte nResult		= reader.ReadByte();
			if(nResult == 0)
			{
				OnRead_ClubDetail(reader, ref clubMgr.userClub.clubBase);
				clubMgr.clubBase.clubPoint	= reader.ReadInt64();
				// Any non-zero byte counts as checked.
				clubMgr.dailyCheck.isCheck	= (reader.ReadByte() == 0)? false : true;
				clubMgr.joinRecvCount		= reader.ReadByte();
				// Buffs are initialized from the club level read just above, so the detail block
				// must be read first.
				clubMgr.buffs.Initialize(clubMgr.clubBase.level);
				for(int k = 0, count = 5; k < count; ++k)
				{
					var uID		= reader.ReadInt32();
					var blvl	= reader.ReadInt32();
					clubMgr.buffs.Equip(k, uID, blvl);
				}
			}
			return new Result(nResult);
		}
		/// <summary>
		/// An event with no result byte and no lock. It overwrites the previous and current
		/// occupation data in clubMgr.mainInfo, and gives both ownerClub fields fresh ClubOccupy
		/// objects each time.
		/// </summary>
		public static Result OnRecv_E_CLUB_MYCLUB_INFO_OCCUPY(PacketRead reader)
		{
			clubMgr.mainInfo.totalClubCount								= reader.ReadInt32();
			clubMgr.mainInfo.prevOccupy.weeklyIndex						= reader.ReadInt32();
			clubMgr.mainInfo.prevOccupy.stadiumID						= reader.ReadInt32();
			clubMgr.mainInfo.prevOccupy.ownerClub						= new Club.MainInfo.ClubOccupy();
			clubMgr.mainInfo.prevOccupy.ownerClub.clubBase.clubKey		= reader.ReadInt32();
			clubMgr.mainInfo.prevOccupy.ownerClub.clubBase.clubName		= reader.ReadString();
			clubMgr.mainInfo.prevOccupy.ownerClub.clubBase.emblemKey	= reader.ReadInt32();
			clubMgr.mainInfo.prevOccupy.ownerClub.clubBase.nationNO		= reader.ReadByte();
			clubMgr.mainInfo.prevOccupy.ownerClub.clubBase.level		= reader.ReadByte();
			clubMgr.mainInfo.prevOccupy.ownerClub.point					= reader.ReadInt64();
			clubMgr.mainInfo.prevOccupy.ownerClub.winFieldCount			= reader.ReadByte();
			clubMgr.mainInfo.prevOccupy.ownerClub.winStreekCount		= reader.ReadByte();
			clubMgr.mainInfo.prevOccupy.myClubPoint						= reader.ReadInt64();
			clubMgr.mainInfo.prevOccupy.myClubRank						= reader.ReadInt32();
			
			clubMgr.mainInfo.currOccupy.weeklyIndex						= reader.ReadInt32();
			clubMgr.mainInfo.currOccupy.stadiumID						= reader.ReadInt32();
			clubMgr.mainInfo.startTimer.Active							(reader.ReadInt32());
			clubMgr.mainInfo.endTimer.Active							(reader.ReadInt32());
			// isPlaying is worked out after startTimer has been given its value. A remaining time
			// of zero or less counts as already playing.
			clubMgr.mainInfo.isPlaying									= (clubMgr.mainInfo.startTimer.totalSeconds <= 0)? true : false;
			clubMgr.mainInfo.regStadiumCount							= reader.ReadInt32();
			
			// The current field id and counters come after the timers and stadium count, so the
			// current-occupation fields are not contiguous on the wire.
			clubMgr.mainInfo.currOccupy.fieldID							= reader.ReadByte();
			clubMgr.mainInfo.regFieldCount								= reader.ReadInt32();
			clubMgr.mainInfo.currOccupy.myFieldPoint					= reader.ReadInt64();
			clubMgr.mainInfo.currOccupy.myFieldRank						= reader.ReadByte();
			clubMgr.mainInfo.currOccupy.ownerClub						= new Club.MainInfo.ClubOccupy();
			clubMgr.mainInfo.currOccupy.ownerClub.clubBase.clubKey		= reader.ReadInt32();
			clubMgr.mainInfo.currOccupy.ownerClub.clubBase.clubName		= reader.ReadString();
			clubMgr.mainInfo.currOccupy.ownerClub.clubBase.emblemKey	= reader.ReadInt32();
			clubMgr.mainInfo.currOccupy.ownerClub.clubBase.nationNO		= reader.ReadByte();
			clubMgr.mainInfo.currOccupy.ownerClub.clubBase.level		= reader.ReadByte();
			clubMgr.mainInfo.currOccupy.ownerClub.point					= reader.ReadInt64();

			return Result.OK;
		}

		public static Result OnSend_R_CLUB_MEMBER_INFO(int userKey)
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_CLUB_MEMBER_INFO) == false)
			{
				return Result.Locked;
			}
			
			WaitingUI.Active(true);

			PacketWriter writter = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_MEMBER_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			writter.Serialize(userKey);
			
			return (writter.SendPacketEx())? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Result 0 carries the week number, a friend flag, the user key, profile fields, then a
		/// count of weekly entries, each with date index, week number, accumulated experience and
		/// donation. Result 2 carries a user key that is removed from the members list. Other
		/// results read nothing further.
		/// </summary>
		public static Result OnRecv_A_CLUB_MEMBER_INFO(PacketRead reader, ref MemberWeeklyInfos infos)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MEMBER_INFO);
			WaitingUI.Active(false);

			byte nResult		= reader.ReadByte();
			switch(nResult)
			{
			case 0:
				{
					int lastWeekNo	= reader.ReadInt32();	//	주간정보는 누적구조 입니다. 최근이 마지막 데이터.
					byte btFriend	= reader.ReadByte();
					int userKey		= reader.ReadInt32();
					
					byte divisionNO	= reader.ReadByte();
					string userName	= reader.ReadString();
					byte teamNO		= reader.ReadByte();
					byte nationNO	= reader.ReadByte();
					byte overall	= reader.ReadByte();
					long membership	= reader.ReadInt64();
					byte connState	= reader.ReadByte();//	접속상태	0 :  접속중, 1 : 오프라인
					int position	= reader.ReadInt32();
					
					infos = new MemberWeeklyInfos(lastWeekNo);

					// The friend flag is copied and infos.user is set only when the member is
					// already in the local list. Otherwise infos.user stays as MemberWeeklyInfos
					// left it.
					var member = clubMgr.members.Find(userKey);
					if(member != null)	//	Info -> Members 로 정보 복사
					{
						member.btFriend	= btFriend;
						infos.user		= member;
					}

					byte weekCount = reader.ReadByte();
					for(int i = 0; i < weekCount; ++i)
					{
						MemberWeeklyInfo wInfo = new MemberWeeklyInfo();
						wInfo.dateIndex	= reader.ReadInt32();
						wInfo.weekNo	= reader.ReadInt32();
						wInfo.accExp	= reader.ReadInt64();
						wInfo.donate	= reader.ReadInt64();

						infos.AddData(wInfo);
					}
				}
				break;
			case 2:	//	강퇴자 리스트에서 제거해 준다.
				{
					int userKey		= reader.ReadInt32();
					clubMgr.members.Remove(userKey);
					// The member count is recalculated from the list after removal, so it matches
					// what remains locally.
					clubMgr.clubBase.curMemberCnt = (uint)clubMgr.members.length;
				}
				break;
			}
			return new Result(nResult);
		}

		public static Result OnSend_R_CLUB_MEMBER_SYNC()
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_CLUB_MEMBER_SYNC) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);
			
			PacketWriter writter = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_MEMBER_SYNC, PACKET_ENCRYPT_TYPE.pET_NONE);
			
			return (writter.SendPacketEx())? Result.OK : Result.Failed;
		}
		/// <summary>
		/// On success it updates the role of each listed member found locally, then hands every
		/// returned key, found or not, to Clean.
		/// </summary>
		public static Result OnRecv_A_CLUB_MEMBER_SYNC(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_MEMBER_SYNC);
			WaitingUI.Active(false);

			byte nResult		= reader.ReadByte();
			if(nResult == 0)
			{
				int count		= reader.ReadByte();
				var uKeys = new List<int>(count);
				for(int i = 0; i < count; ++i)
				{
					int userKey				= reader.ReadInt32();
					ClubMemberLevel authLvl	= (ClubMemberLevel)reader.ReadByte();
					
					var member = clubMgr.members.Find(userKey);
					if(member != null)
					{
						member.authLevel = authLvl;
					}
					uKeys.Add(userKey);
				}

				clubMgr.members.Clean(uKeys);
				// The average is computed after Clean, so it reflects the member list as Clean
				// leaves it.
				clubMgr.clubBase.overall = clubMgr.members.CalcAvgOveall();
			}
			return new Result(nResult);
		}

		public static Result OnSend_R_CLUB_JOIN_SEND_INFO()
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_INFO) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);
			
			PacketWriter writter = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);

			return (writter.SendPacketEx())? Result.OK : Result.Failed;
		}
		/// <summary>
		/// This reply lists the clubs the user has applied to. Unlike the search reply, both counts
		/// come before the club list. There is no trailing key list, and every club is marked
		/// waiting directly.
		/// </summary>
		public static Result OnRecv_A_CLUB_JOIN_SEND_INFO(PacketRead reader, out SearchResultInfo resultInfo)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_INFO);
			WaitingUI.Active(false);

			resultInfo = null;
			
			byte nResult		= reader.ReadByte();
			if(nResult == 0)
			{
				resultInfo = new SearchResultInfo();
				resultInfo.joinSendCount	= reader.ReadByte();
				resultInfo.inviteColunt		= reader.ReadByte();

				int countClub				= reader.ReadByte();
				resultInfo.lstSearch		= new List<ClubSearch>(countClub);
				for(int i = 0; i < countClub; ++i)
				{
					ClubSearch club = new ClubSearch(null);
					OnRead_ClubDetail(reader, ref club.clubBase);
					if(club == null || club.clubBase == null)
					{
						return new Result(nResult, 1001);
					}
					club.isWait = true;
					club.buffs.Initialize(club.clubBase.level);
					for(int j = 0; j < 5; ++j)
					{
						var uID = reader.ReadInt32();
						club.buffs.Equip(j, uID, 0);
					}
					resultInfo.lstSearch.Add(club);
				}
			}
			return new Result(nResult);
		}

		public static Result OnSend_R_CLUB_JOIN_SEND_CANCEL(int clubKey)
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_CANCEL) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);
			
			PacketWriter writter = netMgr.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_CANCEL, PACKET_ENCRYPT_TYPE.pET_NONE);
			writter.Serialize(clubKey);

			return (writter.SendPacketEx())? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Parses the cancel reply, releases its lock and hides the UI. The club key is read for
		/// every result code, not only on success.
		/// </summary>
		public static Result OnSend_A_CLUB_JOIN_SEND_CANCEL(PacketRead reader, out int clubKey)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_CANCEL);
			WaitingUI.Active(false);
			
			byte nResult		= reader.ReadByte();
			clubKey				= reader.ReadInt32();
			return new Result(nResult);
		}

		/// <summary>
		/// Sends the requester's auth level and the requested page number.
		/// </summary>
		public static Result OnSend_R_CLUB_JOIN_RECV_INFO(byte authLevel, byte pageNO)
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_INFO) == false)
			{
				return Result.Locked;
			}

			WaitingUI.Active(true);
			
			PacketWriter writter = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
			writter.Serialize(authLevel);
			writter.Serialize(pageNO);

			return (writter.SendPacketEx())? Result.OK : Result.Failed;
		}
		/// <summary>
		/// Results 0 and 4 carry the page number, a user count, each applicant's key, division,
		/// name, team, nation, introduction and overall, and finally the received-request count.
		/// Other results leave pageNO at 0 and waitingUsers unchanged.
		/// </summary>
		public static Result OnRecv_A_CLUB_JOIN_RECV_INFO(PacketRead reader, out byte pageNO)
		{
			Packet.Unlock(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_INFO);
			WaitingUI.Active(false);

			pageNO				= 0;
			
			byte nResult		= reader.ReadByte();
			if(nResult == 0 || nResult == 4)
			{
				pageNO			= reader.ReadByte();
				int countClub	= reader.ReadByte();

				// The list is cleared before filling, so it holds only the applicants of the page
				// just received.
				clubMgr.waitingUsers.Clear();
				for(int i = 0; i < countClub; ++i)
				{
					User user = new User();
					
					user.userKey		= reader.ReadInt32();
					user.divisionNo		= reader.ReadByte();
					user.userName		= reader.ReadString();
					user.teamNO			= reader.ReadByte();
					user.nationNO		= reader.ReadByte();
					user.introduce		= reader.ReadString();
					user.overall		= reader.ReadByte();

					clubMgr.waitingUsers.Add(user);
				}
				clubMgr.joinRecvCount = reader.ReadByte();
			}
			return new Result(nResult);
		}
	}
}
