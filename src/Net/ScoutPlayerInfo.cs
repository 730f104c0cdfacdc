namespace Net
{
    /// <summary>
    /// 스카우트 영입 결과 : 스카우트 종류와 선수 칸, 남은 포인트, 인벤이 가득 찼는지(1), 받은 카드 정보.
    /// </summary>
    public class ScoutPlayerInfo
    {
        public byte btScoutKind;
        public byte btPlayerIndex;
        public long nRemainPoint;
        public byte IsFullInven;

        public int nUniqueID;
        public int nPlayerUID;
        public byte btEnchant;
        public byte btRecharter;
        public int nSkillUID;
        public long nPlayerPrice;
        public byte btRecharterAble;
    }
}
