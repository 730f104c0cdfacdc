namespace Versus
{
	/// <summary>
	/// 랭킹 기준. 서버와는 Utility.ConvertToRankTypeByByte 로 주고받는다.
	/// </summary>
	public enum eRankType
	{
		RankPoint = 0,
		ClassPoint,
		MaxSuccessive,
		HomeRun,
		StrikeOut,
		Max
	}
}
