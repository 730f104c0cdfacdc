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
		public static string operatingSystem => Environment.OSVersion.ToString();
		public static int systemMemorySize => 4096;
		public static int graphicsMemorySize => 1024;
		public static int processorCount => Environment.ProcessorCount;
		public static bool supportsVibration => false;
		public static int maxTextureSize => 4096;
	}

	public static partial class Handheld
	{
		public static void Vibrate() { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}

	public partial class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		internal string className { get; }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) => default(T);
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) => default(T);
		public T Get<T>(string fieldName) => default(T);
		public void Set<T>(string fieldName, T val) { }
		public T GetStatic<T>(string fieldName) => default(T);
		public void SetStatic<T>(string fieldName, T val) { }
		public void Dispose() { }
	}

	public partial class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
