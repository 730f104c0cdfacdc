/*
 * Whitelist of PIDs built from the comma-separated JSON field maintenanceSkipPID.
 */
using System;
using System.Collections.Generic;

namespace Garlania.Service.Patch
{
	public class WhiteListJson : ConfigJson
	{
		public string maintenanceSkipPID
		{
			set
			{
				string value2 = value;
				bool flag = this.lstPID == null;
				if (flag)
				{
					this.lstPID = new List<string>();
				}
				// Splits on commas without trimming, skips repeats and appends to any earlier
				// values, so "a,b,a" gives [a, b].
				string[] array = value2.Split(new char[]
				{
					','
				});
				for (int i = 0; i < array.Length; i++)
				{
					bool flag2 = this.lstPID.Contains(array[i]);
					if (!flag2)
					{
						this.lstPID.Add(array[i]);
					}
				}
			}
		}

		public List<string> lstPID
		{
			get;
			private set;
		}
	}
}
