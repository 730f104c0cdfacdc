using UnityEngine;

/// <summary>
/// 이벤트 안내 하나: 제목, 설명, 남은 기간, 링크 (게임 안의 화면 또는 웹 주소)
/// </summary>
public class EventPopupData
{
    public int eventType;
    public string title = string.Empty;
    public string desc = string.Empty;
    public string url = string.Empty;
    public int mainLink;
    public int subLink;
    public ExpireTimer expireTimer;

    /// <summary>
    /// 사전 이벤트 (아직 시작 전이라 링크를 쓸 수 없다)
    /// </summary>
    public int isupcomming;

    public int expireSecond { get { return (int)expireTimer.totalSeconds; } }

    /// <summary>
    /// 링크 코드가 있으면 그 게임 화면으로, 없으면 웹 주소를 연다.
    /// </summary>
    public void OnClickLink()
    {
        if (0 < mainLink)
            AppMove.Action(mainLink, subLink);
        else if (!string.IsNullOrEmpty(url))
            Application.OpenURL(url);
    }
}
