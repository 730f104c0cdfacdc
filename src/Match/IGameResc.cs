namespace Match
{
    /// <summary>
    /// 경기 로딩 단계 하나 (RescLoader 가 차례로 읽는다)
    /// </summary>
    public interface IGameResc
    {
        RescType type { get; }
        dgRescLoad load { get; }

        bool Load();
    }
}
