/*
 * Describes a purchasable product whose values are set once through the constructor, with a helper
 * that builds the price text to display.
 */
using System;

namespace Garlania.IAP
{
	public class Product
	{
		public string PID
		{
			get;
			private set;
		}

		public string marketPID
		{
			get;
			private set;
		}

		public string productName
		{
			get;
			private set;
		}

		public string currency
		{
			get;
			private set;
		}

		public string currencySymbol
		{
			get;
			private set;
		}

		public string price
		{
			get;
			private set;
		}

		public string dispAmount
		{
			get;
			private set;
		}

		public Product(string PID, string marketPID, string productName, string currency, string currencySymbol, string price, string amount)
		{
			this.PID = PID;
			this.marketPID = marketPID;
			this.productName = productName;
			this.currency = currency;
			this.currencySymbol = currencySymbol;
			this.price = price;
			this.dispAmount = amount;
		}

		/// <summary>
		/// Only a KRW price that parses as a number is rebuilt: with KRWTax on, price "1000" and
		/// symbol "₩" give "₩1,100" (1000 × 1.1, no decimals, culture group separators), and with
		/// it off they give "₩1,000". Any other currency, an empty currency, addSurtax false or an
		/// unparsable price return dispAmount unchanged.
		/// </summary>
		public string GetUseMoney(bool addSurtax = true)
		{
			bool flag = !string.IsNullOrEmpty(this.currency) && addSurtax;
			string result;
			if (flag)
			{
				bool flag2 = this.currency.Equals("KRW");
				if (flag2)
				{
					string copy = string.Copy(this.price);
					double num = 0.0;
					bool flag3 = double.TryParse(this.price, out num);
					if (flag3)
					{
						double num2 = LoginStateCDNCheck.appConfig.KRWTax ? (num * 1.1) : num;
						result = string.Format("{0}{1:n0}", this.currencySymbol, num2);
						return result;
					}
				}
			}
			result = this.dispAmount;
			return result;
		}

		public string toString()
		{
			return string.Format("[IAP] Product\nPID : {0}, marketID : {1}, productName : {2}, currency : {3}, price : {4}", new object[]
			{
				this.PID,
				this.marketPID,
				this.productName,
				this.currency,
				this.price
			});
		}
	}
}
