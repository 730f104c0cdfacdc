using Xunit;

public class ModesTests
{
	// 업적 보상: a tier pays once progress reaches its condition, and five cleared tiers close it.
	[Fact]
	public void AchievementTierIsRewardAtItsConditionProgressBelowAndCompleteAfterFiveTiers()
	{
		MissionAchievementData row = new MissionAchievementData();
		row.UID = 7;
		row.nMission_Condition = new int[] { 10, 20, 30, 40, 50 };

		AchievementData achieve = new AchievementData(row);
		AchievementManager mgr = new AchievementManager();

		achieve.nClearLevel = 1;
		achieve.nProgress = 19;
		mgr.ApplyAchievementData(achieve);
		Assert.Equal(AchievementState.Progress, achieve.state);

		achieve.nProgress = 20;
		mgr.ApplyAchievementData(achieve);
		Assert.Equal(AchievementState.Reward, achieve.state);

		achieve.nClearLevel = 5;
		mgr.ApplyAchievementData(achieve);
		Assert.Equal(AchievementState.Complete, achieve.state);
	}
}
