using System;
using System.Collections.Generic;

/// <summary>
/// 클럽 소식 (가입, 기부 같은 클럽 알림)을 화면 위에 차례로 띄울 문구
/// </summary>
public class ClubNoticeManager : Singleton<ClubNoticeManager>
{
    public Queue<string> notices = new Queue<string>();

    public void Add(string notice)
    {
        if (!string.IsNullOrEmpty(notice))
            notices.Enqueue(notice);
    }
}
