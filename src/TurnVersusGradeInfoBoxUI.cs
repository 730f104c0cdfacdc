/*
 * Opens through MainUI's slot for this box and fills one label with every grade from the table,
 * one line each. The grade that matches the user's current grade point is marked with "> ".
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The turn versus grades: for each grade its point range and its gold reward, from
/// TurnVersusActivePointGradeTBL, with the user's grade marked.
/// </summary>
public class TurnVersusGradeInfoBoxUI : UIBase
{
	[SerializeField] UILabel	label_Title;
	[SerializeField] UILabel	label_Grades;

	public static TurnVersusGradeInfoBoxUI Open()
	{
		TurnVersusGradeInfoBoxUI ui = MainUI.ActiveUI<TurnVersusGradeInfoBoxUI>(UI.TurnVersusGradeInfoBoxUI, new UIResc("TurnVersus/TurnVersusGradeInfoBoxUI"));
		if (ui != null)
			ui.Apply();
		return ui;
	}

	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	public void Apply()
	{
		UIUtil.SetLabel(label_Title, Manage.Utility.GetString(915001));

		List<TurnVersusActivePointGrade> grades = TurnVersusActivePointGradeTBL.GetDataList();
		// myGrade is compared by reference below, so the mark shows only when GetDataByPoint
		// returns the same object held in the list.
		TurnVersusActivePointGrade myGrade = TurnVersusActivePointGradeTBL.GetDataByPoint(Singleton<TurnVersusManager>.Inst.gradePoint);

		StringBuilder sb = new StringBuilder();
		if (grades != null)
		{
			foreach (TurnVersusActivePointGrade grade in grades)
			{
				if (0 < sb.Length) sb.Append('\n');
				// Each line reads marker, grade name, min ~ max and the gold text, e.g. a grade
				// from 100 to 199 shows its name, then "  100 ~ 199  ", then the gold.
				sb.AppendFormat("{0}{1}  {2} ~ {3}  {4}", (grade == myGrade) ? "> " : string.Empty,
					Manage.Utility.GetString(grade.GradeName), grade.GradeMin, grade.GradeMax, Manage.Utility.GetMoneyText(grade.RewardGold));
			}
		}
		UIUtil.SetLabel(label_Grades, sb.ToString());
	}

	public void OnClose()
	{
		MainUI.InactiveUI<TurnVersusGradeInfoBoxUI>(UI.TurnVersusGradeInfoBoxUI);
	}
}
