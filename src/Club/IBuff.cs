namespace Club
{
	/// <summary>
	/// 클럽 버프 한 개 (보유 버프, 상점 버프): 버프 테이블 데이터와 상태.
	/// </summary>
	public interface IBuff
	{
		ClubBuffData data { get; set; }
		BuffType type { get; set; }

		bool SetData(int uID);
		void SetType(BuffType type);
	}
}
