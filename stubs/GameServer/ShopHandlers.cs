// Stand-in for the game server: the shop's purchase answer, paid from the account's money.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
	public partial class GameServer
	{
		// A_SHOP_BUY result codes the client's shop handler tells apart.
		const byte SHOP_OK = 0;
		const byte SHOP_NOT_ENOUGH_MONEY = 1;
		const byte SHOP_NOT_ENOUGH_MILEAGE = 2;
		const byte SHOP_GOODS_ERROR = 6;

		class Goods
		{
			public int goodsID;
			public string money;
			public long price;
			public int itemID;
			public int count;
		}

		Dictionary<int, Goods> m_Goods;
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
				Goods g = new Goods { goodsID = int.Parse(c[0]), money = c[1], price = long.Parse(c[2]), itemID = int.Parse(c[3]), count = int.Parse(c[4]) };
				goods[g.goodsID] = g;
			}
			return goods;
		}

		/// <summary>
		/// Takes the price from the account's money of the goods' kind and puts the item in its
		/// inventory; not enough money (1, or 2 for mileage) or unknown goods (6) change nothing.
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
			if (a == null || !m_Goods.TryGetValue(goodsID, out g))
				ret = SHOP_GOODS_ERROR;
			else
			{
				switch (g.money)
				{
				case "point":
					if (a.point < g.price) ret = SHOP_NOT_ENOUGH_MONEY; else a.point -= g.price;
					break;
				case "cash":
					if (a.cash < g.price) ret = SHOP_NOT_ENOUGH_MONEY; else a.cash -= g.price;
					break;
				case "mileage":
					if (a.mileage < g.price) ret = SHOP_NOT_ENOUGH_MILEAGE; else a.mileage -= g.price;
					break;
				default:
					ret = SHOP_GOODS_ERROR;
					break;
				}
				if (ret == SHOP_OK)
					item = AddItem(a, g.itemID, g.count);
			}

			BodyWriter w = new BodyWriter().Byte(ret).Int(goodsID).Byte(slotIndex);
			w.Long(a != null ? a.point : -1).Long(a != null ? a.cash : -1).Long(a != null ? a.mileage : -1).Long(-1);
			w.Int(item != null ? item.uniqueID : 0).Int(item != null ? item.itemID : 0).Int(item != null ? item.count : 0).Int(0);
			w.Byte(0);		// no new login needed
			session.Send(PROTOCOL_TYPE.A_SHOP_BUY, w);
		}
	}
}
