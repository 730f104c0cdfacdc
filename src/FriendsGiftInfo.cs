using System.Collections.Generic;

/// <summary>
/// 친구 마일리지 보내기/받기 결과: 처리된 친구들, 남은 마일리지, 오늘 남은 횟수
/// </summary>
public class FriendsGiftInfo
{
    public List<FriendData> friends;
    public long remainMileage;
    public int giftCount;

    /// <summary>
    /// 한 명이라도 처리되었는지
    /// </summary>
    public bool isValid { get { return friends != null && 0 < friends.Count; } }
}
