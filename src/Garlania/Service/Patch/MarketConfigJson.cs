/*
 * Holds the list of market configs from JSON and finds the entry for a given build market.
 */
using System;
using System.Collections.Generic;

namespace Garlania.Service.Patch
{
	public class MarketConfigJson : ConfigJson
	{
		public List<MarketConfigJson.MarketConfig> market_config_list { get; set; }

		public MarketConfigJson.MarketConfig GetMarketConfig(BuildMarket market)
		{
			for (int i = 0; i < this.market_config_list.Count; i++)
			{
				// Matches the first entry whose buildMarket equals the enum name exactly and
				// case-sensitively, such as "GooglePlay"; no match gives null.
				if (this.market_config_list[i].buildMarket.Equals(market.ToString()))
				{
					return this.market_config_list[i];
				}
			}
			return null;
		}

		public class MarketConfig
		{
			public string buildMarket { get; set; }

			public string url { get; set; }

			public string mustUpdate { get; set; }

			public string mustUpdateMessage { get; set; }
		}
	}
}
