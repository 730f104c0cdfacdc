/*
 * Holds parsed config objects keyed by the name of their E_CONFIG_JSON value. SetJson parses the
 * JSON and replaces any earlier entry for that type, and it throws if parsing fails or yields
 * null. GetConfigJson returns null when nothing is stored for the type or when the stored object
 * is not a T.
 */
using System;
using System.Collections.Generic;
using LitJson;

namespace Garlania.Service.Patch
{
	public class ConfigData
	{
		public void SetJson<T>(E_CONFIG_JSON type, string json) where T : ConfigJson
		{
			try
			{
				T t = JsonMapper.ToObject<T>(json);
				if (t == null)
				{
					throw new Exception("[ConfigData] jsonClass is Null!");
				}
				this.m_dicJson[type.ToString()] = t;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public T GetConfigJson<T>(E_CONFIG_JSON type) where T : ConfigJson
		{
			T result;
			if (!this.m_dicJson.ContainsKey(type.ToString()))
			{
				result = (T)((object)null);
			}
			else
			{
				result = (this.m_dicJson[type.ToString()] as T);
			}
			return result;
		}

		private Dictionary<string, ConfigJson> m_dicJson = new Dictionary<string, ConfigJson>();
	}
}
