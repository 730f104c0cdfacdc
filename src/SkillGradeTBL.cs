public class SkillGradeData
{
	public int		grade;
	public string	gradeIcon = string.Empty;	// 스킬 아이콘 스프라이트
}

/// <summary>
/// 스킬 등급 (SkillListTBL 의 skillGrade) 마다 아이콘 스프라이트.
/// </summary>
public class SkillGradeTBL : DicTBL<SkillGradeTBL, int, SkillGradeData>
{
	protected override void ReadRow(string[] cols)
	{
		SkillGradeData data = new SkillGradeData();
		data.grade		= int.Parse(cols[0]);
		data.gradeIcon	= cols[1];
		dicData[data.grade] = data;
	}

	static public SkillGradeData GetData(int grade)
	{
		return Find(grade);
	}
}
