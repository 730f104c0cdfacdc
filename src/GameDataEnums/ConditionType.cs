namespace GameDataEnums
{
	/// <summary>
	/// Guide page numbers that a screen's guide mark opens on (GuideMarkUI.Apply takes the page).
	/// </summary>
	public static class ConditionType
	{
		// 클럽 검색(가입) 화면 가이드
		public const int Claninvestiontab1_Open = 1;
	}
}
