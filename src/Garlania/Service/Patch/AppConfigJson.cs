/*
 * Feature switches read from the app config JSON; KRWTax decides whether Product.GetUseMoney adds
 * 10% to KRW prices.
 */
namespace Garlania.Service.Patch
{
	public class AppConfigJson : ConfigJson
	{
		public bool notice
		{
			get;
			set;
		}

		public bool promotion
		{
			get;
			set;
		}

		public bool pvpSimulation
		{
			get;
			set;
		}

		public bool pvpAction
		{
			get;
			set;
		}

		public bool pvpFriendly
		{
			get;
			set;
		}

		public bool transferMarket
		{
			get;
			set;
		}

		public bool club
		{
			get;
			set;
		}

		public bool KRWTax
		{
			get;
			set;
		}
	}
}
