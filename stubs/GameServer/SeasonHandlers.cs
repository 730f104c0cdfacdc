// Stand-in for the game server: the season mode's answers (season list, start, standings, rounds, match start/end, rewards, all-star break, post-season, end) and the season's home run derby, kept per account.
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameServer
	{
		// SeasonSeries values of the client
		const byte SERIES_PENNANTRACE = 1;
		const byte SERIES_PENNANTRESULT = 2;
		const byte SERIES_POSTSEASON_C = 4, SERIES_POSTSEASON_S = 7;
		const byte SERIES_SERIESRESULT = 8;
		const int POSTSEASON_CASE = 1;		// the bracket of SeasonPostSeasonTBL the seasons play

		// PlayerPosition values of the client, and "none" for a lineup slot
		const byte POS_SP = 10, POS_RP = 11, POS_CP = 12;
		const byte POS_NONE = 255;

		const int DERBY_ROUNDS = 3;

		static readonly int PITCHER_RECORDS = (int)PitcherRecord.Type.RecordMax;

		class SeasonTeam
		{
			public int teamID;
			public int game, win, lose, draw;
			public int streak;		// >0 wins in a row, <0 losses in a row
		}

		class SeasonMatch
		{
			public int round;		// 1-based
			public int awayID, homeID;
			public int awayScore, homeScore;
			public int awayPitcher, homePitcher;	// the decided game's pitchers as the client reports them
			public bool isEnd;
		}

		/// <summary>
		/// One pairing of a post-season series: its two teams (by seed, or the winners of two
		/// pairings of the series before), its games and, once a team has won most of them, its winner.
		/// </summary>
		class PostBracket
		{
			public byte series;
			public int matchNo;
			public int firstFrom, secondFrom;		// pairings of the series before (0: seeded)
			public int firstID, secondID, winnerID;
			public List<SeasonMatch> games = new List<SeasonMatch>();
		}

		class DerbyRanker
		{
			public int number;		// 1-based bracket number
			public int uniqueID;	// the user's card, or the player ID for AI rankers
			public int teamID;
			public int playerID;
			public int enchant;
			public bool isUser;
		}

		class DerbyState
		{
			public List<DerbyRanker> rankers = new List<DerbyRanker>();
			public int round = 1;	// current round, 1-based; DERBY_ROUNDS+1 once ended
			public int userHR;
			public List<int[]> results = new List<int[]>();	// round, home no, away no, home HR, away HR
			public bool isEnding { get { return DERBY_ROUNDS < round; } }
		}

		class SeasonState
		{
			public int level;
			public int year;
			public int teamID;		// the season team the user plays as
			public byte series = SERIES_PENNANTRACE;
			public int roundIndex;	// rounds played
			public int maxRound;
			public byte matchState;	// 0 waiting, 1 playing
			public int hrDerbyIndex;
			public int allStarIndex;	// all-star breaks played or skipped
			public int allStarSquad;	// the user's all-star squad while its game is playing
			public bool usedTicket;		// the game playing took a quick ticket
			public Dictionary<long, int> gameRecords = new Dictionary<long, int>();		// the playing game's records (RecordKey) as its turns tell them
			public Dictionary<long, int> seasonRecords = new Dictionary<long, int>();	// the pennant race's records of the players
			public List<int[]> missionClears = new List<int[]>();	// season missions cleared: mission, card
			public int missionID, missionLevel, missionGoal, missionCombo;	// the match mission of the user's next game
			public int actionPoint;
			public int prevRank;
			public Dictionary<int, SeasonTeam> teams = new Dictionary<int, SeasonTeam>();
			public List<SeasonMatch> matches = new List<SeasonMatch>();
			public Dictionary<int, int[]> batterRecords = new Dictionary<int, int[]>();	// AI player ID -> records
			public Dictionary<int, int[]> pitcherRecords = new Dictionary<int, int[]>();
			public Dictionary<int, int> cardExp = new Dictionary<int, int>();
			public DerbyState derby;
			public List<PostBracket> brackets;	// the post-season, once the pennant race is over
			public int seriesRank;				// as the client reads it (a SeasonSeries): the series lost in, SeriesResult for the champion, 0 not in it
			public bool isPostSeasonPaid;
			public int derbyUserHome, derbyUserAway, derbyUserHomeHR, derbyUserAwayHR;
		}

		class SeasonAccount
		{
			public SeasonState season;
			public int openLevel = 1;	// highest level the account may start
			public int lastWonLevel;	// level newly opened by the last season (announced once)
		}

		readonly Dictionary<Account, SeasonAccount> m_Seasons = new Dictionary<Account, SeasonAccount>();

		partial void RegisterSeasonHandlers()
		{
			On(PROTOCOL_TYPE.R_SEASON_INFO, OnSeasonInfo);
			On(PROTOCOL_TYPE.R_SEASON_LIST, OnSeasonList);
			On(PROTOCOL_TYPE.R_SEASON_START, OnSeasonStart);
			On(PROTOCOL_TYPE.R_SEASON_RECORD_I, OnSeasonRecordI);
			On(PROTOCOL_TYPE.R_SEASON_RECORD_AI, OnSeasonRecordAI);
			On(PROTOCOL_TYPE.R_SEASON_ROUND, OnSeasonRound);
			On(PROTOCOL_TYPE.R_SEASON_MISSION_LIST, OnSeasonMissionList);
			On(PROTOCOL_TYPE.R_SEASON_MATCHSTART, OnSeasonMatchStart);
			On(PROTOCOL_TYPE.R_SEASON_MATCHEND, OnSeasonMatchEnd);
			On(PROTOCOL_TYPE.N_SEASON_MATCHEND, OnSeasonAIRecords);
			On(PROTOCOL_TYPE.R_SEASON_BREAKTIME, OnSeasonBreakTime);
			On(PROTOCOL_TYPE.R_SEASON_REWARD, OnSeasonReward);
			On(PROTOCOL_TYPE.R_SEASON_POSTSEASON_INFO, OnPostSeasonInfo);
			On(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHSTART, OnPostSeasonMatchStart);
			On(PROTOCOL_TYPE.R_SEASON_POSTSEASON_MATCHEND, OnPostSeasonMatchEnd);
			On(PROTOCOL_TYPE.R_SEASON_POSTSEASON_REWARD, OnPostSeasonReward);
			On(PROTOCOL_TYPE.N_SEASON_ALLSTAR_SKIP, (s, b, e) => { SeasonState st = CurrentSeason(s); if (st != null) st.allStarIndex++; });
			On(PROTOCOL_TYPE.R_SEASON_ALLSTAR_START, OnAllStarStart);
			On(PROTOCOL_TYPE.R_SEASON_ALLSTAR_END, OnAllStarEnd);
			On(PROTOCOL_TYPE.R_SEASON_END, OnSeasonEnd);
			On(PROTOCOL_TYPE.R_SEASON_EXIT, OnSeasonExit);
			On(PROTOCOL_TYPE.N_SEASON_INGAME_TURNEND, OnSeasonTurnEnd);
			On(PROTOCOL_TYPE.R_SEASON_INGAME_INNING_CHANGE, OnSeasonInningChange);
			On(PROTOCOL_TYPE.R_SEASON_INGAME_PLAYER_CHANGE, OnSeasonPlayerChange);
			// Nothing to load: the stand-in keeps no snapshot of a match in play (counts, runners, lineups
			// and records, as the resume reads it); a match left playing is played again from its start
			// (see OnSeasonInfo).
			On(PROTOCOL_TYPE.R_SEASON_ONGAME_LOAD, (s, b, e) => s.Send(PROTOCOL_TYPE.A_SEASON_ONGAME_LOAD, new BodyWriter().Byte(1), e));
			On(PROTOCOL_TYPE.N_SEASON_PLAYTYPE, (s, b, e) => { });
			On(PROTOCOL_TYPE.N_SEASON_UPDATE_HOLD_CONDITION, (s, b, e) => { });
			On(PROTOCOL_TYPE.R_SEASON_HRDERBY_INFO, OnDerbyInfo);
			On(PROTOCOL_TYPE.R_SEASON_HRDERBY_START, OnDerbyStart);
			On(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHSTART, OnDerbyMatchStart);
			On(PROTOCOL_TYPE.R_SEASON_HRDERBY_MATCHEND, OnDerbyMatchEnd);
			On(PROTOCOL_TYPE.R_SEASON_HRDERBY_END, OnDerbyEnd);
			On(PROTOCOL_TYPE.N_SEASON_HRDERBY_THROW, (s, b, e) => { });
			On(PROTOCOL_TYPE.N_SEASON_HRDERBY_HITRESULT, (s, b, e) => { });
		}

		SeasonAccount GetSeasonAccount(Account a)
		{
			return StateOf(m_Seasons, a);
		}

		#region Tables (the client's own season tables)

		static List<string[]> ReadTable(string file)
		{
			List<string[]> rows = new List<string[]>();
			TableReader tr = new TableReader();
			if (!tr.Open("TBL", file, false))
				return rows;
			string[] cols;
			while (tr.ReadLine(out cols))
				rows.Add(cols);
			tr.Close();
			return rows;
		}

		static string[] FindRow(string file, int key)
		{
			foreach (string[] row in ReadTable(file))
			{
				if (int.Parse(row[0]) == key)
					return row;
			}
			return null;
		}

		/// <summary>
		/// Level, year and teams of SeasonSpecTBL.
		/// </summary>
		static List<int> GetSpecTeams(int level, out int year)
		{
			year = 0;
			List<int> teams = new List<int>();
			string[] row = FindRow("SeasonSpecTBL", level);
			if (row == null)
				return teams;
			year = int.Parse(row[1]);
			for (int i = 2; i < row.Length; i++)
			{
				int t = int.Parse(row[i]);
				if (0 < t) teams.Add(t);
			}
			return teams;
		}

		static float GetRewardRate(int level)
		{
			string[] row = FindRow("SeasonSettingDifficultTBL", level);
			return row != null ? float.Parse(row[8], System.Globalization.CultureInfo.InvariantCulture) : 1.0f;
		}

		static int GetRankReward(int rank)
		{
			string[] row = FindRow("SeasonPennantRaceRewardTBL", rank);
			return row != null ? int.Parse(row[1]) : 0;
		}

		#endregion

		#region Standings

		static int Ranking(SeasonState s, int teamID)
		{
			List<SeasonTeam> list = SortedTeams(s);
			for (int i = 0; i < list.Count; i++)
				if (list[i].teamID == teamID) return i + 1;
			return 0;
		}

		/// <summary>
		/// Teams by winning rate (draws left out), then wins.
		/// </summary>
		static List<SeasonTeam> SortedTeams(SeasonState s)
		{
			List<SeasonTeam> list = new List<SeasonTeam>(s.teams.Values);
			list.Sort((x, y) =>
			{
				double rx = (x.win + x.lose) == 0 ? 0 : (double)x.win / (x.win + x.lose);
				double ry = (y.win + y.lose) == 0 ? 0 : (double)y.win / (y.win + y.lose);
				int c = ry.CompareTo(rx);
				return c != 0 ? c : y.win.CompareTo(x.win);
			});
			return list;
		}

		/// <summary>
		/// A finished game goes into both teams' records (and streaks) once.
		/// </summary>
		static void ApplyResult(SeasonState s, int round, int homeID, int awayID, int homeScore, int awayScore, int homePitcher, int awayPitcher)
		{
			SeasonMatch m = s.matches.Find(x => x.round == round && x.homeID == homeID && x.awayID == awayID);
			if (m == null || m.isEnd)
				return;
			m.isEnd = true;
			m.homeScore = homeScore;
			m.awayScore = awayScore;
			m.homePitcher = homePitcher;
			m.awayPitcher = awayPitcher;

			SeasonTeam home, away;
			if (!s.teams.TryGetValue(homeID, out home) || !s.teams.TryGetValue(awayID, out away))
				return;
			home.game++;
			away.game++;
			if (homeScore == awayScore)
			{
				home.draw++; away.draw++;
				home.streak = away.streak = 0;
			}
			else
			{
				SeasonTeam winner = homeScore > awayScore ? home : away;
				SeasonTeam loser = homeScore > awayScore ? away : home;
				winner.win++; loser.lose++;
				winner.streak = Math.Max(0, winner.streak) + 1;
				loser.streak = Math.Min(0, loser.streak) - 1;
			}
		}

		/// <summary>
		/// The round's results as the client reports them (season team IDs, home first); then the
		/// season moves to the next round, and past the last one to the pennant-race result.
		/// </summary>
		void ReadRoundResults(SeasonState s, BodyReader body)
		{
			int round = s.roundIndex + 1;
			int count = body.Byte();
			for (int i = 0; i < count; i++)
			{
				int homeID = body.Int();
				int awayID = body.Int();
				int homeScore = body.UShort();
				int awayScore = body.UShort();
				int homePitcher = body.Int();
				int awayPitcher = body.Int();
				ApplyResult(s, round, homeID, awayID, homeScore, awayScore, homePitcher, awayPitcher);
			}

			s.roundIndex++;
			s.matchState = 0;
			if (s.maxRound <= s.roundIndex)
				s.series = SERIES_PENNANTRESULT;
		}

		#endregion

		#region Season

		void OnSeasonInfo(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			SeasonState s = (a != null) ? GetSeasonAccount(a).season : null;
			if (s == null)
			{
				session.Send(PROTOCOL_TYPE.A_SEASON_INFO, new BodyWriter().Byte(1), enc);
				return;
			}

			// A match left playing (the app was closed) is played again from its start.
			s.matchState = 0;

			// a season that only waits for its end is told as the last series (the client then ends it)
			BodyWriter w = new BodyWriter().Byte(0);
			w.Int(s.teamID).UShort(s.year).Byte(s.series == SERIES_SERIESRESULT ? SERIES_POSTSEASON_S : s.series).Byte(s.level).Byte(s.roundIndex).Byte(s.matchState);
			w.Byte(s.hrDerbyIndex).Byte(s.allStarIndex);
			w.Byte(s.prevRank).Byte(s.seriesRank).Byte(IsSeeded(s) ? 1 : 0);	// last result: rank, series rank, post season
			w.Int(s.missionID).Byte(s.missionLevel).Int(0).Int(s.missionGoal).Int(0).Byte(s.missionCombo);	// match mission
			w.Int(s.actionPoint);
			w.Byte(s.teams.Count);
			// as the client reads a team (TeamRankInfo.ApplyTeamRecord): wins, losses, draws, the streak
			// (+wins, -losses in a row), then the other record that it keeps and never shows (none here)
			foreach (SeasonTeam t in s.teams.Values)
				w.Int(t.teamID).Byte(t.win).Byte(t.lose).Byte(t.draw).Short(t.streak).Byte(0).Byte(0).Byte(0);
			w.Byte(0);										// player conditions
			session.Send(PROTOCOL_TYPE.A_SEASON_INFO, w, enc);
		}

		/// <summary>
		/// One line a level of SeasonSpecTBL: open when the account has won its way up to it.
		/// </summary>
		void OnSeasonList(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			SeasonAccount sa = (a != null) ? GetSeasonAccount(a) : new SeasonAccount();
			List<string[]> rows = ReadTable("SeasonSpecTBL");
			BodyWriter w = new BodyWriter().Byte(rows.Count);
			foreach (string[] row in rows)
			{
				int level = int.Parse(row[0]);
				bool isOpen = level <= sa.openLevel;
				// the client locks a level while the seasons won (here: levels opened past the first)
				// are fewer than the level's terms (SeasonSettingDifficultTBL), one a level
				w.Byte(level).Byte(isOpen ? 1 : 0).Int(int.Parse(row[1])).Int(sa.openLevel - 1).Byte(level == sa.lastWonLevel ? 1 : 0);
			}
			sa.lastWonLevel = 0;
			session.Send(PROTOCOL_TYPE.A_SEASON_LIST, w, enc);
		}

		/// <summary>
		/// A new season of the chosen level: refused (1) for a level that is locked or unknown, or
		/// while a season is still going. The user plays as the season team of its own team number
		/// when the level has it, else as the level's first team.
		/// </summary>
		void OnSeasonStart(Session session, BodyReader body, byte enc)
		{
			int year = body.UShort();
			int level = body.Byte();

			Account a = session.account;
			SeasonAccount sa = (a != null) ? GetSeasonAccount(a) : null;
			int specYear;
			List<int> teams = GetSpecTeams(level, out specYear);
			if (sa == null || sa.season != null || level <= 0 || sa.openLevel < level || teams.Count == 0)
			{
				session.Send(PROTOCOL_TYPE.A_SEASON_START, new BodyWriter().Byte(1), enc);
				return;
			}

			SeasonState s = new SeasonState();
			s.level = level;
			s.year = (year > 0) ? year : specYear;
			s.teamID = teams.Contains(a.teamNo) ? a.teamNo : teams[0];
			foreach (int t in teams)
				s.teams[t] = new SeasonTeam { teamID = t };
			foreach (string[] row in ReadTable("SeasonScheduleTBL"))
			{
				if (int.Parse(row[0]) != level) continue;
				int round = int.Parse(row[1]);
				s.matches.Add(new SeasonMatch { round = round, awayID = int.Parse(row[2]), homeID = int.Parse(row[3]) });
				s.maxRound = Math.Max(s.maxRound, round);
			}
			NextMatchMission(s);
			sa.season = s;

			BodyWriter w = new BodyWriter().Byte(0);
			w.Int(s.teamID).UShort(s.year).Byte(s.level);
			w.Int(s.missionID).Byte(s.missionLevel).Int(s.missionGoal).Int(0);	// match mission (the team's)
			for (int i = 0; i < 18; i++) w.Int(0);			// team batting totals
			for (int i = 0; i < 18; i++) w.Int(0);			// team pitching totals
			w.Int(0).Int(0).Int(0);							// win, lose, draw
			session.Send(PROTOCOL_TYPE.A_SEASON_START, w, enc);
		}

		void OnSeasonRecordI(Session session, BodyReader body, byte enc)
		{
			SeasonState s = CurrentSeason(session);
			SeasonTeam team = null;
			if (s != null) s.teams.TryGetValue(s.teamID, out team);

			BodyWriter w = new BodyWriter();
			w.Byte(0).Byte(0).Byte(0);						// streak, batter and pitcher records of the cards
			for (int i = 0; i < PITCHER_RECORDS * 4; i++) w.Int(0);	// this and the other seasons' team totals
			w.Int(team != null ? team.win : 0).Int(team != null ? team.lose : 0).Int(team != null ? team.draw : 0);
			session.Send(PROTOCOL_TYPE.A_SEASON_RECORD_I, w, enc);
		}

		/// <summary>
		/// The AI players' season records, summed from the rounds the client reported.
		/// </summary>
		void OnSeasonRecordAI(Session session, BodyReader body, byte enc)
		{
			SeasonState s = CurrentSeason(session);
			BodyWriter w = new BodyWriter().Byte(1);
			WriteRecords(w, s != null ? s.batterRecords : null);
			WriteRecords(w, s != null ? s.pitcherRecords : null);
			session.Send(PROTOCOL_TYPE.A_SEASON_RECORD_AI, w, enc);
		}

		static void WriteRecords(BodyWriter w, Dictionary<int, int[]> records)
		{
			w.UShort(records != null ? records.Count : 0);
			if (records == null) return;
			foreach (KeyValuePair<int, int[]> pair in records)
			{
				w.Int(pair.Key);
				for (int i = 0; i < PITCHER_RECORDS; i++)
					w.Short(Math.Min(short.MaxValue, pair.Value[i]));
			}
		}

		void OnSeasonAIRecords(Session session, BodyReader body, byte enc)
		{
			SeasonState s = CurrentSeason(session);
			for (int kind = 0; kind < 2; kind++)
			{
				int count = body.Byte();
				for (int i = 0; i < count; i++)
				{
					int playerID = body.Int();
					int[] add = new int[PITCHER_RECORDS];
					for (int t = 0; t < PITCHER_RECORDS; t++) add[t] = body.UShort();
					if (s == null) continue;
					Dictionary<int, int[]> dic = (kind == 0) ? s.batterRecords : s.pitcherRecords;
					int[] rec;
					if (!dic.TryGetValue(playerID, out rec))
						dic[playerID] = rec = new int[PITCHER_RECORDS];
					for (int t = 0; t < PITCHER_RECORDS; t++) rec[t] += add[t];
				}
			}
		}

		/// <summary>
		/// Results of the finished rounds, away team first as the client reads them (MatchInfo.Result, then ResultEx: the pitchers).
		/// </summary>
		void OnSeasonRound(Session session, BodyReader body, byte enc)
		{
			SeasonState s = CurrentSeason(session);
			List<SeasonMatch> ended = (s != null) ? s.matches.FindAll(m => m.isEnd) : new List<SeasonMatch>();
			BodyWriter w = new BodyWriter().Byte(1).UShort(ended.Count);
			foreach (SeasonMatch m in ended)
				w.Byte(m.round).Int(m.awayID).Int(m.homeID).Short(m.awayScore).Short(m.homeScore).Int(m.awayPitcher).Int(m.homePitcher);
			session.Send(PROTOCOL_TYPE.A_SEASON_ROUND, w, enc);
		}

		SeasonState CurrentSeason(Session session)
		{
			return session.account != null ? GetSeasonAccount(session.account).season : null;
		}

		/// <summary>
		/// Starts the user's match of this round: both lineups go back (the user's from its cards,
		/// an AI team's from SeasonTeamLineupTBL). Refused (3) when the round has no such match.
		/// </summary>
		void OnSeasonMatchStart(Session session, BodyReader body, byte enc)
		{
			StartMatch(session, body, enc, PROTOCOL_TYPE.A_SEASON_MATCHSTART,
				(s, homeID, awayID) => s.series == SERIES_PENNANTRACE && null != s.matches.Find(m => m.round == s.roundIndex + 1 && m.homeID == homeID && m.awayID == awayID && !m.isEnd));
		}

		/// <summary>
		/// The user's game of this round of the post-season series (same answer as the pennant race's).
		/// </summary>
		void OnPostSeasonMatchStart(Session session, BodyReader body, byte enc)
		{
			StartMatch(session, body, enc, PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCHSTART,
				(s, homeID, awayID) => null != FindPostGame(s, homeID, awayID));
		}

		void StartMatch(Session session, BodyReader body, byte enc, PROTOCOL_TYPE answer, Func<SeasonState, int, int, bool> isPending)
		{
			body.Byte();			// roster
			body.Byte();			// play type
			body.Byte();			// play style
			body.Byte();			// pass inning
			int itemUID = body.Int();
			int homeID = body.Int();
			int awayID = body.Int();

			Account a = session.account;
			SeasonState s = CurrentSeason(session);
			if (s == null || !isPending(s, homeID, awayID))
			{
				session.Send(answer, new BodyWriter().Byte(3), enc);
				return;
			}

			// a quick ticket is used up
			int usedUID = 0;
			Item ticket = a.items.Find(i => i.uniqueID == itemUID);
			if (ticket != null && 0 < ticket.count)
			{
				ticket.count--;
				usedUID = itemUID;
			}
			s.matchState = 1;
			s.usedTicket = 0 < usedUID;
			s.gameRecords.Clear();

			BodyWriter w = new BodyWriter().Byte(0).Int(usedUID).Byte(0);
			w.Byte(0).Byte(0);		// starters (away, home)
			WriteLineup(w, a, s, awayID);
			WriteLineup(w, a, s, homeID);
			w.Byte(0).Byte(0);		// added stats
			w.Byte(0).Byte(0);		// synergies
			w.Int(0).Int(0);		// uniforms
			session.Send(answer, w, enc);
		}

		static void WritePlayer(BodyWriter w, int uniqueID, int playerID, int enchant, int condition, int pitcherPos, int pitcherIdx, int batterPos, int batterIdx)
		{
			w.Int(uniqueID).Int(playerID).Byte(enchant).Int(0).Int(0).Byte(0).UShort(100).Byte(condition);
			for (int i = 0; i < 6; i++) w.Int(0);
			w.Byte(pitcherPos).Byte(pitcherIdx).Byte(batterPos).Byte(batterIdx);
		}

		void WriteLineup(BodyWriter w, Account a, SeasonState s, int teamID)
		{
			if (teamID == s.teamID)
			{
				w.Byte(a.cards.Count);
				int pitcherIdx = 0;
				foreach (Card c in a.cards)
				{
					bool isPitcher = POS_SP <= c.position && c.position <= POS_CP;
					if (isPitcher)
						WritePlayer(w, c.uniqueID, c.playerID, c.enchant, 2, c.position, pitcherIdx++, POS_NONE, POS_NONE);
					else
						WritePlayer(w, c.uniqueID, c.playerID, c.enchant, 2, POS_NONE, POS_NONE, c.position, 0 < c.batNum ? c.batNum - 1 : POS_NONE);
				}
				return;
			}

			// AI team: uniqueID 0 (the client uses the player ID), the level's enchant
			string[] row = null;
			foreach (string[] r in ReadTable("SeasonTeamLineupTBL"))
				if (int.Parse(r[0]) == teamID) { row = r; break; }
			List<int[]> players = new List<int[]>();
			if (row != null)
			{
				string[] bat = row[2].Split(';'), pos = row[3].Split(';'), sp = row[5].Split(';'), rp = row[6].Split(';');
				for (int i = 0; i < bat.Length; i++)
					if (bat[i].Length > 0) players.Add(new[] { int.Parse(bat[i]), POS_NONE, POS_NONE, int.Parse(pos[i]), i });
				for (int i = 0; i < sp.Length; i++)
					if (sp[i].Length > 0) players.Add(new[] { int.Parse(sp[i]), POS_SP, i, POS_NONE, POS_NONE });
				// relievers RP_1..RP_5 (0: an empty slot), the closer in the last slot
				for (int i = 0; i < rp.Length; i++)
					if (rp[i].Length > 0 && rp[i] != "0") players.Add(new[] { int.Parse(rp[i]), i == rp.Length - 1 ? POS_CP : POS_RP, 5 + i, POS_NONE, POS_NONE });
			}
			w.Byte(players.Count);
			foreach (int[] p in players)
				WritePlayer(w, 0, p[0], s.level, 2, p[1], p[2], p[3], p[4]);
		}

		/// <summary>
		/// The user's round is over: its results go into the standings, the user is paid for the
		/// game (more for a win, times the level's reward rate) and its lineup gains experience.
		/// </summary>
		void OnSeasonMatchEnd(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			SeasonState s = CurrentSeason(session);
			if (s == null || s.matchState != 1)
			{
				session.Send(PROTOCOL_TYPE.A_SEASON_MATCHEND, new BodyWriter().Byte(1), enc);
				return;
			}

			int round = s.roundIndex + 1;
			ReadRoundResults(s, body);
			body.Int();				// MVP

			SeasonMatch mine = s.matches.Find(m => m.round == round && (m.homeID == s.teamID || m.awayID == s.teamID));
			int teamResult = TeamResult(s, mine);
			int reward = PayMatch(a, s, teamResult);
			int[] pick = DrawPickItem(a, s, teamResult);
			PlayMatchMission(a, s, mine);

			BodyWriter w = new BodyWriter().Byte(0);
			w.Byte(teamResult).Byte(s.roundIndex).Byte(s.series).Byte(Ranking(s, s.teamID)).Byte(0).Byte(IsSeeded(s) ? 1 : 0);
			w.Int(0).Int(0).Int(reward).Int(0).Int(0).Int(0).Int(teamResult == 0 ? 20 : 10);
			w.Long(a.point).Int(s.actionPoint).Byte(s.missionCombo);
			WriteCardExp(w, a, s, teamResult);
			List<int[]> cleared = ClearSeasonMissions(a, s);
			w.Byte(cleared.Count);
			foreach (int[] c in cleared)
				w.Int(c[0]).Int(c[1]).Int(c[2]).Byte(c[3]).Byte(0);
			WritePickItem(w, pick);
			w.Int(s.missionID).Byte(s.missionLevel).Int(0).Int(s.missionGoal).Int(0);	// the next match mission
			w.Double(180.0).Double(180.0 * s.roundIndex);
			w.Byte(0);								// used items
			session.Send(PROTOCOL_TYPE.A_SEASON_MATCHEND, w, enc);
		}

		/// <summary>
		/// 0 win, 1 lose, 2 draw (or no game) of the user's team in the game.
		/// </summary>
		static int TeamResult(SeasonState s, SeasonMatch mine)
		{
			if (mine == null || mine.homeScore == mine.awayScore)
				return 2;
			bool homeWin = mine.homeScore > mine.awayScore;
			return ((mine.homeID == s.teamID) == homeWin) ? 0 : 1;
		}

		/// <summary>
		/// The user is paid for a game (more for a win, times the level's reward rate) and gains activity points.
		/// </summary>
		static int PayMatch(Account a, SeasonState s, int teamResult)
		{
			int reward = (int)((teamResult == 0 ? 300 : teamResult == 2 ? 150 : 100) * GetRewardRate(s.level));
			a.point += reward;
			s.actionPoint += (teamResult == 0) ? 20 : 10;
			return reward;
		}

		/// <summary>
		/// The lineup's cards gain experience from the game (more for a win).
		/// </summary>
		static void WriteCardExp(BodyWriter w, Account a, SeasonState s, int teamResult)
		{
			List<Card> lineup = a.cards.FindAll(c => 0 < c.batNum || c.position == POS_SP);
			w.Byte(lineup.Count);
			foreach (Card c in lineup)
			{
				int exp;
				s.cardExp.TryGetValue(c.uniqueID, out exp);
				exp += (teamResult == 0) ? 15 : 10;
				s.cardExp[c.uniqueID] = exp;
				w.Int(c.uniqueID).Byte(0).Byte(2).UShort(100).Int(0).Int(exp);
			}
		}

		#region Match missions

		/// <summary>
		/// The match mission of the user's next game: the next of SeasonGameMissionTBL's missions in
		/// turn, at the season's mission level (the first level's 1, the others 2: the levels the table
		/// holds) and that level's goal; the user's team plays it (no player of its own).
		/// </summary>
		static void NextMatchMission(SeasonState s)
		{
			List<string[]> rows = ReadTable("SeasonGameMissionTBL");
			if (rows.Count == 0)
				return;
			string[] row = rows[(rows.FindIndex(r => int.Parse(r[0]) == s.missionID) + 1) % rows.Count];
			s.missionID = int.Parse(row[0]);
			s.missionLevel = Math.Min(s.level, 2);
			for (int i = 2; i + 3 < row.Length; i += 4)
				if (int.Parse(row[i]) == s.missionLevel) s.missionGoal = int.Parse(row[i + 1]);
		}

		/// <summary>
		/// The user's game played its match mission (the stand-in's missions: 1 win by the goal's runs
		/// or more, 2 score the goal's runs, 3 allow the goal's runs or fewer). Met, the combo goes on
		/// and the mission's reward of its level is paid, with SeasonGameMissionComboRewardTBL's reward
		/// at that combo; missed, the combo starts again. Then the next mission.
		/// </summary>
		void PlayMatchMission(Account a, SeasonState s, SeasonMatch mine)
		{
			if (mine == null || s.missionID == 0)
				return;
			int my = (mine.homeID == s.teamID) ? mine.homeScore : mine.awayScore;
			int other = (mine.homeID == s.teamID) ? mine.awayScore : mine.homeScore;
			bool isMet = (s.missionID == 1) ? s.missionGoal <= my - other : (s.missionID == 2) ? s.missionGoal <= my : other <= s.missionGoal;
			if (!isMet)
				s.missionCombo = 0;
			else
			{
				s.missionCombo++;
				string[] row = FindRow("SeasonGameMissionTBL", s.missionID);
				for (int i = 2; i + 3 < row.Length; i += 4)
					if (int.Parse(row[i]) == s.missionLevel) PayItem(a, int.Parse(row[i + 2]), int.Parse(row[i + 3]));
				foreach (string[] r in ReadTable("SeasonGameMissionComboRewardTBL"))
					if (int.Parse(r[0]) == s.missionLevel && int.Parse(r[1]) == s.missionCombo)
						for (int i = 2; i + 1 < r.Length; i += 2)
							if (0 < int.Parse(r[i])) PayItem(a, int.Parse(r[i]), int.Parse(r[i + 1]));
			}
			NextMatchMission(s);
		}

		#endregion

		#region Season missions

		// A player's record in the records of a game or of the season: batter (0) or pitcher (1), player, record type.
		static long RecordKey(int kind, int playerID, int type)
		{
			return ((long)kind << 40) | ((long)playerID << 8) | (long)type;
		}

		/// <summary>
		/// A turn of the user's game: the records of both teams' pitchers and batters so far in the
		/// game (home pitchers, home batters, away pitchers, away batters; each player's running total
		/// of a record type), kept as the game's latest.
		/// </summary>
		void OnSeasonTurnEnd(Session session, BodyReader body, byte enc)
		{
			SeasonState s = CurrentSeason(session);
			body.Byte(); body.Byte(); body.Byte();		// play type, inning score, pitcher stamina
			body.Int();									// pitch count
			body.Byte(); body.Byte(); body.Byte(); body.Byte();	// batter, outs, strikes, balls
			for (int list = 0; list < 4; list++)
			{
				int count = body.Byte();
				for (int i = 0; i < count; i++)
				{
					int playerID = body.Int(), type = body.Byte(), value = body.Byte();
					if (s != null) s.gameRecords[RecordKey((list + 1) % 2, playerID, type)] = value;
				}
			}
		}

		/// <summary>
		/// The user's game of the pennant race is over: its records go into the season's, and the
		/// user's cards newly reaching the goal of a season mission (SeasonMissionTBL: target 1 batters,
		/// 2 pitchers; the record type; the goal) clear it: mission, card, player, enchant. The records
		/// tell players, not cards: a player the user holds twice clears it once.
		/// </summary>
		static List<int[]> ClearSeasonMissions(Account a, SeasonState s)
		{
			foreach (KeyValuePair<long, int> r in s.gameRecords)
			{
				int value;
				s.seasonRecords.TryGetValue(r.Key, out value);
				s.seasonRecords[r.Key] = value + r.Value;
			}
			s.gameRecords.Clear();

			List<int[]> cleared = new List<int[]>();
			foreach (string[] row in ReadTable("SeasonMissionTBL"))
			{
				int mission = int.Parse(row[0]), kind = int.Parse(row[2]) - 1, type = int.Parse(row[3]), goal = int.Parse(row[4]);
				foreach (Card c in a.cards)
				{
					int value;
					if (!s.seasonRecords.TryGetValue(RecordKey(kind, c.playerID, type), out value) || value < goal
						|| s.missionClears.Exists(m => m[0] == mission && m[2] == c.playerID))
						continue;
					int[] clear = { mission, c.uniqueID, c.playerID, c.enchant };
					s.missionClears.Add(clear);
					cleared.Add(clear);
				}
			}
			return cleared;
		}

		/// <summary>
		/// The season missions the user's cards have cleared so far (mission, card, player, enchant, team).
		/// </summary>
		void OnSeasonMissionList(Session session, BodyReader body, byte enc)
		{
			SeasonState s = CurrentSeason(session);
			List<int[]> clears = (s != null) ? s.missionClears : new List<int[]>();
			BodyWriter w = new BodyWriter().UShort(clears.Count);
			foreach (int[] c in clears)
				w.Int(c[0]).Int(c[1]).Int(c[2]).Byte(c[3]).Byte(s.teamID);
			session.Send(PROTOCOL_TYPE.A_SEASON_MISSION_LIST, w, enc);
		}

		#endregion

		/// <summary>
		/// The item the user picks after a game: drawn by weight from the client's candidates of that
		/// kind of game (SeasonGameRewardItemTBL: quick ticket used, quick, won) and paid (item, count);
		/// null when no row fits.
		/// </summary>
		int[] DrawPickItem(Account a, SeasonState s, int teamResult)
		{
			List<string[]> pool = ReadTable("SeasonGameRewardItemTBL").FindAll(r => (r[0] != "0") == s.usedTicket && (r[1] != "0") == s.usedTicket && (r[2] != "0") == (teamResult == 0));
			int total = 0;
			foreach (string[] r in pool) total += int.Parse(r[5]);
			int pick = m_Random.Next(Math.Max(1, total));
			foreach (string[] r in pool)
			{
				if (0 <= (pick -= int.Parse(r[5]))) continue;
				int[] item = { int.Parse(r[3]), int.Parse(r[4]) };
				PayItem(a, item[0], item[1]);
				return item;
			}
			return null;
		}

		// A game end's item list: the picked item (type 0), if any.
		static void WritePickItem(BodyWriter w, int[] pick)
		{
			if (pick == null) w.Byte(0);
			else w.Byte(1).Byte(0).Int(pick[0]).Int(pick[1]);
		}

		/// <summary>
		/// A round without a user match: its results go into the standings.
		/// </summary>
		void OnSeasonBreakTime(Session session, BodyReader body, byte enc)
		{
			SeasonState s = CurrentSeason(session);
			body.Byte();			// roster
			if (s == null)
			{
				session.Send(PROTOCOL_TYPE.A_SEASON_BREAKTIME, new BodyWriter().Byte(1), enc);
				return;
			}
			ReadRoundResults(s, body);
			session.Send(PROTOCOL_TYPE.A_SEASON_BREAKTIME, new BodyWriter().Byte(0).Byte(s.roundIndex).Byte(s.series)
				.Byte(Ranking(s, s.teamID)).Byte(0).Byte(IsSeeded(s) ? 1 : 0).Byte(0), enc);
		}

		/// <summary>
		/// End of the pennant race: the standing's reward (times the level's rate) is paid, and the
		/// awards the client chose are paid by rank. A champion opens the next level; the season goes on to
		/// its post-season (or straight to its result when the level has no bracket).
		/// </summary>
		void OnSeasonReward(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			SeasonState s = CurrentSeason(session);
			if (s == null || s.series != SERIES_PENNANTRESULT)
			{
				session.Send(PROTOCOL_TYPE.A_SEASON_REWARD, new BodyWriter().Byte(1), enc);
				return;
			}

			int mvp = 0, golden = 0, record = 0;
			int count = body.Byte();
			for (int i = 0; i < count; i++)
			{
				int type = body.Byte();
				int ranking = body.Byte();
				body.Int();			// player
				int teamID = body.Int();
				if (teamID != s.teamID || ranking != 1) continue;
				if (type <= 9) golden += 1000;			// golden gloves
				else if (type <= 13) mvp += 3000;		// best pitcher/batter, MVPs
				else record += 500;						// record titles
			}

			float rate = GetRewardRate(s.level);
			int rank = Ranking(s, s.teamID);
			int rankReward = (int)(GetRankReward(rank) * rate);
			a.point += rankReward + mvp + golden + record;
			s.prevRank = rank;
			s.series = BuildPostSeason(s) ? SERIES_POSTSEASON_C : SERIES_SERIESRESULT;
			s.roundIndex = 0;

			SeasonAccount sa = GetSeasonAccount(a);
			if (rank == 1 && s.level == sa.openLevel && FindRow("SeasonSpecTBL", s.level + 1) != null)
			{
				sa.openLevel = s.level + 1;
				sa.lastWonLevel = sa.openLevel;
			}

			session.Send(PROTOCOL_TYPE.A_SEASON_REWARD, new BodyWriter().Byte(0).Byte(s.series)
				.Int(mvp).Int(rankReward).Int(golden).Int(record).Byte(0), enc);
		}

		void OnSeasonEnd(Session session, BodyReader body, byte enc)
		{
			// the client also ends a season that the season info told as in its last series
			SeasonState s = CurrentSeason(session);
			if (s == null || (s.series != SERIES_SERIESRESULT && s.series != SERIES_POSTSEASON_S))
			{
				session.Send(PROTOCOL_TYPE.A_SEASON_END, new BodyWriter().Byte(1), enc);
				return;
			}
			GetSeasonAccount(session.account).season = null;
			session.Send(PROTOCOL_TYPE.A_SEASON_END, new BodyWriter().Byte(0).Byte(SERIES_SERIESRESULT), enc);
		}

		/// <summary>
		/// The user gives the season up.
		/// </summary>
		void OnSeasonExit(Session session, BodyReader body, byte enc)
		{
			SeasonState s = CurrentSeason(session);
			if (s == null)
			{
				session.Send(PROTOCOL_TYPE.A_SEASON_EXIT, new BodyWriter().Byte(1), enc);
				return;
			}
			GetSeasonAccount(session.account).season = null;
			session.Send(PROTOCOL_TYPE.A_SEASON_EXIT, new BodyWriter().Byte(0), enc);
		}

		#endregion

		#region All-star break

		/// <summary>
		/// The all-star game of the break, between the two squads the client picked (each player with
		/// its squad, position and lineup slot; the user's cards by unique ID): the first squad plays
		/// away. Both come back as the match's teams as the client reads them (the home squad's ID
		/// first, then the away squad's players first). Refused (1) outside the pennant race, while a
		/// match is playing, or without the user's squad among two.
		/// </summary>
		void OnAllStarStart(Session session, BodyReader body, byte enc)
		{
			body.Byte(); body.Byte(); body.Byte();		// play type, play style, pass inning
			body.Int();									// quick ticket
			int userSquad = body.Int();
			List<int> squadIDs = new List<int>();
			Dictionary<int, List<int[]>> squads = new Dictionary<int, List<int[]>>();
			int count = body.Byte();
			for (int i = 0; i < count; i++)
			{
				int[] player = { body.Int(), body.Int(), body.Byte(), body.Byte() };	// unique ID, player, position, lineup
				int squad = body.Int();
				body.Int();								// the player's own team
				if (!squads.ContainsKey(squad))
				{
					squadIDs.Add(squad);
					squads[squad] = new List<int[]>();
				}
				squads[squad].Add(player);
			}

			Account a = session.account;
			SeasonState s = CurrentSeason(session);
			if (s == null || s.series != SERIES_PENNANTRACE || s.matchState != 0 || squadIDs.Count != 2 || !squads.ContainsKey(userSquad))
			{
				session.Send(PROTOCOL_TYPE.A_SEASON_ALLSTAR_START, new BodyWriter().Byte(1), enc);
				return;
			}
			s.matchState = 1;
			s.allStarSquad = userSquad;
			s.usedTicket = false;
			s.gameRecords.Clear();

			BodyWriter w = new BodyWriter().Byte(0).Int(0).Int(squadIDs[1]).Int(squadIDs[0]).Int(userSquad);
			foreach (int squad in squadIDs)
			{
				w.Byte(squads[squad].Count);
				foreach (int[] p in squads[squad])
				{
					Card card = a.cards.Find(c => 0 < p[0] && c.uniqueID == p[0]);
					int enchant = (card != null) ? card.enchant : s.level;
					if (POS_SP <= p[2] && p[2] <= POS_CP)
						WritePlayer(w, p[0], p[1], enchant, 2, p[2], p[3], POS_NONE, POS_NONE);
					else
						WritePlayer(w, p[0], p[1], enchant, 2, POS_NONE, POS_NONE, p[2], p[3]);
				}
			}
			w.Byte(0).Byte(0);		// added stats
			session.Send(PROTOCOL_TYPE.A_SEASON_ALLSTAR_START, w, enc);
		}

		/// <summary>
		/// The all-star game's score (home squad first): the user is paid for it as for a game of the
		/// season and the break is over (its index goes on); the round's own games come after it.
		/// </summary>
		void OnAllStarEnd(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			SeasonState s = CurrentSeason(session);
			if (s == null || s.matchState != 1 || s.allStarSquad == 0 || body.AtEnd)
			{
				session.Send(PROTOCOL_TYPE.A_SEASON_ALLSTAR_END, new BodyWriter().Byte(1), enc);
				return;
			}
			int homeID = body.Int();
			body.Int();				// away squad
			int homeScore = body.UShort(), awayScore = body.UShort();
			body.Int();				// MVP

			int teamResult = (homeScore == awayScore) ? 2 : ((homeID == s.allStarSquad) == (homeScore > awayScore) ? 0 : 1);
			int reward = PayMatch(a, s, teamResult);
			int[] pick = DrawPickItem(a, s, teamResult);
			s.allStarIndex++;
			s.allStarSquad = 0;
			s.matchState = 0;

			BodyWriter w = new BodyWriter().Byte(0).Byte(s.allStarIndex).Byte(teamResult);
			w.Int(0).Int(0).Int(reward).Int(0).Int(0).Int(0).Int(teamResult == 0 ? 20 : 10);
			w.Long(a.point).Int(s.actionPoint);
			WriteCardExp(w, a, s, teamResult);
			WritePickItem(w, pick);
			w.Double(180.0).Double(180.0);
			w.Byte(0);								// deco items
			session.Send(PROTOCOL_TYPE.A_SEASON_ALLSTAR_END, w, enc);
		}

		#endregion

		#region Post-season

		/// <summary>
		/// Seeds that a bracket of the post-season takes (the highest seed of SeasonPostSeasonTBL).
		/// </summary>
		static int PostSeasonSeeds()
		{
			int seeds = 0;
			foreach (string[] row in ReadTable("SeasonPostSeasonTBL"))
				if (row[0] == "match" && int.Parse(row[1]) == POSTSEASON_CASE)
					seeds = Math.Max(seeds, Math.Max(int.Parse(row[4]), int.Parse(row[5])));
			return seeds;
		}

		/// <summary>
		/// Whether the user's team stands among the post-season's seeds.
		/// </summary>
		static bool IsSeeded(SeasonState s)
		{
			int rank = Ranking(s, s.teamID);
			return 0 < rank && rank <= PostSeasonSeeds();
		}

		/// <summary>
		/// The post-season's pairings from the standings: a seeded pairing takes the teams of its
		/// seeds (seed = rank), the others wait for the winners of the series before.
		/// </summary>
		static bool BuildPostSeason(SeasonState s)
		{
			List<SeasonTeam> sorted = SortedTeams(s);
			s.brackets = new List<PostBracket>();
			foreach (string[] row in ReadTable("SeasonPostSeasonTBL"))
			{
				if (row[0] != "match" || int.Parse(row[1]) != POSTSEASON_CASE)
					continue;
				int firstSeed = int.Parse(row[4]), secondSeed = int.Parse(row[5]);
				PostBracket b = new PostBracket { series = byte.Parse(row[2]), matchNo = int.Parse(row[3]), firstFrom = int.Parse(row[6]), secondFrom = int.Parse(row[7]) };
				b.firstID = (0 < firstSeed && firstSeed <= sorted.Count) ? sorted[firstSeed - 1].teamID : 0;
				b.secondID = (0 < secondSeed && secondSeed <= sorted.Count) ? sorted[secondSeed - 1].teamID : 0;
				MakeGames(b);
				s.brackets.Add(b);
			}
			return 0 < s.brackets.Count;
		}

		/// <summary>
		/// A pairing's games once both teams are known: one a round of its series, at the first
		/// team's home where the schedule says so.
		/// </summary>
		static void MakeGames(PostBracket b)
		{
			if (b.firstID <= 0 || b.secondID <= 0)
				return;
			foreach (string[] row in ReadTable("SeasonPostSeasonTBL"))
			{
				if (row[0] != "schedule" || int.Parse(row[1]) != b.series)
					continue;
				bool firstHome = 0 < int.Parse(row[3]);
				b.games.Add(new SeasonMatch { round = int.Parse(row[2]), homeID = firstHome ? b.firstID : b.secondID, awayID = firstHome ? b.secondID : b.firstID });
			}
		}

		/// <summary>
		/// The unplayed game of these teams in this round of the current series.
		/// </summary>
		static SeasonMatch FindPostGame(SeasonState s, int homeID, int awayID)
		{
			if (s.brackets == null)
				return null;
			foreach (PostBracket b in s.brackets)
			{
				if (b.series != s.series || b.winnerID != 0)
					continue;
				SeasonMatch m = b.games.Find(x => x.round == s.roundIndex + 1 && x.homeID == homeID && x.awayID == awayID && !x.isEnd);
				if (m != null)
					return m;
			}
			return null;
		}

		/// <summary>
		/// A pairing is won by the team that has won most of its games (as the client counts it).
		/// </summary>
		static void RefreshBracket(PostBracket b)
		{
			int first = 0, second = 0;
			foreach (SeasonMatch m in b.games)
			{
				if (!m.isEnd || m.homeScore == m.awayScore)
					continue;
				int winner = m.homeScore > m.awayScore ? m.homeID : m.awayID;
				if (winner == b.firstID) first++;
				else second++;
			}
			int need = (b.games.Count >> 1) + 1;
			b.winnerID = (need <= first) ? b.firstID : (need <= second) ? b.secondID : 0;
			// draws left no majority when the games ran out: more wins, else the higher seed (first)
			if (b.winnerID == 0 && b.games.TrueForAll(m => m.isEnd))
				b.winnerID = (first < second) ? b.secondID : b.firstID;
		}

		/// <summary>
		/// The series is over once each of its pairings has a winner: the user's team, if it lost,
		/// takes the rank of that series; the next series' pairings take the winners, and past the
		/// last series the season goes to its result (its champion first).
		/// </summary>
		static void NextSeries(SeasonState s)
		{
			List<PostBracket> series = s.brackets.FindAll(b => b.series == s.series && 0 < b.games.Count);
			if (series.Exists(b => b.winnerID == 0))
				return;

			foreach (PostBracket b in series)
			{
				bool isIn = b.firstID == s.teamID || b.secondID == s.teamID;
				if (isIn)
					s.seriesRank = (b.winnerID != s.teamID) ? s.series : (s.series == SERIES_POSTSEASON_S ? SERIES_SERIESRESULT : 0);
			}

			s.roundIndex = 0;
			if (SERIES_POSTSEASON_S <= s.series)
			{
				s.series = SERIES_SERIESRESULT;
				return;
			}
			s.series++;
			foreach (PostBracket b in s.brackets.FindAll(x => x.series == s.series))
			{
				PostBracket from;
				if (0 < b.firstFrom && null != (from = series.Find(x => x.matchNo == b.firstFrom))) b.firstID = from.winnerID;
				if (0 < b.secondFrom && null != (from = series.Find(x => x.matchNo == b.secondFrom))) b.secondID = from.winnerID;
				MakeGames(b);
			}
		}

		/// <summary>
		/// The standings' seeds and the post-season's games played so far.
		/// </summary>
		void OnPostSeasonInfo(Session session, BodyReader body, byte enc)
		{
			SeasonState s = CurrentSeason(session);
			if (s == null || s.brackets == null)
			{
				session.Send(PROTOCOL_TYPE.A_SEASON_POSTSEASON_INFO, new BodyWriter().Byte(1), enc);
				return;
			}

			int seeds = PostSeasonSeeds();
			List<SeasonTeam> sorted = SortedTeams(s);
			BodyWriter w = new BodyWriter().Byte(0).Byte(sorted.Count);
			for (int i = 0; i < sorted.Count; i++)
				w.Int(sorted[i].teamID).Byte(i + 1).Byte(i < seeds ? i + 1 : 0);

			List<KeyValuePair<byte, SeasonMatch>> played = new List<KeyValuePair<byte, SeasonMatch>>();
			foreach (PostBracket b in s.brackets)
				foreach (SeasonMatch m in b.games)
					if (m.isEnd) played.Add(new KeyValuePair<byte, SeasonMatch>(b.series, m));
			w.Byte(played.Count);
			foreach (KeyValuePair<byte, SeasonMatch> p in played)
				w.Byte(p.Key).Byte(p.Value.round).Int(p.Value.homeID).Int(p.Value.awayID).Short(p.Value.homeScore).Short(p.Value.awayScore).Int(0).Int(0);
			session.Send(PROTOCOL_TYPE.A_SEASON_POSTSEASON_INFO, w, enc);
		}

		/// <summary>
		/// A round of the series (the user's game, if any, and the others the client simulated):
		/// its results go into the pairings, the user is paid for its game, and the series (then
		/// the post-season) moves on once its pairings are won.
		/// </summary>
		void OnPostSeasonMatchEnd(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			SeasonState s = CurrentSeason(session);
			if (s == null || s.brackets == null || s.series < SERIES_POSTSEASON_C || SERIES_POSTSEASON_S < s.series)
			{
				session.Send(PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCHEND, new BodyWriter().Byte(1), enc);
				return;
			}

			SeasonMatch mine = null;
			int count = body.Byte();
			for (int i = 0; i < count; i++)
			{
				int homeID = body.Int(), awayID = body.Int();
				int homeScore = body.UShort(), awayScore = body.UShort();
				body.Int(); body.Int();		// pitchers
				SeasonMatch m = FindPostGame(s, homeID, awayID);
				if (m == null) continue;
				m.isEnd = true;
				m.homeScore = homeScore;
				m.awayScore = awayScore;
				if (homeID == s.teamID || awayID == s.teamID) mine = m;
			}
			foreach (PostBracket b in s.brackets)
				if (b.series == s.series) RefreshBracket(b);
			s.roundIndex++;
			s.matchState = 0;
			NextSeries(s);

			int teamResult = TeamResult(s, mine);
			int reward = (mine != null) ? PayMatch(a, s, teamResult) : 0;
			int[] pick = (mine != null) ? DrawPickItem(a, s, teamResult) : null;
			PlayMatchMission(a, s, mine);
			BodyWriter w = new BodyWriter().Byte(0);
			w.Byte(teamResult).Byte(s.series).Byte(s.seriesRank).Byte(s.roundIndex);
			w.Int(0).Int(0).Int(reward).Int(0).Int(0).Int(mine != null ? (teamResult == 0 ? 20 : 10) : 0).Int(s.actionPoint);
			w.Byte(s.missionCombo).Long(a.point);
			if (mine != null) WriteCardExp(w, a, s, teamResult);
			else w.Byte(0);
			w.Int(s.missionID).Byte(s.missionLevel).Int(s.missionGoal).Int(0);	// the next match mission
			w.Double(180.0).Double(20.0);
			WritePickItem(w, pick);
			w.Byte(0);							// deco items
			session.Send(PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCHEND, w, enc);
		}

		/// <summary>
		/// The post-season's reward, once, by the rank the user's team reached (the items of
		/// SeasonPostSeasonRewardTBL for that rank and level); the season then waits for its end.
		/// </summary>
		void OnPostSeasonReward(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			SeasonState s = CurrentSeason(session);
			if (s == null || s.brackets == null || s.series != SERIES_SERIESRESULT || s.isPostSeasonPaid)
			{
				session.Send(PROTOCOL_TYPE.A_SEASON_POSTSEASON_REWARD, new BodyWriter().Byte(1), enc);
				return;
			}
			s.isPostSeasonPaid = true;

			// the table's type of the rank (as Season.Utility.CheckPostSeasonResultTBLIndex): champion 1, S lost 2 .. C lost 5
			int type = (0 < s.seriesRank) ? SERIES_SERIESRESULT - s.seriesRank + 1 : 0;
			List<int[]> items = new List<int[]>();
			foreach (string[] row in ReadTable("SeasonPostSeasonRewardTBL"))
			{
				if (int.Parse(row[0]) != type || int.Parse(row[1]) != s.level)
					continue;
				for (int i = 2; i + 1 < row.Length; i += 2)
					if (0 < int.Parse(row[i])) items.Add(new[] { int.Parse(row[i]), int.Parse(row[i + 1]) });
			}
			BodyWriter w = new BodyWriter().Byte(0).Byte(SERIES_SERIESRESULT).Int(s.seriesRank).Int(0).Byte(items.Count);
			foreach (int[] item in items)
			{
				PayItem(a, item[0], item[1]);
				w.Int(item[0]).Int(item[1]);
			}
			session.Send(PROTOCOL_TYPE.A_SEASON_POSTSEASON_REWARD, w, enc);
		}

		#endregion

		#region Home run derby

		/// <summary>
		/// 1 when no derby is running (the client then sends its rankers), else the derby so far.
		/// </summary>
		void OnDerbyInfo(Session session, BodyReader body, byte enc)
		{
			SeasonState s = CurrentSeason(session);
			DerbyState d = (s != null) ? s.derby : null;
			if (d == null)
			{
				session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_INFO, new BodyWriter().Byte(1), enc);
				return;
			}

			BodyWriter w = new BodyWriter().Byte(0);
			w.Byte(d.isEnding ? 2 : 0).Byte(d.round - 1).Int(d.userHR).Byte(0);
			w.Byte(d.rankers.Count);
			foreach (DerbyRanker r in d.rankers)
			{
				w.Byte(r.number).Int(r.teamID).Int(r.uniqueID).Int(r.playerID).Byte(r.enchant).Int(0);
				for (int i = 0; i < 6; i++) w.Int(0);
				w.Int(0);
			}
			w.Byte(0);
			w.Byte(d.results.Count);
			foreach (int[] res in d.results)
				w.Byte(res[0]).Byte(res[1]).Byte(res[2]).Int(res[3]).Int(res[4]);
			session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_INFO, w, enc);
		}

		/// <summary>
		/// The client's rankers (the user's own card by unique ID, the others by player) open the derby.
		/// </summary>
		void OnDerbyStart(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			SeasonState s = CurrentSeason(session);
			int userUID = body.Int();
			int userNo = body.Byte();
			int others = body.Byte();

			DerbyState d = new DerbyState();
			Card card = (a != null) ? a.cards.Find(c => c.uniqueID == userUID) : null;
			if (s != null && card != null)
				d.rankers.Add(new DerbyRanker { number = userNo, uniqueID = userUID, teamID = s.teamID, playerID = card.playerID, enchant = card.enchant, isUser = true });
			for (int i = 0; i < others; i++)
			{
				int no = body.Byte();
				int teamID = body.Int();
				int playerID = body.Int();
				int enchant = body.Byte();
				d.rankers.Add(new DerbyRanker { number = no, uniqueID = playerID, teamID = teamID, playerID = playerID, enchant = enchant });
			}

			if (s == null || card == null || s.derby != null)
			{
				session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_START, new BodyWriter().Byte(1), enc);
				return;
			}
			s.derby = d;
			d.rankers.Sort((x, y) => x.number.CompareTo(y.number));

			BodyWriter w = new BodyWriter().Byte(0).Byte(d.rankers.Count);
			foreach (DerbyRanker r in d.rankers)
			{
				w.Byte(r.number).Int(r.uniqueID).Int(r.teamID).Int(r.playerID).Byte(r.enchant).Int(0).Int(0);
				for (int i = 0; i < 6; i++) w.Int(0);
			}
			w.Byte(0);
			session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_START, w, enc);
		}

		/// <summary>
		/// The user's bout of this round with the home run counts the client drew for it.
		/// </summary>
		void OnDerbyMatchStart(Session session, BodyReader body, byte enc)
		{
			SeasonState s = CurrentSeason(session);
			int homeNo = body.Byte();
			int awayNo = body.Byte();
			int homeHR = body.Int();
			int awayHR = body.Int();
			if (s == null || s.derby == null || s.derby.isEnding)
			{
				session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHSTART, new BodyWriter().Byte(1), enc);
				return;
			}
			s.derbyUserHome = homeNo; s.derbyUserAway = awayNo;
			s.derbyUserHomeHR = homeHR; s.derbyUserAwayHR = awayHR;
			session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHSTART, new BodyWriter().Byte(0).Byte(s.derby.round)
				.Byte(homeNo).Byte(awayNo).Int(homeHR).Int(awayHR).Int(0).Int(60), enc);
		}

		/// <summary>
		/// The round's other bouts: with the user's one the round is over and the derby moves on.
		/// </summary>
		void OnDerbyMatchEnd(Session session, BodyReader body, byte enc)
		{
			SeasonState s = CurrentSeason(session);
			DerbyState d = (s != null) ? s.derby : null;
			if (d == null || d.isEnding)
			{
				session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHEND, new BodyWriter().Byte(1), enc);
				return;
			}

			int count = body.Byte();
			for (int i = 0; i < count; i++)
			{
				int homeNo = body.Byte(), awayNo = body.Byte();
				int homeHR = body.Int(), awayHR = body.Int();
				d.results.Add(new[] { d.round, homeNo, awayNo, homeHR, awayHR });
			}
			if (0 < s.derbyUserHome)
			{
				d.results.Add(new[] { d.round, s.derbyUserHome, s.derbyUserAway, s.derbyUserHomeHR, s.derbyUserAwayHR });
				DerbyRanker user = d.rankers.Find(r => r.isUser);
				if (user != null)
					d.userHR += (user.number == s.derbyUserHome) ? s.derbyUserHomeHR : s.derbyUserAwayHR;
				s.derbyUserHome = s.derbyUserAway = 0;
			}
			d.round++;
			session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHEND, new BodyWriter().Byte(0).Byte(d.round - 1)
				.Byte(d.isEnding ? 2 : 0).Byte(0).Int(d.userHR), enc);
		}

		/// <summary>
		/// The derby is over: the user is paid for its home runs and the season goes on.
		/// </summary>
		void OnDerbyEnd(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			SeasonState s = CurrentSeason(session);
			if (s == null || s.derby == null || !s.derby.isEnding)
			{
				session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_END, new BodyWriter().Byte(1), enc);
				return;
			}
			long gold = 100L * s.derby.userHR;
			a.point += gold;
			s.hrDerbyIndex++;
			s.derby = null;
			session.Send(PROTOCOL_TYPE.A_SEASON_HRDERBY_END, new BodyWriter().Byte(0).Int(0).Long(a.point)
				.Byte(s.hrDerbyIndex).Byte(0), enc);
		}

		#endregion

		/// <summary>
		/// The inning change of the account's season match in play is taken as the client played it
		/// (the stand-in follows no play, so the type and inning asked are the match's); with no match
		/// in play, 1.
		/// </summary>
		void OnSeasonInningChange(Session session, BodyReader body, byte enc)
		{
			byte type = body.Byte();
			byte inning = body.Byte();
			BodyWriter w = IsMatchPlaying(session) ? new BodyWriter().Byte(0).Byte(type).Byte(inning) : new BodyWriter().Byte(1);
			session.Send(PROTOCOL_TYPE.A_SEASON_INGAME_INNING_CHANGE, w, enc);
		}

		bool IsMatchPlaying(Session session)
		{
			SeasonState s = CurrentSeason(session);
			return s != null && s.matchState == 1;
		}

		/// <summary>
		/// The player changes of one side (0 away, 1 home) of the account's season match in play are
		/// taken as asked: out and in players in pairs; with no match in play, 1.
		/// </summary>
		void OnSeasonPlayerChange(Session session, BodyReader body, byte enc)
		{
			byte side = body.Byte();
			byte count = body.Byte();
			BodyWriter w = new BodyWriter().Byte(0).Byte(side).Byte(count);
			for (int i = 0; i < count; i++)
				w.Int(body.Int()).Int(body.Int());
			session.Send(PROTOCOL_TYPE.A_SEASON_INGAME_PLAYER_CHANGE, IsMatchPlaying(session) ? w : new BodyWriter().Byte(1), enc);
		}
	}
}
