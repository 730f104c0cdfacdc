namespace Versus
{
	/// <summary>
	/// 대전 모드 기록 한 줄의 종류 (VsModeRankInfo 의 값).
	/// </summary>
	public enum eModeRecordType
	{
		RankPoint = 0,
		Win,
		Lose,
		Draw,
		Rate,
		MaxSuccessiveCoun,
		PrevRank,
		Max
	}
}
