// Stand-in for the game server: the friend scene's answers (list, search, request, confirm, cancel, deny, delete, mileage) and the homerun mode's (info, ticket, start, end), from the accounts it holds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Account
	{
		// 친구 : 친구가 된 차례대로, 내가 보낸 요청, 나에게 온 요청
		public List<Account> friends = new List<Account>();
		public List<Account> friendRequests = new List<Account>();
		public List<Account> friendResponds = new List<Account>();
		public List<Account> mileageSentToday = new List<Account>();	// 오늘 마일리지를 보낸 친구
		public List<Account> mileageFrom = new List<Account>();			// 받을 마일리지를 보낸 친구

		// 홈런 모드 : 최고 기록, 무료 티켓, 진행 중인 판
		public int hrBestPoint, hrBestHomerun, hrBestCombo;
		public int hrFreeTickets = GameServer.HR_FREE_TICKETS;
		public bool hrPlaying;
	}

	public partial class GameServer
	{
		// A_FRIEND_SEARCH / A_FRIEND_REQUEST result codes the client's handler tells apart.
		public const byte FRIEND_OK = 0;
		public const byte FRIEND_NOT_FOUND = 1;
		public const byte FRIEND_FULL = 2;
		public const byte FRIEND_SELF = 3;
		public const byte FRIEND_ALREADY = 8;
		public const int FRIEND_MAX = 30;
		const int FRIEND_RECOMMEND_MAX = 5;
		// 친구가 보낸 마일리지 한 번
		public const int FRIEND_MILEAGE_GIFT = 10;

		// 홈런 모드
		public const int HR_FREE_TICKETS = 3;
		public const byte HR_OK = 0;
		public const byte HR_NO_TICKET = 1;
		public const byte HR_NOT_ENOUGH_MONEY = 2;
		public const byte HR_NOT_PLAYING = 3;
		const int HR_RANK_MAX = 50;

		partial void RegisterSceneHandlers()
		{
			On(PROTOCOL_TYPE.R_FRIEND_LIST, OnFriendList);
			On(PROTOCOL_TYPE.R_FRIEND_SEARCH, OnFriendSearch);
			On(PROTOCOL_TYPE.R_FRIEND_REQUEST, OnFriendRequest);
			On(PROTOCOL_TYPE.R_FRIEND_CONFIRM, OnFriendConfirm);
			On(PROTOCOL_TYPE.R_FRIEND_REQUEST_CANCEL, (s, b, e) => OnFriendRemove(s, b, PROTOCOL_TYPE.A_FRIEND_REQUEST_CANCEL));
			On(PROTOCOL_TYPE.R_FRIEND_REQUEST_DENY, (s, b, e) => OnFriendRemove(s, b, PROTOCOL_TYPE.A_FRIEND_REQUEST_DENY));
			On(PROTOCOL_TYPE.R_FRIEND_DELETE, (s, b, e) => OnFriendRemove(s, b, PROTOCOL_TYPE.A_FRIEND_DELETE));
			On(PROTOCOL_TYPE.R_FRIEND_SEND_MILEAGE, (s, b, e) => OnFriendMileage(s, b, true));
			On(PROTOCOL_TYPE.R_FRIEND_RECV_MILEAGE, (s, b, e) => OnFriendMileage(s, b, false));

			On(PROTOCOL_TYPE.R_HOMERUNMODE_INFO, OnHomerunInfo);
			On(PROTOCOL_TYPE.R_HOMERUNMODE_TICKET, (s, b, e) => s.Send(PROTOCOL_TYPE.A_HOMERUNMODE_TICKET, new BodyWriter().Int(s.account != null ? s.account.hrFreeTickets : 0)));
			On(PROTOCOL_TYPE.R_HOMERUNMODE_START, OnHomerunStart);
			On(PROTOCOL_TYPE.N_HOMERUNMODE_DATA, (s, b, e) => { });
			On(PROTOCOL_TYPE.R_HOMERUNMODE_END, OnHomerunEnd);
		}

		#region Friend

		Account FindByKey(int userKey)
		{
			return m_Accounts.Values.FirstOrDefault(a => a.userKey == userKey);
		}

		Account FindByName(string name)
		{
			return m_Accounts.Values.FirstOrDefault(a => a.hasTeam && string.Equals(a.teamName, name, StringComparison.OrdinalIgnoreCase));
		}

		// 한 명 : 팀 번호, 유저 번호, 구분(0), 팀 이름, 국가 (친구 목록과 수락의 답은 등록 순번이 앞에 온다)
		static void WriteShort(BodyWriter w, Account a)
		{
			w.Byte(a.teamNo).Int(a.userKey).Byte(0).Str(a.teamName).Byte(a.nation);
		}

		void OnFriendList(Session session, BodyReader body, byte enc)
		{
			Account me = session.account;
			BodyWriter w = new BodyWriter();
			if (me == null)
			{
				w.Byte(0).Byte(0).Byte(0).Byte(0);
				session.Send(PROTOCOL_TYPE.A_FRIEND_LIST, w);
				return;
			}

			w.Byte(me.friends.Count);
			for (int i = 0; i < me.friends.Count; ++i)
			{
				Account f = me.friends[i];
				w.Int(i + 1);
				WriteShort(w, f);
				w.Byte(me.mileageSentToday.Contains(f) ? 0 : 1).Byte(me.mileageFrom.Contains(f) ? 1 : 0);
				w.Int(0).Byte(SessionOf(f) != null ? 1 : 0).Int(f.clubKey).Str(string.Empty).Int(0);	// online
			}
			w.Byte(me.friendRequests.Count);
			foreach (Account a in me.friendRequests) WriteShort(w, a);
			w.Byte(me.friendResponds.Count);
			foreach (Account a in me.friendResponds) WriteShort(w, a);

			// 추천 : 아직 친구도 요청도 아닌 다른 팀들
			List<Account> recommends = m_Accounts.Values.Where(a => a != me && a.hasTeam && !me.friends.Contains(a)
				&& !me.friendRequests.Contains(a) && !me.friendResponds.Contains(a)).Take(FRIEND_RECOMMEND_MAX).ToList();
			w.Byte(recommends.Count);
			foreach (Account a in recommends) WriteShort(w, a);
			session.Send(PROTOCOL_TYPE.A_FRIEND_LIST, w);
		}

		void OnFriendSearch(Session session, BodyReader body, byte enc)
		{
			Account found = FindByName(body.Str());
			BodyWriter w = new BodyWriter();
			if (found == null) w.Byte(FRIEND_NOT_FOUND);
			else w.Byte(FRIEND_OK).Str(found.teamName);
			session.Send(PROTOCOL_TYPE.A_FRIEND_SEARCH, w);
		}

		public byte FriendRequest(Account me, Account target)
		{
			if (me == null || target == null) return FRIEND_NOT_FOUND;
			if (me == target) return FRIEND_SELF;
			if (me.friends.Contains(target) || me.friendRequests.Contains(target)) return FRIEND_ALREADY;
			if (me.friends.Count >= FRIEND_MAX) return FRIEND_FULL;
			// 상대가 먼저 요청했으면 그 요청이 남아 있다 : 요청은 따로 쌓인다
			me.friendRequests.Add(target);
			target.friendResponds.Add(me);
			return FRIEND_OK;
		}

		void OnFriendRequest(Session session, BodyReader body, byte enc)
		{
			Account target = FindByName(body.Str());
			byte ret = FriendRequest(session.account, target);
			BodyWriter w = new BodyWriter().Byte(ret);
			if (ret == FRIEND_OK)
				w.Byte(target.teamNo).Int(target.userKey).Byte(0).Str(target.teamName);
			session.Send(PROTOCOL_TYPE.A_FRIEND_REQUEST, w);
		}

		/// <summary>
		/// 받은 요청을 받아들인다 : 둘 다 서로의 친구가 되고 요청은 지워진다.
		/// </summary>
		void OnFriendConfirm(Session session, BodyReader body, byte enc)
		{
			body.Byte();
			Account me = session.account;
			Account f = FindByKey(body.Int());
			BodyWriter w = new BodyWriter();
			if (me == null || f == null || !me.friendResponds.Contains(f))
				w.Byte(FRIEND_NOT_FOUND);
			else if (me.friends.Count >= FRIEND_MAX)
				w.Byte(FRIEND_FULL);
			else
			{
				me.friendResponds.Remove(f);
				f.friendRequests.Remove(me);
				me.friends.Add(f);
				f.friends.Add(me);
				w.Byte(FRIEND_OK).Int(me.friends.Count);
				WriteShort(w, f);
				w.Int(0).Byte(SessionOf(f) != null ? 1 : 0).Int(f.clubKey).Str(string.Empty).Int(0);	// online
			}
			session.Send(PROTOCOL_TYPE.A_FRIEND_CONFIRM, w);
		}

		/// <summary>
		/// 보낸 요청 취소, 받은 요청 거절, 친구 삭제 : 양쪽 목록에서 지운다.
		/// </summary>
		void OnFriendRemove(Session session, BodyReader body, PROTOCOL_TYPE answer)
		{
			body.Byte();
			int userKey = body.Int();
			Account me = session.account;
			Account f = FindByKey(userKey);
			bool removed = false;
			if (me != null && f != null)
			{
				switch (answer)
				{
				case PROTOCOL_TYPE.A_FRIEND_REQUEST_CANCEL:
					removed = me.friendRequests.Remove(f) | f.friendResponds.Remove(me);
					break;
				case PROTOCOL_TYPE.A_FRIEND_REQUEST_DENY:
					removed = me.friendResponds.Remove(f) | f.friendRequests.Remove(me);
					break;
				default:
					removed = me.friends.Remove(f) | f.friends.Remove(me);
					me.mileageFrom.Remove(f);
					f.mileageFrom.Remove(me);
					break;
				}
			}
			BodyWriter w = new BodyWriter().Byte(removed ? FRIEND_OK : FRIEND_NOT_FOUND);
			if (removed)
				w.Int(userKey);
			session.Send(answer, w);
		}

		/// <summary>
		/// 마일리지 보내기 : 오늘 아직 보내지 않은 친구마다 그 친구가 받을 마일리지가 된다. 받기 : 친구가 보낸
		/// 것마다 FRIEND_MILEAGE_GIFT 를 받는다. 친구마다 결과(0 이면 된 것)를 붙인다.
		/// </summary>
		void OnFriendMileage(Session session, BodyReader body, bool isSend)
		{
			Account me = session.account;
			int count = body.Byte();
			List<KeyValuePair<int, byte>> results = new List<KeyValuePair<int, byte>>();
			for (int i = 0; i < count; ++i)
			{
				int userKey = body.Int();
				body.Byte();
				Account f = FindByKey(userKey);
				byte ret = FRIEND_NOT_FOUND;
				if (me != null && f != null && me.friends.Contains(f))
				{
					if (isSend && !me.mileageSentToday.Contains(f))
					{
						me.mileageSentToday.Add(f);
						if (!f.mileageFrom.Contains(me)) f.mileageFrom.Add(me);
						ret = FRIEND_OK;
					}
					else if (!isSend && me.mileageFrom.Remove(f))
					{
						me.mileage += FRIEND_MILEAGE_GIFT;
						ret = FRIEND_OK;
					}
					else
						ret = FRIEND_ALREADY;
				}
				results.Add(new KeyValuePair<int, byte>(userKey, ret));
			}

			int gifts = results.Count(r => r.Value == FRIEND_OK);
			long mileage = me != null ? me.mileage : 0;
			BodyWriter w = new BodyWriter().Byte(me != null ? FRIEND_OK : FRIEND_NOT_FOUND);
			if (me == null)
			{
				session.Send(isSend ? PROTOCOL_TYPE.A_FRIEND_SEND_MILEAGE : PROTOCOL_TYPE.A_FRIEND_RECV_MILEAGE, w);
				return;
			}
			if (!isSend)
				w.Long(mileage);
			w.Byte(results.Count);
			foreach (KeyValuePair<int, byte> r in results)
				w.Byte(r.Value).Int(r.Key);
			if (isSend)
				w.Long(mileage);
			w.Byte(gifts);
			session.Send(isSend ? PROTOCOL_TYPE.A_FRIEND_SEND_MILEAGE : PROTOCOL_TYPE.A_FRIEND_RECV_MILEAGE, w);
		}

		#endregion

		#region Homerun mode

		/// <summary>
		/// 이번 주(연중 주차), 주가 끝날 때까지의 초, 내 최고 기록, 특수공 이벤트(없음), 최고 점수 순의 랭킹.
		/// </summary>
		void OnHomerunInfo(Session session, BodyReader body, byte enc)
		{
			Account me = session.account;
			DateTime now = DateTime.UtcNow;
			int week = System.Globalization.ISOWeek.GetWeekOfYear(now);
			int days = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7;
			DateTime weekEnd = now.Date.AddDays(days == 0 ? 7 : days);

			BodyWriter w = new BodyWriter().Int(week).Int((int)(weekEnd - now).TotalSeconds);
			w.Int(me != null ? me.hrBestCombo : 0).Int(me != null ? me.hrBestHomerun : 0).Int(me != null ? me.hrBestPoint : 0).Byte(0);
			w.Int(0).Str(string.Empty).Int(0);

			List<Account> ranking = m_Accounts.Values.Where(a => a.hrBestPoint > 0).OrderByDescending(a => a.hrBestPoint).Take(HR_RANK_MAX).ToList();
			w.Byte(ranking.Count);
			for (int i = 0; i < ranking.Count; ++i)
			{
				Account a = ranking[i];
				w.Int(a.hrBestCombo).Int(a.hrBestHomerun).Int(a.hrBestPoint).Byte(a.nation).Int(a.teamNo).Byte(0).Str(a.teamName).Byte(i + 1);
			}
			session.Send(PROTOCOL_TYPE.A_HOMERUNMODE_INFO, w);
		}

		/// <summary>
		/// 한 판 : 무료 티켓 하나를 쓰고 고른 버프의 값을 낸다 (티켓이 없거나 돈이 모자라면 아무것도 바뀌지 않는다).
		/// 답에는 켜진 버프와 바뀐 돈.
		/// </summary>
		void OnHomerunStart(Session session, BodyReader body, byte enc)
		{
			byte[] buffs = new byte[4];
			for (int i = 0; i < 4; ++i) buffs[i] = body.Byte();
			body.Int();
			int costPoint = body.Int();
			int costCash = body.Int();

			Account a = session.account;
			byte ret = HR_OK;
			if (a == null || a.hrFreeTickets <= 0) ret = HR_NO_TICKET;
			else if (costPoint < 0 || costCash < 0 || a.point < costPoint || a.cash < costCash) ret = HR_NOT_ENOUGH_MONEY;

			BodyWriter w = new BodyWriter().Byte(ret);
			if (ret == HR_OK)
			{
				a.hrFreeTickets--;
				a.point -= costPoint;
				a.cash -= costCash;
				a.hrPlaying = true;
				foreach (byte b in buffs) w.Byte(b == 1 ? 1 : 0);
				w.Long(a.point).Long(a.cash);
			}
			session.Send(PROTOCOL_TYPE.A_HOMERUNMODE_START, w);
		}

		/// <summary>
		/// 한 판의 끝 : 시작한 판만 받는다. 기록이 최고 점수보다 높으면 최고 기록이 되고, 얻은 점수만큼 골드를 준다.
		/// </summary>
		void OnHomerunEnd(Session session, BodyReader body, byte enc)
		{
			int point = body.Int();
			int homerun = body.Int();
			int combo = body.Int();
			body.Int();
			body.Int();
			int balls = body.Byte();
			for (int i = 0; i < balls; ++i) body.Int();

			Account a = session.account;
			BodyWriter w = new BodyWriter();
			if (a == null || !a.hrPlaying || point < 0)
			{
				session.Send(PROTOCOL_TYPE.A_HOMERUNMODE_END, w.Byte(HR_NOT_PLAYING));
				return;
			}

			a.hrPlaying = false;
			if (point > a.hrBestPoint)
			{
				a.hrBestPoint = point;
				a.hrBestHomerun = homerun;
				a.hrBestCombo = combo;
			}
			a.point += point;
			w.Byte(HR_OK).Int(point).Int(point).Int(point > 0 ? 1 : 0).Int(0);
			w.Int(point).Int(0).Long(a.point).Long(a.cash).Byte(0);
			session.Send(PROTOCOL_TYPE.A_HOMERUNMODE_END, w);
		}

		#endregion
	}
}
