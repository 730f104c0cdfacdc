/*
 * Shows a list of event popups in a scrolling grid, with a detail panel for the selected event.
 * Open activates the UI through MainUI and passes the list to Apply. Apply clears the grid, builds
 * one pooled item per event, routes each item's click to OnClickEventPopup and selects the first
 * item. OnClickEventPopup stores the chosen event and fills the title, description and remaining
 * time. It enables the link button only for events that are not upcoming, and OnClickLink then
 * acts on that stored event. The two toggles send a new event popup request with a flag of 0 or 1.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

//==========================================
// @brief : 이벤트 팝업
// @date : 2015/7/1
public class EventPopupUI : UIBase
{
    /// <summary>
    /// Set only by OnClickEventPopup. OnClickLink needs it to be non-null, and Apply sets it when
    /// the list has at least one event.
    /// </summary>
    private EventPopupData			mSelectEventData = null;
    /// <summary>
    /// Built once in Init from the item prefab. Apply and ClearEventPopup add and remove grid
    /// children through it, so Init must run before the first Apply.
    /// </summary>
    private GameObjectPool			mPool = null;
    /// <summary>
    /// One timer is reused for every selection. Active restarts it from the selected event's
    /// expireSecond, and its totals then choose the remaining-time text.
    /// </summary>
    private ExpireTimer				mTimer = new ExpireTimer();

    public GameObject				eventPopup_Item = null;
    public UIGrid					eventGrid = null;
    public UIScrollView				eventSV = null;

    public UILabel					label_Title = null;
    public UILabel					label_RemainTime = null;
    public UILabel					label_Desc = null;

    public UILabel					label_Toggle_1 = null;
    public UILabel					label_Toggle_2 = null;

    public UIButton					btn_Link = null;
    public UIToggle[]				toggle_btn = null;

    public GameObject				goCenter = null;
    public UILabel					label_None = null;

    //------------------------------------------------
    public override void Init()
    {
        base.Init();

        // The null check keeps a repeated Init from building a second pool over the same prefab.
        if (null == mPool)
        {
            mPool = GameObjectPool.MakeComponent(gameObject, eventPopup_Item, 10, 4);
        }

        UIUtil.SetLabel( label_Toggle_1, 900921 );
        UIUtil.SetLabel( label_Toggle_2, 900922 );
    }

    //------------------------------------------------
    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        // Plays the cancel sound, hides the popup through OnClose and returns true.
        AppSound.PlayUISound( UIEffectSound.Cancel, true );

        OnClose();
        return true;
    }

    //------------------------------------------------
    public void OnClose()
    {
        // Only deactivates the GameObject. Items already in the grid stay there until the next
        // Apply clears them.
        UIUtil.SetActive( gameObject, false );
    }

    //------------------------------------------------
    void ClearEventPopup()
    {
        // Called at the start of Apply, so items from an earlier list do not remain beside the new
        // ones.
        mPool.Remove(eventGrid.gameObject);
    }

    // 이벤트가 없을 경우 
    void OnDataNone()
    {
        // The detail panel is hidden because there is no event to describe, and only the
        // empty-list label stays visible.
        UIUtil.SetActive( goCenter, false );

        UIUtil.SetActive( label_None, true );
        UIUtil.SetLabel( label_None, 900920 );
    }

    //------------------------------------------------
    public void Apply(EventPopupList eventPopupList)
    {
        // eventPopupList itself must not be null, because only its events field is checked. The
        // clear runs before the empty check, so an empty list also removes old items.
        ClearEventPopup();

        // A null or empty list shows the empty message; otherwise the center panel is shown
        // with the first item selected.
        if (eventPopupList.events == null || eventPopupList.events.Count == 0)
        {
            OnDataNone();
        }
        else
        {
            UIUtil.SetActive( goCenter, true );
            UIUtil.SetActive( label_None, false );
            
            for (int i = 0; i < eventPopupList.events.Count; ++i)
            {
                GameObject goItem = mPool.AddChild(eventGrid.gameObject);

                // When the pool returns no object, that event gets no item. For index 0 this also
                // skips the initial selection, so the detail panel keeps its previous text.
                if (goItem != null)
                {
                    EventPopupItemUI item = goItem.GetComponent<EventPopupItemUI>();

                    // The flag is true only for index 0, so the first item starts highlighted to
                    // match the OnClickEventPopup call below.
                    item.Adjust(eventPopupList.events[i], i == 0 ? true : false);
                    item.clickEvent = new EventPopupItemUI.dgOnClickEventPopup(OnClickEventPopup);

                    if ( i == 0 ) // 프리팹이 선택이 되면, 하이라이트되게 하기 위해 최상단 데이터를 호출
                    {
                        OnClickEventPopup( eventPopupList.events[i] );
                    }
                }
            }

            // Runs once after every item is added: the scroll view returns to its start and the
            // grid lays out the new children.
            eventSV.ResetPosition();
            eventGrid.Reposition();
        }
    }

    public void OnClickEventPopup(EventPopupData data)
    {
        mSelectEventData = data;
        UIUtil.SetLabel( label_Title, mSelectEventData.title );
        UIUtil.SetLabel( label_Desc, mSelectEventData.desc );

        // The branch is chosen by strict comparisons. For example, a totalHours of 30 takes the
        // first branch, with (int)totalDays giving 1. A totalMinutes of 90 takes the second
        // branch, and exactly 24 hours also lands there. A totalSeconds of 120 takes the third
        // branch, showing 2 minutes. At 60 seconds or less, only the ending-soon string is shown,
        // without the remaining-time prefix.
        mTimer.Active( mSelectEventData.expireSecond );
        string strTemp = string.Empty;
        if ( mTimer.totalHours > 24 ) 
        {
            strTemp = string.Format( Manage.Utility.GetString( 912006 ), (int)mTimer.totalDays, mTimer.hours ); // N일 N시간 남음.
            UIUtil.SetLabel( label_RemainTime, string.Format( "{0} {1}", Manage.Utility.GetString( 931008 ), strTemp ) ); // 남은시간.
        }
        else if ( mTimer.totalMinutes > 60 ) 
        {
            strTemp = string.Format( Manage.Utility.GetString( 912007 ), mTimer.hours ); // N시간 남음.
            UIUtil.SetLabel( label_RemainTime, string.Format( "{0} {1}", Manage.Utility.GetString( 931008 ), strTemp ) ); // 남은시간.
        }
        else if ( mTimer.totalSeconds > 60 )
        {
            strTemp = string.Format( Manage.Utility.GetString( 929008 ), (int)mTimer.totalMinutes ); // N분 남음.
            UIUtil.SetLabel( label_RemainTime, string.Format( "{0} {1}", Manage.Utility.GetString( 931008 ), strTemp ) ); // 남은시간.
        }
        else
        {
            strTemp = Manage.Utility.GetString( 900938 ); // 곧 종료됨
            UIUtil.SetLabel( label_RemainTime, strTemp );
        }

        // 프로토콜에서 isupcoming이 1이면 사전이벤트이다. 이벤트 전에는 링크기능이 불가능 하도록 입력.
        // 자세한 사항은 이벤트팀에게.
        if ( data.isupcomming > 0)
        {
            UIUtil.SetButtonEnable( btn_Link.gameObject, false );
        }
        else
        {
            UIUtil.SetButtonEnable( btn_Link.gameObject, true );
        }
    }

    //------------------------------------------------
    public void OnClickLink()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );
        // Acts on whichever event was selected last, not on the item that was clicked.
        mSelectEventData.OnClickLink();
    }
    public void OnClickToggle1()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );
        // This class only sends the request. It changes nothing on screen until Apply is called
        // with a new list.
        Net.GProtocol.OnSend_R_EVENT_POPUP_INFO( (byte)GameSetting.Language, 0 );
    }
    public void OnClickToggle2()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );
        Net.GProtocol.OnSend_R_EVENT_POPUP_INFO( (byte)GameSetting.Language, 1 ); // 미리예고 요청.
    }

    //------------------------------------------------
    static public EventPopupUI Open( EventPopupList eventPopupList )
    {
        // ActiveUI may return null. In that case Apply is skipped and null is passed back to the
        // caller.
        var ui = MainUI.ActiveUI<EventPopupUI>( UI.EventPopupUI, new UIResc( "MainMenu/EventPopupUI" ) );

        if (ui != null)
        {
            ui.Apply( eventPopupList );
        }

        return ui;
    }
}
