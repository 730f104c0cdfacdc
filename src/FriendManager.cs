using System;
using System.Collections.Generic;

/// <summary>
/// 친구 목록들 (FriendType 별)
/// </summary>
public class FriendManager : Singleton<FriendManager>
{
    private FriendList[] lists;

    public FriendManager()
    {
        lists = new FriendList[(int)FriendType.Max];
        for (int i = 0; i < lists.Length; i++)
            lists[i] = new FriendList();
    }

    public void Clear()
    {
        foreach (FriendList list in lists)
            list.Clear();
    }

    public FriendList GetFriends(FriendType type)
    {
        return lists[(int)type];
    }

    public FriendData GetFriend(FriendType type, int friendIndex)
    {
        return lists[(int)type].Find(friendIndex);
    }

    /// <summary>
    /// 목록에 넣는다. bReplace 이면 같은 친구 번호가 이미 있을 때 그것을 새 정보로 바꾼다.
    /// </summary>
    public void AddFriend(FriendType type, FriendData data, bool bReplace)
    {
        if (data == null)
            return;
        if (bReplace)
            lists[(int)type].Remove(data.friendIndex);
        lists[(int)type].Add(data);
    }

    public FriendData RemoveFriend(FriendType type, int friendIndex)
    {
        return lists[(int)type].Remove(friendIndex);
    }
}
