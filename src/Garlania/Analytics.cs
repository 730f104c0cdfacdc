/*
 * Collects device identity strings for analytics and looks up the client's public IP through a
 * coroutine. The three device properties read Unity's SystemInfo on each access and return
 * "unknown" when the value is null or empty. GetClientIP fills the static mClientIP that ClientIP
 * returns, so ClientIP stays empty until that coroutine succeeds.
 */
using System.Collections;
using LitJson;
using UnityEngine;

namespace Garlania
{
	public class Analytics
	{
		public static string DeviceName
		{
			get
			{
				return string.IsNullOrEmpty(SystemInfo.deviceName) ? "unknown" : SystemInfo.deviceName;
			}
		}

		public static string DeviceModel
		{
			get
			{
				return string.IsNullOrEmpty(SystemInfo.deviceModel) ? "unknown" : SystemInfo.deviceModel;
			}
		}

		public static string DeviceID
		{
			get
			{
				return string.IsNullOrEmpty(SystemInfo.deviceUniqueIdentifier) ? "unknown" : SystemInfo.deviceUniqueIdentifier;
			}
		}

		public static string ClientIP
		{
			get
			{
				return Analytics.mClientIP;
			}
		}

		public static IEnumerator GetClientIP()
		{
			// Cleared first, so a failed, timed-out or skipped lookup leaves ClientIP empty rather
			// than stale.
			Analytics.mClientIP = string.Empty;
			if (Config.isCYVERA)
			{
				WWW www = new WWW("https://activeuser.example/api/ip_country.php");
				float startTime = Time.time;
				string retJson = string.Empty;
				// Polls once per frame for at most 3 seconds of Time.time, which is scaled game
				// time, and leaves early on an error or on completion.
				while (Time.time <= startTime + 3f)
				{
					if (!string.IsNullOrEmpty(www.error))
					{
						break;
					}
					bool isDone = www.isDone;
					if (isDone)
					{
						retJson = www.text;
						break;
					}
					yield return 0;
				}
				if (www.isDone && !string.IsNullOrEmpty(retJson))
				{
					// The response must be a JSON object with a string "ip" member.
					JsonData jsonData = JsonMapper.ToObject(retJson);
					Analytics.mClientIP = (string)jsonData["ip"];
					Debug.LogWarningFormat("[HiveManager - Analytics] Client IP : {0}", new object[]
					{
						Analytics.ClientIP
					});
				}
			}
			yield break;
		}

		private static string mClientIP = string.Empty;
	}
}
