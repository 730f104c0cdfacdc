// Stand-in for the versus match server: the matches the game server finds are joined and played on its own listener (AX packets).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace GameServer
{
	/// <summary>
	/// The match server listens on 127.0.0.1 (port from the setting VERSUS_MATCH_PORT, else a free
	/// one), started with the first match found. Its packet numbers are the client's
	/// PROTOCOL_TYPE_AX, which overlap the game server's, so it has its own handlers. A user joins
	/// the match found for it (R_USER_JOIN) and gets both teams; once the user's side is ready the
	/// server plays the match against the absent rival half inning by half inning, sends the score
	/// and the end, and keeps the result in the user's versus records.
	/// </summary>
	public partial class GameServer
	{
		public const int VERSUS_WIN_POINT = 20;
		public const int VERSUS_LOSE_POINT = 10;
		public const byte VERSUS_WIN = 0, VERSUS_DRAW = 1, VERSUS_LOSE = 2;

		// Match.MatchStatus and the user's side (0 away) of the client.
		const byte MATCH_READY = 2, MATCH_END = 13;

		public class VersusMatch
		{
			public uint id;
			public int mode;
			public int inningType;				// Versus.eInningType : 1, 4 or 9 innings
			public Account user;
			public Ranker rival;
			public bool played;
			public int awayScore, homeScore;
		}

		readonly Dictionary<ushort, Handler> m_MatchHandlers = new Dictionary<ushort, Handler>();
		TcpListener m_MatchListener;

		public int MatchPort { get { return m_MatchListener == null ? 0 : ((IPEndPoint)m_MatchListener.LocalEndpoint).Port; } }

		/// <summary>
		/// Starts the match server once; it stops with the game server.
		/// </summary>
		void StartMatchServer()
		{
			if (m_MatchListener != null || m_Stop == null)
				return;
			m_MatchHandlers[(ushort)PROTOCOL_TYPE_AX.R_USER_JOIN] = OnMatchUserJoin;
			m_MatchHandlers[(ushort)PROTOCOL_TYPE_AX.N_MATCH_STATUS] = OnMatchStatus;
			m_MatchListener = Listen("VERSUS_MATCH_PORT", m_MatchHandlers, () => m_MatchListener = null);
			Log.WriteLine("[GameServer] match 127.0.0.1:{0}", MatchPort);
		}

		/// <summary>
		/// The user of the match found joins it: the user bats first (away) with its cards, the
		/// rival of the mode is at home with the server's side; an unknown match answers 2.
		/// </summary>
		void OnMatchUserJoin(Session session, BodyReader body, byte enc)
		{
			uint matchID = body.UInt();
			body.StrA(); body.StrA(); body.Byte();	// player id, version, market

			VersusMatch m;
			if (!m_VersusMatches.TryGetValue(matchID, out m) || m.played)
			{
				session.Send((ushort)PROTOCOL_TYPE_AX.A_USER_JOIN, new BodyWriter().Byte(2).ToArray(), enc);
				return;
			}
			session.account = m.user;
			VersusRecord v = GetVersus(m.user, m.mode);

			BodyWriter w = new BodyWriter().Byte(0).Byte(0).Byte(MATCH_READY);
			w.Byte(m.mode).Byte(0).Byte(0).Int(0);		// play type, rule, not a friendly match, stadium
			w.Int(m.user.userKey).Str(m.user.teamName).Int(m.user.teamNo);
			w.Int(0).Int(0).Int(0).Int(0).Int(0).Byte(m.user.nation).Byte(0);	// team deck, uniform
			w.Int(RankOf(m.user, m.mode, 0)).Int(v.point).Int(v.successive).Byte(0);
			w.Int(m.rival.userIndex).Str(m.rival.teamName).Int(m.rival.teamNo);
			w.Int(0).Int(0).Int(0).Int(0).Int(0).Byte(m.rival.nation).Byte(0);
			w.Int(Ranking(m.mode, 0).IndexOf(m.rival) + 1).Int(m.rival.point).Int(0).Byte(0);
			WriteMatchPlayers(w, m.user.cards);
			WriteMatchPlayers(w, OpponentCards());
			w.Byte(0).Byte(0);							// player changes
			w.Byte(0).Byte(0);							// synergies
			w.Byte(0).Byte(0).Byte(0).Byte(0);			// season records
			session.Send((ushort)PROTOCOL_TYPE_AX.A_USER_JOIN, w.ToArray(), enc);
		}

		/// <summary>
		/// A player list of the join: the same positions and orders as the turn versus play data,
		/// no skills, stats or equipment.
		/// </summary>
		static void WriteMatchPlayers(BodyWriter w, List<Card> cards)
		{
			w.Byte(cards.Count);
			int pitcher = 0;
			foreach (Card c in cards)
			{
				bool isBatter = c.batNum > 0;
				w.Int(c.uniqueID).Int(c.playerID).Byte(c.enchant).Int(0).Int(0).Byte(0).UShort(100).Byte(2);
				w.Byte(c.position).Byte(isBatter ? 255 : pitcher++);
				w.Byte(c.position).Byte(isBatter ? c.batNum - 1 : 255);
				for (int i = 0; i < 14; i++)
					w.Byte(0);
				for (int i = 0; i < 6; i++)
					w.Int(0);
			}
		}

		/// <summary>
		/// The user's side is ready: the match is played to its end (the innings of its rule, the
		/// last bottom half not batted when home leads, extra innings of VersusDefineTBL on a tie),
		/// then the score and the end go out and the user's records take the result.
		/// </summary>
		void OnMatchStatus(Session session, BodyReader body, byte enc)
		{
			byte status = body.Byte();
			VersusMatch m = session.account == null ? null : m_VersusMatches.Values.FirstOrDefault(o => o.user == session.account && !o.played);
			if (m == null || status != MATCH_READY)
				return;

			int innings = m.inningType == 0 ? 1 : m.inningType == 1 ? 4 : 9;
			int last = innings + m.inningType + 1;		// 1, 2 or 3 extra innings
			for (int inning = 1; inning <= last; inning++)
			{
				m.awayScore += m_Random.Next(0, 3);
				if (inning >= innings && m.homeScore > m.awayScore)
					break;
				m.homeScore += m_Random.Next(0, 3);
				if (inning >= innings && m.homeScore != m.awayScore)
					break;
			}
			m.played = true;
			RecordVersus(m);

			session.Send((ushort)PROTOCOL_TYPE_AX.E_MATCH_GAME_SCORE, new BodyWriter().Byte(m.awayScore).Byte(m.homeScore).ToArray(), enc);
			session.Send((ushort)PROTOCOL_TYPE_AX.E_MATCH_STATUS, new BodyWriter().Byte(MATCH_END).ToArray(), enc);
		}

		void RecordVersus(VersusMatch m)
		{
			VersusRecord v = GetVersus(m.user, m.mode);
			byte result = m.awayScore > m.homeScore ? VERSUS_WIN : m.awayScore == m.homeScore ? VERSUS_DRAW : VERSUS_LOSE;
			switch (result)
			{
				case VERSUS_WIN:
					v.win++;
					v.point += VERSUS_WIN_POINT;
					v.maxSuccessive = Math.Max(v.maxSuccessive, ++v.successive);
					break;
				case VERSUS_DRAW:
					v.draw++;
					break;
				default:
					v.lose++;
					v.point = Math.Max(0, v.point - VERSUS_LOSE_POINT);
					v.successive = 0;
					break;
			}
			v.matches.Add(new[] { m.rival.teamNo, m.awayScore, m.homeScore, result, v.point, m.mode });	// the user's runs first
		}
	}
}
