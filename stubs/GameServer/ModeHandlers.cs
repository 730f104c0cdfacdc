// Stand-in for the game server: the answers of the remaining modes (hall of fame list and rankings, collection rewards, roulette, daily missions, the shop's lists, the network test tool's connect), from the accounts it holds.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameServer
	{
		// Hall of fame record kinds (the client's subType): each ranks the accounts by one value.
		public const int HOF_RECORD_POINT = 1;		// game money held
		public const int HOF_RECORD_CARDS = 2;		// player cards held
		static readonly int[] HOF_RECORDS = { HOF_RECORD_POINT, HOF_RECORD_CARDS };
		const int HOF_RANK_MAX = 50;
		const int HOF_REWARD_RANK = 3;		// the ranks of a record kind that earn the weekly reward

		// HallofFameManager.TYPE of the client
		const byte HOF_TOTAL = 1;

		// A_COLLECTION_REWARD result codes
		const byte COLLECTION_OK = 0;
		const byte COLLECTION_NOT_FOUND = 1;
		const byte COLLECTION_ALREADY = 2;
		const byte COLLECTION_NOT_ENOUGH = 3;

		// Item IDs that are money (ItemTBL)
		public const int ITEM_GOLD = 49900001;
		const int ITEM_CASH = 49900002, ITEM_MILEAGE = 49900003;

		// What the modes keep per account.
		class ModeState
		{
			public List<int> rewardedCollections = new List<int>();
			public int freeRoulette = ROULETTE_FREE_PER_DAY;
			public int hofRewardWeek;
			public DateTime missionDay;
			public int[] missionCurrent = new int[DAILY_MISSIONS.Length];
			public bool[] missionRewarded = new bool[DAILY_MISSIONS.Length];
		}

		// The roulette boards (Roulette.eType of the client: 0 gold, 1 cash): 8 slots each, a money
		// item and its count. A free spin is a gold one.
		const int ROULETTE_INDEX = 1;
		const int ROULETTE_FREE_PER_DAY = 1;
		const byte ROULETTE_GOLD = 0;
		static readonly int[][] ROULETTE_COUNTS =
		{
			new[] { 100, 200, 300, 500, 1000, 2000, 3000, 5000 },
			new[] { 5, 10, 15, 20, 30, 50, 80, 100 },
		};
		static readonly int[] ROULETTE_ITEMS = { ITEM_GOLD, ITEM_CASH };
		readonly Dictionary<Account, ModeState> m_ModeStates = new Dictionary<Account, ModeState>();

		ModeState StateOf(Account a)
		{
			return StateOf(m_ModeStates, a);
		}

		partial void RegisterModeHandlers()
		{
			On(PROTOCOL_TYPE.R_HOF_LIST, OnHofList);
			On(PROTOCOL_TYPE.R_HOF_RANK, OnHofRank);
			On(PROTOCOL_TYPE.R_COLLECTION_REWARD, OnCollectionReward);
			On(PROTOCOL_TYPE.R_AUCTION_BASEPRICE_EX, OnCollectionCardPrices);
			On(PROTOCOL_TYPE.R_ROULETTE_INFO, OnRouletteInfo);
			On(PROTOCOL_TYPE.R_ROULETTE_RECV, OnRouletteRecv);
			On(PROTOCOL_TYPE.R_DAILY_MISSION_INFO, OnDailyMissionInfo);
			On(PROTOCOL_TYPE.R_DAILY_MISSION_REWARD, OnDailyMissionReward);
			On(PROTOCOL_TYPE.R_SHOP_LIST, OnShopList);
			On(PROTOCOL_TYPE.R_USER_CONNECT, OnUserConnect);
		}

		#region Hall of fame

		static long HofValue(Account a, int record)
		{
			switch (record)
			{
				case HOF_RECORD_POINT: return a.point;
				case HOF_RECORD_CARDS: return a.cards.Count;
			}
			return 0;
		}

		// The accounts with a team, best value first (ties by user key).
		List<Account> HofRanking(int record)
		{
			List<Account> list = new List<Account>();
			foreach (Account a in m_Accounts.Values)
				if (a.hasTeam) list.Add(a);
			list.Sort((x, y) =>
			{
				int c = HofValue(y, record).CompareTo(HofValue(x, record));
				return c != 0 ? c : x.userKey.CompareTo(y.userKey);
			});
			return list;
		}

		static int WeekOfYear(DateTime now)
		{
			return System.Globalization.CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(now, System.Globalization.CalendarWeekRule.FirstDay, DayOfWeek.Monday);
		}

		/// <summary>
		/// The week, the seconds left in it, the leader of each record kind (today's and all-time
		/// lists hold the same leaders: the stand-in keeps no history) and no nation records.
		/// </summary>
		void OnHofList(Session session, BodyReader body, byte enc)
		{
			DateTime now = DateTime.Now;
			HofReward(session, WeekOfYear(now));
			int daysLeft = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7;
			if (daysLeft == 0) daysLeft = 7;
			int secondsLeft = (int)(now.Date.AddDays(daysLeft) - now).TotalSeconds;

			BodyWriter w = new BodyWriter().Int(WeekOfYear(now)).Int(secondsLeft);
			for (int list = 0; list < 2; ++list)
			{
				List<int> kinds = new List<int>();
				foreach (int record in HOF_RECORDS)
					if (HofRanking(record).Count > 0) kinds.Add(record);
				w.Byte(kinds.Count);
				foreach (int record in kinds)
				{
					Account top = HofRanking(record)[0];
					w.Int(top.userKey).Long(HofValue(top, record)).Int(record).Int(1);
					w.Byte(top.nation).Str(top.teamName).Byte(top.teamNo).Byte(0);
				}
			}
			w.Byte(0).Byte(0);		// daily and all-time nation records
			session.Send(PROTOCOL_TYPE.A_HOF_LIST, w);
		}

		/// <summary>
		/// The weekly reward, on the account's first hall of fame visit of a week: its rank in each
		/// record kind where it is among the rewarded ranks (the stand-in keeps no past weeks, so the
		/// ranking it holds stands for the week closed). Nothing is sent when it earned none.
		/// </summary>
		void HofReward(Session session, int week)
		{
			Account a = session.account;
			if (a == null || StateOf(a).hofRewardWeek == week)
				return;
			StateOf(a).hofRewardWeek = week;

			List<int> records = new List<int>(HOF_RECORDS);
			records.RemoveAll(record => { int rank = HofRanking(record).IndexOf(a) + 1; return rank < 1 || HOF_REWARD_RANK < rank; });
			if (records.Count == 0)
				return;
			BodyWriter w = new BodyWriter().Byte(records.Count);
			foreach (int record in records)
			{
				int rank = HofRanking(record).IndexOf(a) + 1;
				w.Int(record).Long(HofValue(a, record)).Int(rank).Int(rank);		// grade: the rank
			}
			session.Send(PROTOCOL_TYPE.E_HOF_REWARD, w);
		}

		/// <summary>
		/// One record kind's ranking: the asker's own value and rank, then the ranked accounts.
		/// </summary>
		void OnHofRank(Session session, BodyReader body, byte enc)
		{
			byte type = body.Byte();
			int record = body.Int();
			int weekly = body.Int();
			Account me = session.account;

			List<Account> ranking = HofRanking(record);
			int myRank = (me != null) ? ranking.IndexOf(me) + 1 : 0;

			BodyWriter w = new BodyWriter().Byte(type).Int(record).Int(type == HOF_TOTAL ? -1 : weekly);
			w.Int(me != null ? me.userKey : 0).Long(me != null ? HofValue(me, record) : 0).Int(myRank);
			int count = Math.Min(ranking.Count, HOF_RANK_MAX);
			w.Byte(count);
			for (int i = 0; i < count; ++i)
			{
				Account a = ranking[i];
				w.Int(a.userKey).Long(HofValue(a, record)).Int(i + 1).Int(record);
				w.Byte(0).Str(a.teamName).Byte(a.teamNo).Byte(a.nation);
			}
			session.Send(PROTOCOL_TYPE.A_HOF_RANK, w);
		}

		#endregion

		#region Collection

		/// <summary>
		/// A collection's reward, once: the cards sent must be the account's own and make up at
		/// least the collection's complete rate of its cards. The reward item comes as a mail (the
		/// answer carries no money: the client's money stays as it is until the mail is received).
		/// </summary>
		void OnCollectionReward(Session session, BodyReader body, byte enc)
		{
			int collectionUID = body.Int();
			List<int> cardUIDs = ReadInts(body);

			byte result = CollectionReward(session.account, collectionUID, cardUIDs);
			BodyWriter w = new BodyWriter().Byte(result);
			if (result == COLLECTION_OK)
				w.Int(collectionUID);
			session.Send(PROTOCOL_TYPE.A_COLLECTION_REWARD, w);
		}

		byte CollectionReward(Account a, int collectionUID, List<int> cardUIDs)
		{
			if (Singleton<CollectionTBL>.Inst.length == 0) Singleton<CollectionTBL>.Inst.Initialize();
			if (Singleton<CollectionListTBL>.Inst.length == 0) Singleton<CollectionListTBL>.Inst.Initialize();

			CollectionSeriesData series = CollectionTBL.GetData(collectionUID);
			List<CollectionListData> needs = CollectionListTBL.GetData(collectionUID);
			if (a == null || series == null || needs == null || needs.Count == 0)
				return COLLECTION_NOT_FOUND;

			ModeState state = StateOf(a);
			if (state.rewardedCollections.Contains(collectionUID))
				return COLLECTION_ALREADY;

			// Each needed card is matched by one distinct card of the account among those sent.
			List<Card> free = a.cards.FindAll(c => cardUIDs.Contains(c.uniqueID));
			int held = 0;
			foreach (CollectionListData need in needs)
			{
				Card card = free.Find(c => c.playerID == need.PlayerID && c.enchant >= need.Enchant);
				if (card == null) continue;
				free.Remove(card);
				++held;
			}
			if (held * 100 < series.completeRate * needs.Count)
				return COLLECTION_NOT_ENOUGH;

			state.rewardedCollections.Add(collectionUID);
			MailsOf(a).Add(new Mail { mailUID = m_NextMailUID++, mailType = COLLECTION_MAIL_TYPE, itemID = series.RewardItemID, count = series.RewardItemCount, remainHour = MAIL_KEEP_HOURS });
			return COLLECTION_OK;
		}

		const int CARD_PRICE_KEEP_SECONDS = 600;

		/// <summary>
		/// The prices of a collection's cards (player and enchant) as the auction market holds them,
		/// each kept by the client for a while.
		/// </summary>
		void OnCollectionCardPrices(Session session, BodyReader body, byte enc)
		{
			SeedMarket();
			int count = body.Byte();
			BodyWriter w = new BodyWriter().Byte(count);
			for (int i = 0; i < count; ++i)
			{
				int playerID = body.Int();
				byte enchant = body.Byte();
				w.Int(playerID).Byte(enchant).Long(MarketPrice(playerID, enchant)).Int(CARD_PRICE_KEEP_SECONDS);
			}
			session.Send(PROTOCOL_TYPE.A_AUCTION_BASEPRICE_EX, w, enc);
		}

		// Money items go into the account's money; any other item into its items.
		void PayItem(Account a, int itemID, int count)
		{
			switch (itemID)
			{
				case ITEM_GOLD: a.point += count; return;
				case ITEM_CASH: a.cash += count; return;
				case ITEM_MILEAGE: a.mileage += count; return;
			}
			AddItem(a, itemID, count);
		}

		#endregion

		#region Roulette

		/// <summary>
		/// The boards of both kinds, no event rate, and the free spins the account has left (the
		/// next free spin comes at midnight).
		/// </summary>
		void OnRouletteInfo(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			if (a == null)
			{
				session.Send(PROTOCOL_TYPE.A_ROULETTE_INFO, new BodyWriter().Byte(1));
				return;
			}
			DateTime now = DateTime.Now;
			BodyWriter w = new BodyWriter().Byte(0).Int(ROULETTE_INDEX).Byte(0);
			w.Int(BitConverter.SingleToInt32Bits(1f)).Int(BitConverter.SingleToInt32Bits(1f));
			w.Byte(StateOf(a).freeRoulette).Int((int)(now.Date.AddDays(1) - now).TotalSeconds);
			w.Byte(ROULETTE_COUNTS.Length * 8);
			for (int type = 0; type < ROULETTE_COUNTS.Length; ++type)
				for (int slot = 0; slot < ROULETTE_COUNTS[type].Length; ++slot)
					w.Byte(type).Byte(slot + 1).Int(ROULETTE_ITEMS[type]).Int(ROULETTE_COUNTS[type][slot]);
			session.Send(PROTOCOL_TYPE.A_ROULETTE_INFO, w);
		}

		/// <summary>
		/// One spin: a free one (gold only, while free spins are left) or one paid with a ticket the
		/// account holds; the slot is drawn at random and its item paid in.
		/// </summary>
		void OnRouletteRecv(Session session, BodyReader body, byte enc)
		{
			int index = body.Int();
			byte type = body.Byte();
			bool isFree = body.Bool();
			int ticketUID = body.Int();

			Account a = session.account;
			ModeState state = (a != null) ? StateOf(a) : null;
			Item ticket = (a != null && !isFree) ? a.items.Find(x => x.uniqueID == ticketUID && x.count > 0) : null;
			bool ok = state != null && index == ROULETTE_INDEX && type < ROULETTE_COUNTS.Length
				&& (isFree ? (type == ROULETTE_GOLD && state.freeRoulette > 0) : ticket != null);
			if (!ok)
			{
				session.Send(PROTOCOL_TYPE.A_ROULETTE_RECV, new BodyWriter().Byte(1));
				return;
			}

			if (isFree)
				state.freeRoulette--;
			else if (--ticket.count == 0)
				a.items.Remove(ticket);

			DailyMissionDone(session, DAILY_ROULETTE);
			int slot = m_Random.Next(ROULETTE_COUNTS[type].Length);
			PayItem(a, ROULETTE_ITEMS[type], ROULETTE_COUNTS[type][slot]);

			BodyWriter w = new BodyWriter().Byte(0).Int(isFree ? 0 : ticketUID).Byte(type).Byte(slot + 1).Byte(state.freeRoulette);
			w.Long(a.point).Long(a.cash).Long(a.mileage);
			session.Send(PROTOCOL_TYPE.A_ROULETTE_RECV, w);
		}

		#endregion

		#region Daily missions

		// Today's missions (MissionDailyTBL uID): what counts toward each, how many make it, and its
		// reward item and count. The login counts once the account asks for its missions.
		const int DAILY_LOGIN = 1, DAILY_ROULETTE = 2, DAILY_MAIL = 3;
		static readonly int[][] DAILY_MISSIONS =
		{
			//			uID,			condition,	reward item,	count
			new[] {	DAILY_LOGIN,	1,			ITEM_GOLD,		1000 },
			new[] {	DAILY_ROULETTE,	1,			ITEM_GOLD,		2000 },
			new[] {	DAILY_MAIL,		1,			ITEM_CASH,		10 },
		};

		// MissionDailyData.State of the client
		const byte MISSION_DOING = 0, MISSION_COMPLETE = 1, MISSION_REWARD = 2;

		// The account's missions of today (a new day starts them over).
		ModeState MissionsOf(Account a)
		{
			ModeState s = StateOf(a);
			if (s.missionDay != DateTime.Today)
			{
				s.missionDay = DateTime.Today;
				s.missionCurrent = new int[DAILY_MISSIONS.Length];
				s.missionRewarded = new bool[DAILY_MISSIONS.Length];
			}
			return s;
		}

		// One more of what a mission counts, up to its condition; the account's session is told
		// when the mission is done (E_DAILY_MISSION_CHECK).
		void DailyMissionDone(Session session, int missionUID)
		{
			ModeState s = MissionsOf(session.account);
			int i = Array.FindIndex(DAILY_MISSIONS, m => m[0] == missionUID);
			if (s.missionCurrent[i] >= DAILY_MISSIONS[i][1])
				return;
			if (++s.missionCurrent[i] == DAILY_MISSIONS[i][1])
				session.Send(PROTOCOL_TYPE.E_DAILY_MISSION_CHECK, new BodyWriter().Int(missionUID));
		}

		static byte MissionState(ModeState s, int i)
		{
			if (s.missionRewarded[i]) return MISSION_REWARD;
			return s.missionCurrent[i] >= DAILY_MISSIONS[i][1] ? MISSION_COMPLETE : MISSION_DOING;
		}

		/// <summary>
		/// Today's missions with their progress and state, then no mission event.
		/// </summary>
		void OnDailyMissionInfo(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			if (a == null)
			{
				session.Send(PROTOCOL_TYPE.A_DAILY_MISSION_INFO, new BodyWriter().Byte(1).Byte(0).Byte(0).Byte(0).Byte(0).Int(0).Int(0));
				return;
			}
			DailyMissionDone(session, DAILY_LOGIN);
			ModeState s = MissionsOf(a);
			BodyWriter w = new BodyWriter().Byte(0).Byte(DAILY_MISSIONS.Length);
			for (int i = 0; i < DAILY_MISSIONS.Length; ++i)
				w.Int(DAILY_MISSIONS[i][0]).Byte(s.missionCurrent[i]).Byte(MissionState(s, i));
			w.Byte(0).Byte(0).Byte(0).Int(0).Int(0);		// event: not open
			session.Send(PROTOCOL_TYPE.A_DAILY_MISSION_INFO, w);
		}

		/// <summary>
		/// The rewards of the asked missions that are complete and not yet rewarded are paid; the
		/// answer names them, then no progress pairs, no event, and the money held.
		/// </summary>
		void OnDailyMissionReward(Session session, BodyReader body, byte enc)
		{
			List<int> asked = ReadInts(body);

			Account a = session.account;
			List<int> paid = new List<int>();
			if (a != null)
			{
				ModeState s = MissionsOf(a);
				for (int i = 0; i < DAILY_MISSIONS.Length; ++i)
				{
					if (!asked.Contains(DAILY_MISSIONS[i][0]) || MissionState(s, i) != MISSION_COMPLETE) continue;
					s.missionRewarded[i] = true;
					PayItem(a, DAILY_MISSIONS[i][2], DAILY_MISSIONS[i][3]);
					paid.Add(DAILY_MISSIONS[i][0]);
				}
			}
			if (paid.Count == 0)
			{
				session.Send(PROTOCOL_TYPE.A_DAILY_MISSION_REWARD, new BodyWriter().Byte(1));
				return;
			}
			BodyWriter w = new BodyWriter().Byte(0).Byte(paid.Count);
			foreach (int uid in paid)
				w.Int(uid);
			w.Byte(0).Byte(0).Byte(0);		// progress pairs, event open and count
			w.Long(a.point).Long(a.cash).Long(a.mileage);
			session.Send(PROTOCOL_TYPE.A_DAILY_MISSION_REWARD, w);
		}

		#endregion

		#region Charge shop

		// GoodsCategory and GoodsBuyMethod of the client
		const byte GOODS_CASH = 2, BUY_DIRECTLY = 5;
		const int CHARGE_MARKET = 1;		// ChargeMarketType.GPS_AOS
		const int GOODS_SLOT_MAX = 4;		// GoodsData.slotMaxCount

		/// <summary>
		/// The goods of a category: cash is charged through the market, one goods a product of
		/// ChargeTBL (paid by the platform's billing); the other categories list the shop's goods
		/// (ShopHandlers), each with the account's purchases of it.
		/// </summary>
		void OnShopList(Session session, BodyReader body, byte enc)
		{
			byte category = body.Byte();
			if (ChargeTBL.GetList(CHARGE_MARKET).Count == 0) Singleton<ChargeTBL>.Inst.Initialize();
			List<NewChargeData> products = category == GOODS_CASH ? ChargeTBL.GetList(CHARGE_MARKET) : new List<NewChargeData>();
			List<Goods> goods = new List<Goods>(GoodsOf(category));

			BodyWriter w = new BodyWriter().Int(0).Byte(products.Count + goods.Count);
			foreach (NewChargeData product in products)
			{
				int price = int.Parse(product.realPrice);
				WriteGoods(w, product.UID, category, BUY_DIRECTLY, ITEM_CASH, product.UID, new List<GoodsSlot> { new GoodsSlot { count = 1, price = price } }, 0, 0);
			}
			foreach (Goods g in goods)
				WriteGoods(w, g.goodsID, category, g.buyMethod, g.itemID, 0, g.slots, g.limit, session.account != null ? Bought(session.account, g.goodsID) : 0);
			session.Send(PROTOCOL_TYPE.A_SHOP_LIST, w);
		}

		#endregion

		/// <summary>
		/// The network test tool's connect (NetTest): accepted, the user of the link (its account's
		/// key; 0 before a login, as the tool's own link), no bounce, and the port it reached.
		/// </summary>
		void OnUserConnect(Session session, BodyReader body, byte enc)
		{
			uint user = session.account != null ? (uint)session.account.userKey : 0;
			session.Send(PROTOCOL_TYPE.A_USER_CONNECT, new BodyWriter().Byte(0).UInt(user).UShort(0).UShort(m_Port), enc);
		}
	}
}
