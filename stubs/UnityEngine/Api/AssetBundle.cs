// Stand-in for the Unity engine: AssetBundle. A bundle file opens when it exists, but no asset can be read out of one here.
using System.IO;

namespace UnityEngine
{
	public partial class AssetBundle : Object
	{
		public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path) } : null;
		public bool Contains(string name) => false;
		public string[] GetAllAssetNames() => new string[0];
		public Object LoadAsset(string name) => null;
		public T LoadAsset<T>(string name) where T : Object => null;
		public Object[] LoadAllAssets() => new Object[0];
		public T[] LoadAllAssets<T>() where T : Object => new T[0];
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
