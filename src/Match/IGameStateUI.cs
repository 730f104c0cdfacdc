namespace Match
{
    /// <summary>
    /// 경기 상태(StateType)가 바뀔 때 알림을 받는 화면
    /// </summary>
    public interface IGameStateUI
    {
        bool isActive { get; }

        void OnEnter(StateType type);
        void OnUpdate(StateType type);
        void OnExit(StateType type);
    }
}
