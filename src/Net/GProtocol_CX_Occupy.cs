/*
 * Client side of the club occupation exchanges: party registration and its cancel, slot change
 * requests with their cancel, confirm and deny replies, the match info fetch, the new-match notice
 * and club records. Each send here locks its PROTOCOL_TYPE_CX entry, shows the waiting UI and goes
 * out through SendPacketCx. The matching reply unlocks that entry and hides the UI before reading
 * anything, then changes clubMgr.occupyMgr state only when the result byte is 0. Out parameters
 * are assigned before the result check, so callers get defined values on failure. The E_ handler
 * is a server push and touches neither lock nor UI.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>참가 신청</summary>
		public static Result OnRecv_A_CLUB_OCCUPY_PARTY_REGIST(PacketRead reader,out int fieldIdx,out int slotIdx)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST);
			WaitingUI.Active(false);
			var result = reader.ReadByte();
			// Out parameters must be set on every path, so they are zeroed before the result check
			// and stay 0 on failure.
			fieldIdx = 0;
			slotIdx = 0;
			if(result == 0)
			{
				fieldIdx = reader.ReadByte();
				slotIdx = reader.ReadByte();
				// SetJoinFields(false) runs before the chosen field alone is marked, and party
				// user info is reset before the player is placed.
				clubMgr.occupyMgr.myClub.SetJoinFields(false);
				var field = clubMgr.occupyMgr.myClub.At_Field(fieldIdx);
				if(field != null)
					field.isJoin = true;
				clubMgr.occupyMgr.myClub.Reset_UserInfo();
				var party = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
				if(party != null)
				{
					// The new party entry is filled from clubMgr.myMemberInfo, then given the
					// field and slot from the reply before Refresh_UserInfo places it.
					var myPlayer = new global::Club.OccupyUser();
					myPlayer.CopyTo(clubMgr.myMemberInfo);
					myPlayer.fieldIdx = fieldIdx;
					myPlayer.slotIdx = slotIdx;
					party.Refresh_UserInfo(fieldIdx,slotIdx,myPlayer);				
				}
			}
			return new Result((int)result);
		}

		/// <summary>참가 취소</summary>
		public static Result OnSend_R_CLUB_OCCUPY_PARTY_REGIST_CANCLE()
		{
			if(false == Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST_CANCLE))
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST_CANCLE);
			// Occupy requests go out through SendPacketCx rather than SendPacketEx, paired with
			// their PROTOCOL_TYPE_CX lock.
			return (writer.SendPacketCx() == true) ? Result.OK : Result.Failed;
		}

		/// <summary>참가 취소</summary>
		public static Result OnRecv_A_CLUB_OCCUPY_PARTY_REGIST_CANCLE(PacketRead reader,out int fieldIdx,out int slotIdx)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_REGIST_CANCLE);
			WaitingUI.Active(false);
			var result = reader.ReadByte();
			fieldIdx = 0;
			slotIdx = 0;
			if(result == 0)
			{
				fieldIdx = reader.ReadByte();
				slotIdx = reader.ReadByte();	
				var field = clubMgr.occupyMgr.myClub.At_Field(fieldIdx);
				if(field != null)
					field.isJoin = false;
					
				var party = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
				if(party != null)
					party.Reset_UserInfo(userBase.nUserKey);
			}
			return new Result((int)result);
		}

		
		/// <summary>출전 변경 요청</summary>
		public static Result OnSend_R_CLUB_OCCUPY_CHANGE_SEND(int fieldIdx,int slotIdx)
		{
			if(false == Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_SEND))
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_SEND);
			// Field and slot are narrowed to single bytes on the wire, so each is expected to fit
			// in 0 to 255.
			writer.Serialize((byte)fieldIdx);
			writer.Serialize((byte)slotIdx);
			return (writer.SendPacketCx() == true) ? Result.OK : Result.Failed;
		}

		/// <summary>출전 변경 요청</summary>
		public static Result OnRecv_A_CLUB_OCCUPY_CHANGE_SEND(PacketRead reader,out int fieldIdx,out int slotIdx,out int userKey,out int registSec)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_SEND);
			WaitingUI.Active(false);
			var result = reader.ReadByte();
			fieldIdx = 0;
			slotIdx = 0;
			userKey = 0;
			registSec = 0;
			if(result == 0)
			{
				fieldIdx = reader.ReadByte();
				slotIdx = reader.ReadByte();
				// The reply names the user the change concerns, and the party is updated only when
				// one exists at the returned field index.
				userKey = reader.ReadInt32();
				var party = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
				if(party != null)
					party.Refresh_ChangeInfo(userKey, registSec);
					
			}
			return new Result((int)result);
		}
		/// <summary>출전 변경 요청 취소</summary>
		public static Result OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CANCEL()
		{
			if(false == Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CANCLE))
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CANCLE);
			return (writer.SendPacketCx() == true) ? Result.OK : Result.Failed;
		}

		/// <summary>출전 변경 요청 취소</summary>
		public static Result OnRecv_A_CLUB_OCCUPY_PARTY_CHANGE_CANCEL(PacketRead reader,out int fieldIdx,out int slotIdx,out int userKey)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CANCLE);
			WaitingUI.Active(false);
			var result = reader.ReadByte();
			fieldIdx = 0;
			slotIdx = 0;
			userKey = 0;

			if(result == 0)
			{
				fieldIdx = reader.ReadByte();
				slotIdx = reader.ReadByte();
				userKey = reader.ReadInt32();
				// Cancelling clears the pending change for the returned user key in that field's
				// party.
				var party = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
				if(party != null)
					party.Reset_ChangeInfo(userKey);
			}
			return new Result((int)result);
		}

		/// <summary>출전 변경 수락</summary>
		public static Result OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM()
		{
			if(false == Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM))
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM);
			return (writer.SendPacketCx() == true) ? Result.OK : Result.Failed;
		}

		/// <summary>출전 변경 수락</summary>
		public static Result OnRecv_A_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM(PacketRead reader,out int fieldIdx,out int slotIdx,out int userKey)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_CONFIRM);
			WaitingUI.Active(false);
			var result = reader.ReadByte();
			fieldIdx = 0;
			slotIdx = 0;
			userKey = 0;
			if(result == 0)
			{
				fieldIdx = reader.ReadByte();
				slotIdx = reader.ReadByte();
				userKey = reader.ReadInt32();			
				var myParty = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
				if(myParty != null )
				{
					var myPlayer = new global::Club.OccupyUser();
					// The placed entry is copied from the club member found by the returned user
					// key, so it carries that member's data rather than the local user's.
					myPlayer.CopyTo( clubMgr.members.Find(userKey));
					myPlayer.fieldIdx = fieldIdx;
					myPlayer.slotIdx = slotIdx;
					myParty.Refresh_UserInfo(fieldIdx,slotIdx,myPlayer);
				}
			}
			return new Result((int)result);
		}

		/// <summary>출전 변경 거부</summary>
		public static Result OnSend_R_CLUB_OCCUPY_PARTY_CHANGE_DENY()
		{
			if(false == Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_DENY))
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_DENY);
			return (writer.SendPacketCx() == true) ? Result.OK : Result.Failed;
		}

		/// <summary>출전 변경 거부</summary>
		public static Result OnRecv_A_CLUB_OCCUPY_PARTY_CHANGE_DENY(PacketRead reader,out int fieldIdx,out int slotIdx,out int userKey)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTY_CHANGE_DENY);
			WaitingUI.Active(false);
			var result = reader.ReadByte();
			fieldIdx = 0;
			slotIdx = 0;
			userKey = 0;
			if(result == 0)
			{
				// This reply carries field and slot as 32-bit integers, where the other party
				// replies read single bytes.
				fieldIdx = reader.ReadInt32();
				slotIdx = reader.ReadInt32();
				userKey = reader.ReadInt32();			
				var myParty = clubMgr.occupyMgr.myClub.At_Party(fieldIdx);
				if(myParty != null )
				{
					myParty.Reset_ChangeInfo(userKey);
				}
			}
			return new Result((int)result);
		}

		/// <summary>공성점령전 상대 길드의 파티원 정보 요청</summary>
		public static Result OnSend_R_CLUB_OCCUPY_PARTYMATCH_INFO(int stadiumID)
		{
			if(false == Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_INFO))
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_INFO);
			writer.Serialize(stadiumID);
			return (writer.SendPacketCx() == true) ? Result.OK : Result.Failed;
		}

		/// <summary>공성점령전 상대 길드의 파티원 정보 요청</summary>
		public static Result OnRecv_A_CLUB_OCCUPY_PARTYMATCH_INFO(PacketRead reader,out int fieldIdx,out int stadiumID)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_INFO);
			WaitingUI.Active(false);
			var result = reader.ReadByte();
			// A fresh OccupyMatch is built for each reply and holds the parsed data until
			// matchInfo.Setting receives both clubs.
			var occupyMatch = new global::Club.OccupyMatch();
			// Field index and stadium ID are read before the result check, so both out values come
			// from the packet even when the request failed.
			fieldIdx = reader.ReadByte();
			stadiumID = reader.ReadInt32();
			if(result == 0)
			{
				occupyMatch.homeClub.field.stadiumID = stadiumID;
				occupyMatch.homeClub.field.fieldIdx = fieldIdx;
				occupyMatch.homeClub.field.myRank = reader.ReadByte();		//출전 순서
				//가디언점령전 파티전 매치 정보
				occupyMatch.homeClub.party.fieldIdx = fieldIdx;
				occupyMatch.homeClub.party.matchIdx = reader.ReadInt32();			//이번 경기의 파티원 정보를 확인하기 용한 키 값
				occupyMatch.homeClub.party.partyPoint.point = reader.ReadInt64();	//파티원 포인트값
				occupyMatch.homeClub.party.partyPoint.win = reader.ReadInt32();		//승수
				occupyMatch.homeClub.party.partyPoint.draw = reader.ReadInt32();	//무승부
				occupyMatch.homeClub.party.partyPoint.lose = reader.ReadInt32();	//패수
				int newMatchTime = reader.ReadInt32();			//파티전 시작 시간
				occupyMatch.homeClub.field.newMatchTime = newMatchTime;				// 파티전 시작 시간
	
				//가디언 리더보드 정보
				occupyMatch.homeClub.clubBase.division = reader.ReadByte();		//디비전
				//자신의 길드 정보 복사
				if(clubMgr.clubBase != null)
					occupyMatch.homeClub.clubBase = clubMgr.clubBase.Clone();
				//파티원 인원 수
				var homeUserCnt = reader.ReadByte();
				// Each home member gets the shared field index and isMyUser true, and is then
				// filled through CopyTo from the matching club member when one is found.
				for(int i = 0; i < homeUserCnt; ++i)
				{
					var user = new global::Club.OccupyUser();
					user.btBlindInfo = 0; //아군은 필요가 없어여
					user.fieldIdx = fieldIdx;
					user.slotIdx = reader.ReadByte();			//파티짐에서 자신의 슬롯 위치
					user.userKey = reader.ReadInt32();			//유저 고유키
					user.point.point = reader.ReadInt64();		//포인트값
					user.point.win = reader.ReadInt32();		//승
					user.point.draw = reader.ReadInt32();		//무승부
					user.point.lose = reader.ReadInt32();		//패
	
					user.registSec = reader.ReadInt32();		//파티전 참가시 자신의 

					user.btMatching = reader.ReadByte();	//매칭취소, 로그아웃 등으로 이탈하는 경우 0, 대전이 있으면 1
					user.playCount = reader.ReadByte();	//플레이횟수
					user.isMyUser = true;
					var orgUser = clubMgr.members.Find(user.userKey);
					if(orgUser != null)
						user.CopyTo(orgUser);
					occupyMatch.homeClub.party.users.Add(user);
				}

				//공성팀 리더보드 정보 
				occupyMatch.awayClub.field.stadiumID = stadiumID;
				// The away club block starts right after the last home member with no separator,
				// so both lists must be read in full and in order.
				occupyMatch.awayClub.field.fieldIdx = fieldIdx;
				occupyMatch.awayClub.clubBase.clubKey = reader.ReadInt32();
				occupyMatch.awayClub.clubBase.division = reader.ReadByte();
				occupyMatch.awayClub.clubBase.clubName = reader.ReadString();
				occupyMatch.awayClub.clubBase.emblemKey = reader.ReadInt32();
				occupyMatch.awayClub.clubBase.nationNO = reader.ReadByte();		//국가코드
				occupyMatch.awayClub.clubBase.level = reader.ReadByte();			//레벨
				occupyMatch.awayClub.party.partyPoint.point = reader.ReadInt64();//포인트
				occupyMatch.awayClub.party.partyPoint.win = reader.ReadInt32();	//승
				occupyMatch.awayClub.party.partyPoint.draw = reader.ReadInt32();	//무
				occupyMatch.awayClub.party.partyPoint.lose = reader.ReadInt32();	//패
				occupyMatch.awayClub.blindOpenCtn = reader.ReadByte();			//이미 해제된 잠김의 서, 사용했는지 여부에 따라 확인 가능
	
				//파티원 정보
				byte awayUserCnt = reader.ReadByte();
				// Away members carry profile fields and a blind flag that home members lack; each
				// gets isMyUser false and the away club's key.
				for(int i = 0; i < awayUserCnt; ++i)		//파티원
				{
					var user = new global::Club.OccupyUser();
					user.fieldIdx = fieldIdx;
					user.slotIdx = reader.ReadByte();			//자신의 슬롯 위치
					user.userKey = reader.ReadInt32();			//유저 고유키
					user.divisionNo = reader.ReadByte();
					user.userName = reader.ReadString();		//이름
					user.authLevel = (ClubMemberLevel)reader.ReadByte(); 	//길드 직위
					user.teamNO = reader.ReadByte();				//선수 팀 번호
					user.nationNO = reader.ReadByte();			//국적
					user.overall = reader.ReadByte();				//오버롤
					user.btBlindInfo = reader.ReadByte(); //0이면 안보임, 1이면 해당 슬롯 볼 수 있음
					user.rewardPoint.win = reader.ReadInt32();
					user.rewardPoint.draw = reader.ReadInt32();
					user.rewardPoint.lose = reader.ReadInt32();
					int r = reader.ReadInt32();
					
					user.point.point = reader.ReadInt64();	//개인별 포인트
					user.point.win = reader.ReadInt32();	//개인별 승
					user.point.draw = reader.ReadInt32();	//개인별 무
					user.point.lose = reader.ReadInt32();	//개인별 패
					user.isMyUser = false;
					user.clubKey =occupyMatch.awayClub.clubBase.clubKey;
					occupyMatch.awayClub.party.users.Add(user);
				}

				// matchInfo.Setting runs only after both sides are read and only on result 0, so a
				// failed request leaves matchInfo untouched.
				clubMgr.occupyMgr.matchInfo.Setting(occupyMatch.homeClub,occupyMatch.awayClub);
			}
			return new Result((int)result);
		}

		/// <summary> 수비 길드 시간 마다 신청 파티 변경</summary>
		public static Result OnSend_R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(int stadiumID,int fieldIdx)
		{
			if(false == Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH))
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH);
			writer.Serialize(stadiumID);
			writer.Serialize(fieldIdx);
			return (writer.SendPacketCx() == true) ? Result.OK : Result.Failed;
		}

		/// <summary> 수비 길드 시간 마다 신청 파티 변경</summary>
		public static Result OnRecv_A_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(PacketRead reader)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH);
			WaitingUI.Active(false);
			var result = reader.ReadByte();
			// On success, nothing beyond the result byte is read.
			if(result == 0)
			{
			}
			return new Result((int)result);
		}

		/// <summary> 수비 길드 시간 마다 신청 파티 변경</summary>
		public static Result OnRecv_E_CLUB_OCCUPY_PARTYMATCH_NEW_MATCH(PacketRead reader,out int fieldIdx)
		{
			// Server push carrying only the field index; it releases no lock.
			fieldIdx = reader.ReadByte();
			return Result.OK;
		}

		/// <summary> 공성점령전 전적 요청</summary>
		public static Result OnSend_R_CLUB_OCCUPY_RECORD_CLUB(int prevRecord)
		{
			if(false == Packet.Lock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_RECORD_CLUB))
				return Result.Locked;

			WaitingUI.Active(true);
			var writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_RECORD_CLUB);
			// prevRecord is narrowed to one byte on the wire.
			writer.Serialize((byte)prevRecord);
			return (writer.SendPacketCx() == true) ? Result.OK : Result.Failed;
		}

		/// <summary>공성점령전 전적 요청</summary>
		public static Result OnRecv_A_CLUB_OCCUPY_RECORD_CLUB(PacketRead reader,out List<global::Club.OccupyUser> users)
		{
			Packet.Unlock(PROTOCOL_TYPE_CX.R_CLUB_OCCUPY_RECORD_CLUB);
			WaitingUI.Active(false);
			var result = reader.ReadByte();
			// The list is created before the result check, so a failed request still hands the
			// caller an empty list.
			users = new List<global::Club.OccupyUser>();
			if(result == 0)
			{
				// Only a byte of exactly 1 reads as true; any other value gives false.
				var isPrev = reader.ReadByte() == 1 ? true: false;
				var dbgRegistSec = reader.ReadInt32();
				int todayRank = reader.ReadByte();			//오늘 순위
				int historyCnt = reader.ReadByte();		//전적 

				for(int i = 0; i < historyCnt ;++i)
				{
					var u = new global::Club.OccupyUser();
					u.userKey = reader.ReadInt32();
					// Each history entry is looked up in clubMgr.members by its user key and
					// copied before its rates are read.
					u.CopyTo(clubMgr.members.Find(u.userKey));
					var rateCnt = reader.ReadByte();
					// The rate count from the packet goes into the OccupyRateInfo constructor, and
					// win, draw and lose are then read into it.
					var rate = new global::Club.OccupyRateInfo(rateCnt);
					rate.win = reader.ReadInt32();		//승
					rate.draw = reader.ReadInt32();		//무
					rate.lose = reader.ReadInt32();		//패
					u.rateInfos.Add(rate);
					// rateInfos is sorted again after every add, so it stays ordered by
					// SortByField after each entry.
					u.rateInfos.SortByField();
					users.Add(u);
				}
			}
			return new Result((int)result);
		}
	}
}//end of namespace Net
