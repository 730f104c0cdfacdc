// Stand-in for the game server: player recruit (lobby, auction market, scouts, player pieces), card trade and item exchange answers.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Account
	{
		/// <summary>
		/// What a new account holds for player recruit: some player pieces (exchanged for players
		/// and in the item exchange) and player piece boxes.
		/// </summary>
		public void AddRecruitDefaults()
		{
			items.Add(new Item { uniqueID = 5201, itemID = GameServer.PIECE_ITEM_ID, count = 25 });
			items.Add(new Item { uniqueID = 5202, itemID = GameServer.PIECE_BOX_ITEM_ID, count = 2 });
		}
	}

	public partial class GameServer
	{
		#region State

		// Players the stand-in's scouts, trades and market deal in (the client's player table).
		static readonly int[] s_PlayerPool = { 10010, 10011, 10012, 10013, 10014, 10015, 10016, 10017, 10018, 10019, 10020, 10021, 10022, 10023, 10024, 10025, 10026, 10027, 10028, 10029, 10030 };

		// Scout kinds 1..4: dispatch cost (money 1 gold, 2 cash), overall band of the players brought and the gold a recruit costs.
		static readonly int[] s_ScoutCostKind = { 0, 1, 1, 2, 2 };
		static readonly int[] s_ScoutCost = { 0, 5000, 20000, 50, 150 };
		static readonly int[] s_ScoutRecruitCost = { 0, 3000, 8000, 15000, 30000 };
		static readonly int[] s_ScoutOptionCost = { 30, 50, 80 };		// cash, per option type chosen
		const int SCOUT_PLAYERS = 3;
		const int SCOUT_EXPIRE = 3600;

		const int AUCTION_REGIST_MAX = 5;
		const int AUCTION_EXPIRE = 24 * 3600;
		const int AUCTION_COMMISSION = 10;		// % taken from the proceeds

		public const int PIECE_ITEM_ID = 43000001;		// the player piece item (ItemTBL)
		public const int PIECE_BOX_ITEM_ID = 43100001;	// the player piece box (ItemTBL)
		public const int PIECE_BOX_PIECES = 3;	// pieces a box holds
		const int PIECE_NEED = 10;				// pieces one exchange takes
		const int PIECE_BUY_GOLD = 1000;		// gold one exchange costs
		const int PIECE_TODAY_MAX = 5;			// exchanges a day
		const int PIECE_ADD = 3;				// exchanges a day added by an extension
		const int PIECE_ADD_CASH = 50;
		const int PIECE_SLOTS = 4;

		const int TRADE_REOFFER_CASH = 10;

		// Item exchanges (the client's ItemExchangeTBL): reward item, exchange limit (0 none), gold, materials (item, count).
		class Exchange
		{
			public int uid;
			public int rewardItem;
			public int max;
			public int gold;
			public int[] matItem;
			public int[] matCount;
		}
		static readonly Exchange[] s_Exchanges =
		{
			new Exchange { uid = 1, rewardItem = 42100001, max = 0, gold = 500, matItem = new[] { PIECE_ITEM_ID }, matCount = new[] { 5 } },
			new Exchange { uid = 2, rewardItem = 41000901, max = 1, gold = 1000, matItem = new[] { PIECE_ITEM_ID }, matCount = new[] { 10 } },
		};

		class Listing
		{
			public long tradeNo;
			public int playerID;
			public int enchant;
			public long price;
			public int sellerKey;			// 0: the market's own stock
			public byte stat;				// AuctionRegistState: 0 sale, 1 sold, 2 failed
			public DateTime expire;
			public int uniqueID;			// the seller's card while listed
		}

		class ScoutPlayer { public byte index; public int playerID; public byte enchant; public int cost; public bool done; }
		class Scout { public byte kind; public DateTime expire; public List<ScoutPlayer> players = new List<ScoutPlayer>(); }
		class Offer { public byte index; public int playerID; public long price; }

		class RecruitState
		{
			public List<int> favorites = new List<int>();
			public List<Listing> bought = new List<Listing>();
			public Dictionary<byte, Scout> scouts = new Dictionary<byte, Scout>();
			public int pieceToday;
			public int pieceMax = PIECE_TODAY_MAX;
			public List<int> pieceOwned = new List<int>();		// slots already exchanged
			public List<Offer> offers = new List<Offer>();
			public byte offerUp, overallUp, league, division;
			public int reoffers;
			public Dictionary<int, int> exchanged = new Dictionary<int, int>();
		}

		readonly Dictionary<Account, RecruitState> m_Recruit = new Dictionary<Account, RecruitState>();
		readonly List<Listing> m_Market = new List<Listing>();
		long m_NextTradeNo = 900001;

		RecruitState Recruit(Account a)
		{
			return StateOf(m_Recruit, a);
		}

		/// <summary>
		/// The market's own stock: a few listings of every pool player at a price by its place in
		/// the pool and the enchant (higher enchant, higher price).
		/// </summary>
		void SeedMarket()
		{
			if (m_Market.Count > 0)
				return;
			for (int i = 0; i < s_PlayerPool.Length; i++)
				for (int enchant = 0; enchant < 2; enchant++)
					m_Market.Add(new Listing { tradeNo = m_NextTradeNo++, playerID = s_PlayerPool[i], enchant = enchant, price = BasePrice(s_PlayerPool[i], enchant) + 500 * (i % 3), expire = DateTime.MaxValue });
		}

		static long BasePrice(int playerID, int enchant)
		{
			return (5000 + (playerID % 100) * 250) * (1 + enchant);
		}

		/// <summary>
		/// The lowest price on sale for that player and enchant, else the base price.
		/// </summary>
		long MarketPrice(int playerID, int enchant)
		{
			long best = 0;
			foreach (Listing l in m_Market)
				if (l.stat == 0 && l.playerID == playerID && l.enchant == enchant && (best == 0 || l.price < best))
					best = l.price;
			return best > 0 ? best : BasePrice(playerID, enchant);
		}

		static int NextCardUID(Account a)
		{
			int max = 1000;
			foreach (Card c in a.cards)
				max = Math.Max(max, c.uniqueID);
			return max + 1;
		}

		Card AddCard(Account a, int playerID, int enchant)
		{
			Card c = new Card { uniqueID = NextCardUID(a), playerID = playerID, enchant = enchant };
			a.cards.Add(c);
			return c;
		}

		/// <summary>
		/// A new card as the answers and the card open event carry it: unique id, player, enchant,
		/// recharges, skill, price and rental state.
		/// </summary>
		static BodyWriter WriteNewCard(BodyWriter w, Card c, long price)
		{
			return w.Int(c.uniqueID).Int(c.playerID).Byte(c.enchant).Byte(3).Int(0).Long(price).Byte(0);
		}

		/// <summary>
		/// A card that the answer names only by its player reaches the client before the answer,
		/// as a card open event (E_CARD_OPEN) of the item it came from.
		/// </summary>
		void SendCardOpen(Session session, int openItemID, Card c)
		{
			session.Send(PROTOCOL_TYPE.E_CARD_OPEN, WriteNewCard(new BodyWriter().Int(openItemID).Byte(1), c, BasePrice(c.playerID, c.enchant)));
		}

		/// <summary>
		/// Items got reach the client before the answer as a package open event (E_PACKAGE_OPEN) of
		/// that item: what was got, then the inventory stack it went into (its new count), no
		/// equipment, and the money held.
		/// </summary>
		void SendPackageOpen(Session session, Account a, Item stack, int got)
		{
			BodyWriter w = new BodyWriter().Byte(0).Byte(1).Int(stack.itemID).Int(got);
			w.Byte(1).Int(stack.uniqueID).Int(stack.itemID).Int(stack.count);
			w.Byte(0).Int(0).Int(0).Int(0).Long(a.point).Long(a.cash).Long(a.mileage).Int(stack.itemID);
			session.Send(PROTOCOL_TYPE.E_PACKAGE_OPEN, w);
		}

		// A count (one byte) and that many ints, as the client's lists of unique ids go.
		static List<int> ReadInts(BodyReader body)
		{
			int n = body.Byte();
			List<int> list = new List<int>();
			for (int i = 0; i < n; i++)
				list.Add(body.Int());
			return list;
		}

		static int PieceCount(Account a)
		{
			Item i = a.items.Find(x => x.itemID == PIECE_ITEM_ID);
			return i != null ? i.count : 0;
		}

		/// <summary>
		/// Listings past their time: the seller's are failed (to retrieve or relist).
		/// </summary>
		void ExpireListings()
		{
			DateTime now = DateTime.Now;
			foreach (Listing l in m_Market)
				if (l.stat == 0 && l.sellerKey != 0 && l.expire <= now)
					l.stat = 2;
		}

		List<Listing> MyListings(Account a)
		{
			ExpireListings();
			return m_Market.FindAll(l => l.sellerKey == a.userKey);
		}

		// The seller's failed listing of that number, to relist or take back (null: none).
		Listing FailedListing(Account a, long tradeNo)
		{
			return MyListings(a).Find(x => x.tradeNo == tradeNo && x.stat == 2);
		}

		int RegistCount(Account a)
		{
			return MyListings(a).FindAll(l => l.stat == 0).Count;
		}

		#endregion

		partial void RegisterRecruitHandlers()
		{
			On(PROTOCOL_TYPE.R_RECRUIT_LOBBY_INFO, OnRecruitLobbyInfo);

			On(PROTOCOL_TYPE.R_AUCTION_INITIAL_LIST, OnAuctionInitialList);
			On(PROTOCOL_TYPE.R_AUCTION_BASEPRICE, OnAuctionBasePrice);
			On(PROTOCOL_TYPE.R_AUCTION_WEEKLY_PRICE, OnAuctionWeeklyPrice);
			On(PROTOCOL_TYPE.R_AUCTION_GOODS_GRAPH, OnAuctionGoodsGraph);
			On(PROTOCOL_TYPE.R_AUCTION_BUY, OnAuctionBuy);
			On(PROTOCOL_TYPE.R_AUCTION_BUY_HISTORY, OnAuctionBuyHistory);
			On(PROTOCOL_TYPE.R_AUCTION_REGIST_COUNT, OnAuctionRegistCount);
			On(PROTOCOL_TYPE.R_AUCTION_REGIST_INFO, OnAuctionRegistInfo);
			On(PROTOCOL_TYPE.R_AUCTION_REGIST, OnAuctionRegist);
			On(PROTOCOL_TYPE.R_AUCTION_REREGIST_INFO, OnAuctionReregistInfo);
			On(PROTOCOL_TYPE.R_AUCTION_REREGIST, OnAuctionReregist);
			On(PROTOCOL_TYPE.R_AUCTION_REGIST_HISTORY, OnAuctionRegistHistory);
			On(PROTOCOL_TYPE.R_AUCTION_SOLD_RECV, OnAuctionSoldRecv);
			On(PROTOCOL_TYPE.R_AUCTION_FAILED_RECV, OnAuctionFailedRecv);
			On(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL_INFO, OnAuctionEventSellInfo);
			On(PROTOCOL_TYPE.R_AUCTION_EVENT_SELL, OnAuctionEventSell);
			On(PROTOCOL_TYPE.N_FAVARITE_ADD, OnFavoriteAdd);
			On(PROTOCOL_TYPE.N_FAVARITE_REMOVE, OnFavoriteRemove);

			On(PROTOCOL_TYPE.R_SCOUT_INFO, OnScoutInfo);
			On(PROTOCOL_TYPE.R_SCOUT_DETAIL_INFO, OnScoutDetailInfo);
			On(PROTOCOL_TYPE.R_SCOUT_DISPATCH, OnScoutDispatch);
			On(PROTOCOL_TYPE.R_SCOUT_RECRUIT, OnScoutRecruit);
			On(PROTOCOL_TYPE.R_SCOUT_RELEASE, OnScoutRelease);

			On(PROTOCOL_TYPE.R_PIECE_INFO, OnPieceInfo);
			On(PROTOCOL_TYPE.R_PIECE_EXCHANGE, OnPieceExchange);
			On(PROTOCOL_TYPE.R_PIECE_DAILYCOUNT_EXTEND, OnPieceDailyCountExtend);
			On(PROTOCOL_TYPE.R_ITEM_USE, OnItemUse);

			On(PROTOCOL_TYPE.R_TEAMCARD_OFFER_CHECK, OnTradeOfferCheck);
			On(PROTOCOL_TYPE.R_TEAMCARD_TRADE, OnTrade);
			On(PROTOCOL_TYPE.R_TEAMCARD_TRADE_SELECT, OnTradeSelect);
			On(PROTOCOL_TYPE.R_TEAMCARD_TRADE_REOFFER, OnTradeReoffer);

			On(PROTOCOL_TYPE.R_ITEM_EXCHANGE_INFO, OnItemExchangeInfo);
			On(PROTOCOL_TYPE.R_ITEM_EXCHANGE, OnItemExchange);

		}

		#region Lobby

		/// <summary>
		/// Market counts, no option events, the dispatched scouts and their time left, no scout
		/// events, then the piece exchanges of today.
		/// </summary>
		void OnRecruitLobbyInfo(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			RecruitState s = Recruit(a);
			SeedMarket();

			BodyWriter w = new BodyWriter();
			w.Byte(RegistCount(a)).Byte(AUCTION_REGIST_MAX);
			w.UShort(MyListings(a).FindAll(l => l.stat == 1).Count);		// sold, proceeds to take
			w.Byte(0).Byte(0);												// commission and time sale events
			w.Byte(0).Byte(0).Byte(0);										// option sale events
			List<Scout> scouts = LiveScouts(s);
			w.Byte(scouts.Count);
			foreach (Scout sc in scouts)
				w.Byte(sc.kind).Int(SecondsLeft(sc.expire));
			w.Byte(0);														// scout events
			w.Byte(s.pieceToday).Int(PIECE_BUY_GOLD).UShort(s.pieceMax);
			session.Send(PROTOCOL_TYPE.A_RECRUIT_LOBBY_INFO, w, enc);
		}

		static int SecondsLeft(DateTime expire)
		{
			return Math.Max(0, (int)(expire - DateTime.Now).TotalSeconds);
		}

		#endregion

		#region Auction

		/// <summary>
		/// Every player on sale (by someone else than the asker), once each.
		/// </summary>
		void OnAuctionInitialList(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			SeedMarket();
			ExpireListings();
			List<int> ids = new List<int>();
			foreach (Listing l in m_Market)
				if (l.stat == 0 && l.sellerKey != a.userKey && !ids.Contains(l.playerID) && ids.Count < 255)
					ids.Add(l.playerID);

			BodyWriter w = new BodyWriter().Byte(ids.Count);
			foreach (int id in ids)
				w.Int(id);
			session.Send(PROTOCOL_TYPE.A_AUCTION_INITIAL_LIST, w, enc);
		}

		void OnAuctionBasePrice(Session session, BodyReader body, byte enc)
		{
			SeedMarket();
			int n = body.Byte();
			BodyWriter w = new BodyWriter().Byte(n);
			for (int i = 0; i < n; i++)
			{
				int playerID = body.Int();
				w.Int(playerID).Long(MarketPrice(playerID, 0));
			}
			session.Send(PROTOCOL_TYPE.A_AUCTION_BASEPRICE, w, enc);
		}

		/// <summary>
		/// The last seven days of a player's price: today is the market price, the days before it
		/// move around it by the day (the stand-in keeps no history).
		/// </summary>
		void WriteDays(BodyWriter w, int playerID, int enchant)
		{
			w.Byte(6);
			for (int d = 6; d >= 1; d--)
			{
				DateTime day = DateTime.Now.Date.AddDays(-d);
				w.Int(day.Year * 10000 + day.Month * 100 + day.Day);
				w.Long(MarketPrice(playerID, enchant) * (95 + (d * 7 + playerID) % 11) / 100);
			}
		}

		void OnAuctionWeeklyPrice(Session session, BodyReader body, byte enc)
		{
			int playerID = body.Int();
			int enchant = body.Byte();
			SeedMarket();

			BodyWriter w = new BodyWriter().Int(0);
			w.Int(playerID).Byte(enchant);
			w.Long(MarketPrice(playerID, enchant)).Int(CountOnSale(playerID, enchant));
			WriteDays(w, playerID, enchant);
			session.Send(PROTOCOL_TYPE.A_AUCTION_WEEKLY_PRICE, w, enc);
		}

		int CountOnSale(int playerID, int enchant)
		{
			return m_Market.FindAll(l => l.stat == 0 && l.playerID == playerID && l.enchant == enchant).Count;
		}

		/// <summary>
		/// The lowest offer of each enchant on sale for the player (with how many there are), then
		/// the week's prices of the enchant asked.
		/// </summary>
		void OnAuctionGoodsGraph(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			int playerID = body.Int();
			int enchant = body.Byte();
			SeedMarket();
			ExpireListings();

			SortedDictionary<int, Listing> lowest = new SortedDictionary<int, Listing>();
			Dictionary<int, int> counts = new Dictionary<int, int>();
			foreach (Listing l in m_Market)
			{
				if (l.stat != 0 || l.playerID != playerID || l.sellerKey == a.userKey)
					continue;
				Listing best;
				if (!lowest.TryGetValue(l.enchant, out best) || l.price < best.price)
					lowest[l.enchant] = l;
				int c;
				counts.TryGetValue(l.enchant, out c);
				counts[l.enchant] = c + 1;
			}

			BodyWriter w = new BodyWriter().Int(0);
			w.Int(playerID).Byte(enchant);
			w.Int(CountOnSale(playerID, enchant)).Long(MarketPrice(playerID, enchant));
			w.Byte(lowest.Count);
			foreach (Listing l in lowest.Values)
				w.Byte(l.enchant).Long(l.price).Int(counts[l.enchant]);
			WriteDays(w, playerID, enchant);
			session.Send(PROTOCOL_TYPE.A_AUCTION_GOODS_GRAPH, w, enc);
		}

		/// <summary>
		/// Buys the cheapest offer of that player and enchant at the price the buyer saw: 1 none on
		/// sale, 2 the price changed, 3 not enough gold. The card goes to the buyer's cards; a
		/// user's listing is marked sold, its proceeds wait for the seller.
		/// </summary>
		void OnAuctionBuy(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			RecruitState s = Recruit(a);
			int playerID = body.Int();
			int enchant = body.Byte();
			long price = body.Long();
			SeedMarket();
			ExpireListings();

			Listing best = null;
			foreach (Listing l in m_Market)
				if (l.stat == 0 && l.playerID == playerID && l.enchant == enchant && l.sellerKey != a.userKey && (best == null || l.price < best.price))
					best = l;

			int ret = 0;
			if (best == null) ret = 1;
			else if (best.price != price) ret = 2;
			else if (a.point < price) ret = 3;

			BodyWriter w = new BodyWriter().Int(ret);
			if (ret == 0)
			{
				a.point -= price;
				SendCardOpen(session, 0, AddCard(a, playerID, enchant));
				if (best.sellerKey == 0)
					m_Market.Remove(best);
				else
					best.stat = 1;
				s.bought.Add(best);
				w.Long(best.tradeNo).Int(playerID).Byte(enchant).Long(price).Long(a.point);
			}
			session.Send(PROTOCOL_TYPE.A_AUCTION_BUY, w, enc);
		}

		void OnAuctionBuyHistory(Session session, BodyReader body, byte enc)
		{
			RecruitState s = Recruit(session.account);
			BodyWriter w = new BodyWriter().Int(0).Byte(Math.Min(255, s.bought.Count));
			for (int i = Math.Max(0, s.bought.Count - 255); i < s.bought.Count; i++)
			{
				Listing l = s.bought[i];
				w.Long(l.tradeNo).Int(l.playerID).Byte(l.enchant).Long(l.price);
			}
			session.Send(PROTOCOL_TYPE.A_AUCTION_BUY_HISTORY, w, enc);
		}

		void OnAuctionRegistCount(Session session, BodyReader body, byte enc)
		{
			session.Send(PROTOCOL_TYPE.A_AUCTION_REGIST_COUNT, new BodyWriter().Byte(AUCTION_REGIST_MAX).Byte(RegistCount(session.account)), enc);
		}

		/// <summary>
		/// The price range a listing of this card may have (half to twice the market price) and the
		/// lowest offer of each enchant; 1 when the card is not the asker's.
		/// </summary>
		void OnAuctionRegistInfo(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			int uniqueID = body.Int();
			body.Int();		// player id
			body.Byte();	// enchant
			SeedMarket();

			Card card = a.cards.Find(c => c.uniqueID == uniqueID);
			if (card == null)
			{
				session.Send(PROTOCOL_TYPE.A_AUCTION_REGIST_INFO, new BodyWriter().Int(1), enc);
				return;
			}
			session.Send(PROTOCOL_TYPE.A_AUCTION_REGIST_INFO, RegistInfo(new BodyWriter().Int(0).Int(uniqueID).Int(card.playerID).Byte(card.enchant), card.playerID, card.enchant, false), enc);
		}

		BodyWriter RegistInfo(BodyWriter w, int playerID, int enchant, bool withState)
		{
			long price = MarketPrice(playerID, enchant);
			w.Long(price / 2).Long(price * 2).Long(price);
			if (withState)
				w.Byte(2);	// failed, the only state that can be relisted
			SortedDictionary<int, long> lowest = new SortedDictionary<int, long>();
			SortedDictionary<int, int> counts = new SortedDictionary<int, int>();
			foreach (Listing l in m_Market)
			{
				if (l.stat != 0 || l.playerID != playerID)
					continue;
				long p;
				if (!lowest.TryGetValue(l.enchant, out p) || l.price < p)
					lowest[l.enchant] = l.price;
				int c;
				counts.TryGetValue(l.enchant, out c);
				counts[l.enchant] = c + 1;
			}
			w.Byte(lowest.Count);
			foreach (KeyValuePair<int, long> pair in lowest)
				w.Byte(pair.Key).Long(pair.Value).Int(counts[pair.Key]);
			return w;
		}

		/// <summary>
		/// Lists the card (it leaves the seller's cards): 1 not the seller's card, 2 price out of
		/// range, 3 no free listing place, 4 the card is locked, 5 not enough gold for the fee
		/// (1% of the price).
		/// </summary>
		void OnAuctionRegist(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			int uniqueID = body.Int();
			long price = body.Long();
			byte isLock = body.Byte();
			SeedMarket();

			Card card = a.cards.Find(c => c.uniqueID == uniqueID);
			long market = card != null ? MarketPrice(card.playerID, card.enchant) : 0;
			long fee = price / 100;
			int ret = 0;
			if (card == null) ret = 1;
			else if (price < market / 2 || market * 2 < price) ret = 2;
			else if (RegistCount(a) >= AUCTION_REGIST_MAX) ret = 3;
			else if (isLock != 0) ret = 4;
			else if (a.point < fee) ret = 5;

			BodyWriter w = new BodyWriter().Int(ret);
			if (ret == 0)
			{
				a.point -= fee;
				a.cards.Remove(card);
				Listing l = new Listing { tradeNo = m_NextTradeNo++, playerID = card.playerID, enchant = card.enchant, price = price, sellerKey = a.userKey, expire = DateTime.Now.AddSeconds(AUCTION_EXPIRE), uniqueID = uniqueID };
				m_Market.Add(l);
				w.Int(card.playerID).Byte(card.enchant).Int(uniqueID).Long(l.tradeNo).Byte(RegistCount(a)).Long(a.point);
			}
			session.Send(PROTOCOL_TYPE.A_AUCTION_REGIST, w, enc);
		}

		/// <summary>
		/// A failed listing's price range, to relist it; 1 when there is no such failed listing.
		/// </summary>
		void OnAuctionReregistInfo(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			long tradeNo = body.Long();
			Listing l = FailedListing(a, tradeNo);
			if (l == null)
			{
				session.Send(PROTOCOL_TYPE.A_AUCTION_REREGIST_INFO, new BodyWriter().Int(1), enc);
				return;
			}
			BodyWriter w = new BodyWriter().Int(0).Int(l.playerID).Byte(l.enchant).Long(l.tradeNo).Long(l.price);
			session.Send(PROTOCOL_TYPE.A_AUCTION_REREGIST_INFO, RegistInfo(w, l.playerID, l.enchant, true), enc);
		}

		/// <summary>
		/// Puts a failed listing on sale again under a new trade number: 1 no such failed listing,
		/// 2 price out of range, 3 no free listing place.
		/// </summary>
		void OnAuctionReregist(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			long tradeNo = body.Long();
			body.Byte();	// state
			body.Int();		// player id
			body.Byte();	// enchant
			long price = body.Long();

			Listing l = FailedListing(a, tradeNo);
			long market = l != null ? MarketPrice(l.playerID, l.enchant) : 0;
			long fee = price / 100;
			int ret = 0;
			if (l == null) ret = 1;
			else if (price < market / 2 || market * 2 < price) ret = 2;
			else if (RegistCount(a) >= AUCTION_REGIST_MAX || a.point < fee) ret = 3;

			BodyWriter w = new BodyWriter().Int(ret);
			if (ret == 0)
			{
				a.point -= fee;
				long oldTradeNo = l.tradeNo;
				l.tradeNo = m_NextTradeNo++;
				l.price = price;
				l.stat = 0;
				l.expire = DateTime.Now.AddSeconds(AUCTION_EXPIRE);
				w.Long(oldTradeNo).Long(l.tradeNo).Int(AUCTION_EXPIRE).Int(l.playerID).Byte(l.enchant).Long(l.price).Byte(RegistCount(a)).Long(a.point);
			}
			session.Send(PROTOCOL_TYPE.A_AUCTION_REREGIST, w, enc);
		}

		void OnAuctionRegistHistory(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			List<Listing> mine = MyListings(a);
			BodyWriter w = new BodyWriter().Int(0).Byte(RegistCount(a)).Byte(mine.Count);
			foreach (Listing l in mine)
				w.Long(l.tradeNo).Int(l.playerID).Byte(l.enchant).Long(l.price).Int(l.stat == 0 ? SecondsLeft(l.expire) : 0).Byte(l.stat).Byte(0);
			w.Byte(0);		// no time sale
			session.Send(PROTOCOL_TYPE.A_AUCTION_REGIST_HISTORY, w, enc);
		}

		/// <summary>
		/// Pays the proceeds of the sold listings asked for, less the commission; 1 when none of
		/// them is a sold listing of the asker.
		/// </summary>
		void OnAuctionSoldRecv(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			int n = body.Byte();
			List<Listing> paid = new List<Listing>();
			for (int i = 0; i < n; i++)
			{
				long tradeNo = body.Long();
				Listing l = m_Market.Find(x => x.tradeNo == tradeNo && x.sellerKey == a.userKey && x.stat == 1);
				if (l != null && !paid.Contains(l))
					paid.Add(l);
			}
			if (paid.Count == 0)
			{
				session.Send(PROTOCOL_TYPE.A_AUCTION_SOLD_RECV, new BodyWriter().Int(1), enc);
				return;
			}

			long total = 0;
			foreach (Listing l in paid)
			{
				total += l.price;
				m_Market.Remove(l);
			}
			long commission = total * AUCTION_COMMISSION / 100;
			long reward = total - commission;
			a.point += reward;

			BodyWriter w = new BodyWriter().Int(0);
			w.Long(total).Byte(AUCTION_COMMISSION).Long(commission).Byte(0).Long(0).Long(reward).Long(a.point);
			w.Byte(paid.Count);
			foreach (Listing l in paid)
				w.Long(l.tradeNo);
			session.Send(PROTOCOL_TYPE.A_AUCTION_SOLD_RECV, w, enc);
		}

		/// <summary>
		/// Takes a failed listing back: the card returns to the seller's cards; 1 when there is no
		/// such failed listing.
		/// </summary>
		void OnAuctionFailedRecv(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			long tradeNo = body.Long();
			Listing l = FailedListing(a, tradeNo);
			if (l == null)
			{
				session.Send(PROTOCOL_TYPE.A_AUCTION_FAILED_RECV, new BodyWriter().Int(1), enc);
				return;
			}
			m_Market.Remove(l);
			a.cards.Add(new Card { uniqueID = l.uniqueID > 0 && a.cards.Find(c => c.uniqueID == l.uniqueID) == null ? l.uniqueID : NextCardUID(a), playerID = l.playerID, enchant = l.enchant });
			session.Send(PROTOCOL_TYPE.A_AUCTION_FAILED_RECV, new BodyWriter().Int(0).Long(l.tradeNo).Int(l.playerID).Byte(l.enchant), enc);
		}

		// The time sale, where the market buys a listing that did not sell: the stand-in runs none (the
		// lobby and the listings tell none), so a listing of the account is answered 3 (not in the
		// event time), and a trade that is not one, 2 (no such player).
		void OnAuctionEventSellInfo(Session session, BodyReader body, byte enc)
		{
			session.Send(PROTOCOL_TYPE.A_AUCTION_EVENT_SELL_INFO, new BodyWriter().Byte(EventSellRefusal(session, body)), enc);
		}

		void OnAuctionEventSell(Session session, BodyReader body, byte enc)
		{
			session.Send(PROTOCOL_TYPE.A_AUCTION_EVENT_SELL, new BodyWriter().Byte(EventSellRefusal(session, body)), enc);
		}

		byte EventSellRefusal(Session session, BodyReader body)
		{
			long tradeNo = body.Long();
			return (byte)(MyListings(session.account).Exists(l => l.tradeNo == tradeNo) ? 3 : 2);
		}

		void OnFavoriteAdd(Session session, BodyReader body, byte enc)
		{
			RecruitState s = Recruit(session.account);
			int playerID = body.Int();
			if (!s.favorites.Contains(playerID))
				s.favorites.Add(playerID);
		}

		void OnFavoriteRemove(Session session, BodyReader body, byte enc)
		{
			Recruit(session.account).favorites.Remove(body.Int());
		}

		#endregion

		#region Scout

		List<Scout> LiveScouts(RecruitState s)
		{
			List<byte> gone = new List<byte>();
			foreach (Scout sc in s.scouts.Values)
				if (sc.expire <= DateTime.Now)
					gone.Add(sc.kind);
			foreach (byte kind in gone)
				s.scouts.Remove(kind);
			List<Scout> live = new List<Scout>(s.scouts.Values);
			live.Sort((l, r) => l.kind.CompareTo(r.kind));
			return live;
		}

		void OnScoutInfo(Session session, BodyReader body, byte enc)
		{
			RecruitState s = Recruit(session.account);
			List<Scout> scouts = LiveScouts(s);
			BodyWriter w = new BodyWriter().Byte(0).Byte(scouts.Count);
			foreach (Scout sc in scouts)
				w.Byte(sc.kind).Int(sc.kind).Byte(sc.players.FindAll(p => p.done).Count).Int(SecondsLeft(sc.expire));
			w.Byte(0);		// free scout events
			session.Send(PROTOCOL_TYPE.A_SCOUT_INFO, w, enc);
		}

		void OnScoutDetailInfo(Session session, BodyReader body, byte enc)
		{
			RecruitState s = Recruit(session.account);
			byte kind = body.Byte();
			LiveScouts(s);
			Scout sc;
			if (!s.scouts.TryGetValue(kind, out sc))
			{
				session.Send(PROTOCOL_TYPE.A_SCOUT_DETAIL_INFO, new BodyWriter().Byte(1).Byte(kind), enc);
				return;
			}
			BodyWriter w = new BodyWriter().Byte(0).Byte(kind).Byte(sc.players.Count);
			foreach (ScoutPlayer p in sc.players)
				w.Int(sc.kind).Byte(p.index).Int(p.playerID).Byte(p.enchant).Int(p.cost).Byte(p.done ? 1 : 0);
			session.Send(PROTOCOL_TYPE.A_SCOUT_DETAIL_INFO, w, enc);
		}

		/// <summary>
		/// Sends a scout of that kind out (one of each kind at a time): it brings three players at
		/// once. The dispatch costs its price and each chosen option its cash: 1 a scout of that
		/// kind is out, 2 unknown kind or not enough money.
		/// </summary>
		void OnScoutDispatch(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			RecruitState s = Recruit(a);
			byte kind = body.Byte();
			int[] options = new int[s_ScoutOptionCost.Length];
			for (int i = 0; i < options.Length && !body.AtEnd; i++)
				options[i] = body.Int();
			LiveScouts(s);

			long gold = 0, cash = 0;
			if (1 <= kind && kind < s_ScoutCost.Length)
			{
				if (s_ScoutCostKind[kind] == 1) gold += s_ScoutCost[kind]; else cash += s_ScoutCost[kind];
				for (int i = 0; i < options.Length; i++)
					if (options[i] != 0)
						cash += s_ScoutOptionCost[i];
			}

			int ret = 0;
			if (kind < 1 || s_ScoutCost.Length <= kind) ret = 2;
			else if (s.scouts.ContainsKey(kind)) ret = 1;
			else if (a.point < gold || a.cash < cash) ret = 2;

			BodyWriter w = new BodyWriter().Byte(ret);
			if (ret == 0)
			{
				a.point -= gold;
				a.cash -= cash;
				Scout sc = new Scout { kind = kind, expire = DateTime.Now.AddSeconds(SCOUT_EXPIRE) };
				for (byte i = 0; i < SCOUT_PLAYERS; i++)
				{
					int playerID = s_PlayerPool[m_Random.Next(s_PlayerPool.Length)];
					byte enchant = (byte)(kind >= 3 && m_Random.Next(2) == 0 ? 1 : 0);
					sc.players.Add(new ScoutPlayer { index = i, playerID = playerID, enchant = enchant, cost = s_ScoutRecruitCost[kind] });
				}
				s.scouts[kind] = sc;

				w.Byte(kind).Long(a.point).Long(a.cash);
				w.Byte(0).Int(0);		// no free scout event
				w.Byte(sc.players.Count);
				foreach (ScoutPlayer p in sc.players)
					w.Byte(p.index).Int(p.playerID).Byte(p.enchant).Int(p.cost).Byte(0);
			}
			session.Send(PROTOCOL_TYPE.A_SCOUT_DISPATCH, w, enc);
		}

		/// <summary>
		/// Signs one player the scout brought for its gold; the scout then returns. 1 no such
		/// scout or player, 2 not enough gold, 3 already signed.
		/// </summary>
		void OnScoutRecruit(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			RecruitState s = Recruit(a);
			byte kind = body.Byte();
			byte index = body.Byte();
			LiveScouts(s);

			Scout sc;
			ScoutPlayer p = s.scouts.TryGetValue(kind, out sc) ? sc.players.Find(x => x.index == index) : null;
			int ret = 0;
			if (p == null) ret = 1;
			else if (p.done) ret = 3;
			else if (a.point < p.cost) ret = 2;

			BodyWriter w = new BodyWriter();
			if (ret != 0)
			{
				session.Send(PROTOCOL_TYPE.A_SCOUT_RECRUIT, w.Byte(ret).Byte(kind).Byte(index).Long(a.point).Byte(0), enc);
				return;
			}

			a.point -= p.cost;
			p.done = true;
			s.scouts.Remove(kind);
			Card card = AddCard(a, p.playerID, p.enchant);
			w.Byte(0).Byte(kind).Byte(index).Long(a.point).Byte(0);
			WriteNewCard(w, card, BasePrice(card.playerID, card.enchant));
			session.Send(PROTOCOL_TYPE.A_SCOUT_RECRUIT, w, enc);
		}

		void OnScoutRelease(Session session, BodyReader body, byte enc)
		{
			RecruitState s = Recruit(session.account);
			byte kind = body.Byte();
			int ret = s.scouts.Remove(kind) ? 0 : 1;
			session.Send(PROTOCOL_TYPE.A_SCOUT_RELEASE, new BodyWriter().Byte(ret).Byte(kind), enc);
		}

		#endregion

		#region Player piece

		// Today's exchange slots: pool players by the day, so they change every day.
		static int PiecePlayer(int slot)
		{
			int day = DateTime.Now.DayOfYear;
			return s_PlayerPool[(day * 7 + slot * 5) % s_PlayerPool.Length];
		}

		void OnPieceInfo(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			RecruitState s = Recruit(a);
			int have = PieceCount(a);

			BodyWriter w = new BodyWriter().Byte(0);
			w.Int(PiecePlayer(0)).Str("Player Piece").UShort(have).UShort(PIECE_NEED).UShort(0);
			w.Byte(PIECE_SLOTS);
			for (int slot = 1; slot <= PIECE_SLOTS; slot++)
			{
				int playerID = PiecePlayer(slot);
				w.Byte(slot).Int(playerID).Byte(s.pieceOwned.Contains(slot) ? 1 : 0).Long(MarketPrice(playerID, 0));
				w.UShort(PIECE_NEED).Int(PIECE_ITEM_ID).UShort(have).Byte(0);
			}
			session.Send(PROTOCOL_TYPE.A_PIECE_INFO, w, enc);
		}

		/// <summary>
		/// Trades pieces and gold for the slot's player: 1 not enough gold or pieces, 2 no slot
		/// of that number, 3 today's exchanges are used up.
		/// </summary>
		void OnPieceExchange(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			RecruitState s = Recruit(a);
			byte slot = body.Byte();

			int ret = 0;
			if (slot < 1 || PIECE_SLOTS < slot) ret = 3;
			else if (s.pieceMax <= s.pieceToday) ret = 3;
			else if (a.point < PIECE_BUY_GOLD || PieceCount(a) < PIECE_NEED) ret = 1;

			BodyWriter w = new BodyWriter().Byte(ret);
			if (ret == 0)
			{
				a.point -= PIECE_BUY_GOLD;
				a.items.Find(x => x.itemID == PIECE_ITEM_ID).count -= PIECE_NEED;
				s.pieceToday++;
				if (!s.pieceOwned.Contains(slot))
					s.pieceOwned.Add(slot);
				int playerID = PiecePlayer(slot);
				SendCardOpen(session, PIECE_ITEM_ID, AddCard(a, playerID, 0));
				w.Byte(slot).Int(PIECE_BUY_GOLD).Long(a.point).Int(playerID).Byte(0).Long(MarketPrice(playerID, 0)).UShort(s.pieceToday);	// today's exchanges
			}
			session.Send(PROTOCOL_TYPE.A_PIECE_EXCHANGE, w, enc);
		}

		/// <summary>
		/// An item used from the inventory; the stand-in opens player packs and player piece boxes.
		/// A player pack (ItemTBL's PlayerPack) gives one card each of a player that RulePackageTBL
		/// names for it, the cards reaching the client before the answer (E_CARD_OPEN). A piece box
		/// (PieceBox) holds PIECE_BOX_PIECES pieces of a piece exchange slot's player, for
		/// GameCommonTBL's PieceExchangeGold a box (the stand-in runs no player piece event), and the
		/// pieces reach the client before the answer (E_PIECEBOX_OPEN). 1: no such item or neither,
		/// 2: not enough gold.
		/// </summary>
		void OnItemUse(Session session, BodyReader body, byte enc)
		{
			int uniqueID = body.Int();
			int count = body.Int();
			Account a = session.account;
			Item item = a == null ? null : a.items.Find(x => x.uniqueID == uniqueID);
			List<string[]> pack = ReadTable("RulePackageTBL").FindAll(r => item != null && r[1] == item.itemID.ToString());
			int gold = pack.Count > 0 ? 0 : count * int.Parse(ReadTable("GameCommonTBL").Find(r => r[0] == "PieceExchangeGold")[1]);
			int ret = 0;
			if (item == null || (item.itemID != PIECE_BOX_ITEM_ID && pack.Count == 0) || count < 1 || item.count < count) ret = 1;
			else if (a.point < gold) ret = 2;
			if (ret == 0 && pack.Count > 0)
			{
				item.count -= count;
				BodyWriter e = new BodyWriter().Int(item.itemID).Byte(count);
				for (int i = 0; i < count; i++)
				{
					string[] r = pack[m_Random.Next(pack.Count)];
					Card c = AddCard(a, int.Parse(r[2]), int.Parse(r[3]));
					WriteNewCard(e, c, BasePrice(c.playerID, c.enchant));
				}
				session.Send(PROTOCOL_TYPE.E_CARD_OPEN, e, enc);
			}
			else if (ret == 0)
			{
				a.point -= gold;
				item.count -= count;
				AddItem(a, PIECE_ITEM_ID, count * PIECE_BOX_PIECES);
				BodyWriter e = new BodyWriter().Int(PIECE_BOX_ITEM_ID).Byte(count);
				for (int i = 0; i < count; i++)
					e.Int(PiecePlayer(m_Random.Next(1, PIECE_SLOTS + 1))).UShort(PIECE_BOX_PIECES);
				session.Send(PROTOCOL_TYPE.E_PIECEBOX_OPEN, e.Int(0).Long(a.point), enc);
			}
			if (ret == 0 && item.count == 0)
				a.items.Remove(item);
			session.Send(PROTOCOL_TYPE.A_ITEM_USE, new BodyWriter().Byte(ret).Int(uniqueID).Int(item == null ? 0 : item.count).Byte(0), enc);
		}

		void OnPieceDailyCountExtend(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			RecruitState s = Recruit(a);
			if (a.cash < PIECE_ADD_CASH || s.pieceMax > PIECE_TODAY_MAX)
			{
				session.Send(PROTOCOL_TYPE.A_PIECE_DAILYCOUNT_EXTEND, new BodyWriter().Byte(1), enc);
				return;
			}
			a.cash -= PIECE_ADD_CASH;
			s.pieceMax += PIECE_ADD;
			session.Send(PROTOCOL_TYPE.A_PIECE_DAILYCOUNT_EXTEND, new BodyWriter().Byte(0).UShort(s.pieceMax).Long(a.cash), enc);
		}

		#endregion

		#region Trade

		const byte TRADE_OK = 0;
		const byte TRADE_RESET_SUCCESS = 1;		// offers wait to be chosen
		const byte TRADE_FAILED = 11;

		static void WriteOffers(BodyWriter w, List<Offer> offers)
		{
			foreach (Offer o in offers)
				w.Byte(o.index).Byte(0).Int(0).Int(o.playerID).Long(o.price);		// type 0: a player
		}

		List<Offer> MakeOffers(int count)
		{
			List<Offer> offers = new List<Offer>();
			for (byte i = 1; i <= count; i++)
			{
				int playerID = s_PlayerPool[m_Random.Next(s_PlayerPool.Length)];
				offers.Add(new Offer { index = i, playerID = playerID, price = BasePrice(playerID, 0) });
			}
			return offers;
		}

		/// <summary>
		/// Offers from an earlier trade that are still to be chosen (RESET_SUCCESS), else OK.
		/// </summary>
		void OnTradeOfferCheck(Session session, BodyReader body, byte enc)
		{
			RecruitState s = Recruit(session.account);
			if (s.offers.Count == 0)
			{
				session.Send(PROTOCOL_TYPE.A_TEAMCARD_OFFER_CHECK, new BodyWriter().Byte(TRADE_OK).Byte(0), enc);
				return;
			}
			BodyWriter w = new BodyWriter().Byte(TRADE_RESET_SUCCESS).Byte(s.offers.Count);
			WriteOffers(w, s.offers);
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_OFFER_CHECK, w, enc);
		}

		/// <summary>
		/// Trades away the given cards (three for each offer; the client offers only cards out of
		/// its lineup) for offers of other players, one of which is then chosen; the offer-up
		/// option (one more offer) costs 10 cash.
		/// </summary>
		void OnTrade(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			RecruitState s = Recruit(a);
			byte offerUp = body.Byte();
			byte overallUp = body.Byte();
			byte league = body.Byte();
			byte division = body.Byte();
			List<int> uids = ReadInts(body);
			List<Card> cards = new List<Card>();
			foreach (int uid in uids)
			{
				Card c = a.cards.Find(x => x.uniqueID == uid);
				if (c != null && !cards.Contains(c))
					cards.Add(c);
			}

			long cash = offerUp != 0 ? TRADE_REOFFER_CASH : 0;
			byte ret = TRADE_OK;
			if (cards.Count < 3 || cards.Count != uids.Count || s.offers.Count > 0 || a.cash < cash)
				ret = TRADE_FAILED;

			BodyWriter w = new BodyWriter().Byte(ret).Byte(offerUp).Byte(overallUp).Byte(league).Byte(division);
			if (ret != TRADE_OK)
			{
				w.Long(a.point).Long(a.cash).Byte(0);
				session.Send(PROTOCOL_TYPE.A_TEAMCARD_TRADE, w, enc);
				return;
			}

			a.cash -= cash;
			foreach (Card c in cards)
				a.cards.Remove(c);
			s.offers = MakeOffers(cards.Count / 3 + (offerUp != 0 ? 1 : 0));
			s.offerUp = offerUp; s.overallUp = overallUp; s.league = league; s.division = division;
			s.reoffers = 0;

			w.Long(a.point).Long(a.cash).Byte(s.offers.Count);
			WriteOffers(w, s.offers);
			w.Byte(cards.Count);
			foreach (Card c in cards)
				w.Int(c.uniqueID);
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_TRADE, w, enc);
		}

		/// <summary>
		/// Takes one of the offers: its player joins the user's cards and the other offers lapse.
		/// </summary>
		void OnTradeSelect(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			RecruitState s = Recruit(a);
			byte index = body.Byte();
			Offer o = s.offers.Find(x => x.index == index);
			if (o == null)
			{
				session.Send(PROTOCOL_TYPE.A_TEAMCARD_TRADE_SELECT, new BodyWriter().Byte(TRADE_FAILED).Byte(0).Int(0).Long(a.point), enc);
				return;
			}
			s.offers.Clear();
			Card card = AddCard(a, o.playerID, 0);
			BodyWriter w = new BodyWriter().Byte(TRADE_OK).Byte(TRADE_OK).Int(0).Long(a.point);
			WriteNewCard(w, card, o.price);
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_TRADE_SELECT, w, enc);
		}

		/// <summary>
		/// New offers in place of the waiting ones, for cash (10 more each time).
		/// </summary>
		void OnTradeReoffer(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			RecruitState s = Recruit(a);
			body.Byte();		// pays with cash
			long cash = TRADE_REOFFER_CASH * (s.reoffers + 1);
			byte ret = (s.offers.Count == 0 || a.cash < cash) ? TRADE_FAILED : TRADE_OK;

			BodyWriter w = new BodyWriter().Byte(ret).Byte(s.offerUp).Byte(s.overallUp).Byte(s.league).Byte(s.division);
			if (ret == TRADE_OK)
			{
				a.cash -= cash;
				s.reoffers++;
				s.offers = MakeOffers(s.offers.Count);
			}
			w.Long(a.point).Long(a.cash).Byte(ret == TRADE_OK ? s.offers.Count : 0);
			if (ret == TRADE_OK)
				WriteOffers(w, s.offers);
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_TRADE_REOFFER, w, enc);
		}

		#endregion

		#region Item exchange

		/// <summary>
		/// How many times each exchange was made; no time-limited exchanges.
		/// </summary>
		void OnItemExchangeInfo(Session session, BodyReader body, byte enc)
		{
			RecruitState s = Recruit(session.account);
			BodyWriter w = new BodyWriter().Byte(s.exchanged.Count);
			foreach (KeyValuePair<int, int> pair in s.exchanged)
				w.Int(pair.Key).Short(pair.Value);
			w.Byte(0);
			session.Send(PROTOCOL_TYPE.A_ITEM_EXCHANGE_INFO, w, enc);
		}

		/// <summary>
		/// Makes the exchange count times from the given inventory items: 1 unknown exchange or
		/// over its limit, 2 not enough materials, 3 not enough gold. The reward goes to the items.
		/// </summary>
		void OnItemExchange(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			RecruitState s = Recruit(a);
			byte isEvent = body.Byte();
			int uid = body.Int();
			int count = body.Short();
			List<int> invenIDs = ReadInts(body);

			Exchange ex = isEvent == 0 ? Array.Find(s_Exchanges, x => x.uid == uid) : null;
			int done;
			s.exchanged.TryGetValue(uid, out done);

			byte ret = 0;
			List<Item> mats = new List<Item>();
			if (ex == null || count <= 0 || (ex.max != 0 && ex.max < done + count))
				ret = 1;
			else
			{
				for (int i = 0; i < ex.matItem.Length && ret == 0; i++)
				{
					Item item = a.items.Find(x => x.itemID == ex.matItem[i] && invenIDs.Contains(x.uniqueID));
					if (item == null || item.count < ex.matCount[i] * count)
						ret = 2;
					mats.Add(item);
				}
				if (ret == 0 && a.point < (long)ex.gold * count)
					ret = 3;
			}

			BodyWriter w = new BodyWriter().Byte(ret);
			if (ret == 0)
			{
				a.point -= (long)ex.gold * count;
				for (int i = 0; i < mats.Count; i++)
					mats[i].count -= ex.matCount[i] * count;
				Item reward = AddItem(a, ex.rewardItem, count);
				s.exchanged[uid] = done + count;
				SendPackageOpen(session, a, reward, count);

				w.Int(uid).Short(count).Int(ex.rewardItem).Long(a.point);
				w.Byte(mats.Count);
				for (int i = 0; i < mats.Count; i++)
					w.Int(mats[i].itemID).Int(ex.matCount[i] * count).Int(mats[i].uniqueID);
				a.items.RemoveAll(x => x.count <= 0);
			}
			session.Send(PROTOCOL_TYPE.A_ITEM_EXCHANGE, w, enc);
		}

		#endregion
	}
}
