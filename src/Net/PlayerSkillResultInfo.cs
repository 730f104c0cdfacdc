namespace Net
{
    /// <summary>
    /// 선수 스킬 재부여 응답 : 새 스킬을 카드에 반영한다.
    /// </summary>
    public class PlayerSkillResultInfo
    {
        public PlayerBase player { get; private set; }
        public int skillID { get; private set; }

        public PlayerSkillResultInfo(PlayerBase player)
        {
            this.player = player;
        }

        public void SetSkill(int skillID)
        {
            this.skillID = skillID;
            player.skillUID = skillID;
        }
    }
}
