/*
 * Builds patch and config URLs from three parts: a root set through SetRootURL, the app version
 * with its dots removed, and the build market in lower case. Reading rootURL, or any URL built on
 * it, before SetRootURL throws. The resource URLs also read LoginStateCDNCheck.serverConfig.
 */
using System;

namespace Garlania.Service.Patch
{
	public class URL
	{
		public static string rootURL
		{
			get
			{
				if (string.IsNullOrEmpty(URL.mRootURL))
				{
					throw new Exception("[PATCH] Must need to set Root URL!");
				}
				return URL.mRootURL;
			}
		}

		public static void SetRootURL(string url)
		{
			URL.mRootURL = url;
		}

		public static string market
		{
			get
			{
				// Platforms other than Android and iOS give "none".
				return BuildConfig.buildMarket.ToString().ToLower();
			}
		}

		public static string whiteListURL
		{
			get
			{
				return string.Format("{0}/whitelist.json", URL.rootURL);
			}
		}

		public static string marketConfigURL
		{
			get
			{
				return string.Format("{0}/config/market_config.json", URL.rootURL);
			}
		}

		public static string serverConfigURL
		{
			get
			{
				// Version "1.2.3" on Android gives
				// "{root}/config/config_123/googleplay/server_config.json".
				return string.Format("{0}/config/config_{1}/{2}/server_config.json", URL.rootURL, BuildConfig.VersionName.Replace(".", string.Empty), URL.market);
			}
		}

		public static string appConfigURL
		{
			get
			{
				return string.Format("{0}/config/config_{1}/{2}/app_config.json", URL.rootURL, BuildConfig.VersionName.Replace(".", string.Empty), URL.market);
			}
		}

		public static string resourcesJsonURL
		{
			get
			{
				// A non-empty patchRootURL from the server config replaces the root for resource
				// downloads.
				string arg = string.IsNullOrEmpty(LoginStateCDNCheck.serverConfig.patchRootURL) ? URL.rootURL : LoginStateCDNCheck.serverConfig.patchRootURL;
				return string.Format("{0}/resource/resource_{1}/{2}/resources.json", arg, BuildConfig.VersionName.Replace(".", string.Empty), URL.market);
			}
		}

		public static string resourcesDirURL
		{
			get
			{
				string arg = string.IsNullOrEmpty(LoginStateCDNCheck.serverConfig.patchRootURL) ? URL.rootURL : LoginStateCDNCheck.serverConfig.patchRootURL;
				return string.Format("{0}/resource/resource_{1}/{2}", arg, BuildConfig.VersionName.Replace(".", string.Empty), URL.market);
			}
		}

		private static string mRootURL;
	}
}
