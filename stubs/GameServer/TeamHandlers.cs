// Stand-in for the game server: the team manage answers (lineup, position and bench swaps, optimize, team deck, player enchant and its price, a player's skill drawn again, training, equipment on/off, enhance, transcend, combine, uniforms), from the account's state.
using System;
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// An equipment piece the account holds; playerUID is the card that wears it (0: no one).
	/// </summary>
	public class Equip
	{
		public int uniqueID;
		public int itemID;
		public int exp;
		public byte transcend;
		public int playerUID;
	}

	/// <summary>
	/// A training slot: the card in it (0: empty), the training step and when it ends.
	/// </summary>
	public class TrainingSlot
	{
		public byte slotIndex;
		public int cardUID;
		public byte step;
		public DateTime end;
	}

	public partial class Account
	{
		public List<Equip> equips = new List<Equip>();
		public List<TrainingSlot> training = new List<TrainingSlot>();
		public Dictionary<int, int> uniformRosters = new Dictionary<int, int>();	// uniform item uid -> roster bits it is worn on
		public int rosters = 1;					// rosters held (each with the one lineup the cards' slots keep)
		public int[] teamDeck = new int[4];		// roster 1's team decks (TeamDeckTBL uID): year, team, player kind, enchant
		public int nextUID = 7001;

		/// <summary>
		/// What a new account holds for team management: a bench and a bullpen, three spare
		/// cards out of the roster (to trade), four grade 1 bats, transcend stones, a team uniform,
		/// training help items and two empty training slots (1 and 2).
		/// </summary>
		public void AddTeamDefaults()
		{
			// The bench (six batters) and the bullpen (six pitchers) a full lineup takes, the last of them
			// (10015, a closer in PlayerTBL) its closer, as the season's lineup table puts the closer last.
			for (int i = 0; i < 6; i++)
			{
				cards.Add(new Card { uniqueID = 1011 + i, playerID = 10016 + i, position = 13, batNum = (byte)(10 + i) });
				cards.Add(new Card { uniqueID = 1021 + i, playerID = 10010 + i, position = (byte)(i == 5 ? 12 : 11), batNum = (byte)(1 + i) });
			}
			for (int i = 0; i < 3; i++)
				cards.Add(new Card { uniqueID = 1031 + i, playerID = 10022 + i });
			for (int i = 0; i < 4; i++)
				equips.Add(new Equip { uniqueID = nextUID++, itemID = GameServer.EQUIP_GRADE1_ITEM });
			items.Add(new Item { uniqueID = 5101, itemID = GameServer.TRANSCEND_STONE_ITEM, count = 4 });
			items.Add(new Item { uniqueID = 5102, itemID = GameServer.UNIFORM_ITEM, count = 1 });
			items.Add(new Item { uniqueID = 5103, itemID = GameServer.TRAINING_HELP_ITEM, count = 3 });
			items.Add(new Item { uniqueID = 5104, itemID = GameServer.TRAINING_HELP_ITEM + 1, count = 2 });
			for (byte i = 1; i <= 2; i++)
				training.Add(new TrainingSlot { slotIndex = i });
		}
	}

	public partial class GameServer
	{
		// Items the team answers know (they match ItemTBL / EquipListTBL / EquipPartsGradeTBL rows).
		public const int EQUIP_GRADE1_ITEM = 41000101;
		public const int TRANSCEND_STONE_ITEM = 42100001;
		public const int UNIFORM_ITEM = 31000001;
		public const int ROSTER_ADD_CASH = 100;		// ManageRosterAddTBL: the second roster
		public const int TRAINING_HELP_ITEM = 44000001;	// 30 minutes off a training (44000002: 60)

		// Result codes the client's team manage handlers tell apart.
		const byte TEAM_OK = 0;
		const byte TEAM_NO_CARD = 1;		// lineup optimize: NotExistsCard
		const byte TEAM_POSITION_ERROR = 2;
		const byte TEAM_COUNT_ERROR = 3;
		const byte TEAM_ROSTER_ERROR = 5;
		const byte EQUIP_NO_PLAYER = 1;
		const byte EQUIP_NO_ITEM = 2;
		const byte EQUIP_WORN = 3;
		const byte ENCHANT_NOT_ENOUGH_POINT = 6;
		const byte ENCHANT_NOT_ENOUGH_CASH = 7;
		const byte TRAINING_NO_SLOT = 1;
		const byte TRAINING_NO_CARD = 2;
		const byte TRAINING_BUSY = 3;
		const byte TRAINING_NO_MONEY = 4;
		const byte TRAINING_NO_CASH = 3;		// slot add: NotEnough Money
		const byte TRAINING_SLOT_MAX = 3;		// TrainingLobbyData: 1 ~ 3 slots
		const byte MIX_NOT_ENOUGH_POINT = 3;

		public const int ENCHANT_EVENT_RATE = 100;	// enchant event: 100 is none

		/// <summary>
		/// A grade of equipment: its item, the experience to fill it, what one piece of it gives as
		/// material, the chance (percent) of a transcend to the next grade, the stones it takes,
		/// and its worth as combine material.
		/// </summary>
		class EquipGrade
		{
			public int grade;
			public int itemID;
			public int maxExp;
			public int addExp;
			public int transcendPer;
			public int stones;
			public int mixValue;
			public int nextItemID;
		}

		static readonly EquipGrade[] s_EquipGrades =
		{
			new EquipGrade { grade = 1, itemID = 41000101, maxExp = 1000, addExp = 100, transcendPer = 50, stones = 2, mixValue = 1, nextItemID = 41000201 },
			new EquipGrade { grade = 2, itemID = 41000201, maxExp = 2000, addExp = 150, transcendPer = 30, stones = 4, mixValue = 3, nextItemID = 41000301 },
			new EquipGrade { grade = 3, itemID = 41000301, maxExp = 3000, addExp = 200, transcendPer = 0, stones = 0, mixValue = 9, nextItemID = 0 },
		};

		static EquipGrade FindGrade(int itemID)
		{
			foreach (EquipGrade g in s_EquipGrades)
				if (g.itemID == itemID) return g;
			return null;
		}

		partial void RegisterTeamHandlers()
		{
			On(PROTOCOL_TYPE.N_MANAGEMENT_ENTER, (s, b, e) => { });
			On(PROTOCOL_TYPE.R_MANAGE_LOBBY_INFO, OnManageLobbyInfo);
			On(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP, (s, b, e) => OnSwapLineup(s, b, PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP));
			On(PROTOCOL_TYPE.R_TEAMCARD_SWAPLINEUP_POSITION, (s, b, e) => OnSwapLineup(s, b, PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP_POSITION));
			On(PROTOCOL_TYPE.R_TEAMCARD_SWAPINVEN, OnSwapInven);
			On(PROTOCOL_TYPE.R_TEAMDECK_REGIST, OnTeamDeckRegist);
			On(PROTOCOL_TYPE.N_TEAMDECK_REGIST, (s, b, e) => { int[] ids = { b.Int(), b.Int(), b.Int(), b.Int() }; if (s.account != null && b.Byte() == 1) s.account.teamDeck = ids; });
			On(PROTOCOL_TYPE.R_LINEUP_OPTIMIZE, OnLineupOptimize);
			On(PROTOCOL_TYPE.R_ROSTER_PURCHASE, OnRosterPurchase);
			On(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT, OnPlayerEnchant);
			On(PROTOCOL_TYPE.R_TEAMCARD_ENCHANT_CARD_PRICE, OnEnchantCardPrice);
			On(PROTOCOL_TYPE.R_TEAMCARD_SKILL_REGRANT, OnSkillRegrant);
			On(PROTOCOL_TYPE.R_TRAINING_INFO, OnTrainingInfo);
			On(PROTOCOL_TYPE.R_TRAINING_START, OnTrainingStart);
			On(PROTOCOL_TYPE.R_TRAINING_END, OnTrainingEnd);
			On(PROTOCOL_TYPE.R_TRAINING_CANCEL, OnTrainingCancel);
			On(PROTOCOL_TYPE.R_TRAINING_USE_ITEM, OnTrainingUseItem);
			On(PROTOCOL_TYPE.R_TRAINING_SLOT_ADD, OnTrainingSlotAdd);
			On(PROTOCOL_TYPE.R_TEAMCARD_EQUIP_ITEM, OnEquipItem);
			On(PROTOCOL_TYPE.R_TEAMCARD_UNEQUIP_ITEM, OnUnequipItem);
			On(PROTOCOL_TYPE.R_EQUIP_EXPUP, OnEquipExpUp);
			On(PROTOCOL_TYPE.R_EQUIP_ENCHANT, OnEquipTranscend);
			On(PROTOCOL_TYPE.R_EQUIP_ITEM_MIX, OnEquipMix);
			// The equipment events running: none (the exp up, OnEquipExpUp, adds no event's share), so
			// none is told. Nothing of the client asks yet (the team scene's OnSend_R_EQUIPEVENT_INFO has no caller).
			On(PROTOCOL_TYPE.R_EQUIPEVENT_INFO, (s, b, e) => s.Send(PROTOCOL_TYPE.A_EQUIPEVENT_INFO, new BodyWriter().Byte(0), e));
			On(PROTOCOL_TYPE.R_EQUIP_UNIFORM, OnEquipUniform);
			On(PROTOCOL_TYPE.R_UNEQUIP_UNIFORM, OnUnequipUniform);
			On(PROTOCOL_TYPE.R_ITEM_DELETE, OnItemDelete);
		}

		/// <summary>
		/// The equipment part of the item load: every piece, then who wears which.
		/// </summary>
		static void WriteEquips(Account a, BodyWriter w)
		{
			w.Short(a.equips.Count);
			foreach (Equip e in a.equips)
				w.Int(e.uniqueID).Int(e.itemID).Int(e.exp).Byte(e.transcend);
			List<Equip> worn = a.equips.FindAll(e => e.playerUID != 0);
			w.Short(worn.Count);
			foreach (Equip e in worn)
				w.Int(e.playerUID).Int(e.uniqueID);
		}

		static Card FindCard(Account a, int uniqueID)
		{
			return a.cards.Find(c => c.uniqueID == uniqueID);
		}

		static long CardPrice(int enchant)
		{
			return 1000L * Math.Max(1, enchant);
		}

		#region Lobby and lineup

		void OnManageLobbyInfo(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			session.Send(PROTOCOL_TYPE.A_MANAGE_LOBBY_INFO, new BodyWriter().Byte(a == null ? 1 : 0).Byte(a != null ? a.training.Count : 0).Int(ENCHANT_EVENT_RATE));
		}

		// A batter of the starting nine: a field position (or DH) and a batting order 1..9.
		static bool IsStarter(Card c)
		{
			return c.position < (byte)PlayerPosition.SP && 1 <= c.batNum && c.batNum <= 9;
		}

		static bool InLineup(Card c)
		{
			return c.position != 0 || c.batNum != 0;
		}

		// A swap's roster and its two cards of the account (unique id, then player id, each).
		static byte ReadSwap(Session session, BodyReader body, out Card dest, out Card src)
		{
			byte rosterNo = body.Byte();
			int destUID = body.Int();
			body.Int();
			int srcUID = body.Int();
			body.Int();
			Account a = session.account;
			dest = a != null ? FindCard(a, destUID) : null;
			src = a != null ? FindCard(a, srcUID) : null;
			return rosterNo;
		}

		/// <summary>
		/// Two cards of the lineup swap (A_TEAMCARD_SWAPLINEUP) their order: two starters keep
		/// their positions, else (a substitute, the pitchers) each takes the other's slot with its
		/// position; or swap (A_TEAMCARD_SWAPLINEUP_POSITION) the positions of two starters, who
		/// keep their order. A card of another account (or none, or out of the lineup) is refused.
		/// </summary>
		void OnSwapLineup(Session session, BodyReader body, PROTOCOL_TYPE answer)
		{
			Card dest, src;
			byte rosterNo = ReadSwap(session, body, out dest, out src);
			byte dh = body.Byte();

			bool position = answer == PROTOCOL_TYPE.A_TEAMCARD_SWAPLINEUP_POSITION;
			byte ret = TEAM_OK;
			if (rosterNo != 1) ret = TEAM_ROSTER_ERROR;
			else if (dest == null || src == null || dest == src || !InLineup(dest) || !InLineup(src)) ret = TEAM_NO_CARD;
			else if (position && (!IsStarter(dest) || !IsStarter(src))) ret = TEAM_POSITION_ERROR;
			if (ret != TEAM_OK)
			{
				session.Send(answer, new BodyWriter().Byte(ret));
				return;
			}

			bool starters = IsStarter(dest) && IsStarter(src);
			byte pos = dest.position, num = dest.batNum;
			if (position || !starters)
			{
				dest.position = src.position;
				src.position = pos;
			}
			if (!position)
			{
				dest.batNum = src.batNum;
				src.batNum = num;
			}

			BodyWriter w = new BodyWriter().Byte(TEAM_OK).Byte(rosterNo);
			w.Int(dest.uniqueID).Byte(dest.position).Byte(dest.batNum);
			w.Int(src.uniqueID).Byte(src.position).Byte(src.batNum);
			w.Byte(dh);
			session.Send(answer, w);
		}

		/// <summary>
		/// A card out of the lineup (src) takes the place (position and slot) of one in it (dest),
		/// who leaves the lineup.
		/// </summary>
		void OnSwapInven(Session session, BodyReader body, byte enc)
		{
			Card dest, src;
			byte rosterNo = ReadSwap(session, body, out dest, out src);
			if (rosterNo != 1 || dest == null || src == null || !InLineup(dest) || InLineup(src))
			{
				session.Send(PROTOCOL_TYPE.A_TEAMCARD_SWAPINVEN, new BodyWriter().Byte(rosterNo != 1 ? TEAM_ROSTER_ERROR : TEAM_NO_CARD));
				return;
			}

			src.position = dest.position; src.batNum = dest.batNum;
			dest.position = 0; dest.batNum = 0;

			// The slot the card coming in now holds, for both (the client keeps a DH there).
			BodyWriter w = new BodyWriter().Byte(TEAM_OK).Byte(rosterNo).Int(dest.uniqueID).Int(src.uniqueID);
			w.Byte(src.position).Byte(src.batNum).Byte(src.position).Byte(src.batNum);
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_SWAPINVEN, w);
		}

		/// <summary>
		/// The roster's team decks: each one given (0: none) must be a deck of TeamDeckTBL of that
		/// place's group (year, team, player kind, enchant); the client checks its lineup holds it.
		/// </summary>
		void OnTeamDeckRegist(Session session, BodyReader body, byte enc)
		{
			byte rosterNo = body.Byte();
			int[] ids = { body.Int(), body.Int(), body.Int(), body.Int() };
			TeamDeck.GroupType[] groups = { TeamDeck.GroupType.Year, TeamDeck.GroupType.Team, TeamDeck.GroupType.PlayerKind, TeamDeck.GroupType.Enchant };

			Account a = session.account;
			byte ret = (a == null || rosterNo != 1) ? TEAM_ROSTER_ERROR : TEAM_OK;
			for (int i = 0; i < ids.Length && ret == TEAM_OK; i++)
			{
				string[] row = ids[i] != 0 ? FindRow("TeamDeckTBL", ids[i]) : null;
				if (ids[i] != 0 && (row == null || int.Parse(row[2]) != (int)groups[i]))
					ret = TEAM_NO_CARD;
			}
			if (ret != TEAM_OK)
			{
				session.Send(PROTOCOL_TYPE.A_TEAMDECK_REGIST, new BodyWriter().Byte(ret));
				return;
			}

			a.teamDeck = ids;
			session.Send(PROTOCOL_TYPE.A_TEAMDECK_REGIST, new BodyWriter().Byte(TEAM_OK).Byte(rosterNo).Int(ids[0]).Int(ids[1]).Int(ids[2]).Int(ids[3]));
		}

		/// <summary>
		/// The second roster bought for its cash (ManageRosterAddTBL); it holds the same lineup.
		/// </summary>
		void OnRosterPurchase(Session session, BodyReader body, byte enc)
		{
			byte rosterNo = body.Byte();
			Account a = session.account;
			if (a == null || rosterNo != 2 || a.rosters >= rosterNo || a.cash < ROSTER_ADD_CASH)
			{
				session.Send(PROTOCOL_TYPE.A_ROSTER_PURCHASE, new BodyWriter().Byte(TEAM_ROSTER_ERROR), enc);
				return;
			}
			a.cash -= ROSTER_ADD_CASH;
			a.rosters = rosterNo;
			List<Card> lineup = Lineup(a);
			BodyWriter w = new BodyWriter().Byte(TEAM_OK).Byte(rosterNo).Long(a.cash).Byte(lineup.Count);
			foreach (Card c in lineup)
				w.Byte(rosterNo).Byte(c.position).Byte(c.batNum).Int(c.uniqueID).Byte(0);
			session.Send(PROTOCOL_TYPE.A_ROSTER_PURCHASE, w, enc);
		}

		static List<Card> Lineup(Account a)
		{
			return a.cards.FindAll(InLineup);
		}

		/// <summary>
		/// The lineup the client's optimizer computed becomes the roster's: every card must be the
		/// account's, the nine batting slots (0 to 8) each taken once and a starting pitcher there.
		/// The lineup is answered back as stored.
		/// </summary>
		void OnLineupOptimize(Session session, BodyReader body, byte enc)
		{
			byte rosterNo = body.Byte();
			body.Byte();		// lineup type
			int count = body.Byte();
			List<int> uids = new List<int>();
			List<byte> positions = new List<byte>();
			List<byte> slots = new List<byte>();
			List<byte> dhs = new List<byte>();
			for (int i = 0; i < count; i++)
			{
				uids.Add(body.Int());
				positions.Add(body.Byte());
				slots.Add(body.Byte());
				dhs.Add(body.Byte());
			}

			Account a = session.account;
			byte ret = TEAM_OK;
			if (a == null || rosterNo != 1)
				ret = TEAM_ROSTER_ERROR;
			else
			{
				HashSet<int> battingSlots = new HashSet<int>();
				bool starter = false;
				for (int i = 0; i < count && ret == TEAM_OK; i++)
				{
					if (uids[i] == 0)
						continue;		// the empty DH entry of a lineup without DH
					if (FindCard(a, uids[i]) == null)
						ret = TEAM_NO_CARD;
					else if (positions[i] == (byte)PlayerPosition.SP)
						starter |= slots[i] == 0;
					else if (positions[i] < (byte)PlayerPosition.SP && slots[i] < 9 && !battingSlots.Add(slots[i]))
						ret = TEAM_POSITION_ERROR;
				}
				if (ret == TEAM_OK && (battingSlots.Count < 8 || !starter))
					ret = TEAM_COUNT_ERROR;
			}

			if (ret != TEAM_OK)
			{
				session.Send(PROTOCOL_TYPE.A_LINEUP_OPTIMIZE, new BodyWriter().Byte(ret));
				return;
			}

			// Slots the old lineup held and the new one does not are emptied first (a player 0 entry).
			HashSet<int> newSlots = new HashSet<int>();
			for (int i = 0; i < count; i++)
				newSlots.Add(SlotKey(positions[i], slots[i]));
			List<Card> stale = a.cards.FindAll(c => !newSlots.Contains(SlotKey(c.position, c.batNum)));

			BodyWriter w = new BodyWriter().Byte(TEAM_OK).Byte(rosterNo).Byte(stale.Count + count);
			foreach (Card c in stale)
				w.Int(0).Byte(c.position).Byte(c.batNum).Byte(0);
			for (int i = 0; i < count; i++)
			{
				Card c = FindCard(a, uids[i]);
				if (c != null)
				{
					c.position = positions[i];
					c.batNum = slots[i];
				}
				w.Int(uids[i]).Byte(positions[i]).Byte(slots[i]).Byte(dhs[i]);
			}
			session.Send(PROTOCOL_TYPE.A_LINEUP_OPTIMIZE, w);
		}

		#endregion

		// A lineup slot: pitchers and batters number their slots apart.
		static int SlotKey(byte position, byte slot)
		{
			bool pitcher = position >= (byte)PlayerPosition.SP && position <= (byte)PlayerPosition.CP;
			return (pitcher ? 1000 : 0) + slot;
		}

		#region Player enchant

		/// <summary>
		/// Enchant cost and chance, as ManageEnchantPerTBL holds them: 1000 gold per step of the
		/// target, and a chance that rises with the material's enchant and falls with the target's.
		/// </summary>
		public static int EnchantMoney(int targetEnchant)
		{
			return 1000 * (targetEnchant + 1);
		}

		public static double EnchantChance(int targetEnchant, int materialEnchant)
		{
			if (materialEnchant < 1)
				return 0;
			double per = 100.0 * materialEnchant / (targetEnchant + 2);
			if (targetEnchant >= 5) per /= 2;
			return Math.Min(100.0, Math.Round(per, 1));
		}

		/// <summary>
		/// The material card is used up; on success the target goes up one step, on failure it
		/// falls back to step 1 unless protected (the protection is paid in cash) and keeps the
		/// points of the failure.
		/// </summary>
		void OnPlayerEnchant(Session session, BodyReader body, byte enc)
		{
			int destUID = body.Int();
			int srcUID = body.Int();
			byte protect = body.Byte();
			int protectCost = body.Int();

			Account a = session.account;
			Card dest = a != null ? FindCard(a, destUID) : null;
			Card src = a != null ? FindCard(a, srcUID) : null;
			if (dest == null || src == null || dest == src)
			{
				session.Send(PROTOCOL_TYPE.A_TEAMCARD_ENCHANT, new BodyWriter().Byte(1));
				return;
			}

			int money = EnchantMoney(dest.enchant);
			if (a.point < money)
			{
				session.Send(PROTOCOL_TYPE.A_TEAMCARD_ENCHANT, new BodyWriter().Byte(ENCHANT_NOT_ENOUGH_POINT));
				return;
			}
			if (protect != 0 && a.cash < protectCost)
			{
				session.Send(PROTOCOL_TYPE.A_TEAMCARD_ENCHANT, new BodyWriter().Byte(ENCHANT_NOT_ENOUGH_CASH));
				return;
			}

			a.point -= money;
			if (protect != 0)
				a.cash -= protectCost;

			bool success = m_Random.NextDouble() * 100.0 < EnchantChance(dest.enchant, src.enchant);
			int enchantPoint = 0;
			if (success)
				dest.enchant++;
			else
			{
				if (protect == 0)
					dest.enchant = 1;
				enchantPoint = 100000 * src.enchant;
			}
			a.cards.Remove(src);
			foreach (Equip e in a.equips)
				if (e.playerUID == srcUID) e.playerUID = 0;

			BodyWriter w = new BodyWriter().Byte(0);
			w.Byte(success ? 1 : 0).Byte(protect != 0 ? 1 : 0);
			w.Int(dest.uniqueID).Byte(dest.enchant);
			w.Int(srcUID);
			w.Long(a.point).Long(a.cash).Long(CardPrice(dest.enchant));
			w.Int(enchantPoint);
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_ENCHANT, w);
		}

		void OnEnchantCardPrice(Session session, BodyReader body, byte enc)
		{
			int playerID = body.Int();
			byte enchant = body.Byte();
			BodyWriter w = new BodyWriter().Int(playerID).Byte(enchant).Long(CardPrice(enchant)).Byte(enchant + 1).Long(CardPrice(enchant + 1));
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_ENCHANT_CARD_PRICE, w);
		}

		/// <summary>
		/// A card of the account gets a new skill of SkillListTBL, one of its side (a pitcher's raises a
		/// pitcher's stat, a batter's a batter's), for the cash of SkillChangeCostTBL for its kind (the
		/// answer tells only the cash left, so that is what it takes); refused: a card the account
		/// does not hold, too little cash.
		/// </summary>
		void OnSkillRegrant(Session session, BodyReader body, byte enc)
		{
			int uID = body.Int();
			Account a = session.account;
			Card c = a != null ? FindCard(a, uID) : null;
			string[] player = c != null ? FindRow("PlayerTBL", c.playerID) : null;
			string[] cost = player != null ? FindRow("SkillChangeCostTBL", int.Parse(player[7])) : null;
			if (cost == null || a.cash < int.Parse(cost[1]))
			{
				session.Send(PROTOCOL_TYPE.A_TEAMCARD_SKILL_REGRANT, new BodyWriter().Byte(cost == null ? 1 : ENCHANT_NOT_ENOUGH_CASH));
				return;
			}
			bool pitcher = PlayerData.IsPitcherPosition((PlayerPosition)int.Parse(player[10]));
			List<int> skills = ReadTable("SkillListTBL").FindAll(r =>
			{
				AddStatType stat = (AddStatType)int.Parse(r[7]);
				return pitcher == (stat >= AddStatType.P_Control && stat <= AddStatType.P_Recovery || stat == AddStatType.P_AllStat) && int.Parse(r[0]) != c.skill;
			}).ConvertAll(r => int.Parse(r[0]));
			if (skills.Count > 0)
				c.skill = skills[m_Random.Next(skills.Count)];
			a.cash -= int.Parse(cost[1]);
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_SKILL_REGRANT, new BodyWriter().Byte(0).Int(c.uniqueID).Int(c.skill).Long(a.cash));
		}

		#endregion

		#region Training

		void OnTrainingInfo(Session session, BodyReader body, byte enc)
		{
			Account a = session.account;
			BodyWriter w = new BodyWriter();
			if (a == null)
			{
				session.Send(PROTOCOL_TYPE.A_TRAINING_INFO, w.Byte(0));
				return;
			}
			w.Byte(a.training.Count);
			foreach (TrainingSlot t in a.training)
			{
				// The client takes the last field as the time left (TrainingManager.Add's remainTime).
				Card c = t.cardUID != 0 ? FindCard(a, t.cardUID) : null;
				w.Byte(t.slotIndex).Int(t.cardUID).Byte(c != null ? c.enchant : 0).Byte(t.step).Int(Remain(t));
			}
			session.Send(PROTOCOL_TYPE.A_TRAINING_INFO, w);
		}

		// The seconds left; a training past its end answers a negative time (TrainingSlotData.AdjustTime
		// takes 0 for a slot not running).
		static int Remain(TrainingSlot t)
		{
			double left = (t.end - DateTime.Now).TotalSeconds;
			return t.cardUID == 0 ? 0 : left > 0 ? (int)Math.Ceiling(left) : Math.Min(-1, (int)left);
		}

		/// <summary>
		/// A training step's time (seconds) and gold, as the client's TrainingCostTBL gives them for
		/// the card's kind (PlayerTBL) and enchant; false for none.
		/// </summary>
		static bool TrainingCost(Card card, int step, out int seconds, out int gold)
		{
			seconds = gold = 0;
			string[] player = FindRow("PlayerTBL", card.playerID);
			foreach (string[] row in ReadTable("TrainingCostTBL"))
			{
				if (player == null || row[0] != player[7] || int.Parse(row[1]) != card.enchant || step < 1 || TrainingCostData.Max < step)
					continue;
				seconds = int.Parse(row[3 + 4 * (step - 1)]);
				gold = int.Parse(row[4 + 4 * (step - 1)]);
				return true;
			}
			return false;
		}

		/// <summary>
		/// A card goes into an empty slot and trains its first step, for the time and gold of
		/// TrainingCostTBL.
		/// </summary>
		void OnTrainingStart(Session session, BodyReader body, byte enc)
		{
			byte slotIndex = body.Byte();
			int cardUID = body.Int();
			int trainerUID = body.Int();
			int trainerCount = body.Int();

			Account a = session.account;
			TrainingSlot slot = a != null ? a.training.Find(t => t.slotIndex == slotIndex) : null;
			Card card = a != null ? FindCard(a, cardUID) : null;
			int seconds = 0, gold = 0;
			byte ret = TEAM_OK;
			if (slot == null) ret = TRAINING_NO_SLOT;
			else if (card == null || !TrainingCost(card, 1, out seconds, out gold)) ret = TRAINING_NO_CARD;
			else if (slot.cardUID != 0 || a.training.Exists(t => t.cardUID == cardUID)) ret = TRAINING_BUSY;
			else if (a.point < gold) ret = TRAINING_NO_MONEY;
			if (ret != TEAM_OK)
			{
				session.Send(PROTOCOL_TYPE.A_TRAINING_START, new BodyWriter().Byte(ret));
				return;
			}

			a.point -= gold;
			slot.cardUID = cardUID;
			slot.step = 1;
			slot.end = DateTime.Now.AddSeconds(seconds);

			BodyWriter w = new BodyWriter().Byte(TEAM_OK);
			w.Int(trainerUID).Int(trainerCount).Long(a.point);
			w.Byte(slotIndex).Int(cardUID).Byte(card.enchant).Byte(slot.step).Int(seconds);
			session.Send(PROTOCOL_TYPE.A_TRAINING_START, w);
		}

		/// <summary>
		/// A finished training raises the card one enchant step and empties the slot; one still
		/// running is refused (1).
		/// </summary>
		void OnTrainingEnd(Session session, BodyReader body, byte enc)
		{
			byte slotIndex = body.Byte();
			Account a = session.account;
			TrainingSlot slot = a != null ? a.training.Find(t => t.slotIndex == slotIndex) : null;
			Card card = (slot != null && slot.cardUID != 0) ? FindCard(a, slot.cardUID) : null;
			if (card == null || DateTime.Now < slot.end)
			{
				session.Send(PROTOCOL_TYPE.A_TRAINING_END, new BodyWriter().Byte(1));
				return;
			}

			int before = card.enchant;
			card.enchant++;
			BodyWriter w = new BodyWriter().Byte(TEAM_OK);
			w.Int(card.uniqueID).Long(CardPrice(card.enchant));
			w.Byte(1).Byte(card.enchant).Byte(before).Byte(slot.step + 1);
			slot.cardUID = 0;
			slot.step = 0;
			session.Send(PROTOCOL_TYPE.A_TRAINING_END, w);
		}

		void OnTrainingCancel(Session session, BodyReader body, byte enc)
		{
			byte slotIndex = body.Byte();
			Account a = session.account;
			TrainingSlot slot = a != null ? a.training.Find(t => t.slotIndex == slotIndex) : null;
			if (slot == null || slot.cardUID == 0)
			{
				session.Send(PROTOCOL_TYPE.A_TRAINING_CANCEL, new BodyWriter().Byte(1));
				return;
			}
			slot.cardUID = 0;
			slot.step = 0;
			session.Send(PROTOCOL_TYPE.A_TRAINING_CANCEL, new BodyWriter().Byte(TEAM_OK).Byte(slotIndex));
		}

		/// <summary>
		/// Help items (ItemTBL's TraiingHelpItem, their value in minutes) shorten a running
		/// training; each is used up by the count given. The answer holds what is left of each and
		/// the training's time left.
		/// </summary>
		void OnTrainingUseItem(Session session, BodyReader body, byte enc)
		{
			byte slotIndex = body.Byte();
			int count = body.Byte();
			List<KeyValuePair<int, int>> uses = new List<KeyValuePair<int, int>>();
			for (int i = 0; i < count; i++)
			{
				int uniqueID = body.Int();
				uses.Add(new KeyValuePair<int, int>(uniqueID, body.Int()));
			}

			Account a = session.account;
			TrainingSlot slot = a != null ? a.training.Find(t => t.slotIndex == slotIndex) : null;
			byte ret = (slot == null || Remain(slot) <= 0 || uses.Count == 0) ? TRAINING_NO_SLOT : TEAM_OK;
			int minutes = 0;
			foreach (KeyValuePair<int, int> use in uses)
			{
				Item item = ret == TEAM_OK ? a.items.Find(i => i.uniqueID == use.Key) : null;
				string[] row = item != null ? FindRow("ItemTBL", item.itemID) : null;
				if (row == null || int.Parse(row[5]) != (int)ITEM_EFFECT_CATEGORY.TraiingHelpItem || use.Value <= 0 || item.count < use.Value)
					ret = TRAINING_NO_SLOT;
				else
					minutes += int.Parse(row[6]) * use.Value;
			}
			if (ret != TEAM_OK)
			{
				session.Send(PROTOCOL_TYPE.A_TRAINING_USE_ITEM, new BodyWriter().Byte(ret));
				return;
			}

			slot.end = slot.end.AddMinutes(-minutes);
			BodyWriter w = new BodyWriter().Byte(TEAM_OK).Byte(slotIndex).Byte(uses.Count);
			foreach (KeyValuePair<int, int> use in uses)
			{
				Item item = a.items.Find(i => i.uniqueID == use.Key);
				item.count -= use.Value;
				w.Int(item.uniqueID).Int(item.count);
				if (item.count == 0)
					a.items.Remove(item);
			}
			session.Send(PROTOCOL_TYPE.A_TRAINING_USE_ITEM, w.Int(Remain(slot)));
		}

		/// <summary>
		/// The next locked slot (up to TRAINING_SLOT_MAX) opens for TrainingOpenCostTBL's cash.
		/// </summary>
		void OnTrainingSlotAdd(Session session, BodyReader body, byte enc)
		{
			int slotIndex = body.Int();
			Account a = session.account;
			List<string[]> cost = ReadTable("TrainingOpenCostTBL");
			long cash = cost.Count > 0 ? long.Parse(cost[0][1]) : 0;
			byte ret = TEAM_OK;
			if (a == null || slotIndex != a.training.Count + 1 || TRAINING_SLOT_MAX < slotIndex) ret = TRAINING_NO_SLOT;
			else if (a.cash < cash) ret = TRAINING_NO_CASH;
			if (ret != TEAM_OK)
			{
				session.Send(PROTOCOL_TYPE.A_TRAINING_SLOT_ADD, new BodyWriter().Byte(ret));
				return;
			}

			a.cash -= cash;
			a.training.Add(new TrainingSlot { slotIndex = (byte)slotIndex });
			session.Send(PROTOCOL_TYPE.A_TRAINING_SLOT_ADD, new BodyWriter().Byte(TEAM_OK).Byte(a.training.Count).Long(a.cash));
		}

		#endregion

		#region Equipment

		/// <summary>
		/// A piece no one wears goes on the card; what he wore of the same kind is used up, as the
		/// client's EquipManager does.
		/// </summary>
		void OnEquipItem(Session session, BodyReader body, byte enc)
		{
			int cardUID = body.Int();
			int eqUID = body.Int();

			Account a = session.account;
			Card card = a != null ? FindCard(a, cardUID) : null;
			Equip equip = a != null ? a.equips.Find(e => e.uniqueID == eqUID) : null;
			byte ret = TEAM_OK;
			if (card == null) ret = EQUIP_NO_PLAYER;
			else if (equip == null || FindGrade(equip.itemID) == null) ret = EQUIP_NO_ITEM;
			else if (equip.playerUID != 0) ret = EQUIP_WORN;
			if (ret != TEAM_OK)
			{
				session.Send(PROTOCOL_TYPE.A_TEAMCARD_EQUIP_ITEM, new BodyWriter().Byte(ret));
				return;
			}

			// Every piece held here is a bat (EquipType 1): one slot.
			a.equips.RemoveAll(e => e.playerUID == cardUID);
			equip.playerUID = cardUID;
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_EQUIP_ITEM, new BodyWriter().Byte(TEAM_OK).Int(cardUID).Int(eqUID).Byte(1));
		}

		void OnUnequipItem(Session session, BodyReader body, byte enc)
		{
			int cardUID = body.Int();
			List<int> uids = ReadInts(body);

			Account a = session.account;
			if (a == null || FindCard(a, cardUID) == null || uids.Exists(u => !a.equips.Exists(e => e.uniqueID == u && e.playerUID == cardUID)))
			{
				session.Send(PROTOCOL_TYPE.A_TEAMCARD_UNEQUIP_ITEM, new BodyWriter().Byte(EQUIP_NO_ITEM));
				return;
			}

			BodyWriter w = new BodyWriter().Byte(TEAM_OK).Long(a.point).Long(a.cash).Int(cardUID).Byte(uids.Count);
			foreach (int u in uids)
			{
				a.equips.Find(e => e.uniqueID == u).playerUID = 0;
				w.Int(u);
			}
			session.Send(PROTOCOL_TYPE.A_TEAMCARD_UNEQUIP_ITEM, w);
		}

		/// <summary>
		/// The materials (pieces no one wears) are used up and their experience goes into the
		/// piece, up to its grade's full experience.
		/// </summary>
		void OnEquipExpUp(Session session, BodyReader body, byte enc)
		{
			int eqUID = body.Int();
			List<int> mats = ReadInts(body);
			int itemCount = body.Byte();
			for (int i = 0; i < itemCount; i++)
			{
				body.Int();
				body.Int();
			}

			Account a = session.account;
			Equip target = a != null ? a.equips.Find(e => e.uniqueID == eqUID) : null;
			EquipGrade grade = target != null ? FindGrade(target.itemID) : null;
			List<Equip> used = new List<Equip>();
			foreach (int u in mats)
			{
				Equip m = a != null ? a.equips.Find(e => e.uniqueID == u) : null;
				if (m == null || m == target || m.playerUID != 0 || used.Contains(m))
				{
					used = null;
					break;
				}
				used.Add(m);
			}
			if (grade == null || used == null || used.Count == 0)
			{
				session.Send(PROTOCOL_TYPE.A_EQUIP_EXPUP, new BodyWriter().Byte(grade == null ? 1 : 2));
				return;
			}
			if (target.exp >= grade.maxExp)
			{
				session.Send(PROTOCOL_TYPE.A_EQUIP_EXPUP, new BodyWriter().Byte(3));
				return;
			}

			BodyWriter w = new BodyWriter().Byte(TEAM_OK).Int(eqUID).Byte(used.Count);
			foreach (Equip m in used)
			{
				EquipGrade mg = FindGrade(m.itemID);
				target.exp += (mg != null ? mg.addExp : 0) + m.exp / 2;
				a.equips.Remove(m);
				w.Int(m.uniqueID);
			}
			target.exp = Math.Min(grade.maxExp, target.exp);
			w.Byte(0);
			w.Int(target.exp);
			session.Send(PROTOCOL_TYPE.A_EQUIP_EXPUP, w);
		}

		/// <summary>
		/// A piece at full experience takes its grade's stones and becomes the next grade (its
		/// experience starts again), or on failure keeps its grade, loses its experience and counts
		/// one more failed transcend.
		/// </summary>
		void OnEquipTranscend(Session session, BodyReader body, byte enc)
		{
			int eqUID = body.Int();
			ReadInts(body);		// the stones' unique ids

			Account a = session.account;
			Equip target = a != null ? a.equips.Find(e => e.uniqueID == eqUID) : null;
			EquipGrade grade = target != null ? FindGrade(target.itemID) : null;
			Item stones = a != null ? a.items.Find(i => i.itemID == TRANSCEND_STONE_ITEM) : null;
			byte ret = TEAM_OK;
			if (grade == null) ret = 3;
			else if (grade.nextItemID == 0 || target.exp < grade.maxExp) ret = 2;
			else if (stones == null || stones.count < grade.stones) ret = 1;
			if (ret != TEAM_OK)
			{
				session.Send(PROTOCOL_TYPE.A_EQUIP_ENCHANT, new BodyWriter().Byte(ret));
				return;
			}

			stones.count -= grade.stones;
			bool success = m_Random.Next(100) < grade.transcendPer;
			if (success)
			{
				target.itemID = grade.nextItemID;
				target.transcend = 0;
			}
			else
				target.transcend++;
			target.exp = 0;

			BodyWriter w = new BodyWriter().Byte(TEAM_OK);
			w.Byte(success ? 1 : 0).Byte(target.transcend).Int(target.uniqueID).Int(target.exp).Int(target.itemID);
			w.Byte(1).Int(stones.uniqueID).Int(grade.stones);
			w.Long(a.point).Long(a.cash);
			if (stones.count <= 0)
				a.items.Remove(stones);
			session.Send(PROTOCOL_TYPE.A_EQUIP_ENCHANT, w);
		}

		/// <summary>
		/// Combine, as ItemMixTBL rules it: the materials' summed worth (ItemCostsTBL) picks the
		/// grades the new piece can have and the gold it costs; the materials are used up.
		/// </summary>
		void OnEquipMix(Session session, BodyReader body, byte enc)
		{
			List<int> uids = ReadInts(body);

			Account a = session.account;
			List<Equip> mats = new List<Equip>();
			int worth = 0;
			foreach (int u in uids)
			{
				Equip m = a != null ? a.equips.Find(e => e.uniqueID == u) : null;
				EquipGrade g = m != null ? FindGrade(m.itemID) : null;
				if (g == null || m.playerUID != 0 || mats.Contains(m))
				{
					mats = null;
					break;
				}
				mats.Add(m);
				worth += g.mixValue;
			}
			if (mats == null || mats.Count < 3)
			{
				session.Send(PROTOCOL_TYPE.A_EQUIP_ITEM_MIX, new BodyWriter().Byte(1));
				return;
			}

			int minGrade, maxGrade, cost;
			if (worth >= 15) { minGrade = 3; maxGrade = 3; cost = 2000; }
			else if (worth >= 5) { minGrade = 2; maxGrade = 3; cost = 1000; }
			else { minGrade = 1; maxGrade = 2; cost = 500; }
			if (a.point < cost)
			{
				session.Send(PROTOCOL_TYPE.A_EQUIP_ITEM_MIX, new BodyWriter().Byte(MIX_NOT_ENOUGH_POINT));
				return;
			}

			a.point -= cost;
			int resultGrade = m_Random.Next(minGrade, maxGrade + 1);
			Equip result = new Equip { uniqueID = a.nextUID++, itemID = s_EquipGrades[resultGrade - 1].itemID };
			a.equips.Add(result);

			BodyWriter w = new BodyWriter().Byte(TEAM_OK);
			w.Int(result.uniqueID).Int(result.itemID).Int(0);
			w.Long(a.point).Int(0).Long(a.cash);
			w.Byte(mats.Count);
			foreach (Equip m in mats)
			{
				a.equips.Remove(m);
				w.Int(m.uniqueID);
			}
			session.Send(PROTOCOL_TYPE.A_EQUIP_ITEM_MIX, w);
		}

		#endregion

		#region Uniform

		/// <summary>
		/// An item thrown away (a uniform from the uniform screen): the count asked of the one held, none left takes it out.
		/// </summary>
		void OnItemDelete(Session session, BodyReader body, byte enc)
		{
			int uniqueID = body.Int();
			int count = body.Int();

			Account a = session.account;
			Item item = a != null ? a.items.Find(i => i.uniqueID == uniqueID) : null;
			if (item == null || count <= 0 || item.count < count)
			{
				session.Send(PROTOCOL_TYPE.A_ITEM_DELETE, new BodyWriter().Byte(1));
				return;
			}
			item.count -= count;
			if (item.count == 0)
			{
				a.items.Remove(item);
				a.uniformRosters.Remove(uniqueID);
			}
			session.Send(PROTOCOL_TYPE.A_ITEM_DELETE, new BodyWriter().Byte(TEAM_OK).Int(uniqueID).Int(count).Int(item.count));
		}

		// The uniforms (inventory id) and the roster each goes on or off.
		static List<KeyValuePair<int, byte>> ReadUniformAsks(BodyReader body)
		{
			int count = body.Byte();
			List<KeyValuePair<int, byte>> asks = new List<KeyValuePair<int, byte>>();
			for (int i = 0; i < count; i++)
			{
				int invenID = body.Int();
				asks.Add(new KeyValuePair<int, byte>(invenID, body.Byte()));
			}
			return asks;
		}

		/// <summary>
		/// The uniform goes on each roster asked for (taking off what that roster wore).
		/// </summary>
		void OnEquipUniform(Session session, BodyReader body, byte enc)
		{
			List<KeyValuePair<int, byte>> asks = ReadUniformAsks(body);

			Account a = session.account;
			if (a == null || asks.Count == 0 || asks.Exists(p => !a.items.Exists(i => i.uniqueID == p.Key && i.itemID == UNIFORM_ITEM) || p.Value != 1))
			{
				session.Send(PROTOCOL_TYPE.A_EQUIP_UNIFORM, new BodyWriter().Byte(1));
				return;
			}

			BodyWriter w = new BodyWriter().Byte(TEAM_OK).Byte(asks.Count);
			foreach (KeyValuePair<int, byte> p in asks)
			{
				int bit = 1 << p.Value;
				foreach (int key in new List<int>(a.uniformRosters.Keys))
					a.uniformRosters[key] &= ~bit;
				int bits;
				a.uniformRosters.TryGetValue(p.Key, out bits);
				a.uniformRosters[p.Key] = bits | bit;
				w.Int(p.Key).Int(a.items.Find(i => i.uniqueID == p.Key).itemID).Byte(p.Value);
			}
			session.Send(PROTOCOL_TYPE.A_EQUIP_UNIFORM, w);
		}

		void OnUnequipUniform(Session session, BodyReader body, byte enc)
		{
			List<KeyValuePair<int, byte>> asks = ReadUniformAsks(body);

			Account a = session.account;
			int bits = 0;
			if (a == null || asks.Exists(p => !a.uniformRosters.TryGetValue(p.Key, out bits) || (bits & (1 << p.Value)) == 0))
			{
				session.Send(PROTOCOL_TYPE.A_UNEQUIP_UNIFORM, new BodyWriter().Byte(1));
				return;
			}

			BodyWriter w = new BodyWriter().Byte(TEAM_OK).Byte(asks.Count);
			foreach (KeyValuePair<int, byte> p in asks)
			{
				a.uniformRosters[p.Key] &= ~(1 << p.Value);
				w.Int(p.Key).Byte(p.Value);
			}
			session.Send(PROTOCOL_TYPE.A_UNEQUIP_UNIFORM, w);
		}

		#endregion
	}
}
