using System;
using System.Collections.Generic;

/// <summary>
/// 미션을 달성했을 때 화면 위에 차례로 띄울 알림 문구
/// </summary>
public class MissionNoticeManager : Singleton<MissionNoticeManager>
{
    public Queue<string> notices = new Queue<string>();

    public void Add(string notice)
    {
        if (!string.IsNullOrEmpty(notice))
            notices.Enqueue(notice);
    }
}
