// Stand-in for the Unity engine: the device (SystemInfo, Handheld) and Android's Java bridge; there is no Android here, so Java calls do nothing.
using System;

namespace UnityEngine
{
	public static partial class SystemInfo
	{
		static string s_Id;
		public static string deviceName => Environment.MachineName;
		public static string deviceModel => "PC";
		// One identifier per machine and user, stable across runs.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (s_Id == null)
				{
					byte[] h = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
					s_Id = Convert.ToHexString(h).ToLowerInvariant();
				}
				return s_Id;
			}
		}
	}

	public static partial class Handheld
	{
		public static void Vibrate() { }
	}

	// There is no Java here. A host may answer for the native classes through nativeHandler
	// (class name, member name, arguments): calls, and reads of fields, go to it; without one they do nothing.
	public partial class AndroidJavaObject : IDisposable
	{
		public static Func<string, string, object[], object> nativeHandler;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		internal string className { get; }

		object Send(string member, object[] args) => nativeHandler?.Invoke(className, member, args ?? new object[0]);
		static T As<T>(object v)
		{
			if (v == null) return default(T);
			if (v is T t) return t;
			return (T)Convert.ChangeType(v, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}
		public void Call(string methodName, params object[] args) => Send(methodName, args);
		public void CallStatic(string methodName, params object[] args) => Send(methodName, args);
		public T CallStatic<T>(string methodName, params object[] args) => As<T>(Send(methodName, args));
		public T GetStatic<T>(string fieldName) => As<T>(Send(fieldName, null));
		public void Dispose() { }
	}

	public partial class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
