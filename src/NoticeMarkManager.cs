using System;
using System.Collections.Generic;

/// <summary>
/// 알림 표시 종류별 알릴 것의 수 (0 이면 표시하지 않는다)
/// </summary>
public class NoticeMarkManager : Singleton<NoticeMarkManager>
{
    private int[] notiData = new int[(int)NoticeType.Max];

    public int GetNotiData(NoticeType type)
    {
        return (0 <= type && type < NoticeType.Max) ? notiData[(int)type] : 0;
    }

    public void SetNotiData(NoticeType type, int count)
    {
        if (0 <= type && type < NoticeType.Max)
            notiData[(int)type] = Math.Max(0, count);
    }

    /// <summary>
    /// 표시할 알림이 하나라도 있는지
    /// </summary>
    public bool CheckNoticeMark()
    {
        foreach (int count in notiData)
            if (0 < count)
                return true;
        return false;
    }
}
