// Stand-in for the club server: a club member's second link (the CX packets, on its own listener), which
// answers the club's community (notices, news feed) and pushes what changes in the club to its members.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;

namespace GameServer
{
	public partial class Account
	{
		public string pid;				// the platform's player id (the login's third id): the club and match servers know the user by it
	}

	/// <summary>
	/// The club server listens on 127.0.0.1 (port from the setting CLUB_SERVER_PORT, else a free
	/// one), started with the first club connect of a member: the game server hands its address to a
	/// member's client in the connect answer (a user in no club is told there is none). Its packet
	/// numbers are the client's PROTOCOL_TYPE_CX. A member joins it (R_CLUB_USERJOIN) with its player
	/// id and club; from then on its link gets the club's pushes: a news feed line for each of the
	/// club's events (a join, a donation, a daily check that reaches a gift of ClubAddDailyGiftTBL, a
	/// notice, a level up), a notice written, the club's level up, and another member taken in or
	/// withdrawn.
	/// </summary>
	public partial class GameServer
	{
		public const int CLUB_NOTICE_SLOTS = 5;				// the main notice and the four others of the community box
		public const int CLUB_NOTICE_MAX_LENGTH = 60;		// the community box's own check
		public const int CLUB_FEED_PAGE_SIZE = 5;

		// Club.NewsFeeds.FeedType of the client
		public const byte FEED_LEVEL_UP = 0, FEED_DONATE = 3, FEED_MEMBER = 4, FEED_ATTENDANCE = 6, FEED_NEW_NOTICE = 9, FEED_MEMBER_LEVEL = 10;
		// A member line's value: 0 and 1 a join (the client's one text), 2 a member who left, 3 one withdrawn
		public const int FEED_MEMBER_LEFT = 2, FEED_MEMBER_EXPELLED = 3;

		public class ClubNotice
		{
			public string writer, desc;
			public int time;
		}

		public class ClubFeed
		{
			public int idx;
			public byte type;
			public string who;
			public int value1, value2, time;
		}

		public partial class Club
		{
			public ClubNotice[] notices = new ClubNotice[CLUB_NOTICE_SLOTS];
			public List<ClubFeed> feeds = new List<ClubFeed>();		// oldest first
		}

		readonly Dictionary<ushort, Handler> m_ClubHandlers = new Dictionary<ushort, Handler>();
		readonly Dictionary<Account, Session> m_ClubLinks = new Dictionary<Account, Session>();	// the members joined to the club server
		TcpListener m_ClubListener;
		public int ClubPort { get { return m_ClubListener == null ? 0 : ((System.Net.IPEndPoint)m_ClubListener.LocalEndpoint).Port; } }

		/// <summary>
		/// A member is given the club server's address (0), the club server started with the first
		/// member's connect; a user in no club is told there is none (1, the client's branch that
		/// reads no address and goes on).
		/// </summary>
		void OnClubConnect(Session session, BodyReader body, byte enc)
		{
			if (MemberClub(session.account) == null)
			{
				session.Send(PROTOCOL_TYPE.A_CLUB_CONNECT, new BodyWriter().Byte(1));
				return;
			}
			if (m_ClubListener == null && m_Stop != null)
			{
				m_ClubHandlers[(ushort)PROTOCOL_TYPE_CX.R_CLUB_USERJOIN] = OnClubUserJoin;
				m_ClubHandlers[(ushort)PROTOCOL_TYPE_CX.R_CLUB_COMMUNITY_INFO] = OnClubCommunityInfo;
				m_ClubHandlers[(ushort)PROTOCOL_TYPE_CX.R_CLUB_REGIST_NOTICE] = OnClubRegistNotice;
				m_ClubHandlers[(ushort)PROTOCOL_TYPE_CX.R_CLUB_NEWSFEED_INFO] = OnClubNewsFeedInfo;
				m_ClubHandlers[(ushort)PROTOCOL_SYSTEM.NET_CHANGE_RESUME_CONNECTION_STATE] = OnResume;
				m_ClubListener = Listen("CLUB_SERVER_PORT", m_ClubHandlers, () => { m_ClubListener = null; m_ClubLinks.Clear(); });
				Log.WriteLine("[GameServer] club 127.0.0.1:{0}", ClubPort);
			}
			session.Send(PROTOCOL_TYPE.A_CLUB_CONNECT, new BodyWriter().Byte(0).StrA("127.0.0.1").UShort(ClubPort));
		}

		/// <summary>
		/// The user of that player id joins with its club: refused (1) when it is no member of it.
		/// </summary>
		void OnClubUserJoin(Session session, BodyReader body, byte enc)
		{
			string pid = body.StrA();
			body.StrA(); body.Byte();			// version, market
			int clubKey = body.Int();
			Account a = m_Accounts.Values.FirstOrDefault(o => o.pid == pid && o.clubKey == clubKey);
			if (MemberClub(a) == null)
			{
				session.Send(PROTOCOL_TYPE_CX.A_CLUB_USERJOIN, new BodyWriter().Byte(CLUB_REFUSED), enc);
				return;
			}
			session.account = a;
			m_ClubLinks[a] = session;
			session.Send(PROTOCOL_TYPE_CX.A_CLUB_USERJOIN, new BodyWriter().Byte(CLUB_OK), enc);
		}

		// The club of the link's member when it is the club asked about.
		Club LinkedClub(Session session, int clubKey)
		{
			Club c = MemberClub(session.account);
			return (c != null && c.key == clubKey) ? c : null;
		}

		/// <summary>
		/// The club's notices (slot, writer, text, time), no chat, and its newest feed line.
		/// </summary>
		void OnClubCommunityInfo(Session session, BodyReader body, byte enc)
		{
			Club c = LinkedClub(session, body.Int());
			if (c == null)
			{
				session.Send(PROTOCOL_TYPE_CX.A_CLUB_COMMUNITY_INFO, new BodyWriter().Byte(CLUB_NOT_MEMBER), enc);
				return;
			}
			List<int> slots = Enumerable.Range(0, CLUB_NOTICE_SLOTS).Where(i => c.notices[i] != null).ToList();
			BodyWriter w = new BodyWriter().Byte(CLUB_OK).Byte(slots.Count);
			foreach (int i in slots)
				w.Int(i).Str(c.notices[i].writer).Str(c.notices[i].desc).Int(c.notices[i].time);
			w.Byte(0);							// chat lines
			ClubFeed newest = c.feeds.LastOrDefault();
			w.Byte(newest == null ? 0 : 1);
			if (newest != null)
				WriteFeed(w, newest);
			session.Send(PROTOCOL_TYPE_CX.A_CLUB_COMMUNITY_INFO, w, enc);
		}

		/// <summary>
		/// A notice slot written by a member whose level may (ClubAuthorityTBL isNotice): refused
		/// 5 for no member of the club, 6 without the authority, 1 for a slot past the last or a
		/// text outside 1 to 60 characters. The club's members get the notice and a feed line.
		/// </summary>
		void OnClubRegistNotice(Session session, BodyReader body, byte enc)
		{
			Club c = LinkedClub(session, body.Int());
			body.Byte();						// the writer's level (the server's own is used)
			int slot = body.Byte();
			string desc = body.Str();
			ClubMember me = FindMember(c, session.account);
			byte ret = CLUB_OK;
			if (me == null)
				ret = CLUB_NOT_MEMBER;
			else if (!May(me, ClubAuthority.isNotice))
				ret = CLUB_NO_AUTHORITY;
			else if (slot >= CLUB_NOTICE_SLOTS || desc.Length < 1 || desc.Length > CLUB_NOTICE_MAX_LENGTH)
				ret = CLUB_REFUSED;
			session.Send(PROTOCOL_TYPE_CX.A_CLUB_REGIST_NOTICE, new BodyWriter().Byte(ret), enc);
			if (ret != CLUB_OK)
				return;
			c.notices[slot] = new ClubNotice { writer = me.name, desc = desc, time = UnixNow() };
			PushToClub(c, PROTOCOL_TYPE_CX.E_CLUB_NOTICE, new BodyWriter().Byte(slot).Str(me.name).Str(desc));
			AddFeed(c, FEED_NEW_NOTICE, me.name, slot, 0);
		}

		/// <summary>
		/// A page of the club's feed, newest first; the last page answers 1.
		/// </summary>
		void OnClubNewsFeedInfo(Session session, BodyReader body, byte enc)
		{
			Club c = LinkedClub(session, body.Int());
			int page = body.Byte();
			if (c == null)
			{
				session.Send(PROTOCOL_TYPE_CX.A_CLUB_NEWSFEED_INFO, new BodyWriter().Byte(CLUB_NOT_MEMBER), enc);
				return;
			}
			List<ClubFeed> shown = Enumerable.Reverse(c.feeds).Skip(page * CLUB_FEED_PAGE_SIZE).Take(CLUB_FEED_PAGE_SIZE).ToList();
			bool last = (page + 1) * CLUB_FEED_PAGE_SIZE >= c.feeds.Count;
			BodyWriter w = new BodyWriter().Byte(last ? CLUB_LAST_PAGE : CLUB_OK).Byte(page).Byte(shown.Count);
			foreach (ClubFeed f in shown)
				WriteFeed(w, f);
			session.Send(PROTOCOL_TYPE_CX.A_CLUB_NEWSFEED_INFO, w, enc);
		}

		static BodyWriter WriteFeed(BodyWriter w, ClubFeed f)
		{
			return w.Int(f.idx).Byte(f.type).Str(f.who).Int(f.value1).Int(f.value2).Int(f.time);
		}

		/// <summary>
		/// A line of the club's feed (time 0: now), pushed to its members on the club server.
		/// </summary>
		void AddFeed(Club c, byte type, string who, int value1, int value2, int time = 0)
		{
			ClubFeed f = new ClubFeed { idx = c.feeds.Count + 1, type = type, who = who, value1 = value1, value2 = value2, time = time != 0 ? time : UnixNow() };
			c.feeds.Add(f);
			PushToClub(c, PROTOCOL_TYPE_CX.E_CLUB_NEWSFEED, WriteFeed(new BodyWriter(), f));
		}

		void PushToClub(Club c, PROTOCOL_TYPE_CX type, BodyWriter w, Account except = null)
		{
			byte[] body = w.ToArray();
			foreach (ClubMember m in c.members)
			{
				Session link;
				if (m.account == null || m.account == except || !m_ClubLinks.TryGetValue(m.account, out link))
					continue;
				try { link.Send((ushort)type, body); }
				catch (Exception) { m_ClubLinks.Remove(m.account); }		// a link the client closed
			}
		}

		/// <summary>
		/// A member taken in (by a member who may, or joining by itself): the members but that one
		/// are told (E_CLUB_NEW_MEMBERJOIN), all get a feed line.
		/// </summary>
		void ClubJoined(Club c, ClubMember m, Account by)
		{
			PushToClub(c, PROTOCOL_TYPE_CX.E_CLUB_NEW_MEMBERJOIN, new BodyWriter().Int(c.key).Int(m.userKey).Str(m.name).Byte(m.teamNo).Byte(m.auth).Byte(m.nation), by);
			c.members.Add(m);
			m.account.clubKey = c.key;
			DropRequests(m.userKey);
			AddFeed(c, FEED_MEMBER, m.name, 0, 0);
		}

		/// <summary>
		/// A member's daily check: when the day's count of members who checked in is a count of
		/// ClubAddDailyGiftTBL, each of them gets its gift and the feed tells it.
		/// </summary>
		void ClubChecked(Club c)
		{
			List<ClubMember> today = c.members.FindAll(m => m.lastAttend == DateTime.Today);
			string[] gift = FindRow("ClubAddDailyGiftTBL", today.Count);
			if (gift == null)
				return;
			foreach (ClubMember m in today)
				PayItem(m.account, int.Parse(gift[1]), int.Parse(gift[2]));
			AddFeed(c, FEED_ATTENDANCE, string.Empty, today.Count, 0);
		}

		/// <summary>
		/// The club went up a level: its members get its new state and a feed line.
		/// </summary>
		void ClubLeveledUp(Club c)
		{
			BodyWriter w = new BodyWriter().Int(c.key).Byte(c.level).Long(c.exp).Long(c.actionPoint).Long(c.clubPoint);
			PushToClub(c, PROTOCOL_TYPE_CX.E_CLUB_LEVEL_UP, w.Byte(c.members.Count).Byte(c.maxMembers));
			AddFeed(c, FEED_LEVEL_UP, string.Empty, c.level, 0);
		}
	}
}
