/*
 * Manifest of asset bundles, either empty or parsed from resources.json, with lookups by bundle
 * name or by index and with add and remove by name. Add keeps names unique. Each name lookup is a
 * linear scan that returns the first match. The resourcesJson field cannot be reassigned, but its
 * list is changed in place.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace Garlania.Service.Patch
{
	public class ResourcesData
	{
		public ResourcesData()
		{
			this.resourcesJson = new ResourcesData.ResourcesJson();
		}

		public ResourcesData(string json)
		{
			this.resourcesJson = JsonMapper.ToObject<ResourcesData.ResourcesJson>(json);
		}

		public int count
		{
			get
			{
				int result;
				// Returns zero when there is no manifest or no bundle list, for example after
				// parsing JSON that has no assetBundleList.
				if (this.resourcesJson == null || this.resourcesJson.assetBundleList == null)
				{
					result = 0;
				}
				else
				{
					result = this.resourcesJson.assetBundleList.Count;
				}
				return result;
			}
		}

		public ResourcesData.AssetBundleData this[string bundleName]
		{
			get
			{
				ResourcesData.AssetBundleData result;
				if (this.resourcesJson == null || this.resourcesJson.assetBundleList == null)
				{
					result = null;
				}
				else
				{
					for (int i = 0; i < this.resourcesJson.assetBundleList.Count; i++)
					{
						// Names compare exactly and case-sensitively; no match, or no list, gives
						// null.
						if (this.resourcesJson.assetBundleList[i].bundleName.Equals(bundleName))
						{
							return this.resourcesJson.assetBundleList[i];
						}
					}
					result = null;
				}
				return result;
			}
		}

		public ResourcesData.AssetBundleData this[int idx]
		{
			get
			{
				ResourcesData.AssetBundleData result;
				if (this.resourcesJson == null || this.resourcesJson.assetBundleList == null)
				{
					result = null;
				}
				else
				{
					// An index outside 0..count-1 throws from the list.
					result = this.resourcesJson.assetBundleList[idx];
				}
				return result;
			}
		}

		public void Add(ResourcesData.AssetBundleData data)
		{
			// A name that is already present is ignored, so the first entry with that name is
			// kept.
			if (!this.HasBundleName(data.bundleName))
			{
				// The list is created lazily because the parameterless constructor, and JSON
				// without the member, leave it null.
				if (this.resourcesJson.assetBundleList == null)
				{
					this.resourcesJson.assetBundleList = new List<ResourcesData.AssetBundleData>();
				}
				this.resourcesJson.assetBundleList.Add(data);
			}
		}

		public void Remove(string bundleName)
		{
			ResourcesData.AssetBundleData assetBundleData = this[bundleName];
			if (assetBundleData != null)
			{
				// Removes the first entry with that name; an unknown name does nothing.
				this.resourcesJson.assetBundleList.Remove(assetBundleData);
			}
		}

		public bool HasBundleName(string bundleName)
		{
			int i = 0;
			int count = this.count;
			while (i < count)
			{
				if (this[i].bundleName.Equals(bundleName))
				{
					return true;
				}
				i++;
			}
			return false;
		}

		public readonly ResourcesData.ResourcesJson resourcesJson;

		public class ResourcesJson
		{
			public List<ResourcesData.AssetBundleData> assetBundleList { get; set; }
		}

		public class AssetBundleData
		{
			public string bundleName { get; set; }

			public string crc { get; set; }

			public string crc32 { get; set; }

			public string targetDirName { get; set; }

			public int bytes { get; set; }
		}
	}
}
