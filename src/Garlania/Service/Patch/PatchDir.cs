/*
 * Local paths for patch data: resources.json inside Config.dataPath, and the asset bundle
 * directory taken from Config.
 */
using System.IO;

namespace Garlania.Service.Patch
{
	public class PatchDir
	{
		public static string resourcesJsonPath
		{
			get
			{
				return Path.Combine(Config.dataPath, "resources.json");
			}
		}

		public static string assetBundleDir
		{
			get
			{
				return Config.assetBundleDir;
			}
		}
	}
}
