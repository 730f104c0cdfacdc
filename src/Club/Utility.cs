using System;
using UnityEngine;

namespace Club
{
	/// <summary>
	/// 클럽 공용 함수: 엠블럼 키, 시간, 권한, 이름, 정렬.
	/// </summary>
	public static partial class Utility
	{
		#region Emblem
		// 엠블럼 키: 아이콘, 디자인, 디자인 색, 배경 스킨을 한 바이트씩 담는다.
		public static int MakeEmblemKey(byte iconID, byte designID, byte designColorID, byte skinID)
		{
			return iconID | (designID << 8) | (designColorID << 16) | (skinID << 24);
		}

		public static void MakeEmblemIDs(int key, out byte iconID, out byte designID, out byte designColorID, out byte skinID)
		{
			iconID			= (byte)(key & 0xFF);
			designID		= (byte)((key >> 8) & 0xFF);
			designColorID	= (byte)((key >> 16) & 0xFF);
			skinID			= (byte)((key >> 24) & 0xFF);
		}

		public static Color GetEmblemBGColor(int designColorID)
		{
			EmblemBackColorData data = ClubEmblemBackColorTBL.GetData(designColorID);
			return (data != null) ? data.color : Color.white;
		}

		public static Texture2D GetEmblemIcon(int iconID)
		{
			EmblemDesignData data = ClubEmblemDesignTBL.GetData(iconID);
			return (data != null) ? GetEmblemIcon(data.rescName) : null;
		}

		public static Texture2D GetEmblemIcon(string rescName)
		{
			return string.IsNullOrEmpty(rescName) ? null : Resources.Load<Texture2D>("Club/Emblem/" + rescName);
		}

		public static Texture2D GetEmblemBGSKin(string rescName)
		{
			return string.IsNullOrEmpty(rescName) ? null : Resources.Load<Texture2D>("Club/EmblemSkin/" + rescName);
		}
		#endregion Emblem

		#region Time
		// 서버가 주는 시각(1970-01-01 UTC 부터의 초)을 기기 시간대로.
		public static DateTime GetLocalTime(int seconds)
		{
			return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(seconds).ToLocalTime();
		}
		#endregion Time

		#region Authority
		// 권한 테이블의 uID 는 멤버 등급 값이다.
		public static bool IsAuth(ClubAuthority authority, ClubMemberLevel level)
		{
			if (level == ClubMemberLevel.None)
				return false;
			return ClubAuthorityTBL.IsAuthority((int)level, authority);
		}

		public static string GetAuthName(ClubMemberLevel level)
		{
			switch (level)
			{
				case ClubMemberLevel.Manager:	return "구단주";
				case ClubMemberLevel.HeadCoach:	return "감독";
				case ClubMemberLevel.Coach:		return "코치";
				case ClubMemberLevel.Athlete:	return "선수";
			}
			return string.Empty;
		}

		public static string GetJoinTypeName(JoinType type)
		{
			switch (type)
			{
				case JoinType.Free:		return "자유 가입";
				case JoinType.Approval:	return "승인 후 가입";
				case JoinType.Reject:	return "가입 불가";
			}
			return string.Empty;
		}

		public static string GetAccessTypeName(AccessType type)
		{
			switch (type)
			{
				case AccessType.Public:		return "공개";
				case AccessType.Private:	return "비공개";
			}
			return string.Empty;
		}

		// 국가가 정해지지 않은 클럽은 유저의 국가로 만든다.
		public static byte GetDefualtNationID()
		{
			return (byte)Singleton<UserBase>.Inst.nNation;
		}
		#endregion Authority

		#region Occupy
		// 점령전 ID 는 점령할 구장ID. 구장 테이블에 없으면 0 (기본 구장).
		public static int GetStadiumIDFromOccupyID(int occupyID)
		{
			return (StadiumTBL.GetData(occupyID) != null) ? occupyID : 0;
		}
		#endregion Occupy

		#region Compare
		// 누적 경험치 많은 순
		public static int CompareByAccExpAsc(User a, User b)
		{
			return b.accExp.CompareTo(a.accExp);
		}

		// 순위 매기기용: 누적 경험치 많은 순 (RankingMaker 는 큰 값부터 받는다)
		public static int RankMemberByAccExp(User a, User b)
		{
			return b.accExp.CompareTo(a.accExp);
		}

		// 지난주 경험치 많은 순
		public static int CompareByPrevWeekExpAsc(User a, User b)
		{
			return b.prevWeekExp.CompareTo(a.prevWeekExp);
		}

		// 순위 오름차순 (1위 먼저)
		public static int CompareByRankAcs(User a, User b)
		{
			return a.rank.CompareTo(b.rank);
		}

		// 기부액 많은 순
		public static int CompareByDonateMoney(User a, User b)
		{
			return b.donateMoney.CompareTo(a.donateMoney);
		}

		// 받을 보상이 있는 미션, 진행 중, 완료 순. 같으면 uID 순.
		public static int CompareClubMission(IMission a, IMission b)
		{
			int ra = MissionOrder(a.state);
			int rb = MissionOrder(b.state);
			if (ra != rb)
				return ra.CompareTo(rb);
			return a.uID.CompareTo(b.uID);
		}

		static int MissionOrder(IMission.State state)
		{
			switch (state)
			{
				case IMission.State.Reward:		return 0;
				case IMission.State.Doing:		return 1;
				case IMission.State.Complete:	return 2;
			}
			return 3;
		}
		#endregion Compare
	}
}
