namespace Club
{
	/// <summary>
	/// 클럽 점령전 진행 상태 (OccupyManager.state).
	/// </summary>
	public enum OccupyState
	{
		None = 0,
		Ready,
		Progress,
		End,
		Max
	}
}
