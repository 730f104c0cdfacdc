using System;
using UnityEngine;

namespace Unit
{
	/// <summary>
	/// The fixed captions of a screen: labels that each show one string of the string table.
	/// </summary>
	[Serializable]
	public class StringUIs
	{
		public UILabel[] labels;

		public StringUIs()
			: this(0)
		{
		}

		public StringUIs(int count)
		{
			labels = new UILabel[count];
		}

		public int Count { get { return (labels != null) ? labels.Length : 0; } }

		/// <summary>
		/// Sets label index to the text; an index outside the labels is ignored.
		/// </summary>
		public void Apply(int index, string text)
		{
			if (labels == null || index < 0 || index >= labels.Length)
				return;

			UIUtil.SetLabel(labels[index], text);
		}

		public static void SetLabel(StringUIs uis, int index, string text)
		{
			if (uis != null)
				uis.Apply(index, text);
		}

		/// <summary>
		/// Sets label index to the string; an index outside the labels is ignored.
		/// </summary>
		public static void SetLabel(StringUIs uis, int index, int stringID)
		{
			if (uis == null || uis.labels == null || index < 0 || index >= uis.labels.Length)
				return;

			UIUtil.SetLabel(uis.labels[index], stringID);
		}

		public static void SetLabel(StringUIs uis, int index, uint stringID)
		{
			SetLabel(uis, index, (int)stringID);
		}
	}
}
