// Stand-in for the Unity engine: AssetBundle. A bundle file opens when it exists, but no asset can be read out of one here.
using System.IO;

namespace UnityEngine
{
	public partial class AssetBundle : Object
	{
		public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? new AssetBundle { name = Path.GetFileName(path) } : null;
		public T LoadAsset<T>(string name) where T : Object => null;
		public T[] LoadAllAssets<T>() where T : Object => new T[0];
		public void Unload(bool unloadAllLoadedObjects) { }
	}
}
