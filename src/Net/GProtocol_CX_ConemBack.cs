/*
 * Handles the returning-user exchanges: an info request whose reply feeds visit and mission
 * counters into newDailyData, a server-pushed mission check that only refreshes the notice mark,
 * and a mission reward claim. Requests lock their PROTOCOL_TYPE entry and show the waiting UI.
 * Replies unlock and hide it before reading the result byte, and parse a body only when that byte
 * is 0.
 */
using UnityEngine;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>새로운 생존자 정보 요청</summary>
		public static Result OnSend_R_COMEBACK_USER_INFO() 
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_COMEBACK_USER_INFO) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_COMEBACK_USER_INFO);

			return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
		}

		/// <summary>새로운 생존자 정보 요청</summary>
		public static Result OnRecv_A_COMEBACK_USER_INFO(PacketRead reader) 
		{
			Packet.Unlock(PROTOCOL_TYPE.R_COMEBACK_USER_INFO);
			WaitingUI.Active(false);

			int result = reader.ReadByte();

			if (result == 0)
			{
				byte visitCnt		= reader.ReadByte();
				byte missionCnt_Re	= reader.ReadByte();			
				byte missionCnt_Cu	= reader.ReadByte();
				byte missionIng		= reader.ReadByte();
				byte missionFin		= reader.ReadByte();
				int buyEndSerialNo	= reader.ReadInt32();

				// The reply carries no login count, so the current newDailyData.loginCnt is passed
				// back in that argument.
				newDailyData.Apply(visitCnt, newDailyData.loginCnt,
					buyEndSerialNo,
					missionCnt_Re,
					missionCnt_Cu,
					missionIng,
					missionFin
				);
			}

			return new Result(result);
		}

		/// <summary>새로운 생존자 미션 완료 체크</summary>
		public static Result OnRecv_E_COMEBACK_MISSION_CHECK(PacketRead reader) 
		{
			// A pushed event with no request behind it, so no lock is released and the waiting UI
			// is not touched.
			byte missionFin = reader.ReadByte();


			Manage.Utility.CheckNoticeMark_NewDailyMission(missionFin);

			return Result.OK;
		}

		/// <summary>새로운 생존자 미션 완료 보상</summary>
		public static Result OnSend_R_COMEBACK_MISSION_REWARD() 
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_COMEBACK_MISSION_REWARD) == false)
				return Result.Locked;
			WaitingUI.Active(true);

			PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_COMEBACK_MISSION_REWARD);
			// The only payload is the current mission value held in userBase.newDailyData.
			writer.Serialize(userBase.newDailyData.mission_Current);

			return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
		}

		/// <summary>새로운 생존자 미션 완료 보상</summary>
		public static Result OnRecv_A_COMEBACK_MISSION_REWARD(PacketRead reader, ref ItemUnitEx rewardItem) 
		{
			
			Packet.Unlock(PROTOCOL_TYPE.R_COMEBACK_MISSION_REWARD);
			WaitingUI.Active(false);
			
			int result = reader.ReadByte();
			
			if (result == 0)
			{
				int itemID			= reader.ReadInt32();
				int cnt = reader.ReadInt32();
				rewardItem = new ItemUnitEx(itemID, cnt);
				newDailyData.RefeshMissionRecvCnt();
				Manage.Utility.CheckNoticeMark_NewDailyMission(0);
				
				// Point, cash and mileage follow the reward item on the wire, and InitPrevExchange
				// runs before the three changes are applied.
				long uPoint = reader.ReadInt64();
				long uCash = reader.ReadInt64();
				long uMileage = reader.ReadInt64();
				
				userBase.InitPrevExchange();
				userBase.Point_Change(uPoint);
				userBase.Cash_Change(uCash);
				userBase.Mileage_Change(uMileage);
			}
			return new Result(result);
		}
	}
}//end of namespace Net
