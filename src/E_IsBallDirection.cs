/// <summary>
/// 타구를 바라보는 방향 요청
/// </summary>
public enum E_IsBallDirection
{
    E_Request_WatchBallDirection_Normal = 0,
    E_Request_WatchBallDirection_Reverse,
    E_Request_WatchBallDirection_Catch,
}
