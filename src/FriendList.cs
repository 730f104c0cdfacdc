/*
 * Holds one kind of friend list in insertion order and finds entries by friendIndex. Find and
 * Remove act on the first entry with that index, and Remove returns that entry, or null when
 * nothing matches.
 */
using System.Collections.Generic;

/// <summary>
/// 한 종류의 친구 목록 (친구 번호로 찾는다)
/// </summary>
public class FriendList
{
    public List<FriendData> friends = new List<FriendData>();

    public int Count { get { return friends.Count; } }
    public FriendData this[int index] { get { return friends[index]; } }

    public void Add(FriendData data)
    {
        friends.Add(data);
    }

    public FriendData Find(int friendIndex)
    {
        return friends.Find(x => x.friendIndex == friendIndex);
    }

    public FriendData Remove(int friendIndex)
    {
        FriendData data = Find(friendIndex);
        if (data != null)
            friends.Remove(data);
        return data;
    }

    public void Clear()
    {
        friends.Clear();
    }

    /// <summary>
    /// Only Added is handled: it sorts by regIndex ascending, and every other sort type leaves the
    /// order unchanged.
    /// </summary>
    public void Sort(FriendSortType sortType)
    {
        switch (sortType)
        {
            case FriendSortType.Added:
                friends.Sort((a, b) => a.regIndex.CompareTo(b.regIndex));
                break;
        }
    }
}
