namespace Versus
{
	/// <summary>
	/// 대전 이닝 수 (1, 4, 9 이닝). 서버에는 byte 로 보낸다.
	/// </summary>
	public enum eInningType
	{
		Inning1 = 1,
		Inning4 = 4,
		Inning9 = 9,
		Max
	}
}
