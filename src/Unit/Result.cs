namespace Unit
{
	/// <summary>
	/// 결과 화면들의 고정 문구 칸 번호 (StringUIs 의 labels 순서).
	/// </summary>
	public static class Result
	{
		// 클럽 점령전 경기 결과 (MatchResultClubOccupyUI)
		public enum OccupyStrType
		{
			OCCUPY_GET_10 = 0,		// 이번 경기에서 차지 획득한 포인트
			OCCUPY_ACCPOINT_02,		// 차지 누적포인트
			OCCUPY_TEAMRANK_05,		// 클럽 팀순위
		}
	}
}
