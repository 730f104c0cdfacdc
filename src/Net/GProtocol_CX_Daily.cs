/*
 * Client side of the daily mission exchanges: fetching the mission list and event mission state,
 * claiming rewards for a set of missions, claiming the event reward, and the server push that a
 * mission has arrived. Sends lock their PROTOCOL_TYPE entry and show the waiting UI. Replies
 * unlock and hide it first, then feed missionDailyMgr and, for rewards, the user's point, cash and
 * mileage. Each reply reads fields in the server's order, so a layout change must be made on both
 * sides.
 */
using System.Collections.Generic;
using System;

namespace Net
{
	public static partial class GProtocol
	{
		/// <summary>일일 미션 정보 요청</summary>
		public static Result OnSend_R_DAILY_MISSION_INFO() 
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_DAILY_MISSION_INFO) == false)
				return Result.Locked;

			WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_MISSION_INFO);
			return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
		}

		/// <summary>일일 미션 정보 요청</summary>
		public static Result OnRecv_A_DAILY_MISSION_INFO(PacketRead reader) 
		{
			Packet.Unlock(PROTOCOL_TYPE.R_DAILY_MISSION_INFO);
			WaitingUI.Active(false);

			int result = reader.ReadByte();
			// The list is cleared before entries are read, so afterwards the manager holds only
			// the missions in this reply; a count of 0 leaves it empty.
			missionDailyMgr.ResetMissionDaily();

			byte cnt = reader.ReadByte();
			for(var i = 0; i < cnt ;++i)
			{
				int missionUID		= reader.ReadInt32();
				byte cur			= reader.ReadByte();
				byte state			= reader.ReadByte();
				missionDailyMgr.ApplyDailyMission(missionUID,cur,state);
			}
			missionDailyMgr.SortDailyMission();

			// The event mission block follows the list as ready flag, state, progress, end value
			// and info UID, and is passed on in a different argument order than it was read.
			byte activeOk = reader.ReadByte();
			byte activeState = reader.ReadByte();
			byte activeCur = reader.ReadByte();
			int activeEnd = reader.ReadInt32();
			int missionInfoUID = reader.ReadInt32();

			missionDailyMgr.ApplyEventMissionData(activeOk,activeCur,activeState,activeEnd,missionInfoUID);
			return Result.OK;
		}

		/// <summary>일일 미션 보상 요청</summary>
		public static Result OnSend_R_DAILY_MISSION_REWARD(List<int> nMissionUID) 
		{
			if (Packet.Lock(PROTOCOL_TYPE.R_DAILY_MISSION_REWARD) == false)
				return Result.Locked;

			WaitingUI.Active(true);

			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_MISSION_REWARD);
			// The count is written as one byte, so the list is expected to hold at most 255 UIDs.
			writer.Serialize((byte)nMissionUID.Count);
			for (var i = 0; i < nMissionUID.Count; ++i)
				writer.Serialize(nMissionUID[i]);
			return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
		}

		/// <summary>일일 미션 보상 요청</summary>
		public static Result OnRecv_A_DAILY_MISSION_REWARD(PacketRead reader, ref List<MissionDailyData> dailyMission) 
		{
			Packet.Unlock(PROTOCOL_TYPE.R_DAILY_MISSION_REWARD);
			WaitingUI.Active(false);
			// A fresh list is assigned before the result check, so the caller gets an empty list
			// when the claim fails.
			dailyMission = new List<MissionDailyData>();
			int result = reader.ReadByte();

			if (result == 0)
			{
				byte cnt = reader.ReadByte();
				for(var i = 0; i < cnt ;++i)
				{
					int missionUID		= reader.ReadInt32();
					// Only missions for which CompleteDailyMission returns true are added to the
					// list handed back.
					if(missionDailyMgr.CompleteDailyMission(missionUID))
						dailyMission.Add(missionDailyMgr.GetMissionDailyData(missionUID));
				}
				missionDailyMgr.SortDailyMission();
				missionDailyMgr.CheckFinishMission();

				cnt = reader.ReadByte();
				for(var i = 0; i < cnt ;++i)
				{
					int missionProgressUID		= reader.ReadInt32();
					int missionUID		= reader.ReadInt32();
				}

				byte activeOk = reader.ReadByte();
				byte activeCur = reader.ReadByte();
				// This reply carries only the ready flag and progress for the event mission, so
				// the two-argument overload is used.
				missionDailyMgr.ApplyEventMissionData(activeOk,activeCur);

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

		/// <summary> 일일 미션 이벤트 보상 요청 </summary>
		public static Result OnSend_R_DAILY_MISSION_EVENT_REWARD() 
		{
			if(Packet.Lock(PROTOCOL_TYPE.R_DAILY_MISSION_EVENT_REWARD) == false)
				return Result.Locked;
			
			WaitingUI.Active(true);
			PacketWriter writer = netMgr.PacketEx(PROTOCOL_TYPE.R_DAILY_MISSION_EVENT_REWARD);
			return (writer.SendPacketEx() == true) ? Result.OK : Result.Failed;
		}

		/// <summary> 일일 미션 이벤트 보상 요청 </summary>
		public static Result OnRecv_A_DAILY_MISSION_EVENT_REWARD(PacketRead reader, ref ItemUnitEx item) 
		{
			Packet.Unlock(PROTOCOL_TYPE.R_DAILY_MISSION_EVENT_REWARD);
			WaitingUI.Active(false);
			int result = reader.ReadByte();
			
			if (result == 0)
			{

				int itemID = reader.ReadInt32();
				int weight = reader.ReadInt32();
				item = new ItemUnitEx(itemID,weight);
				// The second integer goes into ItemUnitEx in the same argument where the comeback
				// reward passes its count.
				missionDailyMgr.CompleteEventMission();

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
		/// <summary>일일미션 도착 결과</summary>
		public static Result OnRecv_E_DAILY_MISSION_CHECK(PacketRead reader,ref int nMissionUID) 
		{		
			nMissionUID = reader.ReadInt32();
			// Raises the daily mission notice mark with 1 whatever UID arrives. It returns OK only
			// for a positive UID; for example, 0 or -5 yields the local 1001 code.
			Manage.Utility.CheckNoticeMark_DailyMission(noticeMarkMgr.GetNotiData(NoticeType.DailyMission), 1);
			
			return (0 < nMissionUID) ? Result.OK : new Result(0,1001); ;
		}
	}
}//end of namespace Net
