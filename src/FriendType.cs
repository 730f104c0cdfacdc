/// <summary>
/// 친구 목록 종류: 친구, 내가 보낸 요청, 나에게 온 요청, 추천
/// </summary>
public enum FriendType
{
    Accept = 0,
    Request,
    Respond,
    Recommend,
    Max
}
