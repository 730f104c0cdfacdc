namespace Club
{
	/// <summary>
	/// 클럽 서버 접속 상태 (ClubManager.OnConnectStatus 로 바뀐다).
	/// </summary>
	public enum ConnectState
	{
		None = 0,
		Connecting,
		Connected,
		Disconnected,
		Max
	}
}
