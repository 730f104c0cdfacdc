// Stand-in for the game server: the shop's goods (goods.txt) listed by category and bought with the
// account's money, each account's purchases of a limited goods counted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GameServer
{
	public partial class GameServer
	{
		// A_SHOP_BUY result codes the client's shop handler tells apart.
		const byte SHOP_OK = 0;
		const byte SHOP_NOT_ENOUGH_MONEY = 1;
		const byte SHOP_NOT_ENOUGH_MILEAGE = 2;
		const byte SHOP_GOODS_ERROR = 6;

		// GoodsBuyMethod and GoodsEventType of the client
		const byte BUY_GOLD = 1, BUY_DIAMOND = 2, BUY_MILEAGE = 3;
		const byte EVENT_NONE = 0, EVENT_PERSONAL_COUNT = 2;
		const int MONTHLY_PASS_ID = 5;		// the monthly shop's goods (goods.txt)

		class GoodsSlot
		{
			public long price;
			public long realPrice;
			public int count;
		}

		class Goods
		{
			public int goodsID;
			public byte category;
			public string money;
			public int itemID;
			public int limit;
			public List<GoodsSlot> slots = new List<GoodsSlot>();

			public byte buyMethod { get { return money == "cash" ? BUY_DIAMOND : money == "mileage" ? BUY_MILEAGE : BUY_GOLD; } }
		}

		Dictionary<int, Goods> m_Goods;
		readonly Dictionary<Account, Dictionary<int, int>> m_GoodsBought = new Dictionary<Account, Dictionary<int, int>>();
		int m_NextItemUID = 6001;

		Dictionary<int, Goods> LoadGoods()
		{
			Dictionary<int, Goods> goods = new Dictionary<int, Goods>();
			string path = Path.Combine(AppContext.BaseDirectory, "goods.txt");
			if (!File.Exists(path))
				return goods;
			foreach (string line in File.ReadAllLines(path))
			{
				if (line.Length == 0 || line[0] == '#')
					continue;
				string[] c = line.Split('\t');
				Goods g;
				if (!goods.TryGetValue(int.Parse(c[0]), out g))
					goods.Add(int.Parse(c[0]), g = new Goods { goodsID = int.Parse(c[0]), category = byte.Parse(c[1]), money = c[2], itemID = int.Parse(c[5]), limit = int.Parse(c[7]) });
				g.slots.Add(new GoodsSlot { price = long.Parse(c[3]), realPrice = long.Parse(c[4]), count = int.Parse(c[6]) });
			}
			return goods;
		}

		IEnumerable<Goods> GoodsOf(byte category)
		{
			if (m_Goods == null)
				m_Goods = LoadGoods();
			return m_Goods.Values.Where(g => g.category == category);
		}

		int Bought(Account a, int goodsID)
		{
			int n;
			StateOf(m_GoodsBought, a).TryGetValue(goodsID, out n);
			return n;
		}

		/// <summary>
		/// One goods of a shop list: its kind, item and product, its sale options (GoodsData.slotMaxCount
		/// of them, the unused ones empty), its order and the limit of a goods an account may buy
		/// only so often, with the account's purchases of it.
		/// </summary>
		static void WriteGoods(BodyWriter w, int goodsID, byte category, byte buyMethod, int itemID, int chargeID, List<GoodsSlot> slots, int limit, int bought)
		{
			w.Int(goodsID).Byte(category).Byte(0).Byte(buyMethod).Int(itemID).Int(chargeID);
			for (int i = 0; i < GOODS_SLOT_MAX; ++i)
			{
				GoodsSlot s = i < slots.Count ? slots[i] : null;
				w.Int(s != null ? s.count : 0).Int(s != null ? (int)s.price : 0).Int(s != null ? (int)s.realPrice : 0).Int(0).Int(0);
			}
			w.Byte(0).Byte(0).Str(string.Empty).Byte(0).Int(goodsID);
			w.Byte(limit > 0 ? EVENT_PERSONAL_COUNT : EVENT_NONE).Int(limit).Int(0).Int(bought);
			w.Byte(0).Byte(0).Byte(0);		// group purchase, show date, club level
		}

		/// <summary>
		/// Takes the price of the option from the account's money of the goods' kind and puts the
		/// item in its inventory; not enough money (1, or 2 for mileage), unknown goods or option,
		/// or a limited goods bought up (6) change nothing.
		/// </summary>
		void OnShopBuy(Session session, BodyReader body, byte enc)
		{
			int goodsID = body.Int();
			byte slotIndex = body.Byte();

			if (m_Goods == null)
				m_Goods = LoadGoods();

			Account a = session.account;
			Goods g;
			byte ret = SHOP_OK;
			Item item = null;
			if (a == null || !m_Goods.TryGetValue(goodsID, out g) || g.slots.Count <= slotIndex || (g.limit > 0 && g.limit <= Bought(a, goodsID)))
				ret = SHOP_GOODS_ERROR;
			else
			{
				GoodsSlot slot = g.slots[slotIndex];
				switch (g.money)
				{
				case "point":
					if (a.point < slot.price) ret = SHOP_NOT_ENOUGH_MONEY; else a.point -= slot.price;
					break;
				case "cash":
					if (a.cash < slot.price) ret = SHOP_NOT_ENOUGH_MONEY; else a.cash -= slot.price;
					break;
				case "mileage":
					if (a.mileage < slot.price) ret = SHOP_NOT_ENOUGH_MILEAGE; else a.mileage -= slot.price;
					break;
				default:
					ret = SHOP_GOODS_ERROR;
					break;
				}
				if (ret == SHOP_OK)
				{
					item = AddItem(a, g.itemID, slot.count);
					StateOf(m_GoodsBought, a)[goodsID] = Bought(a, goodsID) + 1;
				}
			}

			BodyWriter w = new BodyWriter().Byte(ret).Int(goodsID).Byte(slotIndex);
			w.Long(a != null ? a.point : -1).Long(a != null ? a.cash : -1).Long(a != null ? a.mileage : -1).Long(-1);
			w.Int(item != null ? item.uniqueID : 0).Int(item != null ? item.itemID : 0).Int(item != null ? item.count : 0).Int(0);
			w.Byte(0);		// no new login needed
			session.Send(PROTOCOL_TYPE.A_SHOP_BUY, w);
		}
	}
}
