namespace Versus
{
	/// <summary>
	/// 주간 보상/랭킹 페이지 종류. RewardListGroupUI 가 0~4 를 차례로 쓴다.
	/// </summary>
	public enum eRankKind
	{
		UserClass = 0,
		UserRank,
		MaxSuccessive,
		HomeRun,
		StrikeOut,
		Max
	}
}
