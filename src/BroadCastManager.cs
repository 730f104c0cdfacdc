using System;
using System.Collections.Generic;

/// <summary>
/// 전체 방송 문구 (운영자 공지는 앞에, 유저 소식은 뒤에)
/// </summary>
public class BroadCastManager : Singleton<BroadCastManager>
{
    public LinkedList<string> broadCasts = new LinkedList<string>();

    public void AddBroadCast(string msg, bool isNotice)
    {
        if (string.IsNullOrEmpty(msg))
            return;
        if (isNotice)
            broadCasts.AddFirst(msg);
        else
            broadCasts.AddLast(msg);
    }
}
