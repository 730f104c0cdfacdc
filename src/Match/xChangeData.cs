namespace Match
{
    /// <summary>
    /// 선수 교체 한 번 (seqNO 는 교체가 일어난 순서)
    /// </summary>
    public class xChangeData
    {
        public int seqNO;
        public int outPlayerID;
        public int inPlayerID;

        /// <summary>
        /// 교체 순서대로 정렬
        /// </summary>
        public static int Compare(xChangeData left, xChangeData right)
        {
            return left.seqNO.CompareTo(right.seqNO);
        }
    }
}
