namespace Net
{
    /// <summary>
    /// 유니폼 장착/해제 결과 한 건 : 유니폼 아이템의 인벤 고유번호와 로스터 번호.
    /// </summary>
    public class EquipInfo
    {
        public int invenID;
        public byte rosterNo;

        public EquipInfo(int invenID, byte rosterNo)
        {
            this.invenID = invenID;
            this.rosterNo = rosterNo;
        }
    }
}
