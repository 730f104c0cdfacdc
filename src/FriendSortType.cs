/// <summary>
/// 친구 목록 정렬 기준
/// </summary>
public enum FriendSortType
{
    /// <summary>
    /// 친구가 된 순서
    /// </summary>
    Added = 0,
}
