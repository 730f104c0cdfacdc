using System;

namespace Manage
{
	public static partial class Utility
	{
		/// <summary>
		/// 거래소에서 팔린 매물 (대금을 받을 것) 수를 알림 표시에 둔다.
		/// </summary>
		public static void CheckNoticeMark_Auction(int count)
		{
			Singleton<NoticeMarkManager>.Inst.SetNotiData(NoticeType.Auction, count);
		}

		/// <summary>
		/// 오버롤 오름차순 (같으면 0)
		/// </summary>
		public static int CompareByOverRall(PlayerBase left, PlayerBase right)
		{
			return left.overall.CompareTo(right.overall);
		}

		/// <summary>
		/// 카드 종류 이름 (한국어 칸, 비어 있으면 유저 언어)
		/// </summary>
		public static string GetKindNameKor(int kind)
		{
			PlayerDefineKindData data = PlayerDefineKindTBL.GetKindData(kind);
			if (data == null)
				return string.Empty;

			string text = AppString.GetString(data.stringID, 0);
			return string.IsNullOrEmpty(text) ? GetString(data.stringID) : text;
		}
	}
}
