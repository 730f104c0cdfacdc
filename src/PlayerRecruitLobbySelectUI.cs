/*
 * Drives the three lobby item buttons, indexed by ButtonType. Init initialises each item and Apply
 * gives each item its own type, while clicks are forwarded upward with the OK sound. A shared
 * event marker is shown when any scout or auction event is active. Init hides that marker until
 * Apply checks the events.
 */
using UnityEngine;

public class PlayerRecruitLobbySelectUI : UIBase
{
	[SerializeField]
	PlayerRecruitLobbyItemUI[]	uiLobbyItemList		= null;
	[SerializeField]
	GameObject					go_EventGroup		= null;

    public PlayerRecruitLobbySceneUI.dgOnClickScene onClickScene { get; set; }
	// Init
	public override void Init() 
	{
		base.Init();

		// The item array needs at least Max entries, and null entries are skipped.
		for(int i = 0 ; i < (int)PlayerRecruitLobbySceneUI.ButtonType.Max ; i++)
		{
			if(uiLobbyItemList[i] != null)	
                uiLobbyItemList[i].Init();
		}

        UIUtil.SetActive(go_EventGroup, false); 
	}
	public override bool Shuts()								{ return base.Shuts();}
	public override void Clear()								
	{ 
		base.Clear();

	}

    // apply lobby item info
    public void Apply()
    {
        for (int i = 0; i < (int)PlayerRecruitLobbySceneUI.ButtonType.Max; i++)
        {            
            if (uiLobbyItemList[i] != null)	
            {
                uiLobbyItemList[i].Apply((PlayerRecruitLobbySceneUI.ButtonType)i);
                // Every item reports into OnClickScene, which plays the sound and forwards the
                // click to this panel's owner.
                uiLobbyItemList[i].onClickScene = OnClickScene;
            }
        }

        SetEventGroup();
    }

    private void SetEventGroup()
    {
        bool bEventActive = false;

        ScoutManager scoutMgr = Singleton<ScoutManager>.Inst;
        if (scoutMgr != null)
        {
            if (scoutMgr.IsActiveScoutOptionEvent() ||                      // 특수 영입 옵션 상승 이벤트.
                scoutMgr.IsActiveFreeEventByAllKind() ||                    // 무료 영입 이벤트.
                scoutMgr.IsActiveScoutDispatchSaleByAllKind())              // 영입 파견 세일 이벤트.
            {
                bEventActive = true;
            }
        }

        AuctionManager auctionMgr = Singleton<AuctionManager>.Inst;
        // The auction check is skipped once a scout event has already turned the marker on.
        if (auctionMgr != null && !bEventActive)
        {
            if (auctionMgr.lobbyInfo.IsActiveConcessionEvent() ||            // (경매) 감소 이벤트.
                auctionMgr.lobbyInfo.IsActiveSellEvent())                     // (경매) 판매 할인 이벤트.
            {
                bEventActive = true;
            }
        }

        UIUtil.SetActive(go_EventGroup, bEventActive);
    }

    // Scene 시작.
    public void OnClickScene(PlayerRecruitLobbySceneUI.ButtonType btn)
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);

        if (onClickScene != null)
            onClickScene(btn);
    }

    public void OnClickEvent()
    {
        // Requests event popup info in the current game language.
        Net.GProtocol.OnSend_R_EVENT_POPUP_INFO((byte)GameSetting.Language, 0);
    }
}
