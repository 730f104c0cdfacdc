using Xunit;

public class ClubTests
{
	[Fact]
	public void DailyClubMissionIsRewardAtItsTargetCompleteOnceClaimedAndDoingBelowItEvenIfClaimed()
	{
		MissionClubData row = new MissionClubData();
		row.uID = 11;
		row.condition = 5;

		Club.MissionDailyData mission = new Club.MissionDailyData();
		mission.uID = 11;
		mission.data = row;

		mission.condition = 5;
		mission.RefreshState(false);
		Assert.Equal(Club.IMission.State.Reward, mission.state);

		mission.RefreshState(true);
		Assert.Equal(Club.IMission.State.Complete, mission.state);

		mission.condition = 4;
		mission.RefreshState(true);
		Assert.Equal(Club.IMission.State.Doing, mission.state);
	}
}
