// Stand-in for the platform SDK's native side (the class com.gpsdk.JavaPlugin that GPSDK calls through AndroidJavaClass): guest sign-in answered through GPListener; billing answers unpaid.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace GameServer
{
	/// <summary>
	/// Answers GPSDK's native calls by method name. Sign-in is a guest account made on this device
	/// (kept in the device's PlayerPrefs, so a later "reconnect" login, or the next run with the same
	/// PlayerPrefs file, signs the same guest in again, and two devices are two guests); the other
	/// channels are not offered here and fail. Results reach the game the way the native SDK sends
	/// them: a message to the GPListener object, delivered on the next frame.
	/// </summary>
	public static class PlatformService
	{
		public const string ClassName = "com.gpsdk.JavaPlugin";

		// GPConstants.EPlatformType / ePlatformType of the client.
		const int PLATFORM_NONE = -1;
		const int PLATFORM_GUEST = 1000;
		const int PLATFORM_RECONNECT = 10000;

		// GPConstants.EBillingState of the client.
		public const int BILLING_FAILED = -1;

		/// <summary>What a purchase answers: unpaid unless a test sets otherwise.</summary>
		public static int BillingAnswer = BILLING_FAILED;

		class User
		{
			public string uid;
			public string platformUID;
			public string gameToken;
		}

		static User s_Device;		// the guest made on this device
		static User s_SignedIn;
		const string DEVICE_GUEST = "gpsdk.guest";	// the device's guest number, in its PlayerPrefs
		static readonly System.Random s_Random = new System.Random();
		static string s_ServiceMode = "real";
		static bool s_Installed;

		/// <summary>
		/// Puts this service behind AndroidJavaClass("com.gpsdk.JavaPlugin"): the engine stand-in's
		/// static hook AndroidJavaObject.nativeHandler (class name, method, arguments) answers the
		/// calls. False while the engine stand-in offers no such hook.
		/// </summary>
		public static bool Install()
		{
			if (s_Installed)
				return true;
			System.Reflection.FieldInfo hook = typeof(AndroidJavaObject).GetField("nativeHandler");
			if (hook == null || hook.FieldType != typeof(Func<string, string, object[], object>))
				return false;
			Func<string, string, object[], object> previous = (Func<string, string, object[], object>)hook.GetValue(null);
			Func<string, string, object[], object> handler = (cls, method, args) =>
				cls == ClassName ? Call(method, args) : previous != null ? previous(cls, method, args) : null;
			hook.SetValue(null, handler);
			return s_Installed = true;
		}

		/// <summary>Forgets the device's guest and any sign-in.</summary>
		public static void Reset()
		{
			Forget();
			s_SignedIn = null;
			BillingAnswer = BILLING_FAILED;
		}

		/// <summary>
		/// The native call: method name and arguments as GPSDK passes them; the return value for
		/// the calls that have one.
		/// </summary>
		public static object Call(string method, object[] args)
		{
			switch (method)
			{
			case "javaInitSDK":
				s_ServiceMode = ServiceModeName(Convert.ToInt32(args[1]));
				return null;
			case "javaGetServiceMode":
				return s_ServiceMode;
			case "javaSetServiceMode":
				s_ServiceMode = ServiceModeName(Convert.ToInt32(args[0]));
				return null;
			case "javaLogin":
			case "javaLoginForLink":
				return Login(Convert.ToInt32(args[0]));
			case "javaLogout":
				s_SignedIn = null;
				Forget();
				Callback("didFinishedLogout", string.Empty);
				return null;
			case "javaGetUser":
				return UserJson(s_SignedIn);
			case "javaGetAccountLinkStatus":
				Callback("didFinishedGetAccountLinkStatus", string.Empty);
				return null;
			case "javaPurchaseItem":
				Callback("didFinishedBilling", BillingAnswer.ToString());
				return null;
			default:
				// Logs, alerts, toasts, popups and pushes: nothing to show here.
				return null;
			}
		}

		static string ServiceModeName(int mode)
		{
			switch (mode)
			{
			case 0: return "beta";
			case 1: return "real";
			default: return "alpha";
			}
		}

		static int Login(int type)
		{
			int n = PlayerPrefs.GetInt(DEVICE_GUEST, 0);
			if (s_Device == null && n > 0)
				s_Device = new User { uid = "guest-" + n, platformUID = "G" + n };

			if (type == PLATFORM_RECONNECT)
			{
				if (s_Device == null)
					return PLATFORM_NONE;
				SignIn(s_Device);
				return PLATFORM_GUEST;
			}

			if (type == PLATFORM_GUEST)
			{
				if (s_Device == null)
				{
					n = s_Random.Next(100000, int.MaxValue);
					s_Device = new User { uid = "guest-" + n, platformUID = "G" + n };
					PlayerPrefs.SetInt(DEVICE_GUEST, n);
					PlayerPrefs.Save();
				}
				SignIn(s_Device);
				return PLATFORM_GUEST;
			}

			// Facebook, Google and the others are not offered by this sign-in service.
			Callback("didFailedLogin", "100");
			return PLATFORM_NONE;
		}

		static void Forget()
		{
			s_Device = null;
			PlayerPrefs.DeleteKey(DEVICE_GUEST);
			PlayerPrefs.Save();
		}

		static void SignIn(User user)
		{
			user.gameToken = s_Random.Next(1, int.MaxValue).ToString("x8");
			s_SignedIn = user;
			Callback("didFinishedLogin", string.Empty);
		}

		static string UserJson(User user)
		{
			if (user == null)
				return string.Empty;
			StringBuilder sb = new StringBuilder();
			sb.Append("{\"id\":\"").Append(user.uid).Append("\",");
			sb.Append("\"platformUID\":\"").Append(user.platformUID).Append("\",");
			sb.Append("\"provider\":\"guest\",");
			sb.Append("\"gameToken\":\"").Append(user.gameToken).Append("\"}");
			return sb.ToString();
		}

		#region Callbacks

		static readonly Queue<KeyValuePair<string, string>> s_Callbacks = new Queue<KeyValuePair<string, string>>();

		static void Callback(string method, string arg)
		{
			lock (s_Callbacks)
				s_Callbacks.Enqueue(new KeyValuePair<string, string>(method, arg));
			Deliverer.Ensure();
		}

		/// <summary>
		/// Sends the queued results to the GPListener object (as UnitySendMessage does), one frame
		/// after the call that made them.
		/// </summary>
		class Deliverer : MonoBehaviour
		{
			static Deliverer s_Inst;

			public static void Ensure()
			{
				if (s_Inst != null)
					return;
				GameObject go = new GameObject("GPSDK native");
				UnityEngine.Object.DontDestroyOnLoad(go);
				s_Inst = go.AddComponent<Deliverer>();
			}

			void Update()
			{
				Deliver();
			}
		}

		/// <summary>Delivers what is queued now; the frame loop calls it every frame.</summary>
		public static void Deliver()
		{
			List<KeyValuePair<string, string>> due;
			lock (s_Callbacks)
			{
				due = new List<KeyValuePair<string, string>>(s_Callbacks);
				s_Callbacks.Clear();
			}
			GameObject listener = due.Count > 0 ? Listener() : null;
			foreach (KeyValuePair<string, string> cb in due)
				listener.SendMessage(cb.Key, cb.Value, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// The SDK's listener object (GPListener, the object its prefab puts in the first scene),
		/// made on first use and kept across scenes.
		/// </summary>
		static GameObject Listener()
		{
			GameObject listener = GameObject.Find("GPListener");
			if (listener == null)
			{
				listener = new GameObject("GPListener");
				listener.AddComponent<Gong.Platform.GPListener>();
				UnityEngine.Object.DontDestroyOnLoad(listener);
			}
			return listener;
		}

		#endregion
	}
}
