using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 로그인 때 받은 바로 구매 배너, 이벤트 안내, 스페셜 상점 알림.
/// 기간이 끝났거나 오늘 보지 않기를 누른 것은 꺼내 주지 않는다.
/// </summary>
public class BannerManager : Singleton<BannerManager>
{
    private List<BannerData> banners = new List<BannerData>();
    private List<EventPopupData> eventPopups = new List<EventPopupData>();
    private List<BannerSpacialData> spacials = new List<BannerSpacialData>();

    public void Clear()
    {
        banners.Clear();
        eventPopups.Clear();
        spacials.Clear();
    }

    public void Add(BannerData data) { banners.Add(data); }
    public void Add(EventPopupData data) { eventPopups.Add(data); }
    public void Add(BannerSpacialData data) { spacials.Add(data); }

    /// <summary>
    /// 이 화면에서 열 배너들. 하나도 없으면 false.
    /// </summary>
    public bool GetGoodsList(BannerData.IOpenCheck check, out List<BannerData> list)
    {
        list = banners.FindAll(x => !x.isTodayDisable && !x.expireTimer.isExpire && check.IsEqualScene(x));
        return 0 < list.Count;
    }

    public void OnTodayDisiable(int uIDx)
    {
        BannerData data = banners.Find(x => x.uIDx == uIDx);
        if (data != null)
            data.isTodayDisable = true;
    }

    /// <summary>
    /// 메인 화면에 띄울 이벤트 안내 (기간이 남은 첫 번째). 없으면 false.
    /// </summary>
    public bool GetTextBannerData(out EventPopupData data)
    {
        data = eventPopups.Find(x => !x.expireTimer.isExpire);
        return data != null;
    }

    /// <summary>
    /// 진행 중인 스페셜 상점. 없으면 false.
    /// </summary>
    public bool GetSpacialBannerData(out BannerSpacialData data)
    {
        data = spacials.Find(x => !x.expireTimer.isExpire);
        return data != null;
    }
}
