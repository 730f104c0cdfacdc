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
	/// versus match found is at home (pitches first), the rival the game server found is away and
	/// absent; a friendly match has the inviter at home and the invited friend away, both present.
	/// Each user joins (R_USER_JOIN, named by its player id) and gets both teams. The server
	/// relays: a play a client sends (N_MATCH_SWING, N_MATCH_DEFENDER_THROW, ...) goes to the others
	/// in the room as the matching E_MATCH_*, and a pitch starts for the room (E_MATCH_THROW) once
	/// the pitcher's and the runners' halves are in. It moves the match's status on: all users
	/// ready, the room is Ready (the clients load the match); all users playing, it sends the sides'
	/// player status (an absent side is Init, so the client hands that team to its AI and plays the
	/// match as the main client) and Start; all started, Intro. It keeps the match's count from the
	/// plays: the runners each at-bat (a base reached, an out, a strike out, a walk pushing them on,
	/// the batter's result: a fly out, a home run), the outs and the runs. When every user's play is
	/// over, the next pitch comes (E_MATCH_PREPARE2THROW), or the at-bat ends: with runs, the new
	/// score (E_MATCH_GAME_SCORE), else the turn's end (E_MATCH_STATUS TurnEnd). The next at-bat's
	/// first pitch brings its runners to the room first (E_MATCH_RUNNER_INFO). At the end that
	/// score goes into the user's versus records.
	/// </summary>
	public partial class GameServer
	{
		public const int VERSUS_WIN_POINT = 20;
		public const int VERSUS_LOSE_POINT = 10;
		public const byte VERSUS_WIN = 0, VERSUS_DRAW = 1, VERSUS_LOSE = 2;

		// Match.MatchStatus, Match.MatchPlayerStatus, Match.HitResult and Match.GameSituationType of the client.
		const byte MATCH_INTRO = 0, MATCH_READY = 2, MATCH_START = 3, MATCH_INPLAY_END = 7, MATCH_TURN_END = 9, MATCH_END = 13;
		const byte PLAYER_INIT = 0, PLAYER_PLAY = 4, PLAYER_VIEW = 5;
		const byte HIT_BALLS = 4, HIT_STRIKEOUT = 5, HIT_BY_PITCH = 6;
		const byte SITUATION_2B = 2, SITUATION_HR = 4, SITUATION_SAC = 9, SITUATION_SO = 13, SITUATION_GO = 14, SITUATION_AO = 15, SITUATION_GDP = 16, SITUATION_TP = 17;
		// A friendly match's stadium (the first of StadiumTBL).
		public const int FRIENDLY_STADIUM = 200001;

		// The plays that go to the room as they came (the E_ twin reads the same fields).
		static readonly PROTOCOL_TYPE_AX[] MATCH_RELAYS = {
			PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH, PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_CHANGE_TOBASE, PROTOCOL_TYPE_AX.N_MATCH_BUNT,
			PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_REACH, PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_TAG, PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_RUN_TO_BASE,
			PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_THROW, PROTOCOL_TYPE_AX.N_MATCH_EMOTICON, PROTOCOL_TYPE_AX.N_MATCH_LEAD, PROTOCOL_TYPE_AX.N_MATCH_SWING,
			PROTOCOL_TYPE_AX.N_MATCH_SWITCH_DEFFORM, PROTOCOL_TYPE_AX.N_MATCH_TAG, PROTOCOL_TYPE_AX.N_MATCH_THROWEND };

		// The body of a message that carries nothing: one byte (the client drops a packet of its header alone).
		static readonly byte[] NO_BODY = { 0 };

		// The pitcher's half of a pitch: the pitch (28 bytes) before its release, hold base and ball flag (3 bytes).
		const int PITCH_SIZE = 28;

		public class VersusMatch
		{
			public uint id;
			public int mode;
			public bool friendly;			// a friend's invitation accepted: no versus records
			public Ranker rival;
			public bool played;
			public int awayScore, homeScore;

			// The count: the half inning, its outs, the bases taken and their runners' player ids; each at-bat's runners
			// (0 the batter, 1..3 those on first to third when it began), their ids and the base each stands on
			// (-1 out, 4 home), its runs; whether its runners have gone to the room (at its first pitch).
			public int inning = 1, outs, runs;
			public bool bottom, homerun, runnersSent;
			public readonly bool[] bases = new bool[4];
			public readonly int[] baseID = new int[4];
			public readonly int[] roleBase = { 0, -1, -1, -1 };
			public readonly int[] roleID = new int[4];

			public void NewAtBat()
			{
				roleBase[0] = 0;
				for (int b = 1; b <= 3; b++)
				{
					roleBase[b] = bases[b] ? b : -1;
					roleID[b] = baseID[b];
				}
				homerun = runnersSent = false;
				runs = 0;
			}

			// The room: each side's user (null: absent), its link once joined, its last match and player status.
			public readonly Account[] users = new Account[2];
			public readonly Session[] sessions = new Session[2];
			public readonly byte[] matchStatus = new byte[2];
			public readonly byte[] playerStatus = new byte[2];
			public byte[] pitch, steal;			// the halves of the next pitch

			public Account user { get { return users[1]; } set { users[1] = value; } }
		}

		#region Friendly match (지명 대전)

		// A_EXERCISE_INVITE_SEND / _JOIN / _CANCEL results the client tells apart.
		public const byte EXERCISE_OK = 0;
		public const byte EXERCISE_BUSY = 1;			// the friend (or the user) has an invitation waiting
		public const byte EXERCISE_NO_USER = 2;			// no such user, or the user's own
		public const byte EXERCISE_NOT_CONNECTED = 3;	// the friend is not connected
		public const byte EXERCISE_NOT_FOUND = 4;		// no such invitation (taken back), or its inviter gone

		class Invitation
		{
			public uint id;
			public Account from, to;
		}
		readonly List<Invitation> m_Invitations = new List<Invitation>();
		uint m_NextExercise = 1;

		partial void RegisterMatchHandlers()
		{
			On(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND, OnExerciseInvite);
			On(PROTOCOL_TYPE.R_EXERCISE_INVITE_SEND_CANCEL, (s, b, e) =>
				s.Send(PROTOCOL_TYPE.A_EXERCISE_INVITE_SEND_CANCEL, new BodyWriter().Byte(m_Invitations.RemoveAll(i => i.from == s.account) > 0 ? EXERCISE_OK : EXERCISE_NOT_FOUND), e));
			On(PROTOCOL_TYPE.R_EXERCISE_INVITE_JOIN, OnExerciseJoin);
			On(PROTOCOL_TYPE.N_EXERCISE_INVITE_DENY, OnExerciseDeny);
		}

		/// <summary>
		/// A friend asked to a match: refused when not connected, busy with another invitation, or no
		/// user; else the friend is told (E_EXERCISE_INVITE: the invitation, the inviter's team).
		/// </summary>
		void OnExerciseInvite(Session session, BodyReader body, byte enc)
		{
			Account me = session.account, friend = FindByKey(body.Int());
			Session to = SessionOf(friend);
			byte ret = friend == null || friend == me ? EXERCISE_NO_USER : to == null ? EXERCISE_NOT_CONNECTED
				: m_Invitations.Exists(i => i.from == me || i.to == me || i.from == friend || i.to == friend) ? EXERCISE_BUSY : EXERCISE_OK;
			session.Send(PROTOCOL_TYPE.A_EXERCISE_INVITE_SEND, new BodyWriter().Byte(ret), enc);
			if (ret != EXERCISE_OK)
				return;
			Invitation inv = new Invitation { id = m_NextExercise++, from = me, to = friend };
			m_Invitations.Add(inv);
			to.Send(PROTOCOL_TYPE.E_EXERCISE_INVITE, new BodyWriter().UInt(inv.id).Str(me.teamName).Int(me.teamNo), enc);
		}

		/// <summary>
		/// The invitation accepted: a friendly match (set to the friendly mode's one inning), the inviter at home and the friend
		/// away, each told its side and both teams (E_EXERCISE_INFO); it is played on the match server.
		/// </summary>
		void OnExerciseJoin(Session session, BodyReader body, byte enc)
		{
			Session from = TakeInvitation(session, body);
			session.Send(PROTOCOL_TYPE.A_EXERCISE_INVITE_JOIN, new BodyWriter().Byte(from != null ? EXERCISE_OK : EXERCISE_NOT_FOUND), enc);
			if (from == null)
				return;
			StartMatchServer();
			VersusMatch m = new VersusMatch { id = m_NextVersusMatch++, friendly = true };
			m.users[0] = session.account;
			m.users[1] = from.account;
			m_VersusMatches[m.id] = m;
			SendExerciseInfo(from, m, 1, enc);
			SendExerciseInfo(session, m, 0, enc);
		}

		void OnExerciseDeny(Session session, BodyReader body, byte enc)
		{
			Session from = TakeInvitation(session, body);
			if (from != null)
				from.Send(PROTOCOL_TYPE.E_EXERCISE_INVITE_DENY, new BodyWriter().Byte(EXERCISE_OK), enc);
		}

		// The invitation to the link's account that the body names, taken off the list: its inviter's link (null: none, or gone).
		Session TakeInvitation(Session session, BodyReader body)
		{
			uint id = body.UInt();
			Invitation inv = m_Invitations.Find(i => i.id == id && i.to == session.account);
			m_Invitations.Remove(inv);
			return inv == null ? null : SessionOf(inv.from);
		}

		/// <summary>
		/// The friendly match to a user of it: its side (0 away, 1 home), the match's setting (not open,
		/// played, normal rule, one inning, the stadium), then away and home: team, roster 1, no team
		/// deck, the starting pitcher and the uniform.
		/// </summary>
		void SendExerciseInfo(Session s, VersusMatch m, int side, byte enc)
		{
			BodyWriter w = new BodyWriter().Byte(side).Byte(0).Byte(0).Byte(0).Byte(1).Int(FRIENDLY_STADIUM);
			for (int i = 0; i < 2; i++)
			{
				Account a = m.users[i];
				Card pitcher = a.cards.Find(c => c.batNum == 0);
				w.Int(a.userKey).Byte(0).Int(a.teamNo).Byte(a.nation).Str(a.teamName).Byte(1);
				w.Int(0).Int(0).Int(0).Int(0).Byte(0);
				w.Int(pitcher != null ? pitcher.playerID : 0).Byte(pitcher != null ? pitcher.enchant : 0).Int(0);
				if (i == 0)
					w.Byte(0);
				for (int t = 0; t < 14; t++)
					w.Byte(0);
				w.Int(0);
			}
			s.Send(PROTOCOL_TYPE.E_EXERCISE_INFO, w, enc);
		}

		/// <summary>
		/// A friendly match the account is in and has not joined (its versus screen opened for it):
		/// the match server to join.
		/// </summary>
		void SendFriendlyMatching(Session session, byte enc)
		{
			VersusMatch m = m_VersusMatches.Values.FirstOrDefault(v => v.friendly && !v.played
				&& Enumerable.Range(0, 2).Any(i => v.users[i] == session.account && v.sessions[i] == null));
			if (m != null)
				session.Send(PROTOCOL_TYPE.E_VERSUS_MATCHING, new BodyWriter().Byte(0).UInt(m.id).StrA("127.0.0.1").UShort(MatchPort), enc);
		}

		/// <summary>
		/// The account's matches not yet under way (a user of it has not joined on the match server)
		/// are dropped, and the other user of each, who waits for it, is told (E_VERSUS_CANCEL, 0); the
		/// count dropped. So goes a user's search taken back, and its app closed (its last game server link).
		/// </summary>
		int DropWaitingMatches(Account a)
		{
			if (a == null)
				return 0;
			List<VersusMatch> dropped = m_VersusMatches.Values.Where(m => !m.played && m.users.Contains(a)
				&& Enumerable.Range(0, 2).Any(i => m.users[i] != null && m.sessions[i] == null)).ToList();
			foreach (VersusMatch m in dropped)
			{
				m_VersusMatches.Remove(m.id);
				Session other = SessionOf(m.users[m.users[0] == a ? 1 : 0]);
				if (other != null)
					other.Send(PROTOCOL_TYPE.E_VERSUS_CANCEL, new BodyWriter().Byte(0));
			}
			return dropped.Count;
		}

		#endregion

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
			m_MatchHandlers[(ushort)PROTOCOL_SYSTEM.NET_CHANGE_RESUME_CONNECTION_STATE] = OnResume;
			m_MatchHandlers[(ushort)PROTOCOL_TYPE_AX.N_MATCH_STATUS] = OnMatchStatus;
			m_MatchHandlers[(ushort)PROTOCOL_TYPE_AX.N_PLAYER_STATUS] = OnMatchPlayerStatus;
			m_MatchHandlers[(ushort)PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_PITCHER_COMPLETE] = (s, b, e) => OnMatchPitchHalf(s, b.Rest(), null, e);
			m_MatchHandlers[(ushort)PROTOCOL_TYPE_AX.N_MATCH_PREPARE2THROW_BATTER_COMPLETE] = (s, b, e) => OnMatchPitchHalf(s, null, b.Rest(), e);
			m_MatchHandlers[(ushort)PROTOCOL_TYPE_AX.N_MATCH_SITUATION] = (s, b, e) => CountPlay(RoomOf(s), PROTOCOL_TYPE_AX.N_MATCH_SITUATION, b.Rest());
			foreach (PROTOCOL_TYPE_AX n in MATCH_RELAYS)
			{
				PROTOCOL_TYPE_AX e = Enum.Parse<PROTOCOL_TYPE_AX>("E" + n.ToString().Substring(1));
				m_MatchHandlers[(ushort)n] = (s, b, enc) =>
				{
					byte[] play = b.Rest();
					VersusMatch room = RoomOf(s);
					CountPlay(room, n, play);
					SendRoom(room, s, e, play, enc);
				};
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
		/// A user of the match joins its side (the side of the account its player id names)
		/// and gets both sides: a user's team with its cards, the absent rival with the server's
		/// side; an unknown match answers 2.
		/// </summary>
		void OnMatchUserJoin(Session session, BodyReader body, byte enc)
		{
			uint matchID = body.UInt();
			string pid = body.StrA();
			body.StrA(); body.Byte();				// version, market

			VersusMatch m;
			int side = -1;
			if (m_VersusMatches.TryGetValue(matchID, out m) && !m.played)
				side = Array.FindIndex(m.users, a => a != null && a.pid == pid && m.sessions[Array.IndexOf(m.users, a)] == null);
			if (side < 0)
			{
				session.Send((ushort)PROTOCOL_TYPE_AX.A_USER_JOIN, new BodyWriter().Byte(2).ToArray(), enc);
				return;
			}
			m.sessions[side] = session;
			session.account = m.users[side];

			BodyWriter w = new BodyWriter().Byte(0).Byte(side).Byte(MATCH_READY);
			w.Byte(m.mode).Byte(0).Byte(m.friendly ? 1 : 0).Int(m.friendly ? FRIENDLY_STADIUM : 0);	// play type, rule, exercise, stadium
			WriteMatchSide(w, m, 0);
			WriteMatchSide(w, m, 1);
			WriteMatchPlayers(w, m.users[0] != null ? m.users[0].cards : OpponentCards());
			WriteMatchPlayers(w, m.users[1].cards);
			w.Byte(0).Byte(0);							// player changes
			w.Byte(0).Byte(0);							// synergies
			w.Byte(0).Byte(0).Byte(0).Byte(0);			// season records
			session.Send((ushort)PROTOCOL_TYPE_AX.A_USER_JOIN, w.ToArray(), enc);
		}

		/// <summary>
		/// A side of the join: its team, team deck and uniform, rank, point and winning streak in the
		/// versus mode (the absent rival's from the rankers).
		/// </summary>
		void WriteMatchSide(BodyWriter w, VersusMatch m, int side)
		{
			Account a = m.users[side];
			if (a == null)
				w.Int(m.rival.userIndex).Str(m.rival.teamName).Int(m.rival.teamNo);
			else
				w.Int(a.userKey).Str(a.teamName).Int(a.teamNo);
			w.Int(0).Int(0).Int(0).Int(0).Int(0).Byte(a == null ? m.rival.nation : a.nation).Byte(0);	// team deck, uniform, nation, starter
			if (a == null)
				w.Int(Ranking(m.mode, 0).IndexOf(m.rival) + 1).Int(m.rival.point).Int(0);
			else
				w.Int(RankOf(a, m.mode, 0)).Int(GetVersus(a, m.mode).point).Int(GetVersus(a, m.mode).successive);
			w.Byte(PLAYER_INIT);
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
				w.Int(c.uniqueID).Int(c.playerID).Byte(c.enchant).Int(0).Int(0).Byte(0).UShort(100).Byte(2);
				w.Byte(c.position).Byte(PitcherSlot(c, ref pitcher));
				w.Byte(c.position).Byte(BatterSlot(c));
				for (int i = 0; i < 14; i++)
					w.Byte(0);
				for (int i = 0; i < 6; i++)
					w.Int(0);
			}
		}

		/// <summary>
		/// A user's match status: the room's users all ready, the room is Ready; all acknowledged the
		/// start, Intro; every user's play over (its turn's end or, the at-bat going on, the play's
		/// end), the next pitch or the at-bat's end; the end puts the score into the records.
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
				case MATCH_INPLAY_END:
				case MATCH_TURN_END:
					if (!AllAt(m, m.matchStatus, MATCH_INPLAY_END, MATCH_TURN_END))
						break;
					bool turnEnd = m.matchStatus.Contains(MATCH_TURN_END);
					for (int side = 0; side < 2; side++)
						m.matchStatus[side] = MATCH_START;
					if (turnEnd)
						EndAtBat(m, enc);
					else
						SendRoom(m, null, PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW, NO_BODY, enc);
					break;
				case MATCH_END:
					m.played = true;
					if (!m.friendly)
						RecordVersus(m);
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
				if (!m.runnersSent)
					SendRunners(m, enc);
				m.pitch = pitch;
				SendRoom(m, session, PROTOCOL_TYPE_AX.E_MATCH_PREPARE2THROW_PITCHER_COMPLETE, NO_BODY, enc);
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
		/// A play of the count: a runner's base reached (home: a run, unless the half has its third
		/// out or the home team already won in its last half), a runner's out, the pitch's end (a
		/// strike out, a walk or hit by pitch pushing the runners on), the batter's result (a fly out
		/// and the others the fielders judged, a home run bringing all in).
		/// </summary>
		void CountPlay(VersusMatch m, PROTOCOL_TYPE_AX type, byte[] play)
		{
			if (m == null || m.played)
				return;
			switch (type)
			{
				case PROTOCOL_TYPE_AX.N_MATCH_ATTACKER_BASE_REACH:
					Reach(m, play[0], play[2]);
					break;
				case PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_REACH:
				case PROTOCOL_TYPE_AX.N_MATCH_DEFENDER_BASE_TAG:
					if (play[2] != 0)
						Out(m, play[0]);
					break;
				case PROTOCOL_TYPE_AX.N_MATCH_THROWEND:
					if (play[0] == HIT_STRIKEOUT)
						Out(m, 0);
					else if (play[0] == HIT_BALLS || play[0] == HIT_BY_PITCH)
						for (int mover = 0, b = 1; mover >= 0; b++)		// the batter to first, each runner forced to the next
						{
							int next = b < 4 ? Array.FindIndex(m.roleBase, 1, 3, x => x == b) : -1;
							Reach(m, mover, b);
							mover = next;
						}
					break;
				case PROTOCOL_TYPE_AX.N_MATCH_SITUATION:
					byte situation = play[1 + 4 + 2];		// count, then the batter's: player id, inning, half, situation
					m.roleID[0] = BitConverter.ToInt32(play, 1);
					if (situation == SITUATION_HR)
						m.homerun = true;
					else if (situation == SITUATION_2B && m.roleBase[0] == 0)		// a ground rule double: no base reached, each runner two bases on
						for (int role = 3; role >= 0; role--)
							Reach(m, role, role + 2);
					else if (new[] { SITUATION_SO, SITUATION_GO, SITUATION_AO, SITUATION_SAC, SITUATION_GDP, SITUATION_TP }.Contains(situation))
						Out(m, 0);
					break;
			}
		}

		static void Reach(VersusMatch m, int role, int b)
		{
			if (role > 3 || m.roleBase[role] < 0 || m.roleBase[role] == 4)
				return;
			if (b < 4)
				m.roleBase[role] = b;
			else if (m.outs < 3 && !(m.inning >= 9 && m.bottom && m.homeScore > m.awayScore))
				Run(m, role);
			else
				m.roleBase[role] = 4;
		}

		static void Run(VersusMatch m, int role)
		{
			m.roleBase[role] = 4;
			m.runs++;
			if (m.bottom) m.homeScore++;
			else m.awayScore++;
		}

		static void Out(VersusMatch m, int role)
		{
			if (role > 3 || m.roleBase[role] < 0 || m.roleBase[role] == 4)
				return;
			m.roleBase[role] = -1;
			m.outs++;
		}

		/// <summary>
		/// The at-bat is over: a home run brings every runner in, those left stand on their bases
		/// (none after the third out: the other half, or the next inning, begins). With runs the new
		/// score goes to the room, else the turn's end.
		/// </summary>
		void EndAtBat(VersusMatch m, byte enc)
		{
			for (int role = 0; role < 4; role++)
				if (m.homerun && m.roleBase[role] >= 0 && m.roleBase[role] < 4)
					Run(m, role);
			for (int b = 1; b <= 3; b++)
			{
				m.bases[b] = m.outs < 3 && m.roleBase.Contains(b);
				m.baseID[b] = m.bases[b] ? m.roleID[Array.IndexOf(m.roleBase, b)] : 0;
			}
			if (m.outs >= 3)
			{
				m.outs = 0;
				if (m.bottom) m.inning++;
				m.bottom = !m.bottom;
			}
			int runs = m.runs;
			Log.WriteLine("[GameServer] at-bat: runs {0} score {1}:{2} bases {3}", runs, m.awayScore, m.homeScore, string.Concat(m.bases.Skip(1).Select(b => b ? 1 : 0)));
			m.NewAtBat();
			if (runs > 0)
				SendRoom(m, null, PROTOCOL_TYPE_AX.E_MATCH_GAME_SCORE, new[] { (byte)m.awayScore, (byte)m.homeScore }, enc);
			else
				SendRoom(m, null, PROTOCOL_TYPE_AX.E_MATCH_STATUS, new[] { MATCH_TURN_END }, enc);
		}

		/// <summary>
		/// An at-bat's first pitch: its runners as the server has them go to the room first (E_MATCH_RUNNER_INFO: the
		/// runners' player ids on first to third, the inning and half), so that each device bats and pitches with them.
		/// </summary>
		static void SendRunners(VersusMatch m, byte enc)
		{
			m.runnersSent = true;
			BodyWriter w = new BodyWriter().Int(m.baseID[1]).Int(m.baseID[2]).Int(m.baseID[3]).Byte(m.inning).Byte(m.bottom ? 1 : 0);
			SendRoom(m, null, PROTOCOL_TYPE_AX.E_MATCH_RUNNER_INFO, w.ToArray(), enc);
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
