namespace Club
{
	/// <summary>
	/// 클럽 출입 권한: 공개, 비공개.
	/// </summary>
	public enum AccessType
	{
		Public = 0,
		Private,
		Max
	}
}
