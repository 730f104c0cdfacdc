namespace Garlania.Service.Patch
{
	/// <summary>
	/// The config files that the login's CDN check loads; ConfigData stores each under its name.
	/// </summary>
	public enum E_CONFIG_JSON
	{
		WhiteListJson,
		MarketConfigJson,
		ServerConfigJson,
		AppConfigJson,
	}
}
