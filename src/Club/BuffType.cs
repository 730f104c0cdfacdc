namespace Club
{
	/// <summary>
	/// 클럽 버프의 상태: 슬롯에 장착되어 쓰는 중(Use)인지 보유만 한 대기(Wait)인지.
	/// </summary>
	public enum BuffType
	{
		None = 0,
		Use,
		Wait,
		Max
	}
}
