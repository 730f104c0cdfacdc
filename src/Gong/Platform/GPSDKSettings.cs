namespace Gong.Platform
{
	/// <summary>
	/// The platform SDK's build settings: the keys GPSDK.InitSDK hands to the native side and the
	/// ids written into the Android manifest. ServiceMode is "alpha", "beta" or "real".
	/// </summary>
	public static class GPSDKSettings
	{
		public static string GameKey { get { return string.Empty; } }
		public static string GoogleGameID { get { return string.Empty; } }
		public static string FacebookID { get { return string.Empty; } }
		public static string OnestoreID { get { return string.Empty; } }
		public static string ServiceMode { get { return "real"; } }
		public static bool IsGooglePlayBuild { get { return false; } }
	}
}
