using System.Collections.Generic;

namespace Manage
{
	/// <summary>
	/// Item helpers that build player cards: the players a player pack may give.
	/// </summary>
	public static partial class Utility
	{
		/// <summary>
		/// The players that the pack item may give (RulePackageTBL), as cards; false when the item
		/// lists none.
		/// </summary>
		public static bool GetMarketPlayerList(int itemID, out List<PlayerBase> playerList)
		{
			playerList = null;
			List<RulePackageData> list = RulePackageTBL.GetData(itemID);
			if (list == null || list.Count == 0)
				return false;

			playerList = new List<PlayerBase>(list.Count);
			foreach (RulePackageData data in list)
			{
				PlayerBase player = PlayerFactory.BuildNewCard(data.playerID);
				if (player == null) continue;
				player.playerEnchant = data.enchant;
				playerList.Add(player);
			}
			return 0 < playerList.Count;
		}
	}
}
