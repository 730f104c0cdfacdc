/*
 * Shows a row per PlayerAddStat value: the stat's enum name and the signed amount added. Both
 * apply methods first pass their label array through MakeLabels, so either can run first, even
 * when no labels are assigned.
 */
using UnityEngine;

namespace Unit
{
	/// <summary>
	/// The stats a team deck (or any source) adds: a row per batter and pitcher stat, its name
	/// and the value added ("+N", "-" for none).
	/// </summary>
	public class AddStatViewUI : UIBase
	{
		[SerializeField] public UILabel[] label_StatNames = new UILabel[0];
		[SerializeField] public UILabel[] label_StatValues = new UILabel[0];

		/// <summary>
		/// Keeps an array that already has a slot per stat. Otherwise it builds one of
		/// PlayerAddStat.Max entries, reuses the non-null labels by index and makes the rest as
		/// children.
		/// </summary>
		UILabel[] MakeLabels(UILabel[] labels, string prefix)
		{
			int count = (int)PlayerAddStat.Max;
			if (null != labels && count <= labels.Length)
				return labels;
			UILabel[] made = new UILabel[count];
			for (int i = 0; i < count; ++i)
			{
				if (null != labels && i < labels.Length && null != labels[i])
				{
					made[i] = labels[i];
					continue;
				}
				GameObject go = new GameObject(prefix + (i + 1));
				go.transform.SetParent(transform, false);
				made[i] = go.AddComponent<UILabel>();
			}
			return made;
		}

		public void ApplyStatName()
		{
			label_StatNames = MakeLabels(label_StatNames, "label_StatName");
			for (int i = 0; i < label_StatNames.Length && i < (int)PlayerAddStat.Max; ++i)
				UIUtil.SetLabel(label_StatNames[i], ((PlayerAddStat)i).ToString());
		}

		public void ApplyStatValue(int[] values)
		{
			label_StatValues = MakeLabels(label_StatValues, "label_StatValue");
			for (int i = 0; i < label_StatValues.Length; ++i)
			{
				int value = (null != values && i < values.Length) ? values[i] : 0;
				// "+#;-#" shows 5 as "+5" and -3 as "-3". Zero, or a slot past the end of values,
				// shows "-".
				UIUtil.SetLabel(label_StatValues[i], (0 != value) ? string.Format("{0:+#;-#}", value) : "-");
			}
		}
	}
}
