using System.Collections.Generic;

namespace Manage
{
	public static partial class Utility
	{
		#region Notice mark
		/// <summary>
		/// 로그인 때: 모든 알림 표시를 지운다.
		/// </summary>
		public static void ClearNotiData()
		{
			Singleton<NoticeMarkManager>.Inst.Clear();
		}

		/// <summary>
		/// 서버가 알려준 알림 수를 그대로 둔다 (로그인 정보, 클럽 정보).
		/// </summary>
		public static void CheckCondition(NoticeType type, int count)
		{
			Singleton<NoticeMarkManager>.Inst.SetNotiData(type, count);
		}

		public static void CheckCondition(ClubNoticeType type, int count)
		{
			Singleton<NoticeMarkManager>.Inst.SetNotiData(type, count);
		}

		/// <summary>
		/// 서버가 보낸 알림 (E_CONTENTS_NOTI).
		/// </summary>
		public static void SetNoticeMarkData(NoticeType type, int count)
		{
			Singleton<NoticeMarkManager>.Inst.SetNotiData(type, count);
		}

		public static void SetNoticeMarkData(ClubNoticeType type, int count)
		{
			Singleton<NoticeMarkManager>.Inst.SetNotiData(type, count);
		}

		/// <summary>
		/// 강화할 수 있는 선수 (같은 선수 카드가 둘 이상) 수.
		/// </summary>
		public static void CheckNoticeMark_Enchant()
		{
			Dictionary<int, int> counts = new Dictionary<int, int>();
			int enchantable = 0;
			foreach (PlayerBase card in Singleton<CardManager>.Inst.GetPlayers())
			{
				int count;
				counts.TryGetValue(card.playerID, out count);
				counts[card.playerID] = ++count;
				if (count == 2)
					++enchantable;
			}
			Singleton<NoticeMarkManager>.Inst.SetNotiData(NoticeType.Enchant, enchantable);
		}

		/// <summary>
		/// 새로 받은 (아직 안 본) 아이템이 있는지.
		/// </summary>
		public static void CheckNoticeMark_Inventory(bool isNew)
		{
			Singleton<NoticeMarkManager>.Inst.SetNotiData(NoticeType.Inventory, isNew ? 1 : 0);
		}

		/// <summary>
		/// 친구 요청이 온 만큼 늘린다.
		/// </summary>
		public static void CheckNoticeMark_Friend(int addCount)
		{
			NoticeMarkManager mgr = Singleton<NoticeMarkManager>.Inst;
			mgr.SetNotiData(NoticeType.Friend, mgr.GetNotiData(NoticeType.Friend) + addCount);
		}

		/// <summary>
		/// 명예의 전당 보상이 도착했다.
		/// </summary>
		public static void CheckNoticeMark_HallofFame()
		{
			Singleton<NoticeMarkManager>.Inst.SetNotiData(NoticeType.HallofFame, 1);
		}

		/// <summary>
		/// 받을 수 있는 일일 미션 보상 수.
		/// </summary>
		public static void CheckNoticeMark_DailyMission(int count, int addCount)
		{
			Singleton<NoticeMarkManager>.Inst.SetNotiData(NoticeType.DailyMission, count + addCount);
		}

		/// <summary>
		/// 완료한 (보상을 받지 않은) 새 일일 미션 수.
		/// </summary>
		public static void CheckNoticeMark_NewDailyMission(int finishCount)
		{
			Singleton<NoticeMarkManager>.Inst.SetNotiData(NoticeType.NewDailyMission, finishCount);
		}
		#endregion
	}
}
