using UnityEngine;

namespace Club
{
	public static partial class Utility
	{
		/// <summary>
		/// The stadium's picture (Texture/Stadium/ and the stadium's resource name); null for an
		/// unknown stadium.
		/// </summary>
		public static Texture2D GetStadiumTexture(int stadiumID)
		{
			StadiumData data = StadiumTBL.GetData(stadiumID);
			if (data == null) return null;
			return AssetLoader.LoadAsset<Texture2D>(ResourcePathConfig.g_PathTextureStadium, data.resource);
		}
	}
}
