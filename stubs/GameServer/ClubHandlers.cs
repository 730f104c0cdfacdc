// Stand-in for the game server: the club answers (search, create, join and its requests, members
// and their menus, setup, level up, quit, daily check, donation, occupy; their news to the club server) and the versus answers (mode info, rankings, match history), from the clubs and
// rankers it holds and the accounts' own club and versus state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class GameServer
	{
		// Values of the client's tables (ClubDefineTBL, ClubDonateTBL, ClubDailyGiftTBL,
		// ClubLevelUpTBL, ClubChangeTBL, ClubAuthorityTBL, VersusDefineTBL) that the answers must agree with.
		public const long CLUB_FOUND_GOLD = 10000;
		public const long CLUB_CHANGE_GOLD = 1000;			// ClubChangeTBL 1: the club's setup changed
		public const int CLUB_KICK_CP = 100;				// ClubDefineTBL DailyKick_CP: a member withdrawn
		static readonly long[] CLUB_LEVEL_EXP = { 0, 1000, 3000, 6000, 10000 };	// ClubLevelUpTBL accLevelupExp of levels 1..5
		public const int CLUB_MIN_MEMBERS = 10;
		public const int CLUB_DONATE_GOLD_MAX = 100000;
		public const int CLUB_DONATE_GOLD_UNIT = 10000;		// 10000 gold gives 100 club points and 10 exp
		public const int CLUB_DONATE_CASH_UNIT = 10;		// 10 cash gives the same
		public const int CLUB_DONATE_CP = 100;
		public const int CLUB_DONATE_EXP = 10;
		public const int CLUB_DAILY_EXP = 10;
		public const int CLUB_DAILY_CP = 100;
		public const int CLUB_PAGE_SIZE = 10;
		public const int VERSUS_DEFAULT_POINT = 1000;
		public const int VERSUS_WEEKLY_GAMES = 5;			// playCountForDefaultReward

		// Club answer codes.
		public const byte CLUB_OK = 0;
		public const byte CLUB_LAST_PAGE = 1;
		public const byte CLUB_NAME_USED = 1;
		public const byte CLUB_NAME_INVALID = 2;
		public const byte CLUB_ALREADY_JOINED = 3;
		public const byte CLUB_NOT_ENOUGH_MONEY = 4;
		public const byte CLUB_NOT_MEMBER = 5;
		public const byte CLUB_ATTENDED = 2;
		public const byte CLUB_JOIN_REFUSED = 1;
		public const byte CLUB_REFUSED = 1;				// quit, level up, level change, join request answers
		public const byte CLUB_LEVEL_FULL = 3;			// as many members hold that level as ClubAuthorityTBL allows
		public const byte CLUB_NO_AUTHORITY = 6;
		public const byte CLUB_JOINED_ELSEWHERE = 2;
		public const byte CLUB_FULL = 5;

		// ClubMemberLevel and JoinType of the client.
		const byte LEVEL_MANAGER = 1, LEVEL_HEADCOACH = 10, LEVEL_COACH = 20, LEVEL_ATHLETE = 30;
		const byte JOIN_FREE = 0, JOIN_APPROVAL = 1, JOIN_REJECT = 2;

		// ClubAuthorityTBL: how many members a level takes (0: any) and what it may do, a column
		// each in ClubAuthority order.
		static readonly Dictionary<byte, int> AUTH_LIMIT = new Dictionary<byte, int> { { LEVEL_MANAGER, 1 }, { LEVEL_HEADCOACH, 1 }, { LEVEL_COACH, 3 }, { LEVEL_ATHLETE, 0 } };
		static readonly Dictionary<byte, string> AUTHORITY = new Dictionary<byte, string> {
			{ LEVEL_MANAGER, "1111111111" }, { LEVEL_HEADCOACH, "1101110001" }, { LEVEL_COACH, "1101100000" }, { LEVEL_ATHLETE, "0010100000" } };

		static bool May(ClubMember m, ClubAuthority what)
		{
			string row;
			return m != null && AUTHORITY.TryGetValue(m.auth, out row) && row[(int)what] == '1';
		}

		public class ClubMember
		{
			public int userKey;
			public string name;
			public byte teamNo;
			public byte nation;
			public byte auth;
			public long accExp;
			public long weekExp;
			public int joinTime;
			public byte overall;
			public Account account;			// of its own for the players the server made up (in no list of accounts)
			public DateTime lastAttend;		// the day of the last daily check
			public string intro = string.Empty;	// its request to join
			public long donatedGold, donatedCash;
			public DateTime donateDay;		// the day of todayGold and todayCash
			public int todayGold, todayCash;
		}

		public partial class Club
		{
			public int key;
			public string name;
			public string intro = string.Empty;
			public int emblemKey;
			public byte nation;
			public byte level = 1;
			public long exp;
			public long actionPoint;
			public long clubPoint;
			public byte joinType;
			public byte accessType;
			public int createTime;
			public List<ClubMember> members = new List<ClubMember>();
			public List<ClubMember> waiting = new List<ClubMember>();		// the players asking to join
			public int occupyApplied;						// the stadium the club applied for this week

			public byte maxMembers { get { return (byte)(CLUB_MIN_MEMBERS + 5 * (level - 1)); } }
			public byte overall { get { return (byte)(members.Count == 0 ? 0 : members.Sum(m => m.overall) / members.Count); } }
		}

		public class VersusRecord
		{
			public int point = VERSUS_DEFAULT_POINT;
			public int win, draw, lose, successive, maxSuccessive, homerun, strikeOut;
			public int prevRank, prevSuccessive, prevHomerun, prevStrikeOut;
			public List<int[]> matches = new List<int[]>();		// the rival (its ranker index), the user's runs, the rival's, result, point, type
			public int season;									// the season these records count
		}

		public class Ranker
		{
			public int userIndex;
			public string teamName;
			public byte teamNo;
			public byte nation;
			public int point;
			public int prevRanking;
			public int maxSuccessive, homerun, strikeOut;
			public Account account;
		}

		readonly List<Club> m_Clubs = new List<Club>();
		int m_NextClubKey = 101;
		// The players the server holds in no club: each asks to join every club that takes members
		// by approval (when it is founded or set so).
		readonly List<ClubMember> m_FreeAgents = new List<ClubMember>();
		readonly Dictionary<Account, VersusRecord[]> m_Versus = new Dictionary<Account, VersusRecord[]>();
		readonly List<Ranker>[] m_Rankers = { new List<Ranker>(), new List<Ranker>() };
		// The versus season is the week (from Sunday), moved on by whole weeks by the setting SERVER_WEEKS_AHEAD
		// (read from the player's settings file each time: the server runs on while it is moved) and by a test.
		public int versusWeeksAhead;
		int VersusSeason { get { return (int)((DateTime.Now.Date - new DateTime(2000, 12, 31)).TotalDays / 7) + versusWeeksAhead + WeeksAhead(); } }

		static int WeeksAhead()
		{
			string file = Environment.GetEnvironmentVariable("PLAYER_SETTINGS") ?? System.IO.Path.Combine(AppContext.BaseDirectory, "player.settings");
			string line = System.IO.File.Exists(file) ? System.IO.File.ReadLines(file).Select(l => l.Trim()).LastOrDefault(l => l.StartsWith("SERVER_WEEKS_AHEAD=")) : null;
			int weeks;
			return line != null && int.TryParse(line.Substring(line.IndexOf('=') + 1), out weeks) ? weeks : 0;
		}

		partial void RegisterClubHandlers()
		{
			SeedClubs();
			SeedOccupy();
			SeedRankers();
			On(PROTOCOL_TYPE.R_CLUB_SEARCH, OnClubSearch);
			On(PROTOCOL_TYPE.R_CLUB_CREATE, OnClubCreate);
			On(PROTOCOL_TYPE.N_CLUB_JOIN_SEND, OnClubJoinSend);
			On(PROTOCOL_TYPE.R_CLUB_MYCLUB_INFO, OnClubMyInfo);
			On(PROTOCOL_TYPE.R_CLUB_MEMBER_LIST, OnClubMemberList);
			On(PROTOCOL_TYPE.R_CLUB_ATTENDANCE_RECV, OnClubAttendance);
			On(PROTOCOL_TYPE.R_CLUB_MONEY_DONATION, OnClubDonation);
			On(PROTOCOL_TYPE.R_CLUB_OCCUPY_INTO, OnClubOccupyInfo);
			On(PROTOCOL_TYPE.R_CLUB_OCCUPY_DETAIL, OnClubOccupyDetail);
			On(PROTOCOL_TYPE.R_CLUB_OCCUPY_REGIST, OnClubOccupyRegist);
			On(PROTOCOL_TYPE.R_CLUB_MEMBER_INFO, OnClubMemberInfo);
			On(PROTOCOL_TYPE.R_CLUB_MEMBER_EXPEL, OnClubMemberExpel);
			On(PROTOCOL_TYPE.R_CLUB_MEMBER_LEVEL_CHANGE, OnClubMemberLevelChange);
			On(PROTOCOL_TYPE.R_CLUB_QUIT, OnClubQuit);
			On(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_INFO, OnClubJoinRecvInfo);
			On(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_CONFIRM, OnClubJoinRecvConfirm);
			On(PROTOCOL_TYPE.R_CLUB_JOIN_RECV_DENY, OnClubJoinRecvDeny);
			On(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_INFO, OnClubJoinSendInfo);
			On(PROTOCOL_TYPE.R_CLUB_JOIN_SEND_CANCEL, OnClubJoinSendCancel);
			On(PROTOCOL_TYPE.R_CLUB_INFO_CHANGE, OnClubInfoChange);
			On(PROTOCOL_TYPE.R_CLUB_LEVEL_UP, OnClubLevelUp);
			On(PROTOCOL_TYPE.R_CLUB_MONEY_DONATION_INFO, OnClubDonationInfo);
			On(PROTOCOL_TYPE.R_USER_LINEUP, OnUserLineup);
			On(PROTOCOL_TYPE.R_VERSUS_INFO, OnVersusInfo);
			On(PROTOCOL_TYPE.R_VERSUS_RANKING_USER, OnVersusRankingUser);
			On(PROTOCOL_TYPE.R_VERSUS_HISTORY, OnVersusHistory);
			On(PROTOCOL_TYPE.R_VERSUS_JOIN, OnVersusJoin);
			On(PROTOCOL_TYPE.R_VERSUS_CANCEL, OnVersusCancel);
			On(PROTOCOL_TYPE.R_TURNVERSUS_USER_INFO, OnTurnVersusUserInfo);
			On(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAY, OnTurnVersusMatchPlay);
			On(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INFO, OnTurnVersusMatchInfo);
			On(PROTOCOL_TYPE.N_TURNVERSUS_MATCH_TURN_END, OnTurnVersusTurnEnd);
			On(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_INNING_END, OnTurnVersusInningEnd);
			On(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PLAYER_CHANGE, OnTurnVersusPlayerChange);
			On(PROTOCOL_TYPE.R_TURNVERSUS_MATCH_PUSH, OnTurnVersusPush);
		}

		static int UnixNow() { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

		#region Club

		/// <summary>
		/// The clubs the server starts with, each with a few members of its own, and the players in
		/// no club who ask to join those that approve joins.
		/// </summary>
		void SeedClubs()
		{
			for (int i = 0; i < 3; i++)
			{
				ClubMember f = MadeUp(950000 + i, "Free Agent " + (i + 1), (byte)(4 + i), LEVEL_ATHLETE, (byte)(64 + i), UnixNow());
				f.intro = "Looking for a club " + (i + 1);
				m_FreeAgents.Add(f);
			}
			string[] names = { "Seoul Sluggers", "Busan Breakers", "Incheon Aces", "Daegu Lions Club" };
			byte[] joins = { JOIN_FREE, JOIN_APPROVAL, JOIN_FREE, JOIN_REJECT };
			for (int i = 0; i < names.Length; i++)
			{
				Club c = new Club { key = m_NextClubKey++, name = names[i], joinType = joins[i], level = (byte)(1 + i % 3),
					exp = 500 * (i + 1), actionPoint = 300 * (names.Length - i), createTime = UnixNow() - 86400 * (30 + i) };
				for (int m = 0; m < 3 + i; m++)
				{
					ClubMember member = MadeUp(900000 + c.key * 100 + m, names[i].Split(' ')[0] + " " + (m + 1), (byte)(1 + m % 10),
						m == 0 ? LEVEL_MANAGER : LEVEL_ATHLETE, (byte)(60 + m), c.createTime);
					member.accExp = 1000 - 100 * m;
					member.weekExp = 100 - 10 * m;
					c.members.Add(member);
					AddFeed(c, FEED_MEMBER, member.name, 0, 0, c.createTime);
				}
				m_Clubs.Add(c);
				AskToJoin(c);
			}
		}

		// A player the server made up: its own team (the default one) under its name.
		static ClubMember MadeUp(int userKey, string name, byte teamNo, byte auth, byte overall, int joinTime)
		{
			Account a = Account.CreateDefault("made-up " + userKey, userKey);
			a.teamName = name;
			a.teamNo = teamNo;
			return new ClubMember { userKey = userKey, name = name, teamNo = teamNo, auth = auth, overall = overall, joinTime = joinTime, account = a };
		}

		void AskToJoin(Club c)
		{
			if (c.joinType != JOIN_APPROVAL)
				return;
			foreach (ClubMember f in m_FreeAgents)
				if (!c.waiting.Exists(w => w.userKey == f.userKey))
					c.waiting.Add(f);
		}

		Club FindClub(int key) { return m_Clubs.Find(c => c.key == key); }

		static ClubMember FindMember(Club c, Account a) { return a == null ? null : FindMember(c, a.userKey); }

		static ClubMember FindMember(Club c, int userKey) { return c == null ? null : c.members.Find(m => m.userKey == userKey); }

		BodyWriter ClubDetail(BodyWriter w, Club c, int ranking)
		{
			w.Int(c.key).Str(c.name).Int(c.emblemKey);
			OccupyStadium held = m_Occupy.Find(o => o.holder == c);
			w.Int(held == null ? 0 : held.id).Byte(held == null ? 0 : held.successive);	// occupied stadium, wins
			w.Byte(c.nation).Byte(c.level).Byte(c.members.Count).Byte(c.maxMembers).Byte(c.overall);
			w.Long(c.exp).Long(c.actionPoint);
			w.Str(c.intro).Int(c.createTime).Byte(c.joinType).Byte(c.accessType).Int(ranking);
			return w;
		}

		/// <summary>
		/// The login's club load (E_LOAD_CLUBINFO) of a member, from the club the server holds:
		/// the club, its five buff slots, the member's own entry and no notices; null for an
		/// account in no club.
		/// </summary>
		public BodyWriter ClubLoadInfo(Account a)
		{
			Club c = a == null ? null : FindClub(a.clubKey);
			ClubMember me = FindMember(c, a);
			if (me == null)
				return null;
			BodyWriter w = new BodyWriter();
			w.Long(c.clubPoint).Str(c.name).Int(c.emblemKey).Int(0).Byte(0);
			w.Byte(c.level).Byte(c.members.Count).Byte(c.maxMembers);
			for (int i = 0; i < 5; i++)
				w.Int(0).Int(0);
			w.Byte(me.auth).Long(me.accExp).Int(me.joinTime).Byte(0);
			w.Byte(0);
			return w;
		}

		int ClubRanking(Club c)
		{
			return 1 + m_Clubs.Count(o => o.exp > c.exp);
		}

		// A list of clubs as the search and the requests sent read it: each club's detail and its equipped buffs (none).
		void WriteClubList(BodyWriter w, List<Club> clubs)
		{
			w.Byte(clubs.Count);
			foreach (Club c in clubs)
			{
				ClubDetail(w, c, ClubRanking(c));
				for (int i = 0; i < 5; i++)
					w.Int(0);
			}
		}

		/// <summary>
		/// Name (part of it, any case), level and join type filters (100: any), sorted by the
		/// client's SortType, ten a page; the last page answers 1.
		/// </summary>
		void OnClubSearch(Session session, BodyReader body, byte enc)
		{
			string name = body.Str();
			byte level = body.Byte();
			byte filter = body.Byte();
			byte sort = body.Byte();
			byte page = body.Byte();

			IEnumerable<Club> found = m_Clubs.Where(c =>
				(name.Length == 0 || c.name.IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0) &&
				(level == 0 || c.level == level) &&
				(filter == 100 || (filter == 0 && c.joinType == JOIN_APPROVAL) || (filter == 1 && c.joinType == JOIN_FREE)));

			Func<Club, long> key;
			switch (sort / 2)
			{
				case 0: key = c => c.actionPoint; break;
				case 1: key = c => c.exp; break;
				case 2: key = c => c.members.Count; break;
				default: key = c => c.overall; break;
			}
			List<Club> list = (sort % 2 == 0 ? found.OrderByDescending(key) : found.OrderBy(key)).ToList();
			List<Club> shown = list.Skip(page * CLUB_PAGE_SIZE).Take(CLUB_PAGE_SIZE).ToList();
			bool last = (page + 1) * CLUB_PAGE_SIZE >= list.Count;

			Account a = session.account;
			BodyWriter w = new BodyWriter().Byte(last ? CLUB_LAST_PAGE : CLUB_OK);
			w.Byte(0);							// invitations
			WriteClubList(w, shown);
			List<Club> waiting = Asked(a);
			w.Byte(waiting.Count);
			foreach (Club c in waiting)
				w.Int(c.key);
			session.Send(PROTOCOL_TYPE.A_CLUB_SEARCH, w, enc);
		}

		/// <summary>
		/// The client's own check (ClubCreateBoxUI.IsValidName): a name must have a letter that is
		/// not a space.
		/// </summary>
		public static bool IsValidClubName(string name)
		{
			return !string.IsNullOrEmpty(name) && name.Trim().Length > 0;
		}

		/// <summary>
		/// Refused for a member of a club (3), a blank name (2), a name another club holds (1) or
		/// too little gold (4); else the club is founded with the account as its manager and the
		/// cost is paid from the account's gold.
		/// </summary>
		void OnClubCreate(Session session, BodyReader body, byte enc)
		{
			byte overall = body.Byte();
			Club club = ReadSetup(body);

			Account a = session.account;
			byte ret = (a == null || a.clubKey != 0) ? CLUB_ALREADY_JOINED : CheckClubName(club.name, null);
			if (ret == CLUB_OK && a.point < CLUB_FOUND_GOLD)
				ret = CLUB_NOT_ENOUGH_MONEY;
			if (ret != CLUB_OK)
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_CREATE, new BodyWriter().Byte(ret), enc);
				return;
			}

			club.key = m_NextClubKey++;
			club.createTime = UnixNow();
			club.members.Add(NewMember(a, LEVEL_MANAGER, overall));
			m_Clubs.Add(club);
			a.clubKey = club.key;
			a.point -= CLUB_FOUND_GOLD;
			DropRequests(a.userKey);
			AskToJoin(club);

			// The money left after the cost; -1: that money was not charged.
			session.Send(PROTOCOL_TYPE.A_CLUB_CREATE, new BodyWriter().Byte(CLUB_OK).Int(club.key).Long(a.point).Long(-1), enc);
		}

		// The setup a create or a change sends: name, introduction, emblem, join and access rules, nation.
		static Club ReadSetup(BodyReader body)
		{
			return new Club { name = body.Str().Trim(), intro = body.Str(), emblemKey = body.Int(), joinType = body.Byte(), accessType = body.Byte(), nation = body.Byte() };
		}

		byte CheckClubName(string name, Club self)
		{
			if (!IsValidClubName(name))
				return CLUB_NAME_INVALID;
			return m_Clubs.Exists(c => c != self && string.Equals(c.name, name, StringComparison.OrdinalIgnoreCase)) ? CLUB_NAME_USED : CLUB_OK;
		}

		static ClubMember NewMember(Account a, byte auth, byte overall)
		{
			return new ClubMember { userKey = a.userKey, name = a.teamName, teamNo = a.teamNo, nation = a.nation, auth = auth,
				joinTime = UnixNow(), overall = overall, account = a };
		}

		/// <summary>
		/// A free club with room takes the account at once (E_CLUB_JOIN_FINISH 0); a club that
		/// approves joins keeps the request waiting; any other is refused.
		/// </summary>
		void OnClubJoinSend(Session session, BodyReader body, byte enc)
		{
			int clubKey = body.Int();
			byte overall = body.Byte();
			string intro = body.Str();

			Account a = session.account;
			Club c = FindClub(clubKey);
			if (a == null || c == null || a.clubKey != 0 || c.joinType == JOIN_REJECT || c.members.Count >= c.maxMembers)
			{
				session.Send(PROTOCOL_TYPE.E_CLUB_JOIN_FINISH, new BodyWriter().Byte(CLUB_JOIN_REFUSED), enc);
				return;
			}
			if (c.joinType == JOIN_APPROVAL)
			{
				if (!c.waiting.Exists(w => w.userKey == a.userKey))
				{
					ClubMember asking = NewMember(a, LEVEL_ATHLETE, overall);
					asking.intro = intro;
					c.waiting.Add(asking);
				}
				return;
			}

			ClubJoined(c, NewMember(a, LEVEL_ATHLETE, overall), a);
			session.Send(PROTOCOL_TYPE.E_CLUB_JOIN_FINISH, new BodyWriter().Byte(CLUB_OK).Int(c.key), enc);
		}

		void OnClubMyInfo(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			Club c = a == null ? null : FindClub(a.clubKey);
			ClubMember me = FindMember(c, a);
			if (me == null)
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_MYCLUB_INFO, new BodyWriter().Byte(CLUB_NOT_MEMBER), enc);
				return;
			}
			BodyWriter w = ClubDetail(new BodyWriter().Byte(CLUB_OK), c, ClubRanking(c));
			w.Long(c.clubPoint);
			w.Byte(me.lastAttend == DateTime.Today ? 1 : 0);
			w.Byte(May(me, ClubAuthority.isJoinConfirm) ? c.waiting.Count : 0);
			for (int i = 0; i < 5; i++)			// buff id and time of each slot
				w.Int(0).Int(0);
			session.Send(PROTOCOL_TYPE.A_CLUB_MYCLUB_INFO, w, enc);
		}

		void OnClubMemberList(Session session, BodyReader body, byte enc)
		{
			Club c = FindClub(body.Int());
			if (c == null)
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_MEMBER_LIST, new BodyWriter().Byte(1), enc);
				return;
			}
			BodyWriter w = new BodyWriter().Byte(CLUB_OK).Int(c.key).Byte(c.members.Count);
			foreach (ClubMember m in c.members)
			{
				bool online = m.account != null && SessionOf(m.account) != null;
				w.Int(m.userKey).Byte(0).Str(m.name).Byte(m.teamNo).Byte(m.auth).Byte(m.nation);
				w.Long(m.accExp).Long(m.weekExp).Int(m.joinTime).Bool(online).Int(online ? 0 : 3600).Byte(m.overall);
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_MEMBER_LIST, w, enc);
		}

		/// <summary>
		/// Once a day a member's check gives the club exp and points and the member exp; a second
		/// check the same day answers 2 with the day only.
		/// </summary>
		void OnClubAttendance(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			Club c = a == null ? null : FindClub(a.clubKey);
			ClubMember me = FindMember(c, a);
			if (me == null)
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_ATTENDANCE_RECV, new BodyWriter().Byte(CLUB_NOT_MEMBER), enc);
				return;
			}

			DateTime today = DateTime.Today;
			bool first = me.lastAttend != today;
			BodyWriter w = new BodyWriter().Byte(first ? CLUB_OK : CLUB_ATTENDED);
			w.Byte(today.Month).Byte(today.Day).Byte(0).Int(today.Day).Int(0);
			w.Int(first ? CLUB_DAILY_EXP : 0).Int(first ? CLUB_DAILY_CP : 0);
			if (first)
			{
				me.lastAttend = today;
				me.accExp += CLUB_DAILY_EXP;
				me.weekExp += CLUB_DAILY_EXP;
				c.exp += CLUB_DAILY_EXP;
				c.clubPoint += CLUB_DAILY_CP;
				ClubChecked(c);
				w.Long(c.exp).Long(c.actionPoint).Long(c.clubPoint);
				w.Long(a.point).Long(a.cash).Long(a.mileage);
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_ATTENDANCE_RECV, w, enc);
		}

		/// <summary>
		/// The server works out the reward from the money given (per unit of the donation table),
		/// not from what the client asks for; a donation above the account's money or the gold
		/// limit is refused.
		/// </summary>
		void OnClubDonation(Session session, BodyReader body, byte enc)
		{
			int usePoint = body.Int();
			int useCash = body.Int();
			body.Int();							// club points the client expects
			body.Int();							// exp the client expects

			Account a = session.account;
			Club c = a == null ? null : FindClub(a.clubKey);
			ClubMember me = FindMember(c, a);
			if (me == null)
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_MONEY_DONATION, new BodyWriter().Byte(CLUB_NOT_MEMBER), enc);
				return;
			}
			int units = usePoint / CLUB_DONATE_GOLD_UNIT + useCash / CLUB_DONATE_CASH_UNIT;
			if (usePoint < 0 || useCash < 0 || units <= 0 || usePoint > a.point || useCash > a.cash || usePoint > CLUB_DONATE_GOLD_MAX)
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_MONEY_DONATION, new BodyWriter().Byte(CLUB_NOT_ENOUGH_MONEY), enc);
				return;
			}

			int cp = units * CLUB_DONATE_CP;
			int exp = units * CLUB_DONATE_EXP;
			a.point -= usePoint;
			a.cash -= useCash;
			c.clubPoint += cp;
			c.exp += exp;
			me.accExp += exp;
			me.weekExp += exp;
			if (me.donateDay != DateTime.Today)
			{
				me.donateDay = DateTime.Today;
				me.todayGold = me.todayCash = 0;
			}
			me.donatedGold += usePoint;
			me.donatedCash += useCash;
			me.todayGold += usePoint;
			me.todayCash += useCash;
			AddFeed(c, FEED_DONATE, me.name, usePoint, useCash);

			BodyWriter w = new BodyWriter().Byte(CLUB_OK).Int(usePoint).Int(useCash).Int(cp).Int(exp);
			w.Long(a.point).Long(a.cash).Long(c.clubPoint).Long(c.exp).Long(c.actionPoint);
			session.Send(PROTOCOL_TYPE.A_CLUB_MONEY_DONATION, w, enc);
		}

		/// <summary>
		/// The club's money and exp, what the member gave (in all and today) and each member's
		/// donated gold.
		/// </summary>
		void OnClubDonationInfo(Session session, BodyReader body, byte enc)
		{
			Club c = MemberClub(session.account);
			ClubMember me = FindMember(c, session.account);
			if (me == null)
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_MONEY_DONATION_INFO, new BodyWriter().Byte(CLUB_NOT_MEMBER), enc);
				return;
			}
			bool today = me.donateDay == DateTime.Today;
			BodyWriter w = new BodyWriter().Byte(CLUB_OK).Long(c.clubPoint).Long(c.exp).Long(me.donatedGold).Long(me.donatedCash);
			w.Int(today ? me.todayGold : 0).Int(today ? me.todayCash : 0).Byte(c.members.Count);
			foreach (ClubMember m in c.members)
				w.Int(m.userKey).Long(m.donatedGold);
			session.Send(PROTOCOL_TYPE.A_CLUB_MONEY_DONATION_INFO, w, enc);
		}

		// A player who joined a club asks no other any more.
		void DropRequests(int userKey)
		{
			foreach (Club o in m_Clubs)
				o.waiting.RemoveAll(w => w.userKey == userKey);
			m_FreeAgents.RemoveAll(f => f.userKey == userKey);
		}

		List<Club> Asked(Account a)
		{
			return a == null ? new List<Club>() : m_Clubs.FindAll(c => c.waiting.Exists(w => w.userKey == a.userKey));
		}

		/// <summary>
		/// A member's week (its exp and donations this week), its rank in the club by exp, whether
		/// it is the asker's friend and online; 2 for a user who is no member of the asker's club.
		/// </summary>
		void OnClubMemberInfo(Session session, BodyReader body, byte enc)
		{
			int userKey = body.Int();
			Club c = MemberClub(session.account);
			ClubMember m = FindMember(c, userKey);
			if (m == null)
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_MEMBER_INFO, new BodyWriter().Byte(2).Int(userKey), enc);
				return;
			}
			int week = WeekOfYear(DateTime.Now);
			bool friend = session.account.friends.Contains(m.account);
			BodyWriter w = new BodyWriter().Byte(CLUB_OK).Int(week).Byte(friend ? 1 : 0).Int(m.userKey);
			w.Byte(0).Str(m.name).Byte(m.teamNo).Byte(m.nation).Byte(m.overall).Long(m.accExp);
			w.Byte(m.account == session.account ? 0 : 1).Int(1 + c.members.Count(o => o.accExp > m.accExp));
			w.Byte(1).Int(m.joinTime).Int(week).Long(m.weekExp).Long(m.donatedGold);
			session.Send(PROTOCOL_TYPE.A_CLUB_MEMBER_INFO, w, enc);
		}

		/// <summary>
		/// A member of a lower level withdrawn by one whose level may (ClubAuthorityTBL), at the
		/// club points it costs; the member is told (E_CLUB_EXPELLED) when connected.
		/// </summary>
		void OnClubMemberExpel(Session session, BodyReader body, byte enc)
		{
			int userKey = body.Int();
			body.Byte();						// the asker's level (the server's own is used)
			Club c = MemberClub(session.account);
			ClubMember me = FindMember(c, session.account);
			ClubMember m = FindMember(c, userKey);
			byte ret = CLUB_OK;
			if (me == null || m == null)
				ret = CLUB_NOT_MEMBER;
			else if (!May(me, ClubAuthority.isWithdraw) || me.auth >= m.auth)
				ret = CLUB_NO_AUTHORITY;
			else if (c.clubPoint < CLUB_KICK_CP)
				ret = CLUB_NOT_ENOUGH_MONEY;
			if (ret != CLUB_OK)
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_MEMBER_EXPEL, new BodyWriter().Byte(ret), enc);
				return;
			}
			c.members.Remove(m);
			m.account.clubKey = 0;
			c.clubPoint -= CLUB_KICK_CP;
			PushToClub(c, PROTOCOL_TYPE_CX.E_CLUB_OTHER_MEMBER_EXPEL, new BodyWriter().Int(userKey), session.account);
			AddFeed(c, FEED_MEMBER, m.name, FEED_MEMBER_EXPELLED, 0);
			Session expelled = SessionOf(m.account);
			if (expelled != null)
				expelled.Send(PROTOCOL_TYPE.E_CLUB_EXPELLED, new BodyWriter().Int(userKey));
			session.Send(PROTOCOL_TYPE.A_CLUB_MEMBER_EXPEL, new BodyWriter().Byte(CLUB_OK).Int(userKey).Long(c.clubPoint), enc);
		}

		/// <summary>
		/// Only a level that may (ClubAuthorityTBL isModifyAuth) appoints a member below it to a
		/// level below it, while that level has room; appointing the manager hands the club over
		/// (the manager takes the member's level).
		/// </summary>
		void OnClubMemberLevelChange(Session session, BodyReader body, byte enc)
		{
			body.Byte();						// the asker's level (the server's own is used)
			int userKey = body.Int();
			byte auth = body.Byte();
			Club c = MemberClub(session.account);
			ClubMember me = FindMember(c, session.account);
			ClubMember m = FindMember(c, userKey);
			byte ret = CLUB_OK;
			if (me == null || m == null || !AUTH_LIMIT.ContainsKey(auth) || !May(me, ClubAuthority.isModifyAuth) || me.auth >= m.auth
				|| (me.auth >= auth && auth != LEVEL_MANAGER))
				ret = CLUB_REFUSED;
			else if (auth != LEVEL_MANAGER && AUTH_LIMIT[auth] > 0 && c.members.Count(o => o.auth == auth) >= AUTH_LIMIT[auth])
				ret = CLUB_LEVEL_FULL;
			if (ret != CLUB_OK)
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_MEMBER_LEVEL_CHANGE, new BodyWriter().Byte(ret), enc);
				return;
			}
			if (auth == LEVEL_MANAGER)
				me.auth = m.auth;
			AddFeed(c, FEED_MEMBER_LEVEL, m.name, m.auth, auth);
			m.auth = auth;
			session.Send(PROTOCOL_TYPE.A_CLUB_MEMBER_LEVEL_CHANGE, new BodyWriter().Byte(CLUB_OK).Int(userKey).Byte(me.auth).Byte(m.auth), enc);
		}

		/// <summary>
		/// A member leaves the club; its manager only as its last member (the club closes), else
		/// the club is to be handed over first.
		/// </summary>
		void OnClubQuit(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			Club c = MemberClub(a);
			ClubMember me = FindMember(c, a);
			byte ret = me == null ? CLUB_NOT_MEMBER : (me.auth == LEVEL_MANAGER && c.members.Count > 1) ? CLUB_REFUSED : CLUB_OK;
			if (ret == CLUB_OK)
			{
				c.members.Remove(me);
				a.clubKey = 0;
				AddFeed(c, FEED_MEMBER, me.name, FEED_MEMBER_LEFT, 0);
				if (c.members.Count == 0)
				{
					m_Clubs.Remove(c);
					foreach (OccupyStadium o in m_Occupy)
					{
						o.applied.Remove(c);
						if (o.holder == c) o.holder = null;
					}
				}
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_QUIT, new BodyWriter().Byte(ret), enc);
		}

		/// <summary>
		/// A page of the requests to join, for a member whose level may confirm them.
		/// </summary>
		void OnClubJoinRecvInfo(Session session, BodyReader body, byte enc)
		{
			body.Byte();						// the asker's level (the server's own is used)
			byte page = body.Byte();
			Club c = MemberClub(session.account);
			if (!May(FindMember(c, session.account), ClubAuthority.isJoinConfirm))
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_JOIN_RECV_INFO, new BodyWriter().Byte(CLUB_NO_AUTHORITY), enc);
				return;
			}
			List<ClubMember> shown = c.waiting.Skip(page * CLUB_PAGE_SIZE).Take(CLUB_PAGE_SIZE).ToList();
			BodyWriter w = new BodyWriter().Byte(CLUB_OK).Byte(page).Byte(shown.Count);
			foreach (ClubMember m in shown)
				w.Int(m.userKey).Byte(0).Str(m.name).Byte(m.teamNo).Byte(m.nation).Str(m.intro).Byte(m.overall);
			w.Byte(c.waiting.Count);
			session.Send(PROTOCOL_TYPE.A_CLUB_JOIN_RECV_INFO, w, enc);
		}

		/// <summary>
		/// A request taken in: the player joins as an athlete while the club has room, told
		/// (E_CLUB_JOIN_FINISH) when connected (refused: 1 no such request, 2 the player joined
		/// another club meanwhile, 5 the club is full, 6 the confirming member's level may not).
		/// </summary>
		void OnClubJoinRecvConfirm(Session session, BodyReader body, byte enc)
		{
			int userKey = body.Int();
			body.Byte();						// the asker's level (the server's own is used)
			Club c = MemberClub(session.account);
			ClubMember asking = c == null ? null : c.waiting.Find(w => w.userKey == userKey);
			byte ret = CLUB_OK;
			if (!May(FindMember(c, session.account), ClubAuthority.isJoinConfirm))
				ret = CLUB_NO_AUTHORITY;
			else if (asking == null)
				ret = CLUB_REFUSED;
			else if (asking.account.clubKey != 0)
				ret = CLUB_JOINED_ELSEWHERE;
			else if (c.members.Count >= c.maxMembers)
				ret = CLUB_FULL;
			if (ret == CLUB_JOINED_ELSEWHERE)
				c.waiting.Remove(asking);
			if (ret != CLUB_OK)
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_JOIN_RECV_CONFIRM, new BodyWriter().Byte(ret).Int(userKey), enc);
				return;
			}
			asking.joinTime = UnixNow();
			ClubJoined(c, asking, session.account);
			Session joined = SessionOf(asking.account);
			if (joined != null)
				joined.Send(PROTOCOL_TYPE.E_CLUB_JOIN_FINISH, new BodyWriter().Byte(CLUB_OK).Int(c.key));
			BodyWriter w = new BodyWriter().Byte(CLUB_OK).Int(userKey).Str(asking.name).Byte(asking.teamNo).Byte(asking.nation).Byte(asking.auth);
			session.Send(PROTOCOL_TYPE.A_CLUB_JOIN_RECV_CONFIRM, w, enc);
		}

		/// <summary>
		/// Requests turned down (the players stay where they are); 6: the member's level may not.
		/// </summary>
		void OnClubJoinRecvDeny(Session session, BodyReader body, byte enc)
		{
			body.Byte();						// the asker's level (the server's own is used)
			int count = body.Byte();
			List<int> keys = new List<int>();
			for (int i = 0; i < count; i++)
				keys.Add(body.Int());
			Club c = MemberClub(session.account);
			if (!May(FindMember(c, session.account), ClubAuthority.isJoinConfirm))
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_JOIN_RECV_DENY, new BodyWriter().Byte(CLUB_NO_AUTHORITY).Byte(0), enc);
				return;
			}
			keys.RemoveAll(k => c.waiting.RemoveAll(w => w.userKey == k) == 0);
			BodyWriter answer = new BodyWriter().Byte(CLUB_OK).Byte(keys.Count);
			foreach (int k in keys)
				answer.Int(k);
			session.Send(PROTOCOL_TYPE.A_CLUB_JOIN_RECV_DENY, answer, enc);
		}

		/// <summary>
		/// The clubs the account has asked to join.
		/// </summary>
		void OnClubJoinSendInfo(Session session, BodyReader body, byte enc)
		{
			List<Club> asked = Asked(session.account);
			BodyWriter w = new BodyWriter().Byte(CLUB_OK).Byte(asked.Count).Byte(0);
			WriteClubList(w, asked);
			session.Send(PROTOCOL_TYPE.A_CLUB_JOIN_SEND_INFO, w, enc);
		}

		void OnClubJoinSendCancel(Session session, BodyReader body, byte enc)
		{
			int clubKey = body.Int();
			Club c = FindClub(clubKey);
			bool removed = c != null && session.account != null && c.waiting.RemoveAll(w => w.userKey == session.account.userKey) > 0;
			session.Send(PROTOCOL_TYPE.A_CLUB_JOIN_SEND_CANCEL, new BodyWriter().Byte(removed ? CLUB_OK : CLUB_REFUSED).Int(clubKey), enc);
		}

		/// <summary>
		/// The club's setup, each change by a level that may make it (ClubAuthorityTBL: name,
		/// description, emblem, join and access rules), for the gold of ClubChangeTBL; refused:
		/// 1 a name another club holds, 2 a blank name, 4 too little gold, 6 a change the level may
		/// not make. A club that now approves joins gets the free players' requests.
		/// </summary>
		void OnClubInfoChange(Session session, BodyReader body, byte enc)
		{
			body.Byte();						// the asker's level (the server's own is used)
			Club setup = ReadSetup(body);

			Account a = session.account;
			Club c = MemberClub(a);
			ClubMember me = FindMember(c, a);
			byte ret = CLUB_OK;
			if (me == null)
				ret = CLUB_NOT_MEMBER;
			else if ((setup.name != c.name && !May(me, ClubAuthority.isModifyName)) || (setup.intro != c.intro && !May(me, ClubAuthority.isDescription))
				|| (setup.emblemKey != c.emblemKey && !May(me, ClubAuthority.isModifyEmblem))
				|| ((setup.joinType != c.joinType || setup.accessType != c.accessType) && !May(me, ClubAuthority.IsJoinCondition)))
				ret = CLUB_NO_AUTHORITY;
			else
				ret = CheckClubName(setup.name, c);
			if (ret == CLUB_OK && a.point < CLUB_CHANGE_GOLD)
				ret = CLUB_NOT_ENOUGH_MONEY;
			if (ret != CLUB_OK)
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_INFO_CHANGE, new BodyWriter().Byte(ret), enc);
				return;
			}
			c.name = setup.name;
			c.intro = setup.intro;
			c.emblemKey = setup.emblemKey;
			c.joinType = setup.joinType;
			c.accessType = setup.accessType;
			c.nation = setup.nation;
			a.point -= CLUB_CHANGE_GOLD;
			AskToJoin(c);

			BodyWriter w = new BodyWriter().Byte(CLUB_OK).Int(0).Int((int)CLUB_CHANGE_GOLD).Int(c.emblemKey);
			w.Long(a.point).Long(-1).Long(c.clubPoint);		// -1: the cash was not charged
			w.Str(c.name).Str(c.intro).Int(c.emblemKey).Byte(c.joinType).Byte(c.accessType).Byte(c.nation);
			session.Send(PROTOCOL_TYPE.A_CLUB_INFO_CHANGE, w, enc);
		}

		/// <summary>
		/// The club goes up one level once its exp has reached that level's (ClubLevelUpTBL); the
		/// exp is kept, nothing is paid.
		/// </summary>
		void OnClubLevelUp(Session session, BodyReader body, byte enc)
		{
			byte level = body.Byte();
			Club c = MemberClub(session.account);
			if (c == null || level != c.level + 1 || level > CLUB_LEVEL_EXP.Length || c.exp < CLUB_LEVEL_EXP[level - 1])
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_LEVEL_UP, new BodyWriter().Byte(CLUB_REFUSED), enc);
				return;
			}
			c.level = level;
			ClubLeveledUp(c);
			session.Send(PROTOCOL_TYPE.A_CLUB_LEVEL_UP, new BodyWriter().Byte(CLUB_OK).Byte(c.level).UInt(c.maxMembers).Int(0), enc);
		}

		/// <summary>
		/// A user's team as others see it (a friend's or a club member's lineup): its roster, its
		/// players and their lineup, and its versus records; a user the server does not know
		/// answers a blank team.
		/// </summary>
		void OnUserLineup(Session session, BodyReader body, byte enc)
		{
			body.Byte();						// division
			int userKey = body.Int();
			Account a = FindByKey(userKey) ?? m_Clubs.SelectMany(c => c.members).Concat(m_FreeAgents).Where(m => m.userKey == userKey).Select(m => m.account).FirstOrDefault();
			if (a == null)
			{
				session.Send(PROTOCOL_TYPE.A_USER_LINEUP, new BodyWriter().Int(0).Byte(0).Str(string.Empty).Byte(0).Byte(0), enc);
				return;
			}
			BodyWriter w = new BodyWriter().Int(a.userKey).Byte(0).Str(a.teamName).Byte(a.teamNo).Byte(a.nation);
			w.Byte(1).Byte(1).Int(0).Int(0).Int(0).Int(0).Int(0);	// roster 1: its uniform and team deck ids
			w.Byte(a.cards.Count);
			foreach (Card card in a.cards)
			{
				w.Int(card.uniqueID).Int(card.playerID).Byte(card.enchant).Int(0).Byte(0);
				for (int i = 0; i < 6; i++)		// equipment
					w.Int(0);
				for (int i = 0; i < 14; i++)	// added stats
					w.Byte(0);
			}
			List<Card> lineup = Lineup(a);
			w.Byte(lineup.Count);
			foreach (Card card in lineup)
				w.Byte(1).Byte(card.position).Byte(card.batNum).Int(card.uniqueID).Byte(0);
			VersusRecord[] records;
			m_Versus.TryGetValue(a, out records);
			for (int mode = 0; mode < 2; mode++)
			{
				VersusRecord v = records != null ? records[mode] : new VersusRecord();
				w.Int(v.point).Int(v.prevRank).Int(v.win).Int(v.draw).Int(v.lose).Int(v.maxSuccessive);
			}
			session.Send(PROTOCOL_TYPE.A_USER_LINEUP, w, enc);
		}

		#endregion

		#region Occupy

		// ClubOccupyDefineTBL (Apply_CP, Apply_Level) and ClubOccupyInfoTBL (stadiums of StadiumTBL, fields).
		public const int CLUB_OCCUPY_APPLY_CP = 100;
		public const int CLUB_OCCUPY_APPLY_LEVEL = 3;
		public const int CLUB_OCCUPY_FIELDS = 5;
		public static readonly int[] OCCUPY_STADIUMS = { 200001, 210019, 220001 };

		// Occupy answer codes.
		public const byte OCCUPY_NOT_MEMBER = 1;
		public const byte OCCUPY_LOW_LEVEL = 2;
		public const byte OCCUPY_NOT_ENOUGH_CP = 3;
		public const byte OCCUPY_APPLIED = 4;
		public const byte OCCUPY_NO_STADIUM = 5;

		/// <summary>
		/// A stadium of this week's occupation: the club that holds it and the clubs that applied.
		/// </summary>
		public class OccupyStadium
		{
			public int id;
			public Club holder;
			public byte successive;			// weeks the holder has kept it
			public List<Club> applied = new List<Club>();
		}

		readonly List<OccupyStadium> m_Occupy = new List<OccupyStadium>();
		int m_OccupyWeek = 1;

		/// <summary>
		/// The first clubs hold the first stadiums; the last stadium is free.
		/// </summary>
		void SeedOccupy()
		{
			for (int i = 0; i < OCCUPY_STADIUMS.Length; i++)
				m_Occupy.Add(new OccupyStadium { id = OCCUPY_STADIUMS[i], holder = i < OCCUPY_STADIUMS.Length - 1 ? m_Clubs[i] : null,
					successive = (byte)(OCCUPY_STADIUMS.Length - 1 - i) });
		}

		// Applying is open until the day before the week ends; the contest runs on that last day.
		static int OccupyStartSeconds() { return Math.Max(0, WeekLeftSeconds() - 86400); }

		Club MemberClub(Account a)
		{
			Club c = a == null ? null : FindClub(a.clubKey);
			return FindMember(c, a) == null ? null : c;
		}

		/// <summary>
		/// The week, the stadium the user's club applied for and every stadium with its holder,
		/// its times and the clubs that applied.
		/// </summary>
		void OnClubOccupyInfo(Session session, BodyReader body, byte enc)
		{
			Club mine = MemberClub(session.account);
			if (mine == null)
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_OCCUPY_INTO, new BodyWriter().Byte(OCCUPY_NOT_MEMBER), enc);
				return;
			}
			BodyWriter w = new BodyWriter().Byte(CLUB_OK).Int(0).Int(m_OccupyWeek).Int(WeekLeftSeconds()).Int(mine.occupyApplied);
			w.Byte(m_Occupy.Count);
			foreach (OccupyStadium o in m_Occupy)
			{
				w.Int(o.id).Int(o.holder == null ? 0 : o.holder.key).Str(o.holder == null ? string.Empty : o.holder.name);
				w.Int(o.holder == null ? 0 : o.holder.emblemKey).Byte(o.successive);
				w.Int(OccupyStartSeconds()).Int(WeekLeftSeconds()).Int(o.applied.Count);
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_OCCUPY_INTO, w, enc);
		}

		/// <summary>
		/// A stadium's fields (no points before the contest) and its holder.
		/// </summary>
		void OnClubOccupyDetail(Session session, BodyReader body, byte enc)
		{
			int stadiumID = body.Int();
			OccupyStadium o = m_Occupy.Find(s => s.id == stadiumID);
			if (o == null || MemberClub(session.account) == null)
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_OCCUPY_DETAIL, new BodyWriter().Byte(o == null ? OCCUPY_NO_STADIUM : OCCUPY_NOT_MEMBER), enc);
				return;
			}
			BodyWriter w = new BodyWriter().Byte(CLUB_OK).Int(o.id).Byte(0).Byte(0).Byte(CLUB_OCCUPY_FIELDS);
			for (int i = 0; i < CLUB_OCCUPY_FIELDS; i++)
				w.Byte(i).Byte(i).Long(0).Byte(0).Int(o.applied.Count);
			w.Int(o.holder == null ? 0 : o.holder.key).Str(o.holder == null ? string.Empty : o.holder.name).Int(o.holder == null ? 0 : o.holder.emblemKey);
			session.Send(PROTOCOL_TYPE.A_CLUB_OCCUPY_DETAIL, w, enc);
		}

		/// <summary>
		/// A club applies for one stadium a week, from the level and with the club points of the
		/// table; the points are paid from the club's.
		/// </summary>
		void OnClubOccupyRegist(Session session, BodyReader body, byte enc)
		{
			int stadiumID = body.Int();
			body.Byte();						// the member's level
			Club c = MemberClub(session.account);
			OccupyStadium o = m_Occupy.Find(s => s.id == stadiumID);
			byte ret = CLUB_OK;
			if (c == null)
				ret = OCCUPY_NOT_MEMBER;
			else if (o == null)
				ret = OCCUPY_NO_STADIUM;
			else if (c.occupyApplied != 0)
				ret = OCCUPY_APPLIED;
			else if (c.level < CLUB_OCCUPY_APPLY_LEVEL)
				ret = OCCUPY_LOW_LEVEL;
			else if (c.clubPoint < CLUB_OCCUPY_APPLY_CP)
				ret = OCCUPY_NOT_ENOUGH_CP;
			if (ret != CLUB_OK)
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_OCCUPY_REGIST, new BodyWriter().Byte(ret), enc);
				return;
			}
			c.clubPoint -= CLUB_OCCUPY_APPLY_CP;
			c.occupyApplied = o.id;
			o.applied.Add(c);
			session.Send(PROTOCOL_TYPE.A_CLUB_OCCUPY_REGIST, new BodyWriter().Byte(CLUB_OK).Int(o.id).Int(CLUB_OCCUPY_APPLY_CP).Long(c.clubPoint), enc);
		}

		#endregion

		#region Versus

		/// <summary>
		/// The rankers of each mode (Action, Simulation) the server starts with.
		/// </summary>
		void SeedRankers()
		{
			for (int mode = 0; mode < 2; mode++)
				for (int i = 0; i < 8; i++)
					m_Rankers[mode].Add(new Ranker { userIndex = 800000 + mode * 100 + i, teamName = "Rival " + (i + 1), teamNo = (byte)(1 + i % 6),
						point = 3200 - 300 * i + 50 * mode, prevRanking = i + 2, maxSuccessive = 8 - i, homerun = 20 - 2 * i, strikeOut = 30 - 3 * i });
		}

		public VersusRecord GetVersus(Account a, int mode)
		{
			VersusRecord[] records;
			if (!m_Versus.TryGetValue(a, out records))
			{
				records = new[] { new VersusRecord { season = VersusSeason }, new VersusRecord { season = VersusSeason } };
				m_Versus.Add(a, records);
				for (int i = 0; i < 2; i++)
					m_Rankers[i].Add(new Ranker { userIndex = a.userKey, account = a });
			}
			return records[mode == 0 ? 0 : 1];
		}

		/// <summary>
		/// The mode's rankers, the accounts' entries brought up to date, best first by the rank
		/// type's value (0 point, 1 best streak, 2 home runs, 3 strike outs).
		/// </summary>
		List<Ranker> Ranking(int mode, int rankType)
		{
			foreach (Ranker r in m_Rankers[mode])
			{
				if (r.account == null) continue;
				VersusRecord v = GetVersus(r.account, mode);
				r.teamName = r.account.teamName;
				r.teamNo = r.account.teamNo;
				r.nation = r.account.nation;
				r.point = v.point;
				r.prevRanking = v.prevRank;
				r.maxSuccessive = v.maxSuccessive;
				r.homerun = v.homerun;
				r.strikeOut = v.strikeOut;
			}
			Func<Ranker, int> key;
			switch (rankType)
			{
				case 1: key = r => r.maxSuccessive; break;
				case 2: key = r => r.homerun; break;
				case 3: key = r => r.strikeOut; break;
				default: key = r => r.point; break;
			}
			return m_Rankers[mode].OrderByDescending(key).ThenBy(r => r.userIndex).ToList();
		}

		int RankOf(Account a, int mode, int rankType)
		{
			return 1 + Ranking(mode, rankType).FindIndex(r => r.account == a);
		}

		static void WriteRanker(BodyWriter w, Ranker r, int rank)
		{
			w.Int(rank).Int(r.point).Int(r.prevRanking).Int(r.userIndex);
			w.Byte(0).Byte(r.teamNo).Byte(r.nation).Str(r.teamName ?? string.Empty);
		}

		/// <summary>
		/// The season, the account's point, ranks and this week's records in the mode, and the
		/// mode's top rankers.
		/// </summary>
		void OnVersusInfo(Session session, BodyReader body, byte enc)
		{
			int mode = body.Byte() == 0 ? 0 : 1;
			Account a = session.account;
			if (a == null)
				return;
			SettleVersusSeason(session, a, enc);
			VersusRecord v = GetVersus(a, mode);

			DateTime now = DateTime.Now;
			int weekLeft = (int)(now.Date.AddDays(7 - (int)now.DayOfWeek) - now).TotalSeconds;
			BodyWriter w = new BodyWriter().Byte(mode);
			w.Int(VersusSeason).Int(weekLeft).Int(5).Int(0);		// season, its time left, tickets, refill time
			w.Int(v.point).Int(RankOf(a, mode, 0)).Int(RankOf(a, mode, 1)).Int(RankOf(a, mode, 2)).Int(RankOf(a, mode, 3));
			w.Int(v.prevRank).Int(v.prevSuccessive).Int(v.prevHomerun).Int(v.prevStrikeOut);
			w.Int(v.win).Int(v.draw).Int(v.lose).Int(v.successive).Int(v.maxSuccessive).Int(v.homerun).Int(v.strikeOut);
			w.Int(0);							// penalty
			List<Ranker> top = Ranking(mode, 0).Take(10).ToList();
			w.Byte(top.Count);
			for (int i = 0; i < top.Count; i++)
				WriteRanker(w, top[i], i + 1);
			session.Send(PROTOCOL_TYPE.A_VERSUS_INFO, w, enc);
			SendFriendlyMatching(session, enc);
		}

		/// <summary>
		/// A new versus season (week): the account's last season in each mode (games, point and
		/// ranks) and its reward (for a mode played VERSUS_WEEKLY_GAMES games or more, its class's
		/// gold and items in VersusNewWeeklyResultRewardTBL, as RewardInfo.Type.PlayCount: the weekly
		/// reward box's class row) go to it (E_VERSUS_REWARD_RESULT); the new season's records start over.
		/// </summary>
		void SettleVersusSeason(Session session, Account a, byte enc)
		{
			VersusRecord[] records = { GetVersus(a, 0), GetVersus(a, 1) };
			int season = records[0].season;
			if (season == VersusSeason)
				return;
			BodyWriter w = new BodyWriter().Int(season);
			List<int[]> rewards = new List<int[]>();		// mode, item, count
			for (int mode = 0; mode < 2; mode++)
			{
				VersusRecord v = records[mode];
				int games = v.win + v.draw + v.lose;
				v.prevRank = RankOf(a, mode, 0);
				v.prevSuccessive = RankOf(a, mode, 1);
				v.prevHomerun = RankOf(a, mode, 2);
				v.prevStrikeOut = RankOf(a, mode, 3);
				w.Byte(mode).Int(games).Int(v.point).Int(v.prevRank).Int(v.prevSuccessive).Int(v.prevHomerun).Int(v.prevStrikeOut);
				if (games >= VERSUS_WEEKLY_GAMES)
				{
					string[] group = ReadTable("VersusUserGroupPointTBL").Find(r => int.Parse(r[1]) == mode && int.Parse(r[6]) <= v.point && v.point <= int.Parse(r[7]));
					string[] row = ReadTable("VersusNewWeeklyResultRewardTBL").Find(r => int.Parse(r[1]) == mode && r[2] == "0" && r[3] == group[2]);
					rewards.Add(new[] { mode, ITEM_GOLD, int.Parse(row[5]) });
					for (int i = 6; i <= 8; i += 2)
						if (int.Parse(row[i]) > 0)
							rewards.Add(new[] { mode, int.Parse(row[i]), int.Parse(row[i + 1]) });
				}
				v.win = v.draw = v.lose = v.successive = v.maxSuccessive = v.homerun = v.strikeOut = 0;
				v.matches.Clear();
				v.season = VersusSeason;
			}
			w.Byte(rewards.Count);
			foreach (int[] r in rewards)
			{
				w.Byte(r[0]).Byte(0).Int(r[1]).Int(r[2]);		// RewardInfo.Type.PlayCount
				PayItem(a, r[1], r[2]);
			}
			w.Long(a.point);
			session.Send(PROTOCOL_TYPE.E_VERSUS_REWARD_RESULT, w, enc);
		}

		void OnVersusRankingUser(Session session, BodyReader body, byte enc)
		{
			int mode = body.Byte() == 0 ? 0 : 1;
			byte rankType = body.Byte();
			if (session.account != null)
				GetVersus(session.account, mode);
			List<Ranker> list = Ranking(mode, rankType).Take(50).ToList();
			BodyWriter w = new BodyWriter().Byte(mode).Byte(rankType).Byte(list.Count);
			for (int i = 0; i < list.Count; i++)
				WriteRanker(w, list[i], i + 1);
			session.Send(PROTOCOL_TYPE.A_VERSUS_RANKING_USER, w, enc);
		}

		/// <summary>
		/// The account's matches of the mode this season (newest last) and its point after each.
		/// </summary>
		void OnVersusHistory(Session session, BodyReader body, byte enc)
		{
			int mode = body.Byte() == 0 ? 0 : 1;
			Account a = session.account;
			if (a == null)
				return;
			VersusRecord v = GetVersus(a, mode);
			BodyWriter w = new BodyWriter().Byte(mode).Int(RankOf(a, mode, 0)).Int(v.matches.Count);
			w.Byte(v.matches.Count);
			foreach (int[] m in v.matches)
			{
				Ranker rival = m_Rankers[mode].First(r => r.userIndex == m[0]);
				w.Int(rival.teamNo).Str(rival.teamName).Byte(rival.nation).Short(m[1]).Short(m[2]).Byte(m[3]).Int(m[4]).Byte(m[5]);
			}
			w.Byte(v.matches.Count);
			for (int i = 0; i < v.matches.Count; i++)
				w.Int(i + 1).Int(v.matches[i][4]);
			session.Send(PROTOCOL_TYPE.A_VERSUS_HISTORY, w, enc);
		}

		uint m_NextVersusMatch = 3001;

		// 찾은 대전 (경기 서버가 치른다)
		readonly Dictionary<uint, VersusMatch> m_VersusMatches = new Dictionary<uint, VersusMatch>();

		/// <summary>
		/// The request is taken (0) and the match found at once against the mode's ranker nearest
		/// the account's point: its number and the match server to play it on.
		/// </summary>
		void OnVersusJoin(Session session, BodyReader body, byte enc)
		{
			body.Byte();						// roster
			int mode = body.Byte() == 0 ? 0 : 1;
			body.Byte();						// rule
			body.Byte();						// innings
			body.Byte();						// overall

			Account a = session.account;
			if (a == null)
			{
				session.Send(PROTOCOL_TYPE.A_VERSUS_JOIN, new BodyWriter().Byte(1), enc);
				return;
			}
			VersusRecord v = GetVersus(a, mode);
			Ranker rival = m_Rankers[mode].Where(r => r.account == null).OrderBy(r => Math.Abs(r.point - v.point)).First();
			session.Send(PROTOCOL_TYPE.A_VERSUS_JOIN, new BodyWriter().Byte(0), enc);

			StartMatchServer();
			uint matchID = m_NextVersusMatch++;
			m_VersusMatches[matchID] = new VersusMatch { id = matchID, mode = mode, user = a, rival = rival };
			session.Send(PROTOCOL_TYPE.E_VERSUS_MATCHING, new BodyWriter().Byte(0).UInt(matchID).StrA("127.0.0.1").UShort(MatchPort), enc);
		}

		/// <summary>
		/// The account's search taken back (its versus screen left while it waits for its match): its
		/// matches not yet under way are dropped (0); with none, 1.
		/// </summary>
		void OnVersusCancel(Session session, BodyReader body, byte enc)
		{
			session.Send(PROTOCOL_TYPE.A_VERSUS_CANCEL, new BodyWriter().Byte(DropWaitingMatches(session.account) > 0 ? 0 : 1), enc);
		}

		#endregion

		#region Turn versus

		public const int TURNVERSUS_INNINGS = 9;
		public const int TURNVERSUS_EXTRA_INNINGS = 3;			// TurnVersusDefineTBL ExtentionInningCount
		public const int TURNVERSUS_INNING_POINT = 10;			// activity point of a played half
		public const int TURNVERSUS_WIN_POINT = 50;
		public const int TURNVERSUS_INNING_GOLD = 100;			// per inning number
		public const int TURNVERSUS_TURN_SECONDS = 86400;
		const byte INNING_TOP = 0, INNING_BOTTOM = 1, INNING_NONE = 3;

		/// <summary>
		/// One turn versus game: the account bats the top halves (away), the server's opponent the
		/// bottom halves (home), each half's runs kept in order.
		/// </summary>
		public class TurnMatch
		{
			public uint idx;
			public Account user;
			public string oppName;
			public byte oppTeamNo;
			public int oppKey;
			public int inning = 1;
			public byte half = INNING_TOP;
			public bool started;
			public bool ended;
			public List<int[]> halves = new List<int[]>();		// inning, half, runs
			public int awayBatter, homeBatter;
			public int awayPitchCount, homePitchCount;
			public int lastRuns;
			public int[] turnRecord = new int[8];				// the last half's batting (RecordMax order of the inning end)
			// the players' records of the game (running totals: away pitchers, away batters, home
			// pitchers, home batters; player id and record type to value), its situations in order
			// (player id, inning, half, situation, enchant, position, index, overall, extra) and the
			// win, lose and save pitchers
			public Dictionary<long, int>[] records = { new Dictionary<long, int>(), new Dictionary<long, int>(), new Dictionary<long, int>(), new Dictionary<long, int>() };
			public List<int[]> situations = new List<int[]>();
			public int[] decision = new int[3];
			public List<int[]> changes = new List<int[]>();		// side (0 away, 1 home), out and in player IDs, in order

			public int awayScore { get { return halves.Where(h => h[1] == INNING_TOP).Sum(h => h[2]); } }
			public int homeScore { get { return halves.Where(h => h[1] == INNING_BOTTOM).Sum(h => h[2]); } }
		}

		public class TurnWeek
		{
			public int weeklyNo = 1;
			public int season;					// the versus season (week) it is of
			public int activePoint;
			public int[] record = new int[8];
		}

		readonly List<TurnMatch> m_TurnMatches = new List<TurnMatch>();
		readonly Dictionary<Account, TurnWeek> m_TurnWeeks = new Dictionary<Account, TurnWeek>();
		readonly Dictionary<Account, TurnMatch> m_OpenTurns = new Dictionary<Account, TurnMatch>();	// the game the account's last play opened
		uint m_NextTurnMatch = 5001;

		TurnWeek GetTurnWeek(Account a)
		{
			return StateOf(m_TurnWeeks, a);
		}

		static int WeekLeftSeconds()
		{
			DateTime now = DateTime.Now;
			return (int)(now.Date.AddDays(7 - (int)now.DayOfWeek) - now).TotalSeconds;
		}

		void OnTurnVersusUserInfo(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			if (a == null)
			{
				session.Send(PROTOCOL_TYPE.A_TURNVERSUS_USER_INFO, new BodyWriter().Byte(1), enc);
				return;
			}
			TurnWeek week = GetTurnWeek(a);
			SettleTurnWeek(session, a, week, enc);
			BodyWriter w = new BodyWriter().Byte(0).Int(week.weeklyNo).Int(week.activePoint);
			foreach (int r in week.record)
				w.Int(r);
			w.Int(WeekLeftSeconds());

			List<TurnMatch> playing = m_TurnMatches.FindAll(m => m.user == a && !m.ended);
			w.Byte(playing.Count);
			foreach (TurnMatch m in playing)
			{
				w.UInt(m.idx).Str(m.oppName).Byte(m.oppTeamNo).Byte(0).Byte(m.inning).Byte(m.half);
				w.Int(a.userKey).Int(m.oppKey).Short(m.awayScore).Short(m.homeScore).Short(m.lastRuns);
				w.Double(TURNVERSUS_TURN_SECONDS).Byte(INNING_NONE);
			}
			List<TurnMatch> done = m_TurnMatches.FindAll(m => m.user == a && m.ended);
			w.Byte(done.Count);
			foreach (TurnMatch m in done)
				w.UInt(m.idx).Str(m.oppName).Byte(m.oppTeamNo).Byte(0).Int(a.userKey).Int(m.oppKey).Short(m.awayScore).Short(m.homeScore);
			session.Send(PROTOCOL_TYPE.A_TURNVERSUS_USER_INFO, w, enc);
		}

		/// <summary>
		/// A new week (the versus season's): the account's last week that it played (its activity
		/// point and records) goes to it with the reward of its grade in TurnVersusActivePointGradeTBL
		/// (E_TURNVERSUS_REWARD: gold and items paid), and the next week starts over.
		/// </summary>
		void SettleTurnWeek(Session session, Account a, TurnWeek week, byte enc)
		{
			if (week.season != VersusSeason && week.activePoint > 0)
			{
				string[] grade = ReadTable("TurnVersusActivePointGradeTBL").Find(r => int.Parse(r[2]) <= week.activePoint && week.activePoint <= int.Parse(r[3]));
				int gold = int.Parse(grade[6]);
				a.point += gold;
				BodyWriter w = new BodyWriter().Int(week.weeklyNo).Int(week.activePoint);
				foreach (int r in week.record)
					w.Int(r);
				w.Int(gold).Long(a.point);
				List<int> items = new List<int> { 7, 9 }.FindAll(i => int.Parse(grade[i]) > 0);
				w.Byte(items.Count);
				foreach (int i in items)
					w.Int(AddItem(a, int.Parse(grade[i]), int.Parse(grade[i + 1])).itemID).Int(int.Parse(grade[i + 1]));
				session.Send(PROTOCOL_TYPE.E_TURNVERSUS_REWARD, w, enc);
				week.weeklyNo++;
				week.activePoint = 0;
				week.record = new int[8];
			}
			week.season = VersusSeason;
		}

		/// <summary>
		/// A player list of the play data: batters by batting order, the starting pitcher first in
		/// the rotation (index 255: not in that list).
		/// </summary>
		static void WriteTurnPlayers(BodyWriter w, List<Card> cards)
		{
			w.Byte(cards.Count);
			int pitcher = 0;
			foreach (Card c in cards)
			{
				w.Int(c.uniqueID).Int(c.playerID).Byte(c.enchant).Int(0).Int(0).Byte(0).UShort(100).Byte(2);
				for (int i = 0; i < 6; i++)
					w.Int(0);
				// Both positions are the player's own: a pitcher's position is not a batting one and
				// a fielder's not a pitching one, so each side takes only its own players.
				w.Byte(c.position).Byte(PitcherSlot(c, ref pitcher));
				w.Byte(c.position).Byte(BatterSlot(c));
			}
		}

		/// <summary>
		/// A card's slot in the pitchers the client's team reads (E_TeamPitcher): a starting pitcher the
		/// next of the rotation (SP_1 first), a reliever the bullpen slot it holds (its batNum 1..6: RP_1
		/// to RP_5, then CP); 255 for a batter.
		/// </summary>
		static byte PitcherSlot(Card c, ref int starters)
		{
			if (c.position == POS_SP)
				return (byte)starters++;
			return IsPitcherPosition(c) ? (byte)((int)Match.Define.E_TeamPitcher.RP_1 - 1 + c.batNum) : POS_NONE;
		}

		// A card's batting index (its batting order, a bench player's past the nine); 255 for a pitcher.
		static byte BatterSlot(Card c)
		{
			return c.batNum > 0 && !IsPitcherPosition(c) ? (byte)(c.batNum - 1) : POS_NONE;
		}

		static bool IsPitcherPosition(Card c)
		{
			return POS_SP <= c.position && c.position <= POS_CP;
		}

		/// <summary>
		/// The server's side of every turn versus game: team 2 of the player table, its nine at
		/// their main positions (C to RF, then DH), its first starting pitcher and the relievers the
		/// season's lineup table gives team 2 (RP_1 to RP_5, the closer last; 0: an empty slot), each
		/// in its bullpen slot as a made team's are.
		/// </summary>
		static List<Card> OpponentCards()
		{
			byte[] positions = { 2, 3, 4, 5, 6, 7, 8, 9, 0 };
			List<Card> cards = new List<Card>();
			for (int i = 0; i < positions.Length; i++)
				cards.Add(new Card { uniqueID = 7001 + i, playerID = 10016 + i, position = positions[i], batNum = (byte)(i + 1) });
			cards.Add(new Card { uniqueID = 7010, playerID = 10025, position = 10, batNum = 0 });
			string[] relievers = ReadTable("SeasonTeamLineupTBL").Find(r => r[0] == "2")[6].Split(';');
			for (int i = 0; i < relievers.Length; i++)
				if (relievers[i] != "0")
					cards.Add(new Card { uniqueID = 7011 + i, playerID = int.Parse(relievers[i]), position = i == relievers.Length - 1 ? POS_CP : POS_RP, batNum = (byte)(i + 1) });
			return cards;
		}

		/// <summary>
		/// A new game against the server's opponent, or the user's next turn of a game in
		/// progress; refused when that game is not the user's turn or is over.
		/// </summary>
		void OnTurnVersusMatchPlay(Session session, BodyReader body, byte enc)
		{
			bool isMatching = body.Byte() != 0;
			body.Byte();						// roster
			uint idx = body.UInt();

			Account a = session.account;
			TurnMatch m = null;
			if (a != null && isMatching)
			{
				int n = m_TurnMatches.Count(o => o.user == a);
				m = new TurnMatch { idx = m_NextTurnMatch++, user = a, oppName = "Turn Rival " + (n + 1), oppTeamNo = 2, oppKey = 810000 + n };
				m_TurnMatches.Add(m);
			}
			else if (a != null)
				m = m_TurnMatches.Find(o => o.idx == idx && o.user == a);
			if (m == null || m.ended || m.half != INNING_TOP)
			{
				session.Send(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAY, new BodyWriter().Byte(1), enc);
				return;
			}

			BodyWriter w = new BodyWriter().Byte(0);
			w.Byte(m.started ? 0 : 1);			// 0: a game going on
			m.started = true;
			m_OpenTurns[a] = m;
			w.UInt(m.idx).Byte(m.inning).Byte(m.half);
			w.Str(a.teamName).Str(m.oppName).Int(a.userKey).Int(m.oppKey);
			w.Byte(a.teamNo).Byte(m.oppTeamNo).Byte(a.nation).Byte(0);
			for (int i = 0; i < 8; i++)			// team decks
				w.Int(0);
			w.Int(0).Int(0);					// uniforms
			w.Byte(m.awayBatter).Byte(m.homeBatter);
			w.Byte(0).Byte(0);					// starters
			w.Byte(0).Byte(0);					// hold conditions
			w.Int(m.awayPitchCount).Int(m.homePitchCount);
			WriteTurnHalves(w, m);
			WriteTurnPlayers(w, a.cards);
			WriteTurnPlayers(w, OpponentCards());
			w.Byte(0).Byte(0);					// synergies
			WriteTurnRecords(w, m);
			session.Send(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAY, w, enc);
		}

		/// <summary>
		/// The game's part after its players: stat bonuses and player changes (none), the players'
		/// records and the situations, as the play data and the match info read them.
		/// </summary>
		static void WriteTurnRecords(BodyWriter w, TurnMatch m)
		{
			w.Byte(0).Byte(0);					// stat bonuses
			for (int side = 0; side < 2; side++)
			{
				List<int[]> changes = m.changes.FindAll(c => c[0] == side);
				w.Byte(changes.Count);
				foreach (int[] c in changes)
					w.Int(m.changes.IndexOf(c) + 1).Int(c[1]).Int(c[2]);
			}
			foreach (Dictionary<long, int> list in m.records)
			{
				w.Byte(list.Count);
				foreach (KeyValuePair<long, int> r in list)
					w.Int((int)(r.Key >> 8)).Byte((int)(r.Key & 0xff)).Byte(r.Value);
			}
			w.Byte(m.situations.Count);
			for (int i = 0; i < m.situations.Count; i++)
			{
				w.Int(i + 1).Int(m.situations[i][0]);
				for (int j = 1; j < 9; j++)
					w.Byte(m.situations[i][j]);
			}
		}

		/// <summary>
		/// A game's records for the lobby's match info, from what its turns sent: the score by
		/// halves, both teams, the players' records and the situations.
		/// </summary>
		void OnTurnVersusMatchInfo(Session session, BodyReader body, byte enc)
		{
			uint idx = body.UInt();
			Account a = session.account;
			TurnMatch m = a == null ? null : m_TurnMatches.Find(o => o.idx == idx && o.user == a);
			if (m == null)
			{
				session.Send(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INFO, new BodyWriter().Byte(1), enc);
				return;
			}
			// victory type: 0 a game going on, 1 the away side won, 2 the home side, 3 a draw
			int victory = !m.ended ? 0 : m.awayScore > m.homeScore ? 1 : m.awayScore < m.homeScore ? 2 : 3;
			BodyWriter w = new BodyWriter().Byte(0).UInt(m.idx).Byte(victory).Byte(m.inning).Byte(m.half);
			w.Str(a.teamName).Str(m.oppName).Int(a.userKey).Int(m.oppKey);
			w.Byte(a.teamNo).Byte(m.oppTeamNo).Byte(a.nation).Byte(0);
			w.Byte(0).Byte(0);					// starters
			w.Int(m.decision[0]).Int(m.decision[1]).Int(m.decision[2]);
			WriteTurnHalves(w, m);
			WriteTurnPlayers(w, a.cards);
			WriteTurnPlayers(w, OpponentCards());
			WriteTurnRecords(w, m);
			session.Send(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INFO, w, enc);
		}

		static void WriteTurnHalves(BodyWriter w, TurnMatch m)
		{
			w.Short(m.halves.Count);
			foreach (int[] h in m.halves)
				w.Byte(h[0]).Byte(h[1]).Short(h[2]);
		}

		// The game of the user's turn: the one its last R_TURNVERSUS_MATCH_PLAY opened (a turn's packets carry no game number).
		TurnMatch PlayingTurn(Account a)
		{
			TurnMatch m;
			return a != null && m_OpenTurns.TryGetValue(a, out m) && !m.ended && m.half == INNING_TOP ? m : null;
		}

		/// <summary>
		/// A side's player changes in the user's turn (the rival's AI changing its pitcher): kept with
		/// the game, in order, for the play data of its next turns, and answered as asked (out and in
		/// players in pairs); with no turn going on, 1.
		/// </summary>
		void OnTurnVersusPlayerChange(Session session, BodyReader body, byte enc)
		{
			TurnMatch m = PlayingTurn(session.account);
			byte side = body.Byte();
			byte count = body.Byte();
			BodyWriter w = new BodyWriter().Byte(0).Byte(side).Byte(count);
			for (int i = 0; i < count; i++)
			{
				int outID = body.Int(), inID = body.Int();
				w.Int(outID).Int(inID);
				if (m != null)
					m.changes.Add(new[] { side, outID, inID });
			}
			session.Send(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PLAYER_CHANGE, m != null ? w : new BodyWriter().Byte(1), enc);
		}

		/// <summary>
		/// The user's half is over: its runs, the batting order and the pitch count are kept, the
		/// players' records (running totals) and the half's situations are added to the game's, and
		/// the half's batting is counted for the week from them: plate appearances, strikeouts,
		/// ground outs, fly outs, hits, times on base, runs and runs batted in.
		/// </summary>
		void OnTurnVersusTurnEnd(Session session, BodyReader body, byte enc)
		{
			TurnMatch m = PlayingTurn(session.account);
			if (m == null)
				return;
			int runs = body.Byte();
			body.Byte();						// pitcher stamina
			m.homePitchCount = body.Int();
			m.awayBatter = body.Byte();
			m.lastRuns = runs;
			m.halves.RemoveAll(h => h[0] == m.inning && h[1] == INNING_TOP);
			m.halves.Add(new[] { m.inning, INNING_TOP, runs });
			Array.Clear(m.turnRecord, 0, m.turnRecord.Length);

			for (int list = 0; list < m.records.Length; list++)
			{
				int count = body.Byte();
				for (int i = 0; i < count; i++)
				{
					int playerID = body.Int(), type = body.Byte(), value = body.Byte();
					long key = ((long)playerID << 8) | (uint)type;
					int before;
					m.records[list].TryGetValue(key, out before);
					if (list == 1 && type == BATTER_RBI)
						m.turnRecord[7] += Math.Max(0, value - before);
					m.records[list][key] = value;
				}
			}
			int situations = body.Byte();
			for (int i = 0; i < situations; i++)
			{
				int[] info = new int[9];
				info[0] = body.Int();
				for (int j = 1; j < 9; j++)
					info[j] = body.Byte();
				m.situations.Add(info);
				if (info[2] != INNING_TOP)
					continue;
				int kind = info[3];
				bool hit = kind >= SIT_HIT && kind <= SIT_HR;
				if (hit || kind == SIT_BB || kind == SIT_HBP || kind == SIT_E || kind == SIT_SF || kind == SIT_SAC || kind >= SIT_SO && kind <= SIT_TP)
					m.turnRecord[0]++;
				if (kind == SIT_SO) m.turnRecord[1]++;
				if (kind == SIT_GO || kind == SIT_GDP) m.turnRecord[2]++;
				if (kind == SIT_AO || kind == SIT_SF) m.turnRecord[3]++;
				if (hit) m.turnRecord[4]++;
				if (hit || kind == SIT_BB || kind == SIT_HBP || kind == SIT_E) m.turnRecord[5]++;
			}
			m.turnRecord[6] = runs;
		}

		// GameSituationType and BatterRecord.Type of the client
		const int SIT_HIT = 1, SIT_HR = 4, SIT_BB = 5, SIT_HBP = 6, SIT_E = 7, SIT_SF = 8, SIT_SAC = 9;
		const int SIT_SO = 13, SIT_GO = 14, SIT_AO = 15, SIT_GDP = 16, SIT_TP = 17;
		const int BATTER_RBI = 7;

		/// <summary>
		/// After the user's half the server's opponent bats its half at once (0 to 2 runs, none
		/// when it already leads in the last inning); the game ends after nine innings with a
		/// winner, or after the extra innings. The answer carries the activity point and rewards.
		/// </summary>
		void OnTurnVersusInningEnd(Session session, BodyReader body, byte enc)
		{
			uint gameNo = body.UInt();
			bool clientEnd = body.Byte() != 0;
			int[] decision = { body.Int(), body.Int(), body.Int() };	// win, lose, save pitchers

			Account a = session.account;
			TurnMatch m = a == null ? null : m_TurnMatches.Find(o => o.idx == gameNo && o.user == a && !o.ended);
			if (m == null)
			{
				session.Send(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INNING_END, new BodyWriter().Byte(1), enc);
				return;
			}
			m.decision = decision;
			if (!m.halves.Exists(h => h[0] == m.inning && h[1] == INNING_TOP))
				m.halves.Add(new[] { m.inning, INNING_TOP, 0 });

			bool lastInning = m.inning >= TURNVERSUS_INNINGS;
			int homeRuns = (lastInning && m.homeScore > m.awayScore) ? 0 : m_Random.Next(0, 3);
			m.halves.Add(new[] { m.inning, INNING_BOTTOM, homeRuns });

			int gold = TURNVERSUS_INNING_GOLD * m.inning;		// TurnVersusInningResultItemTBL of the inning played
			bool end = clientEnd || (lastInning && m.awayScore != m.homeScore) || m.inning >= TURNVERSUS_INNINGS + TURNVERSUS_EXTRA_INNINGS;
			if (end)
				m.ended = true;
			else
				m.inning++;
			m.half = INNING_TOP;

			TurnWeek week = GetTurnWeek(a);
			int add = TURNVERSUS_INNING_POINT + (end && m.awayScore > m.homeScore ? TURNVERSUS_WIN_POINT : 0);
			week.activePoint += add;
			for (int i = 0; i < week.record.Length; i++)
				week.record[i] += m.turnRecord[i];
			a.point += gold;

			BodyWriter w = new BodyWriter().Byte(0).Byte(end ? 1 : 0).Int(add);
			foreach (int r in m.turnRecord)
				w.Int(r);
			w.Int(gold);						// the reward: gold, item id, item count
			w.Int(0).Int(0);
			w.Long(a.point).Int(100);			// money, event ratio
			Array.Clear(m.turnRecord, 0, m.turnRecord.Length);
			session.Send(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_INNING_END, w, enc);
		}

		/// <summary>
		/// Reminding the other side: the server's opponent has always already batted.
		/// </summary>
		void OnTurnVersusPush(Session session, BodyReader body, byte enc)
		{
			uint idx = body.UInt();
			body.Byte();
			bool known = session.account != null && m_TurnMatches.Exists(m => m.idx == idx && m.user == session.account);
			session.Send(PROTOCOL_TYPE.A_TURNVERSUS_MATCH_PUSH, new BodyWriter().Byte(known ? 0 : 1), enc);
		}

		#endregion
	}
}
