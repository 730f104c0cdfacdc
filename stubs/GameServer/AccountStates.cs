// Stand-in for the game server: the state each handler file keeps for an account, made on first use.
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
	}
}
