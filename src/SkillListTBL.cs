/// <summary>
/// 스킬 목록 (TBL/SkillListTBL) : 스킬 ID 로 찾는다.
/// </summary>
public class SkillListTBL : DicTBL<SkillListTBL, int, SkillData>
{
	protected override void ReadRow(string[] data)
	{
		// iter walks the columns in a fixed order, so inserting a column shifts every field read
		// after it.
		int iter = 0;
		SkillData skill = new SkillData();
		skill.uniqueID = int.Parse(data[iter++]);
		skill.nameID = int.Parse(data[iter++]);
		skill.skillExplainID = int.Parse(data[iter++]);
		skill.skillGrade = int.Parse(data[iter++]);
		skill.skillSituation = int.Parse(data[iter++]);
		skill.termsType = (Match.SkillTermsType)int.Parse(data[iter++]);
		skill.termsValue = int.Parse(data[iter++]);
		// The stat type and value columns are combined into one AddStatData rather than kept as
		// separate fields.
		AddStatType statType = (AddStatType)int.Parse(data[iter++]);
		int statValue = int.Parse(data[iter++]);
		skill.addStat = new AddStatData(statType, statValue);
		// A repeated skill ID replaces the earlier row.
		dicData[skill.uniqueID] = skill;
	}

	public static SkillData GetData(int uniqueID)
	{
		return Find(uniqueID);
	}
}
