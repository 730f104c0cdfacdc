/*
 * Server settings from JSON: a list of configurations, one per server type, plus the name of the
 * selected one, with a lookup by type.
 */
using System;
using System.Collections.Generic;

namespace Garlania.Service.Patch
{
	public class ServerConfigJson : ConfigJson
	{
		public string selected_config { get; set; }

		public List<ServerConfigJson.ServerConfig> config_list { get; set; }

		public ServerConfigJson.ServerConfig GetConfig(string serverType)
		{
			ServerConfigJson.ServerConfig result;
			if (this.config_list == null)
			{
				result = null;
			}
			else
			{
				ServerConfigJson.ServerConfig serverConfig = null;
				// The loop does not stop at a match, so when two entries share a type the last one
				// wins; a null list or no match gives null.
				for (int i = 0; i < this.config_list.Count; i++)
				{
					if (this.config_list[i].type.Equals(serverType))
					{
						serverConfig = this.config_list[i];
					}
				}
				result = serverConfig;
			}
			return result;
		}

		public class ServerConfig
		{
			public string type { get; set; }

			public string zone { get; set; }

			public bool useLog { get; set; }

			public string serverAddress { get; set; }

			public string serverPort { get; set; }

			public string serverID { get; set; }

			public bool maintenance { get; set; }

			public string maintenanceMessage { get; set; }

			public bool inReview { get; set; }

			/// <summary>
			/// When this is empty, URL uses rootURL for resource paths instead.
			/// </summary>
			public string patchRootURL { get; set; }
		}
	}
}
