// Stand-in for the game server: the mail box's welcome mail, the receipt of mails' items into the account and the deletion of a mail.
using System.Collections.Generic;

namespace GameServer
{
	public partial class GameServer
	{
		public const int WELCOME_MAIL_TYPE = 1;
		public const int COLLECTION_MAIL_TYPE = 2;		// a collection's reward
		public const int WELCOME_MAIL_GOLD = 10000;		// gold (ItemTBL 49900001) the first welcome mail holds
		public const int WELCOME_MAIL_CASH = 100;		// cash (ItemTBL 49900002) the second holds
		const short MAIL_KEEP_HOURS = 24 * 7;

		int m_NextMailUID = 1;

		partial void RegisterMailHandlers()
		{
			On(PROTOCOL_TYPE.R_MAIL_RECV, OnMailRecv);
			On(PROTOCOL_TYPE.R_MAIL_DELETE, OnMailDelete);
		}

		/// <summary>A new account's mail box: two welcome mails, one with some gold, one with some cash.</summary>
		List<Mail> WelcomeMails()
		{
			List<Mail> mails = new List<Mail>();
			mails.Add(new Mail { mailUID = m_NextMailUID++, mailType = WELCOME_MAIL_TYPE, itemID = ITEM_GOLD, count = WELCOME_MAIL_GOLD, remainHour = MAIL_KEEP_HOURS });
			mails.Add(new Mail { mailUID = m_NextMailUID++, mailType = WELCOME_MAIL_TYPE, itemID = ITEM_CASH, count = WELCOME_MAIL_CASH, remainHour = MAIL_KEEP_HOURS });
			return mails;
		}

		/// <summary>
		/// The listed mails the account still holds are taken out and their items paid: money into
		/// its money, other items into its items. The answer: money got and held, the mails taken,
		/// the items paid (by their unique ID), no players, no equipment.
		/// </summary>
		void OnMailRecv(Session session, BodyReader body, byte enc)
		{
			int count = body.Byte();
			List<int> uids = new List<int>();
			for (int i = 0; i < count; i++)
			{
				body.Int();		// mail type
				body.Int();		// item ID
				body.Int();		// item count
				uids.Add(body.Int());
				body.Byte();	// condition
			}

			Account a = session.account;
			List<Mail> mails = a == null ? new List<Mail>() : MailsOf(a);
			List<Mail> taken = mails.FindAll(m => uids.Contains(m.mailUID));
			if (taken.Count == 0)
			{
				session.Send(PROTOCOL_TYPE.A_MAIL_RECV, new BodyWriter().Byte(1), enc);
				return;
			}

			DailyMissionDone(session, DAILY_MAIL);
			int gold = 0, cash = 0, mileage = 0;
			List<Mail> itemMails = new List<Mail>();
			foreach (Mail m in taken)
			{
				mails.Remove(m);
				PayItem(a, m.itemID, m.count);
				switch (m.itemID)
				{
					case ITEM_GOLD: gold += m.count; break;
					case ITEM_CASH: cash += m.count; break;
					case ITEM_MILEAGE: mileage += m.count; break;
					default: itemMails.Add(m); break;
				}
			}

			BodyWriter w = new BodyWriter().Byte(0);
			w.Int(gold).Int(cash).Int(mileage).Long(a.point).Long(a.cash).Long(a.mileage);
			w.Byte(taken.Count);
			foreach (Mail m in taken)
				w.Int(m.mailUID).Int(m.itemID).Int(0).Byte(0);
			w.Byte(itemMails.Count);
			foreach (Mail m in itemMails)
			{
				Item item = a.items.Find(x => x.itemID == m.itemID);
				w.Int(item.uniqueID).Int(m.itemID).Int(item.count).Byte(0);
			}
			w.Byte(0);		// players
			w.Byte(0);		// equipment
			session.Send(PROTOCOL_TYPE.A_MAIL_RECV, w, enc);
		}

		/// <summary>
		/// A mail the account holds is thrown away with its item; the answer names it.
		/// </summary>
		void OnMailDelete(Session session, BodyReader body, byte enc)
		{
			int mailUID = body.Int();
			Account a = session.account;
			Mail mail = a == null ? null : MailsOf(a).Find(m => m.mailUID == mailUID);
			if (mail == null)
			{
				session.Send(PROTOCOL_TYPE.A_MAIL_DELETE, new BodyWriter().Byte(1), enc);
				return;
			}
			MailsOf(a).Remove(mail);
			session.Send(PROTOCOL_TYPE.A_MAIL_DELETE, new BodyWriter().Byte(0).Int(mailUID), enc);
		}
	}
}
