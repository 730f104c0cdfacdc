namespace Gong.Platform
{
	/// <summary>
	/// The sign-in channel passed to GPSDK.Login and returned by it. Values follow
	/// GPConstants.EPlatformType; Reconnect signs in again with the channel last used on this
	/// device and returns that channel, or NONE when there is none.
	/// </summary>
	public enum ePlatformType
	{
		NONE = -1,
		kPlatformType_FaceBook = 0,
		kPlatformType_GooglePlus = 1,
		kPlatformType_Guest = 1000,
		kPlatformType_GooglePlay = 1001,
		kPlatformType_Reconnect = 10000,
	}
}
