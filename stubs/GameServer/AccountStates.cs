// Stand-in for the game server: the state each handler file keeps for an account, made on first use, and the items an account gains.
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameServer
	{
		static T StateOf<T>(Dictionary<Account, T> states, Account a) where T : new()
		{
			T s;
			if (!states.TryGetValue(a, out s))
				states.Add(a, s = new T());
			return s;
		}

		// The account's item of that kind (a new one, with a new unique ID, when it holds none), count added.
		Item AddItem(Account a, int itemID, int count)
		{
			Item item = a.items.Find(x => x.itemID == itemID);
			if (item == null)
				a.items.Add(item = new Item { uniqueID = m_NextItemUID++, itemID = itemID });
			item.count += count;
			return item;
		}
	}
}
