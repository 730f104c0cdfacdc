namespace Net
{
    /// <summary>
    /// 선수 기록이 서버에 보낼 때 내놓는 두 번호 : 카드 고유번호와 선수ID.
    /// </summary>
    public interface PlayerRecord
    {
        int uniqueID { get; }
        int playerUID { get; }
    }
}
