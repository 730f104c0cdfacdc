using System;
using UnityEngine;

namespace Unit
{
	/// <summary>
	/// The fixed texts of a UI: label i shows one string ID, set when the UI opens.
	/// </summary>
	[Serializable]
	public class StringUIs
	{
		public UILabel[] labels;

		public StringUIs() : this(0)
		{
		}

		public StringUIs(int count)
		{
			labels = new UILabel[count];
		}

		public static void SetLabel(StringUIs ui, int index, int stringID)
		{
			SetLabel(ui, index, Manage.Utility.GetString(stringID));
		}

		public static void SetLabel(StringUIs ui, int index, uint stringID)
		{
			SetLabel(ui, index, (int)stringID);
		}

		public static void SetLabel(StringUIs ui, int index, string text)
		{
			if (ui == null || ui.labels == null)
				return;

			UIUtil.SetLabel(ui.labels[index], text);
		}
	}
}
