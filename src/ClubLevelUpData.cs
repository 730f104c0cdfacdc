/*
 * Plain data for one club level: two exp values, member and buff slot counts, and a nested item
 * reward.
 */
using UnityEngine;

public class ClubLevelUpData
{
	public class RewardData
	{
		public int	itemID;
		public int	itemCount;
		public RewardData()
		{}
	}

	public int		level;
	public long		levelUpExp;
	public long		accLevelupExp;
	public int		memberCount;
	public int		buffSlotCount;
	public RewardData	reward;

	public ClubLevelUpData()
	{}
}
