// Stand-in for the game server: the game mode screen's lobby info (season progress, versus, home run and turn versus blocks), from the account's state.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameServer
	{
		partial void RegisterGameModeHandlers()
		{
			On(PROTOCOL_TYPE.R_GAMEMODE_LOBBY_INFO, OnGameModeLobbyInfo);
			On(PROTOCOL_TYPE.R_MAIL_LIST, OnMailList);
			On(PROTOCOL_TYPE.R_EVENT_POPUP_INFO, OnEventPopupInfo);
		}

		// A mail held for an account: an item to receive, kept for some hours.
		class Mail
		{
			public int mailUID;
			public int mailType;
			public int itemID;
			public int count;
			public byte condition;
			public short remainHour;
		}

		const int MAIL_PAGE_SIZE = 10;
		readonly Dictionary<Account, List<Mail>> m_Mails = new Dictionary<Account, List<Mail>>();

		List<Mail> MailsOf(Account a)
		{
			List<Mail> mails;
			if (!m_Mails.TryGetValue(a, out mails))
			{
				mails = WelcomeMails();
				m_Mails.Add(a, mails);
			}
			return mails;
		}

		// Seconds left until the weekly rankings close (Monday 00:00 UTC).
		static int SecondsToWeekEnd()
		{
			DateTime now = DateTime.UtcNow;
			int days = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7;
			if (days == 0) days = 7;
			return (int)(now.Date.AddDays(days) - now).TotalSeconds;
		}

		/// <summary>
		/// The season standings of the account's running season (all zero when none), then the
		/// versus, home run and turn versus blocks, each led by its expiry in seconds.
		/// </summary>
		void OnGameModeLobbyInfo(Session session, BodyReader body, byte enc)
		{
			body.Byte();		// the client already holds season data
			Account a = session.account;
			BodyWriter w = new BodyWriter();

			SeasonState st = a == null ? null : GetSeasonAccount(a).season;
			SeasonTeam team = null;
			if (st != null)
				st.teams.TryGetValue(st.teamID, out team);
			if (st != null)
				w.Byte(st.series).Byte(st.level).Byte(st.roundIndex)
					.Byte(team == null ? 0 : team.win).Byte(team == null ? 0 : team.lose).Byte(team == null ? 0 : team.draw);
			else
				w.Byte(0).Byte(0).Byte(0).Byte(0).Byte(0).Byte(0);
			w.Byte(0);			// immortal level confirmed

			int expire = SecondsToWeekEnd();
			// versus: no versus records are kept, so unranked with no points, not playing
			w.Int(expire).Int(0).Int(0).Int(0).Int(0).Byte(0).Byte(0).Byte(0).Byte(0);
			// home run: the season derby's home runs as its points
			int hr = st != null && st.derby != null ? st.derby.userHR : 0;
			w.Int(expire).Int(0).Int(hr).Byte(0);
			// turn versus: no points, no turns used
			w.Int(expire).Int(0).Byte(0).Byte(0);
			session.Send(PROTOCOL_TYPE.A_GAMEMODE_LOBBY_INFO, w, enc);
		}

		/// <summary>
		/// The account's mails of the asked page (1-based, MAIL_PAGE_SIZE a page) after the total,
		/// then no player piece event.
		/// </summary>
		void OnMailList(Session session, BodyReader body, byte enc)
		{
			int page = Math.Max(1, (int)body.Byte());
			Account a = session.account;
			if (a == null)
			{
				session.Send(PROTOCOL_TYPE.A_MAIL_LIST, new BodyWriter().Byte(1).Int(0).Byte(0).Int(0), enc);
				return;
			}
			List<Mail> mails = MailsOf(a);
			int first = Math.Min(mails.Count, (page - 1) * MAIL_PAGE_SIZE);
			int count = Math.Min(MAIL_PAGE_SIZE, mails.Count - first);
			BodyWriter w = new BodyWriter().Byte(0).Int(mails.Count).Byte(count);
			for (int i = first; i < first + count; i++)
			{
				Mail m = mails[i];
				w.Int(m.mailUID).Int(m.mailType).Int(m.itemID).Int(m.count).Byte(m.condition).Short(m.remainHour);
			}
			w.Int(0);			// player piece event
			session.Send(PROTOCOL_TYPE.A_MAIL_LIST, w, enc);
		}

		/// <summary>
		/// The events going on (the stand-in runs one, to the week's end: the main menu's text banner
		/// and event popup, linked to the game modes) or coming (none).
		/// </summary>
		void OnEventPopupInfo(Session session, BodyReader body, byte enc)
		{
			byte upcoming = body.Byte();
			body.Byte();		// language
			BodyWriter w = new BodyWriter().Byte(upcoming);
			WriteEvents(w, upcoming == 0);
			session.Send(PROTOCOL_TYPE.A_EVENT_POPUP_INFO, w, enc);
		}

		const short LINK_GAME_MODE = 500;		// AppMoveTBL: the game mode scene

		static void WriteEvents(BodyWriter w, bool running)
		{
			w.Byte(running ? 1 : 0);
			if (running)
				w.Byte(1).Int(WeekLeftSeconds()).Str("Turn Versus Week").Str("A week of turn versus: play a game from the game modes.").Str(string.Empty).Short(LINK_GAME_MODE).Short(0);
		}

		/// <summary>
		/// The banners of the game info: one, shown on the game mode screen and leading to the missions.
		/// </summary>
		static void WriteBanners(BodyWriter w)
		{
			w.Byte(1).Int(1).Str("banner_mission").Short((int)SceneType.GameModeScene).Short(0).Short(300).Short(0).Int(WeekLeftSeconds());
		}
	}
}
