using System.Collections.Generic;
using UnityEngine;

public class SkillGradeData
{
	public int		grade;
	public string	gradeIcon = string.Empty;	// 스킬 아이콘 스프라이트
}

/// <summary>
/// 스킬 등급 (SkillListTBL 의 skillGrade) 마다 아이콘 스프라이트.
/// </summary>
public class SkillGradeTBL : Singleton<SkillGradeTBL>, ITable
{
	Dictionary<int, SkillGradeData>	dicData = new Dictionary<int, SkillGradeData>();

	public override string ToString()
	{
		return string.Format("{0}({1})", "SkillGradeTBL", dicData.Count);
	}

	public bool Initialize()
	{
		TableReader tr = new TableReader();
		if(!tr.Open("TBL", "SkillGradeTBL")) return false;

		string[] cols;
		while(tr.ReadLine(out cols))
		{
			SkillGradeData data = new SkillGradeData();
			data.grade		= int.Parse(cols[0]);
			data.gradeIcon	= cols[1];
			dicData[data.grade] = data;
		}

		tr.Close();
		return true;
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	static public SkillGradeData GetData(int grade)
	{
		SkillGradeData val = null;
		Singleton<SkillGradeTBL>.Inst.dicData.TryGetValue(grade, out val);
		return val;
	}
}
