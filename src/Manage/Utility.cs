using System;

namespace Manage
{
	/// <summary>
	/// Shared helpers of the menus. The strings come from the string tables (StringTBL, then the
	/// app's own AppStringTBL list) in the user's language.
	/// </summary>
	public static partial class Utility
	{
		/// <summary>
		/// The text of stringID in the user's language; a missing text shows the ID itself.
		/// </summary>
		public static string GetString(int stringID)
		{
			return GetString(stringID, (int)GameSetting.Language);
		}

		public static string GetString(int stringID, int contryType)
		{
			string text = AppString.GetString(stringID, contryType);
			if (string.IsNullOrEmpty(text))
				return stringID.ToString();
			return text;
		}

		public static string GetStringFormat(int stringID, params object[] args)
		{
			return string.Format(GetString(stringID), args);
		}

		/// <summary>
		/// An amount with thousands separators: 1234567 gives "1,234,567".
		/// </summary>
		public static string GetMoneyText(long money)
		{
			return money.ToString("#,##0", System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
