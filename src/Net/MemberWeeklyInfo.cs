namespace Net
{
    /// <summary>
    /// 클럽 멤버의 한 주 기록 : 날짜 순번, 주 번호, 누적 경험치, 기부액.
    /// </summary>
    public class MemberWeeklyInfo
    {
        public int dateIndex;
        public int weekNo;
        public long accExp;
        public long donate;
    }
}
