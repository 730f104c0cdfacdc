/*
 * Holds the mode cards along with the shared event badge and friend button. Init and Apply walk
 * the card array by BTN value and skip home run under CYVERA, so each slot must hold the card for
 * the BTN of the same index. Clicks from cards are forwarded to onClickAction only if it is set.
 */
using System;
using UnityEngine;

public class GameModeSelectUI : UIBase
{
    //인스펙터에서 셋팅필요
    [SerializeField]
    GameModeItemUI[] uiGameModeItemList = null;
    [SerializeField] GameObject go_EventGroup = null;
    [SerializeField] UILabel label_Friend = null;

    /// <summary>
    /// Values double as indices into uiGameModeItemList, and MAX (5) bounds the loops.
    /// </summary>
    public enum BTN
    {
        //NOTE : 서버 스펙임, 서버와 다르게 변경하지 말 것 (SELECT_TEAM_ID랑 반대)
        Season, TurnVersus, VersusSimul, VersusAction, Homerun, MAX
    }

    public Action<BTN, object> onClickAction;

    #region UIBase Override
    public override void Init()
    {
        base.Init();

        // Reads indices 0 to 4, so the array needs five slots, or four under CYVERA where index 4
        // is skipped; null slots are tolerated.
        for (int i = 0; i < (int)BTN.MAX; ++i)
        {
            // MLB일 경우 홈런더비를 제외한다
            if(Config.isCYVERA && i == (int)BTN.Homerun)
            {
                continue;
            }
            else
            {
                if (uiGameModeItemList[i] != null)
                    uiGameModeItemList[i].Init();
            }
        }

        UIUtil.SetActive(go_EventGroup, false);
        UIUtil.SetLabel(label_Friend, 913054);
    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }
    #endregion


    public void Apply(Net.GameModeLobbyInfo info)
    {
        for (int i = 0; i < (int)BTN.MAX; ++i)
        {
            // MLB일 경우 홈런더비를 제외한다
            if (Config.isCYVERA && i == (int)BTN.Homerun)
            {
                continue;
            }
            else
            {
                if (uiGameModeItemList[i] != null)
                {
                    uiGameModeItemList[i].Apply((BTN)i, info);
                    uiGameModeItemList[i].onClickAction = OnClickAction;
                }
            }
        }

        SetEventGroup(info);
    }

    /// <summary>
    /// The badge shows if the season manager's lobby info or any of the four flags in info equals
    /// 1; the season flag is read from SeasonManager, not from info.
    /// </summary>
    void SetEventGroup(Net.GameModeLobbyInfo info)
    {
        bool isEvent = false;

        SeasonManager manager = Singleton<SeasonManager>.Inst;
        if (manager != null)
            isEvent = manager.lobbyInfo.isEvent == 1 ? true : false;

        if (info.turnVersusInfo.isEvent == 1
            || info.homerunInfo.isEvent == 1
            || info.versusInfo.isActionEvent == 1
            || info.versusInfo.isSimulEvent == 1 )
            isEvent = true;

        UIUtil.SetActive(go_EventGroup, isEvent);
    }

    #region 버튼 이벤트
    public void OnClickAction(BTN btn, object obj)
    {
        if (onClickAction != null)
            onClickAction(btn, obj);
    }

    /// <summary>
    /// 이벤트 박스 팦업 요청
    /// </summary>
    public void OnClickEvent()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        // Sends the current language as a byte; this method only sends the request and does not
        // wait for the reply.
        Net.GProtocol.OnSend_R_EVENT_POPUP_INFO((byte)GameSetting.Language, 0);
    }

    /// <summary>
    /// 친선 대결 팝업
    /// </summary>
    public void OnClickFriendlyVersus()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        AppScene.Load(SceneType.FriendScene);
    }
    #endregion

}
