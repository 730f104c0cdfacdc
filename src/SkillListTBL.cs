using System.Collections.Generic;

/// <summary>
/// 스킬 목록 (TBL/SkillListTBL) : 스킬 ID 로 찾는다.
/// </summary>
public class SkillListTBL : Singleton<SkillListTBL>, ITable
{
	Dictionary<int, SkillData> dicData = new Dictionary<int, SkillData>();

	public new string ToString()
	{
		return string.Format("SkillListTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "SkillListTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file)) return false;
		string[] data;
		while (reader.ReadLine(out data))
		{
			int iter = 0;
			SkillData skill = new SkillData();
			skill.uniqueID = int.Parse(data[iter++]);
			skill.nameID = int.Parse(data[iter++]);
			skill.skillExplainID = int.Parse(data[iter++]);
			skill.skillGrade = int.Parse(data[iter++]);
			skill.skillSituation = int.Parse(data[iter++]);
			skill.termsType = (Match.SkillTermsType)int.Parse(data[iter++]);
			skill.termsValue = int.Parse(data[iter++]);
			AddStatType statType = (AddStatType)int.Parse(data[iter++]);
			int statValue = int.Parse(data[iter++]);
			skill.addStat = new AddStatData(statType, statValue);
			dicData[skill.uniqueID] = skill;
		}

		reader.Close();
		return true;
	}

	public static SkillData GetData(int uniqueID)
	{
		SkillData data = null;
		return Inst.dicData.TryGetValue(uniqueID, out data) ? data : null;
	}
}
