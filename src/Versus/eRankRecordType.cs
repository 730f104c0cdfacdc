namespace Versus
{
	/// <summary>
	/// VersusRankRecordInfo 가 보관하는 순위 기록 종류.
	/// </summary>
	public enum eRankRecordType
	{
		UserRank = 0,
		Successive,
		HomeRun,
		StrikeOut,
		Max
	}
}
