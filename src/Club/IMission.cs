namespace Club
{
	/// <summary>
	/// 클럽 미션 한 개 (일일/주간): 진행 상태는 서버가 준 진행값과 수령 여부로 정해진다.
	/// </summary>
	public interface IMission
	{
		public enum State
		{
			Doing = 0,			// 진행 중
			Reward,				// 달성, 보상 수령 가능
			Complete,			// 보상 수령 완료

			V_Recv = Reward,	// 수령 가능 (GetClearReward 가 모으는 상태)
		}

		int uID { get; set; }
		State state { get; set; }

		void RefreshState(bool isRecv);
	}
}
