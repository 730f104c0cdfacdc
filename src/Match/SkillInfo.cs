namespace Match
{
    /// <summary>
    /// 선수가 가진 스킬 하나 : 스킬(isSkill) 또는 조합 스킬, 지금 발동 중인지(isActive).
    /// </summary>
    public class SkillInfo
    {
        public SkillData skillData { get; private set; }
        public bool isSkill { get; private set; }
        public bool isActive { get; set; }

        public SkillInfo(SkillData data, bool skill)
        {
            skillData = data;
            isSkill = skill;
            isActive = false;
        }
    }
}
