namespace Versus
{
	/// <summary>
	/// VersusManager 의 상태. FriendlyWait 는 친선전 초대 응답을 기다리는 중.
	/// </summary>
	public enum eStatus
	{
		None = 0,
		FriendlyWait,
		Max
	}
}
