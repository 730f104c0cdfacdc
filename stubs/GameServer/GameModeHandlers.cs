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
	}
}
