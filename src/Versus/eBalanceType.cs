namespace Versus
{
	/// <summary>
	/// 등급 상태: 일반 랭크, 승급전(Challenger), 강등전(Demotion).
	/// </summary>
	public enum eBalanceType
	{
		Rank = 0,
		Challenger,
		Demotion,
		Max
	}
}
