namespace Club
{
	public static partial class Utility
	{
		#region Occupy (fields, sort)
		// 필드 번호는 ClubOccupyField 값 (0 ~ Max-1)
		public static bool IsValidByFieldID(int fieldID)
		{
			return 0 <= fieldID && fieldID < (int)ClubOccupyField.Max;
		}

		// fieldIdx 는 0 부터 : 첫 번째 필드 ~ 다섯 번째 필드
		public static string GetFieldName(int stadiumID, int fieldIdx)
		{
			if (!IsValidByFieldID(fieldIdx))
				return string.Empty;
			return Manage.Utility.GetString(970704 + fieldIdx);
		}

		public static string GetStadiumName(int stadiumID)
		{
			return Manage.Utility.GetStadiumName(stadiumID);
		}

		// 점령전 파티 : 필드 순, 같은 필드면 슬롯 순
		public static int CompareByOccupyParty(OccupyUser a, OccupyUser b)
		{
			if (a.fieldIdx != b.fieldIdx)
				return a.fieldIdx.CompareTo(b.fieldIdx);
			return a.slotIdx.CompareTo(b.slotIdx);
		}

		// 점령전 필드 번호 오름차순
		public static int CompareByOccupyField(OccupyField a, OccupyField b)
		{
			return a.fieldIdx.CompareTo(b.fieldIdx);
		}

		public static int CompareByOccupyField(OccupyRateInfo a, OccupyRateInfo b)
		{
			return OccupyRateInfo.CompareByFieldID(a, b);
		}

		// 점령전 구장 번호 오름차순
		public static int CompareByOccupyStadium(Occupy a, Occupy b)
		{
			return a.stadiumID.CompareTo(b.stadiumID);
		}
		#endregion Occupy
	}
}
