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
	/// PROTOCOL_TYPE_AX, which overlap the game server's, so it has its own handlers. A match is a
	/// room of two sides (0 away, 1 home), each with the user who plays it or none: the user of a
	/// match found is at home (pitches first), the rival the game server found is away and absent.
	/// The user joins (R_USER_JOIN) and gets both teams. The server
	/// relays: a play a client sends (N_MATCH_SWING, N_MATCH_DEFENDER_THROW, ...) goes to the others
	/// in the room as the matching E_MATCH_*, and a pitch starts for the room (E_MATCH_THROW) once
	/// the pitcher's and the runners' halves are in. It moves the match's status on: all users
	/// ready, the room is Ready (the clients load the match); all users playing, it sends the sides'
	/// player status (an absent side is Init, so the client hands that team to its AI and plays the
	/// match as the main client) and Start; all started, Intro. The main client's turn ends, score
	/// and end go to the others, and at the end the score goes into the user's versus records.
	/// </summary>
	public partial class GameServer
	{
		public const int VERSUS_WIN_POINT = 20;
		public const int VERSUS_LOSE_POINT = 10;
		public const byte VERSUS_WIN = 0, VERSUS_DRAW = 1, VERSUS_LOSE = 2;

		// Match.MatchStatus and Match.MatchPlayerStatus of the client.
		const byte MATCH_INTRO = 0, MATCH_READY = 2, MATCH_START = 3, MATCH_END = 13;
		const byte PLAYER_INIT = 0, PLAYER_PLAY = 4, PLAYER_VIEW = 5;

		// The plays that go to the room as they came (the E_ twin reads the same fields).
		static readonly PROTOCOL_TYPE_AX[] MATCH_RELAYS = {
			PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH, PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_CHANGE_TOBASE, PROTOCOL_TYPE_AX.N_MATCH_BUNT,
			PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_REACH, PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_TAG, PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_RUN_TO_BASE,
			PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_THROW, PROTOCOL_TYPE_AX.N_MATCH_EMOTICON, PROTOCOL_TYPE_AX.N_MATCH_LEAD, PROTOCOL_TYPE_AX.N_MATCH_SWING,
			PROTOCOL_TYPE_AX.N_MATCH_SWITCH_DEFFORM, PROTOCOL_TYPE_AX.N_MATCH_TAG, PROTOCOL_TYPE_AX.N_MATCH_THROWEND };

		// The pitcher's half of a pitch: the pitch (28 bytes) before its release, hold base and ball flag (3 bytes).
		const int PITCH_SIZE = 28;

		public class VersusMatch
		{
			public uint id;
			public int mode;
			public Ranker rival;
			public bool played;
			public int awayScore, homeScore;

			// The room: each side's user (null: absent), its link once joined, its last match and player status.
			public readonly Account[] users = new Account[2];
			public readonly Session[] sessions = new Session[2];
			public readonly byte[] matchStatus = new byte[2];
			public readonly byte[] playerStatus = new byte[2];
			public byte[] pitch, steal;			// the halves of the next pitch

			public Account user { get { return users[1]; } set { users[1] = value; } }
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
			m_MatchHandlers[(ushort)PROTOCOL_TYPE_AX.N_PLAYER_STATUS] = OnMatchPlayerStatus;
			m_MatchHandlers[(ushort)PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_PITCHER_COMPLETE] = (s, b, e) => OnMatchPitchHalf(s, b.Rest(), null, e);
			m_MatchHandlers[(ushort)PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_BATTER_COMPLETE] = (s, b, e) => OnMatchPitchHalf(s, null, b.Rest(), e);
			m_MatchHandlers[(ushort)PROTOCOL_TYPE_AX.N_MATCH_GAME_SCORE] = OnMatchScore;
			foreach (PROTOCOL_TYPE_AX n in MATCH_RELAYS)
			{
				PROTOCOL_TYPE_AX e = Enum.Parse<PROTOCOL_TYPE_AX>("E" + n.ToString().Substring(1));
				m_MatchHandlers[(ushort)n] = (s, b, enc) => SendRoom(RoomOf(s), s, e, b.Rest(), enc);
			}
			m_MatchListener = Listen("VERSUS_MATCH_PORT", m_MatchHandlers, () => m_MatchListener = null);
			Log.WriteLine("[GameServer] match 127.0.0.1:{0}", MatchPort);
		}

		/// <summary>
		/// The room a link has joined (null: none).
		/// </summary>
		VersusMatch RoomOf(Session session)
		{
			return m_VersusMatches.Values.FirstOrDefault(m => m.sessions.Contains(session));
		}

		/// <summary>
		/// Sends to the room's users but one (null: to all).
		/// </summary>
		static void SendRoom(VersusMatch m, Session except, PROTOCOL_TYPE_AX type, byte[] body, byte enc)
		{
			if (m == null)
				return;
			foreach (Session s in m.sessions)
				if (s != null && s != except)
					s.Send((ushort)type, body, enc);
		}

		/// <summary>
		/// True when every side with a user has joined and its last status (of the given list) is one of those asked.
		/// </summary>
		static bool AllAt(VersusMatch m, byte[] statuses, params byte[] asked)
		{
			for (int side = 0; side < 2; side++)
				if (m.users[side] != null && (m.sessions[side] == null || !asked.Contains(statuses[side])))
					return false;
			return true;
		}

		/// <summary>
		/// A user of the match found joins its side: the rival of the mode bats first (away) with the
		/// server's side, the user is at home with its cards; an unknown match answers 2.
		/// </summary>
		void OnMatchUserJoin(Session session, BodyReader body, byte enc)
		{
			uint matchID = body.UInt();
			body.StrA(); body.StrA(); body.Byte();	// player id, version, market

			VersusMatch m;
			int side = -1;
			if (m_VersusMatches.TryGetValue(matchID, out m) && !m.played)
				side = Enumerable.Range(0, 2).FirstOrDefault(i => m.users[i] != null && m.sessions[i] == null, -1);
			if (side < 0)
			{
				session.Send((ushort)PROTOCOL_TYPE_AX.A_USER_JOIN, new BodyWriter().Byte(2).ToArray(), enc);
				return;
			}
			m.sessions[side] = session;
			session.account = m.users[side];
			VersusRecord v = GetVersus(m.user, m.mode);

			BodyWriter w = new BodyWriter().Byte(0).Byte(side).Byte(MATCH_READY);
			w.Byte(m.mode).Byte(0).Byte(0).Int(0);		// play type, rule, not a friendly match, stadium
			w.Int(m.rival.userIndex).Str(m.rival.teamName).Int(m.rival.teamNo);
			w.Int(0).Int(0).Int(0).Int(0).Int(0).Byte(m.rival.nation).Byte(0);	// team deck, uniform
			w.Int(Ranking(m.mode, 0).IndexOf(m.rival) + 1).Int(m.rival.point).Int(0).Byte(PLAYER_INIT);
			w.Int(m.user.userKey).Str(m.user.teamName).Int(m.user.teamNo);
			w.Int(0).Int(0).Int(0).Int(0).Int(0).Byte(m.user.nation).Byte(0);
			w.Int(RankOf(m.user, m.mode, 0)).Int(v.point).Int(v.successive).Byte(PLAYER_INIT);
			WriteMatchPlayers(w, OpponentCards());
			WriteMatchPlayers(w, m.user.cards);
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
		/// A user's match status: the room's users all ready, the room is Ready; all acknowledged the
		/// start, Intro; the end puts the score into the records. Any other status (the main client's
		/// turn end, ...) goes to the others.
		/// </summary>
		void OnMatchStatus(Session session, BodyReader body, byte enc)
		{
			byte status = body.Byte();
			VersusMatch m = RoomOf(session);
			if (m == null || m.played)
				return;
			m.matchStatus[Array.IndexOf(m.sessions, session)] = status;
			switch (status)
			{
				case MATCH_READY:
					if (AllAt(m, m.matchStatus, MATCH_READY))
						SendRoom(m, null, PROTOCOL_TYPE_AX.E_MATCH_STATUS, new[] { MATCH_READY }, enc);
					break;
				case MATCH_START:
					if (AllAt(m, m.matchStatus, MATCH_START))
						SendRoom(m, null, PROTOCOL_TYPE_AX.E_MATCH_STATUS, new[] { MATCH_INTRO }, enc);
					break;
				case MATCH_END:
					m.played = true;
					RecordVersus(m);
					goto default;
				default:
					SendRoom(m, session, PROTOCOL_TYPE_AX.E_MATCH_STATUS, new[] { status }, enc);
					break;
			}
		}

		/// <summary>
		/// A user's player status: once all the room's users play (or watch), the sides' statuses go
		/// to the room (home first; an absent side Init) and the match starts.
		/// </summary>
		void OnMatchPlayerStatus(Session session, BodyReader body, byte enc)
		{
			byte status = body.Byte();
			VersusMatch m = RoomOf(session);
			if (m == null)
				return;
			m.playerStatus[Array.IndexOf(m.sessions, session)] = status;
			if (!AllAt(m, m.playerStatus, PLAYER_PLAY, PLAYER_VIEW))
				return;
			BodyWriter w = new BodyWriter();
			foreach (int side in new[] { 1, 0 })
				w.Int(m.users[side] != null ? m.users[side].userKey : m.rival.userIndex).Byte(m.sessions[side] != null ? m.playerStatus[side] : PLAYER_INIT);
			SendRoom(m, null, PROTOCOL_TYPE_AX.E_PLAYER_STATUS, w.ToArray(), enc);
			SendRoom(m, null, PROTOCOL_TYPE_AX.E_MATCH_STATUS, new[] { MATCH_START }, enc);
		}

		/// <summary>
		/// A half of the next pitch: the pitcher's is passed to the others (their runners answer with
		/// theirs); with both in, the pitch starts for the room.
		/// </summary>
		void OnMatchPitchHalf(Session session, byte[] pitch, byte[] steal, byte enc)
		{
			VersusMatch m = RoomOf(session);
			if (m == null)
				return;
			if (pitch != null)
			{
				m.pitch = pitch;
				SendRoom(m, session, PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW_PITCHER_COMPLETE, new byte[0], enc);
			}
			if (steal != null)
				m.steal = steal;
			if (m.pitch == null || m.steal == null)
				return;
			byte[] body = m.pitch.Take(PITCH_SIZE).Concat(m.steal).Concat(m.pitch.Skip(PITCH_SIZE)).ToArray();
			m.pitch = m.steal = null;
			SendRoom(m, null, PROTOCOL_TYPE_AX.E_MATCH_THROW, body, enc);
		}

		/// <summary>
		/// The score the main client counted: the match's score, passed to the others.
		/// </summary>
		void OnMatchScore(Session session, BodyReader body, byte enc)
		{
			VersusMatch m = RoomOf(session);
			if (m == null || m.played)
				return;
			m.awayScore = body.Byte();
			m.homeScore = body.Byte();
			SendRoom(m, session, PROTOCOL_TYPE_AX.E_MATCH_GAME_SCORE, new[] { (byte)m.awayScore, (byte)m.homeScore }, enc);
		}

		void RecordVersus(VersusMatch m)
		{
			VersusRecord v = GetVersus(m.user, m.mode);
			byte result = m.homeScore > m.awayScore ? VERSUS_WIN : m.homeScore == m.awayScore ? VERSUS_DRAW : VERSUS_LOSE;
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
			v.matches.Add(new[] { m.rival.userIndex, m.homeScore, m.awayScore, result, v.point, m.mode });	// the user's runs first
		}
	}
}
