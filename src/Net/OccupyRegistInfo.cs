namespace Net
{
    /// <summary>
    /// 점령전 등록 결과 : 경기장, 쓴 클럽 자금, 남은 클럽 자금(-1 은 변동 없음).
    /// </summary>
    public class OccupyRegistInfo
    {
        public int staduimID;
        public int useClubMoney;
        public long remainClubMoney;
    }
}
