namespace MatchPlayerChange
{
    /// <summary>
    /// 선수교체 팝업의 하위 화면 : 지금 선택 상태로 다시 그린다.
    /// </summary>
    public interface ISubUI
    {
        void Refresh();
    }
}
