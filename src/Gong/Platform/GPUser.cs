/*
 * Plain data holder for a signed-in platform user. Every string starts empty rather than null, so
 * readers can use the fields without null checks, and isLinked starts false.
 */
namespace Gong.Platform
{
	/// <summary>
	/// The signed-in platform user that GPSDK.getUser reads from the native side's JSON.
	/// </summary>
	public class GPUser
	{
		public string uid = string.Empty;
		public string platformUID = string.Empty;
		public string provider = string.Empty;
		public string gameID = string.Empty;
		public string email = string.Empty;
		public string name = string.Empty;
		public string pictureURL = string.Empty;
		public string gender = string.Empty;
		public string market = string.Empty;
		/// <summary>
		/// The token fields hold whatever strings were received; nothing in this class checks or
		/// renews them.
		/// </summary>
		public string accessToken = string.Empty;
		public string refreshToken = string.Empty;
		public string locale = string.Empty;
		public string pushToken = string.Empty;
		public string gameToken = string.Empty;
		public string facebookID = string.Empty;
		public string googlePlusID = string.Empty;
		public string googlePlayID = string.Empty;
		public bool isLinked = false;
	}
}
