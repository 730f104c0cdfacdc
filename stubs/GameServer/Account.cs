// Stand-in for the game server: the accounts it holds in memory (team, players, money, items).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public class Card
	{
		public int uniqueID;
		public int playerID;
		public int enchant = 1;		// enchant steps start at 1
		public byte position;		// PlayerPosition of the client (1 P, 2 C, ... 9 RF, 10 SP)
		public byte batNum;			// batting order 1..9, 0 for pitchers
		public int skill;			// SkillListTBL uID, 0: none
	}

	public class Item
	{
		public int uniqueID;
		public int itemID;
		public int count;
	}

	public partial class Account
	{
		public string userID;			// platform user id the account signs in with
		public int userKey;
		public int ticket;
		public byte teamNo;
		public string teamName = string.Empty;
		public byte nation;
		public long point;				// game money
		public long cash;
		public long mileage;
		public int clubKey;				// 0: not in a club
		public byte attendance;			// days of attendance this month
		public bool attendedToday;
		public DateTime monthlyPassEnd;	// the monthly pass held (a new account's runs 30 days)
		public List<Card> cards = new List<Card>();
		public List<Item> items = new List<Item>();
		public HashSet<int> tutorials = new HashSet<int>();	// tutorials complete (TutorialInfoTBL types)

		public bool hasTeam { get { return teamName.Length > 0; } }

		/// <summary>
		/// The account the stand-in holds for a platform user it has not seen: a made team (its name
		/// from the user key, so no two accounts share one) with a starting nine, a starting
		/// pitcher, and some money (no items: the item table holds only money and equipment).
		/// </summary>
		public static Account CreateDefault(string userID, int userKey)
		{
			Account a = new Account();
			a.userID = userID;
			a.userKey = userKey;
			a.teamNo = 1;
			a.teamName = "Bears " + userKey;
			a.nation = 0;
			a.point = 50000;
			a.cash = 300;
			a.mileage = 0;
			a.monthlyPassEnd = DateTime.Now.AddDays(30);

			// Batting order 1..9 at the nine field positions, each a player of that main position in the
			// client's PlayerTBL (10001 C ... 10008 RF, 10009 DH), then the starting pitcher 10011.
			byte[] positions = { 8, 6, 3, 0, 7, 5, 2, 4, 9 };
			for (int i = 0; i < positions.Length; i++)
			{
				int playerID = positions[i] == 0 ? 10009 : 10001 + positions[i] - 2;
				a.cards.Add(new Card { uniqueID = 1001 + i, playerID = playerID, position = positions[i], batNum = (byte)(i + 1) });
			}
			a.cards.Add(new Card { uniqueID = 1010, playerID = 10011, position = 10, batNum = 0 });

			a.tutorials.Add(GameServer.TUTORIAL_INGAME);	// played with the team's creation
			a.AddTeamDefaults();
			a.AddRecruitDefaults();
			return a;
		}
	}
}
