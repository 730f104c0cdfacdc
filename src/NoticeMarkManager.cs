/*
 * Keeps a count of pending notices for each notice type and each club notice type. A count of 0
 * means the mark is hidden. Getters and setters ignore types outside 0..Max-1. Setters store
 * negative counts as 0. Clear resets every count.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 알림 표시 종류별 알릴 것의 수 (0 이면 표시하지 않는다)
/// </summary>
public class NoticeMarkManager : Singleton<NoticeMarkManager>
{
    private int[] notiData = new int[(int)NoticeType.Max];
    private int[] clubNotiData = new int[(int)ClubNoticeType.Max];

    public int GetNotiData(NoticeType type)
    {
        // An out-of-range type reads as 0 rather than throwing.
        return (0 <= type && type < NoticeType.Max) ? notiData[(int)type] : 0;
    }

    public void SetNotiData(NoticeType type, int count)
    {
        // For example, SetNotiData(type, -3) stores 0, and a type at or past Max is ignored.
        if (0 <= type && type < NoticeType.Max)
            notiData[(int)type] = Math.Max(0, count);
    }

    public int GetNotiData(ClubNoticeType type)
    {
        return (0 <= type && type < ClubNoticeType.Max) ? clubNotiData[(int)type] : 0;
    }

    public void SetNotiData(ClubNoticeType type, int count)
    {
        if (0 <= type && type < ClubNoticeType.Max)
            clubNotiData[(int)type] = Math.Max(0, count);
    }

    public void Clear()
    {
        Array.Clear(notiData, 0, notiData.Length);
        Array.Clear(clubNotiData, 0, clubNotiData.Length);
    }

    /// <summary>
    /// 표시할 알림이 하나라도 있는지
    /// </summary>
    public bool CheckNoticeMark()
    {
        // Only notiData is scanned, so club notice counts never affect this result.
        foreach (int count in notiData)
            if (0 < count)
                return true;
        return false;
    }
}
