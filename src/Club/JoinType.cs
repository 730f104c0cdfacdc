namespace Club
{
	/// <summary>
	/// 클럽 가입 조건: 자유 가입, 승인 후 가입, 가입 불가.
	/// </summary>
	public enum JoinType
	{
		Free = 0,
		Approval,
		Reject,
		Max
	}
}
