/*
 * Shows a club community box with two tabs: notices and a paged news feed. Open activates the box
 * and calls Apply, which stores the SetInfo, sets the title and fixed labels, and picks the
 * opening tab. The notice tab is drawn at once from SetInfo. Choosing the news feed tab, or
 * paging, only sets curTab and sends a page request through ClubInterface. Drawing happens in
 * Refresh, which is registered under two refresh keys and redraws curTab from the same shared
 * SetInfo. OnClose removes those keys and hides the box.
 */
using UnityEngine;

using System;
using Club;
using Unit;
using Utility = Club.Utility;

public class ClubCommunityBoxUI : UIBase
{
    /// <summary>
    /// Data the box draws from, passed to Apply and kept for later refreshes; the news feed page
    /// number is stored inside community.newsfeed, not in this object.
    /// </summary>
    public class SetInfo
    {
        public Community community;
        public Users online;
        public TabType openTab;
        public bool isLastPage;

        /// <summary>
        /// Reads and writes go straight through to community.newsfeed.pageNo, so changing the page
        /// here also changes the community data.
        /// </summary>
        public int newFeedPageNo { get { return community.newsfeed.pageNo; } set { SetNewFeedPage(value); } }

        public void SetNewFeedPage(int pageNo)
        {
            community.newsfeed.pageNo = pageNo;
        }
    }

    public enum TabType
    {
        Notice = 0,
        NewsFeed = 1,
    }

    [System.Serializable]
    public class TabUI
    {
        /// <summary>
        /// Indexed by the integer value of TabType, so Notice uses element 0 and NewsFeed uses
        /// element 1.
        /// </summary>
        public UIToggleEx[] toggles;

        public void Active(int idx)
        {
            // An index past the array end is ignored instead of throwing.
            if (null == toggles || toggles.Length <= 0 || toggles.Length <= idx) return;

            toggles[idx].Set(true, true);
        }
    }

    [System.Serializable]
    public class NoticeUI
    {
        public GameObject gameObject;
        public UILabel label_Notice;
        public GameObject object_None;
        public GameObject object_Main;
        public ClubChatItemUI[] item_Notices;
        public UIInput[] input_Notice;

        public bool isActive { get { return null != gameObject ? gameObject.activeSelf : false; } }

        /// <summary>
        /// Initialize first resets the panel to the empty placeholder, so a community with no
        /// notice list ends up showing only that state.
        /// </summary>
        public void Apply(SetInfo setInfo)
        {
            Initialize();

            if (null == setInfo.community.notice) return;

            ApplyNotice(setInfo);

            // Runs only when a notice list exists, so with a null list the write inputs keep their
            // previous visibility.
            ApplyAuth();
        }
        public void SetActive(bool bActive)
        {
            if (null != gameObject) UIUtil.SetActive(gameObject, bActive);
        }

        void Initialize()
        {
            SetNoneNotice(true);

            if (null != label_Notice) UIUtil.SetLabel(label_Notice, 970129); // "공지사항이 없습니다."

            if (null != item_Notices)
            {
                for (int i = 0; i < item_Notices.Length; i++) item_Notices[i].SetActive(false);
            }
        }
        /// <summary>
        /// A line with idx 0 fills the main label. A line with idx n of 1 or more fills slot n-1;
        /// for example, idx 3 fills item_Notices[2].
        /// </summary>
        void ApplyNotice(SetInfo setInfo)
        {
            for (int i = 0; i < setInfo.community.notice.Count; i++)
            {
                Board.Line line = setInfo.community.notice[i];
                if (null == line) continue;

                if (0 == line.idx)
                {
                    if (null != label_Notice)
                    {
                        if (string.IsNullOrEmpty(line.desc))
                            UIUtil.SetLabel(label_Notice, 970129);
                        else
                            UIUtil.SetLabel(label_Notice, line.desc);
                    }
                }
                else
                {
                    // Empty numbered lines are skipped, so the empty placeholder is replaced only
                    // once at least one numbered notice has text.
                    if (string.IsNullOrEmpty(line.desc)) continue;

                    SetNoneNotice(false);

                    int idx = line.idx - 1;
                    // Lines whose slot is past the end of the array are dropped without error.
                    if (null == item_Notices || item_Notices.Length <= 0 || item_Notices.Length <= idx) continue;
                    item_Notices[idx].SetActive(true);
                    item_Notices[idx].Apply(line);
                }
            }
        }

        void ApplyAuth()
        {
            // The notice input fields are shown only if the local member's authority level allows
            // notice writing.
            bool bActive = Utility.IsAuth(ClubAuthority.isNotice, Singleton<ClubManager>.Inst.myMemberInfo.authLevel);

            for (int i = 0; i < input_Notice.Length; i++) UIUtil.SetActive(input_Notice[i], bActive);
        }

        void SetNoneNotice(bool bNone)
        {
            if (null != object_None) UIUtil.SetActive(object_None, bNone);
            if (null != object_Main) UIUtil.SetActive(object_Main, !bNone);
        }
    }

    [System.Serializable]
    public class NewsFeedUI
    {
        public GameObject gameObject;
        public GameObject object_None;
        public GameObject object_Main;
        public ScrollViewUI unit_ScrollView;
        public UILabel label_Page;
        public UIButton button_Prev;
        public UIButton button_Next;

        /// <summary>
        /// Holds the last feed list drawn.
        /// </summary>
        private Club.NewsFeeds feeds;

        public bool isActive { get { return null != gameObject ? gameObject.activeSelf : false; } }

        /// <summary>
        /// Page labels and buttons are updated before the emptiness check, so they stay correct
        /// when the page has no feeds.
        /// </summary>
        public void Apply(SetInfo setInfo)
        {
            Initialize();

            ApplyPageInfo(setInfo);

            if (null == setInfo.community.newsfeed || setInfo.community.newsfeed.Count <= 0) return;

            SetNone(false);
            ApplyNewsFeed(setInfo);
        }

        public void SetActive(bool bActive)
        {
            if (null != gameObject) UIUtil.SetActive(gameObject, bActive);
        }

        void Initialize()
        {
            SetNone(true);
        }

        /// <summary>
        /// The scroll view is cleared and rebuilt on every apply.
        /// </summary>
        void ApplyNewsFeed(SetInfo setInfo)
        {
            if (null == unit_ScrollView) return;

            feeds = setInfo.community.newsfeed;

            unit_ScrollView.RemoveAll();
            for (int i = 0; i < feeds.Count; i++)
            {
                Club.NewsFeeds.Feed newsfeed = feeds[i];
                // A null entry stops the whole build, including the Reposition call at the end.
                // Entries with an empty colour string are skipped but the loop continues.
                if (null == newsfeed) return;
                if (string.IsNullOrEmpty(newsfeed.GetColorString())) continue;

                ClubChatItemUI item = unit_ScrollView.AddItem<ClubChatItemUI>();
                if (null == item) return;

                item.Apply(newsfeed);
                // The item is named by its index in the feed list, so skipped entries leave gaps
                // in the numbering.
                item.name = i.ToString();
            }

            Reposition();
        }
        /// <summary>
        /// pageNo is zero-based, so page 0 shows "1". Prev is enabled only above page 0, and Next
        /// is enabled until the server marks the last page.
        /// </summary>
        void ApplyPageInfo(SetInfo setInfo)
        {
            if (null != label_Page) UIUtil.SetLabel(label_Page, (setInfo.newFeedPageNo + 1).ToString());

            if (null != button_Prev) UIUtil.SetButtonEnable(button_Prev, (0 < setInfo.newFeedPageNo));

            if (null != button_Next) UIUtil.SetButtonEnable(button_Next, !setInfo.isLastPage);
        }

        void SetNone(bool bNone)
        {
            if (null != object_None) UIUtil.SetActive(object_None, bNone);
            if (null != object_Main) UIUtil.SetActive(object_Main, !bNone);
        }

        void Reposition()
        {
            if (null == unit_ScrollView) return;

            unit_ScrollView.Reposition();
            unit_ScrollView.ResetPosition();
        }
    }

    [SerializeField] ClubBoxBaseFrameUI uiBox;

    [SerializeField] StringUIs unit_Strings;

    [SerializeField] TabUI uiTab;                       // 탭 
    [SerializeField] NoticeUI uiNotice;                 // 공지 
    [SerializeField] NewsFeedUI uiNewsFeed;             // 뉴스피드 

    /// <summary>
    /// Returns the box's SetInfo only while the box exists and is active, otherwise null.
    /// </summary>
    static public SetInfo GetSetInfo()
    {
        ClubCommunityBoxUI uiClubCommunity = MainUI.GetUI<ClubCommunityBoxUI>(UI.ClubCommunityBoxUI);
        if (null != uiClubCommunity && uiClubCommunity.isActive) return uiClubCommunity.setInfo;

        return null;
    }

    static public ClubCommunityBoxUI Open(SetInfo setInfo)
    {
        ClubCommunityBoxUI ui = MainUI.ActiveUI<ClubCommunityBoxUI>(UI.ClubCommunityBoxUI, new UIResc("Club/BoxUI/ClubCommunityBoxUI"));
        if (null != ui) ui.Apply(setInfo);

        return ui;
    }
    static public void Close()
    {
        ClubCommunityBoxUI ui = MainUI.GetUI<ClubCommunityBoxUI>(UI.ClubCommunityBoxUI);
        if (null != ui) ui.OnClose();
    }

    /// <summary>
    /// Holds the tab that Refresh will redraw. The news feed handlers set it before requesting
    /// data, so the answer is drawn on that tab.
    /// </summary>
    SetInfo setInfo { get; set; }
    TabType curTab { get; set; }

    public override bool Shuts()
    {
        OnClose();

        return true;
    }

    /// <summary>
    /// A null setInfo is ignored, and the previous data stays in place.
    /// </summary>
    public void Apply(SetInfo setInfo)
    {
        if (null == setInfo) return;

        this.setInfo = setInfo;

        ApplyBox();                                 // 박스 UI

        ApplyString();                              // 텍스트

        // UI
        if (setInfo.openTab == TabType.NewsFeed)
            OnNewsFeedTab();
        else
            ActiveTab(setInfo.openTab);

        // 갱신
        RefreshUI.Register("Club_CommunityBox_Notice", RefreshType.Club_Notice, Refresh);
        RefreshUI.Register("Club_CommunityBox_NewsFeed", RefreshType.Club_NewsFeed, Refresh);
    }

    public void Refresh()
    {
        ActiveTab(curTab);
    }

    void ApplyString()
    {
        StringUIs.SetLabel(unit_Strings, 0, 970123);
        StringUIs.SetLabel(unit_Strings, 1, 970255);
        StringUIs.SetLabel(unit_Strings, 2, 970126);
        StringUIs.SetLabel(unit_Strings, 3, 970127);
        StringUIs.SetLabel(unit_Strings, 4, 970130);
        StringUIs.SetLabel(unit_Strings, 5, 970124);
        StringUIs.SetLabel(unit_Strings, 6, 970132);
    }
    void ApplyBox()
    {
        if (null == uiBox) return;

        uiBox.SetTitle(970122);
        uiBox.ChangeMode(ClubBoxBaseFrameUI.Mode.NotButton);
    }

    /// <summary>
    /// Depends on setInfo having been stored by Apply; the notice branch dereferences it. Each
    /// panel is shown or hidden, and only the visible one is rebuilt.
    /// </summary>
    void ActiveTab(TabType tabType)
    {
        curTab = tabType;

        if (null != uiTab) uiTab.Active((int)tabType);

        if (null != uiNotice)
        {
            uiNotice.SetActive(TabType.Notice == tabType);
            if (uiNotice.isActive)
            {
                uiNotice.Apply(setInfo);
                // Showing notices resets the feed to page 0, so the next visit to the news feed
                // starts on the first page.
                setInfo.newFeedPageNo = 0;
            }
        }

        if (null != uiNewsFeed)
        {
            uiNewsFeed.SetActive(TabType.NewsFeed == tabType);
            if (uiNewsFeed.isActive) uiNewsFeed.Apply(setInfo);
        }
    }

    public void OnNoticeTab()
    {
        ActiveTab(TabType.Notice);
    }

    public void OnNewsFeedTab()
    {
        curTab = TabType.NewsFeed;
        ClubInterface.OnRecvNewsFeedInfo(setInfo.newFeedPageNo);
    }

    /// <summary>
    /// Reads input field no and clears it before validating, so rejected text is cleared as well.
    /// Line breaks become spaces, and text longer than 60 characters shows a message instead of
    /// being sent. An out-of-range or missing field yields null text, and nothing happens.
    /// </summary>
    void OnNotice(int no)
    {
        string text = null;
        if (null != uiNotice && null != uiNotice.input_Notice && no < uiNotice.input_Notice.Length && null != uiNotice.input_Notice[no])
        {
            text = uiNotice.input_Notice[no].value;
            uiNotice.input_Notice[no].value = string.Empty;
        }

        if (string.IsNullOrEmpty(text)) return;

        text = text.Replace(Environment.NewLine, " ");
        if (60 < text.Length || text.Length < 1)
        {
            MessageUI.Active(970171, -1.0f, true);
            return;
        }

        ClubInterface.OnWriteNotice(no, text);
    }

    public void OnMainNotice()
    {
        OnNotice(0);
    }
    public void OnNotice_1()
    {
        OnNotice(1);
    }
    public void OnNotice_2()
    {
        OnNotice(2);
    }
    public void OnNotice_3()
    {
        OnNotice(3);
    }
    public void OnNotice_4()
    {
        OnNotice(4);
    }

    /// <summary>
    /// On page 0 the previous page number is -1, so no request is sent.
    /// </summary>
    public void OnPrevFeeds()
    {
        curTab = TabType.NewsFeed;

        if (null != setInfo)
        {
            int prevFeedPageNo = setInfo.newFeedPageNo - 1;

            if (0 <= prevFeedPageNo)
                ClubInterface.OnRecvNewsFeedInfo(prevFeedPageNo);
        }
    }

    public void OnNextFeeds()
    {
        curTab = TabType.NewsFeed;

        if (null != setInfo)
        {
            // No request is sent past the last page; the page number itself is advanced only when
            // the server answer updates the community data.
            if (setInfo.isLastPage) return;
            ClubInterface.OnRecvNewsFeedInfo(setInfo.newFeedPageNo + 1);
        }
    }

    public void OnOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    /// <summary>
    /// Removes the refresh keys so Refresh no longer runs against a hidden box.
    /// </summary>
    public void OnClose()
    {
        RefreshUI.Remove("Club_CommunityBox_LiveTalk");
        RefreshUI.Remove("Club_CommunityBox_Notice");
        RefreshUI.Remove("Club_CommunityBox_NewsFeed");

        SetActive(false);
    }
}
