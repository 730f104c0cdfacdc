using UnityEngine;

namespace Season
{
	/// <summary>
	/// Both parts are created in the constructor, so Clear can call them without null checks.
	/// </summary>
	public class RewardInfo
	{
		public RewardInfo()
		{
			expectedRewardInfo = new ExpectedRewardInfo();
			providedRewardInfo = new ProvidedRewardInfo();
		}

		/// <summary>
		///  개인 기록 리워드는 NOW인 참가인원의 ID와 예상 리워드 보상
		/// </summary>
		public ExpectedRewardInfo expectedRewardInfo { get; private set; }

		/// <summary>
		/// 라운드 종료시 시즌 결과 Fragment에서 
		/// 지급된 보상리스트는 RewardProvider를 통해 ProvidedRewardInfo에 저장됨
		/// </summary>
		public ProvidedRewardInfo providedRewardInfo { get; private set; }

		public void Clear()
		{
			expectedRewardInfo.Clear();
			providedRewardInfo.Clear();
		}
	}
}
