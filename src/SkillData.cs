/// <summary>
/// 스킬 하나 (SkillListTBL) : 이름/설명 문자열, 등급, 쓰는 상황(1: 수비 때 아님, 2: 공격 때 아님),
/// 발동 조건(termsType, termsValue)과 조건이 맞는 동안 더해지는 능력치(addStat).
/// </summary>
public class SkillData
{
	public int uniqueID;
	public int nameID;
	public int skillExplainID;
	public int skillGrade;
	public int skillSituation;
	public Match.SkillTermsType termsType;
	public int termsValue;
	public AddStatData addStat;
}
