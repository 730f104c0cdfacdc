// Stand-in for the game server: the answers to the login's requests and the main menu's first loads.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameServer
	{
		// A_GAMEACCOUNT_LOGIN result codes (LOGIN_RESULT_CODE of the client).
		const byte LOGIN_OK = 0;
		const byte LOGIN_AUTH_FAILED = 0x02;
		const byte LOGIN_INCORRECT_REQ = 0x03;

		// A_TEAMNAME_CHECK / A_TEAM_CREATE result codes.
		const byte TEAMNAME_OK = 0;
		const byte TEAMNAME_USED = 1;
		const byte TEAMNAME_INVALID = 2;
		const byte TEAM_ALREADY_MADE = 3;
		public const int TEAMNAME_MAX_LENGTH = 12;
		// The in-game tutorial (TutorialInfoTBL.TYPE.InGame): the client counts it complete when the team is made.
		public const int TUTORIAL_INGAME = 1;

		void RegisterHandlers()
		{
			On(PROTOCOL_SYSTEM.NET_USER_RECONNECT, OnUserReconnect);
			On(PROTOCOL_SYSTEM.NET_CHANGE_RESUME_CONNECTION_STATE, OnResume);
			On(PROTOCOL_TYPE.R_GAMEACCOUNT_LOGIN, OnGameAccountLogin);
			On(PROTOCOL_TYPE.R_TEAMNAME_CHECK, OnTeamNameCheck);
			On(PROTOCOL_TYPE.R_TEAM_CREATE, OnTeamCreate);
			On(PROTOCOL_TYPE.R_TUTORIAL_COMPLETE, OnTutorialComplete);
			On(PROTOCOL_TYPE.R_CLUB_CONNECT, OnClubConnect);
			On(PROTOCOL_TYPE.R_HOTTIME_INFO, OnHotTimeInfo);
			On(PROTOCOL_TYPE.N_DAILY_UPDATE, (s, b, e) => { });
			On(PROTOCOL_TYPE.R_DAILY_UPDATE_ATTENDANCE, OnDailyAttendance);
			On(PROTOCOL_TYPE.R_SHOP_BUY, OnShopBuy);
			RegisterSeasonHandlers();
			RegisterClubHandlers();
			RegisterMatchHandlers();
			RegisterTeamHandlers();
			RegisterRecruitHandlers();
			RegisterModeHandlers();
			RegisterSceneHandlers();
			RegisterGameModeHandlers();
			RegisterMailHandlers();
		}

		// Each part's answers, in its own <Part>Handlers.cs.
		partial void RegisterSeasonHandlers();
		partial void RegisterClubHandlers();
		partial void RegisterMatchHandlers();
		partial void RegisterTeamHandlers();
		partial void RegisterRecruitHandlers();
		partial void RegisterModeHandlers();
		partial void RegisterSceneHandlers();
		partial void RegisterGameModeHandlers();
		partial void RegisterMailHandlers();

		int NewTicket()
		{
			return m_Random.Next(1, int.MaxValue);
		}

		#region System

		/// <summary>
		/// The ticket from the last login (or reconnect) takes the link back to its account and is
		/// replaced by a new one.
		/// </summary>
		void OnUserReconnect(Session session, BodyReader body, byte enc)
		{
			int accountNo = body.Int();
			int ticket = body.Int();
			body.StrA();		// client ip
			body.Double();		// client time

			foreach (Account a in m_Accounts.Values)
			{
				if (a.ticket != 0 && a.ticket == ticket)
				{
					session.account = a;
					a.ticket = NewTicket();
					session.Send(PROTOCOL_SYSTEM.NET_USER_RECONNECT, new BodyWriter().Byte(0).Int(accountNo).Int(a.ticket), enc);
					return;
				}
			}
			session.Send(PROTOCOL_SYSTEM.NET_USER_RECONNECT, new BodyWriter().Byte(1), enc);
		}

		/// <summary>
		/// The app back in the foreground on the same link: no state applies, the link and its
		/// account stay as they were; the client reads nothing of the answer but its arrival
		/// (g_NetManager ends its wait for it, else it drops the link).
		/// </summary>
		void OnResume(Session session, BodyReader body, byte enc)
		{
			session.Send(PROTOCOL_SYSTEM.NET_CHANGE_RESUME_CONNECTION_STATE, new BodyWriter().Byte(0));
		}

		#endregion

		#region Login

		void OnGameAccountLogin(Session session, BodyReader body, byte enc)
		{
			string userID = body.StrA();
			string gameToken = body.StrA();
			string platformUID = body.StrA();
			string version = body.StrA();
			body.Byte();		// market
			body.StrA();		// device id
			body.StrA();		// device model
			body.StrA();		// client ip
			body.Byte();		// language
			body.Byte();		// push option
			body.Bool();		// night push
			body.Double();		// device time
			body.StrA();		// table crc

			byte ret = LOGIN_OK;
			if (string.IsNullOrEmpty(userID) || string.IsNullOrEmpty(gameToken))
				ret = LOGIN_AUTH_FAILED;
			else if (string.IsNullOrEmpty(version))
				ret = LOGIN_INCORRECT_REQ;

			if (ret != LOGIN_OK)
			{
				session.Send(PROTOCOL_TYPE.A_GAMEACCOUNT_LOGIN, new BodyWriter().Byte(ret), enc);
				return;
			}

			Account a = GetAccount(userID);
			session.account = a;
			a.pid = platformUID;
			a.ticket = NewTicket();

			BodyWriter w = new BodyWriter();
			w.Byte(LOGIN_OK);
			w.Int(a.ticket);
			w.Str("127.0.0.1");
			w.UShort(m_Port);
			w.StrA(gameToken);		// security token
			session.Send(PROTOCOL_TYPE.A_GAMEACCOUNT_LOGIN, w, enc);

			SendLoad(session, a);
		}

		/// <summary>
		/// The data load after a login or a team creation: game info, cards, items, and the club
		/// info only for a club member.
		/// </summary>
		void SendLoad(Session session, Account a)
		{
			session.Send(PROTOCOL_TYPE.E_LOAD_GAMEINFO, GameInfo(a));
			session.Send(PROTOCOL_TYPE.E_LOAD_CARDINFO, CardInfo(a));
			session.Send(PROTOCOL_TYPE.E_LOAD_ITEMINFO, ItemInfo(a));
			BodyWriter club = ClubLoadInfo(a);		// the club the server holds (ClubHandlers)
			if (club != null)
				session.Send(PROTOCOL_TYPE.E_LOAD_CLUBINFO, club);
		}

		BodyWriter GameInfo(Account a)
		{
			DateTime now = DateTime.Now;
			BodyWriter w = new BodyWriter();
			w.Byte(a.teamNo).Str(a.teamName).Byte(a.nation);
			w.Long(a.point).Long(a.cash).Long(a.mileage);
			w.Byte(a.hasTeam ? 0 : 1);			// newbie
			w.Byte(a.rosters);					// rosters held
			w.Int(a.userKey);
			for (int i = 0; i < 27; i++)		// notice marks
				w.Short(0);
			w.Byte(0);							// collections held
			w.Byte(a.attendance);				// login day
			w.Byte(now.Month);					// login month
			w.Byte(0);							// play count
			w.Byte(1);							// free roulette left
			w.Byte((int)now.DayOfWeek);
			w.Byte(0);							// emergency type
			w.Byte(0).Byte(a.attendedToday ? 1 : 0).Byte(0).Byte(0);	// spot done 1, daily done, spot done 2, init count
			w.Int(0);							// daily money
			w.Byte(a.tutorials.Count);			// tutorials complete
			WriteBanners(w);					// banners and event popups
			WriteEvents(w, true);
			int passLeft = (int)(a.monthlyPassEnd - now).TotalSeconds;
			if (passLeft > 0)
				w.Byte(1).Int(MONTHLY_PASS_ID).Int(passLeft);
			else
				w.Byte(0);						// no monthly pass
			w.Int(a.clubKey);
			return w;
		}

		static BodyWriter CardInfo(Account a)
		{
			BodyWriter w = new BodyWriter();
			w.Byte(a.rosters);					// rosters
			for (int r = 1; r <= a.rosters; r++)
				w.Byte(r).Int(a.teamDeck[0]).Int(a.teamDeck[1]).Int(a.teamDeck[2]).Int(a.teamDeck[3]);	// the roster and its team deck ids (of the one lineup)
			w.Byte(a.cards.Count);
			foreach (Card c in a.cards)
			{
				w.Int(c.uniqueID).Int(c.playerID).Byte(c.enchant);
				w.Int(0).Int(0);				// training exp, point
				w.Byte(3);						// recharters left
				w.Byte(0);						// locked
				w.Int(c.skill);					// skill
				w.Long(1000);					// price
				w.Byte(0);						// rental state
				w.Int(0);						// enchant point
			}
			w.UShort(0);						// training stats
			List<Card> lineup = Lineup(a);
			w.Byte(lineup.Count * a.rosters);	// each roster's lineup
			for (int r = 1; r <= a.rosters; r++)
				foreach (Card c in lineup)
					w.Byte(r).Byte(c.position).Byte(c.batNum).Int(c.uniqueID).Byte(0);
			w.Byte(0);							// cards in training
			w.Byte(0);							// favourite players
			return w;
		}

		static BodyWriter ItemInfo(Account a)
		{
			BodyWriter w = new BodyWriter();
			w.UShort(a.items.Count);
			foreach (Item i in a.items)
				w.Int(i.uniqueID).Int(i.itemID).Int(i.count).Byte(0).Int(0).Int(0);
			w.Byte(0);							// discarded items
			WriteEquips(a, w);					// equipment, and who wears it (TeamHandlers)
			return w;
		}

		#endregion

		#region Team

		/// <summary>
		/// 0 when the name is free, TEAMNAME_USED when another account holds it, TEAMNAME_INVALID
		/// when it is empty or longer than TEAMNAME_MAX_LENGTH.
		/// </summary>
		byte CheckTeamName(string name, Account self)
		{
			name = (name ?? string.Empty).Trim();
			if (name.Length == 0 || name.Length > TEAMNAME_MAX_LENGTH)
				return TEAMNAME_INVALID;
			foreach (Account a in m_Accounts.Values)
				if (a != self && string.Equals(a.teamName, name, StringComparison.OrdinalIgnoreCase))
					return TEAMNAME_USED;
			return TEAMNAME_OK;
		}

		void OnTeamNameCheck(Session session, BodyReader body, byte enc)
		{
			string name = body.Str();
			session.Send(PROTOCOL_TYPE.A_TEAMNAME_CHECK, new BodyWriter().Byte(CheckTeamName(name, session.account)), enc);
		}

		void OnTeamCreate(Session session, BodyReader body, byte enc)
		{
			byte teamNo = body.Byte();
			string name = body.Str().Trim();
			List<Card> cards = new List<Card>();
			for (int group = 0; group < 2; group++)		// batters, then pitchers
			{
				int count = body.Byte();
				for (int i = 0; i < count; i++)
				{
					int playerID = body.Int();
					byte slot = body.Byte();
					byte position = body.Byte();
					body.Byte();
					cards.Add(new Card { playerID = playerID, position = position, batNum = group == 0 ? slot : (byte)0 });
				}
			}

			Account a = session.account;
			byte ret = a == null ? LOGIN_AUTH_FAILED : CheckTeamName(name, a);
			if (ret == TEAMNAME_OK && a.hasTeam)
				ret = TEAM_ALREADY_MADE;
			if (ret != TEAMNAME_OK)
			{
				session.Send(PROTOCOL_TYPE.A_TEAM_CREATE, new BodyWriter().Byte(ret), enc);
				return;
			}

			a.teamNo = teamNo;
			a.teamName = name;
			a.cards.Clear();
			for (int i = 0; i < cards.Count; i++)
			{
				cards[i].uniqueID = 1001 + i;
				a.cards.Add(cards[i]);
			}
			a.tutorials.Add(TUTORIAL_INGAME);
			a.ticket = NewTicket();
			session.Send(PROTOCOL_TYPE.A_TEAM_CREATE, new BodyWriter().Byte(0).Int(a.ticket), enc);
			SendLoad(session, a);
		}

		/// <summary>
		/// A tutorial of the client's TutorialInfoTBL is kept complete (again: still 0) and its ID
		/// answered; an ID the table has not, 1.
		/// </summary>
		void OnTutorialComplete(Session session, BodyReader body, byte enc)
		{
			byte id = body.Byte();
			if (session.account == null || FindRow("TutorialInfoTBL", id) == null)
			{
				session.Send(PROTOCOL_TYPE.A_TUTORIAL_COMPLETE, new BodyWriter().Byte(1), enc);
				return;
			}
			session.account.tutorials.Add(id);
			session.Send(PROTOCOL_TYPE.A_TUTORIAL_COMPLETE, new BodyWriter().Byte(0).Byte(id), enc);
		}

		#endregion

		#region Main menu

		void OnHotTimeInfo(Session session, BodyReader body, byte enc)
		{
			// The hot times and reward events running: none (the stand-in's one event is the event
			// popup's, WriteEvents, which is neither); the main menu reads the lists and keeps nothing.
			session.Send(PROTOCOL_TYPE.A_HOTTIME_INFO, new BodyWriter().Byte(0).Byte(0).Byte(0));
		}

		public const int ATTENDANCE_REWARD_POINT = 1000;

		/// <summary>
		/// Once a day: the attendance count goes up and the reward is paid into the account's
		/// money (the day's gift of DailyGiftTBL); a second call the same day answers 1.
		/// </summary>
		void OnDailyAttendance(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			if (a == null || a.attendedToday)
			{
				session.Send(PROTOCOL_TYPE.A_DAILY_UPDATE_ATTENDANCE, new BodyWriter().Byte(1));
				return;
			}
			a.attendedToday = true;
			a.attendance++;
			// The day's gift of the client's DailyGiftTBL (uID, month, day, item, count); past its
			// last day the gifts start again from day 1.
			List<string[]> gifts = ReadTable("DailyGiftTBL");
			int itemID = ITEM_GOLD, count = ATTENDANCE_REWARD_POINT;
			if (0 < gifts.Count)
			{
				int day = (a.attendance - 1) % gifts.Count + 1;
				string[] gift = gifts.Find(x => int.Parse(x[2]) == day) ?? gifts[0];
				itemID = int.Parse(gift[3]);
				count = int.Parse(gift[4]);
			}
			PayItem(a, itemID, count);
			BodyWriter w = new BodyWriter().Byte(0).Byte(a.attendance).Int(itemID).Int(count);
			w.Long(a.point).Long(a.cash).Long(a.mileage);
			session.Send(PROTOCOL_TYPE.A_DAILY_UPDATE_ATTENDANCE, w);
		}

		#endregion
	}
}
