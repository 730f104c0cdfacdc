/*
 * Runs the main menu scene. Start registers the scene with AppScene, plays background music and
 * builds the menu UI from the user, club and banner singletons. It then creates a
 * MainMenuSceneProtocol to take over network replies, sends the daily overall update and opens the
 * tutorial when one is pending. Menu buttons report back through OnClickAction, which loads
 * another scene, opens a shop popup or sends a request, and then plays a click sound. Reply
 * handlers call Adjust_UserProperty and Adjust_MoneyInfo to refresh the display. OnDestroy undoes
 * the refresh registration, the protocol hookup and the UI.
 */
using UnityEngine;

using Manage;

public class MainMenuScene : MonoBehaviour, IScene
{
    /// <summary>
    /// Assigned in Initialize and set back to null in OnDestroy after Destroy has restored the
    /// global receive handler.
    /// </summary>
    public MainMenuSceneProtocol sceneProtocol { get; private set; }
    public MainMenuSceneUI sceneUI { get; private set; }

    void Start()
    {
        AppScene.Push(this);
        AppSound.PlayRandomBGM();
        // The refresh registry is emptied before Initialize registers the "MainMenu" entry.
        RefreshUI.Clear();

        Initialize();
    }

    void OnDestroy()
    {
        // Removing the "MainMenu" entry keeps a later Shop_Close refresh from calling
        // Adjust_UserProperty on this destroyed scene.
        RefreshUI.Remove("MainMenu");

        if (sceneProtocol != null)
        {
            sceneProtocol.Destroy();
            sceneProtocol = null;
        }

        if (sceneUI != null)
        {
            sceneUI = null;
            // UIs are cleaned only when sceneUI was set, that is, only after Initialize got as far
            // as activating the menu UI.
            MainUI.CleanUIs();
        }
    }

    /// <summary>
    /// Runs in three blocks in a fixed order: UI, then protocol, then server updates. Every path
    /// returns true, and Start ignores the result.
    /// </summary>
    bool Initialize()
    {
        {
            // The result is used without a null check, so ActiveUI is expected to return the menu
            // UI here.
            sceneUI = MainUI.ActiveUI<MainMenuSceneUI>(UI.MainMenuScene, new UIResc("MainMenu/MainMenuSceneUI"));

            sceneUI.SetMyTeamInfo(Singleton<UserBase>.Inst);
            // Club member info is passed only when the user has joined a club; otherwise the UI
            // receives null.
            sceneUI.SetMyClubInfo( Singleton<ClubManager>.Inst.isJoin ? Singleton<ClubManager>.Inst.myMemberInfo : null );
            sceneUI.SetMonthly(Singleton<UserBase>.Inst.lstMonthlyData);
            sceneUI.SetNewUser(Singleton<UserBase>.Inst.newDailyData);
			EventPopupData textBannerData;
            Singleton<BannerManager>.Inst.GetTextBannerData(out textBannerData );
            sceneUI.SetEventInfo( textBannerData );

			// Every menu button press reaches OnClickAction through this delegate, together with
			// the button's data object.
			sceneUI.onClickAction = OnClickAction;


			// The bottom bar's option action is wired to OnOption, which opens the option scene.
			MainBottomUI.Active(MainBottomUI.Type.Main, Manage.Utility.GetString(900913), OnOption);
    		MainTopUI.Active(false);
        	MainTopUI.ApplyMyTeamInfo(Singleton<UserBase>.Inst);
        }

        {
            // Created after the UI exists, because its reply handlers call back into this scene to
            // refresh sceneUI.
            sceneProtocol = new MainMenuSceneProtocol();
            sceneProtocol.Initialize(this);
        }

        {
            // Casting to byte keeps only the low 8 bits, so an overall above 255 would be sent
            // wrapped.
            Net.GProtocol.OnSend_N_DAILY_UPDATE( (byte)Utility.GetLineupTotalOverall(1), (byte)Utility.GetLineupTotalOverall(2) ); // 데일리 뉴스시 홈 상단의 벡터에 적용될 오버롤을 갱신 시킵니다.
            Manage.Utility.CheckNoticeMark_Collection();
            Manage.Utility.CheckNoticeMark_Roulette();
        }

        if (Singleton<TutorialManager>.Inst.bForceTutorialTry)
        {
            Singleton<TutorialManager>.Inst.OnTutorialTry();
            // The flag is cleared after one try so that later visits to the menu do not repeat the
            // forced tutorial attempt.
            Singleton<TutorialManager>.Inst.bForceTutorialTry = false;
        }

        // 테트리얼이 끝나지 않았다면 강제로 튜토리얼 창을 띄운다.
        if(Singleton<TutorialManager>.Inst.CurrentTutorial != TutorialInfoTBL.TYPE.NONE)
        {
            TutorialUI.Open(this);
        }
        // After this registration, each Shop_Close refresh calls Adjust_UserProperty until
        // OnDestroy removes it.
        RefreshUI.Register("MainMenu", RefreshType.Shop_Close, Adjust_UserProperty);
        return true;
    }

    // @brief 갱신 필요시
    public void Adjust_UserProperty()
    {
        // sceneUI is null after OnDestroy, so a late refresh does nothing instead of touching a
        // released UI.
        if( null != sceneUI )
        {
            Adjust_MoneyInfo();

            sceneUI.SetMonthly( Singleton<UserBase>.Inst.lstMonthlyData );
        }    
    }

    public void Adjust_NewUserUI()
    {
        sceneUI.SetNewUser( Singleton<UserBase>.Inst.newDailyData );
    }

    // @brief 유저 강화 재화 관련 거시기들 갱신.
    public void Adjust_MoneyInfo()
    {
        sceneUI.RefreshMoneyInfo();
    }

    //------------------------------------------------
    public bool OnBack()
    {
        // Back on the main menu shows the exit prompt instead of leaving a scene, and reports
        // true.
        AppMaster.ShowGameExit();
        return true;
    }
    //------------------------------------------------
    public bool OnMove(int subScene)
    {
        // Returns true for every subScene value and does nothing else.
        return true;
    }

    //------------------------------------------------
    public void OnOption()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );
        AppScene.Load(SceneType.OptionScene, false);
    }

    

    /// <summary>
    /// The data argument is read only for Banner. The value passed to AppScene.Load picks a
    /// sub-screen: MailBoxScene opens with 1 for Inventory and 0 for Mail. Buttons whose case is
    /// empty still reach the click sound at the end.
    /// </summary>
    public void OnClickAction(MainMenuSceneUI.BTN btn, object data)
    {
        switch (btn)
        {
            case MainMenuSceneUI.BTN.PlayMode:
                {
                    AppScene.Load(SceneType.GameModeScene, false);
                }
                break;
            case MainMenuSceneUI.BTN.Scout:
                {
                    // 영입
                    AppScene.Load(SceneType.PlayerRecruitScene, false);
                }
                break;
            case MainMenuSceneUI.BTN.Mission:
                {
                    // 미션
                    AppScene.Load(SceneType.MissionScene, 0);
                }
                break;
            case MainMenuSceneUI.BTN.TeamManagement:
                {
                    // 팀관리
                    AppScene.Load(SceneType.TeamManageScene, 0);
                }
                break;
            case MainMenuSceneUI.BTN.Inventory:
                {
                    //인벤토리
                    AppScene.Load(SceneType.MailBoxScene, 1);
                }
                break;
            case MainMenuSceneUI.BTN.Shop:
                {
                    // 상점
                    AppSound.PlayUISound( UIEffectSound.Ok );
                    ShopPopUp.Open(6, 0);
                }
                break;
            case MainMenuSceneUI.BTN.Mail:
                {
                    // 메일
                    AppScene.Load(SceneType.MailBoxScene, 0);
                }
                break;
            case MainMenuSceneUI.BTN.Friend:
                {
                    // 친구
                    AppScene.Load(SceneType.FriendScene, 0);
                }
                break;
            case MainMenuSceneUI.BTN.Notice:
                {
                    // 공지사항
                    Singleton<ServiceModule>.Inst.ShowNotice();
                }
                break;
            case MainMenuSceneUI.BTN.AttendanceCheck:
                {
                }
                break;
            case MainMenuSceneUI.BTN.Google:
                break;
            case MainMenuSceneUI.BTN.FaceBook:
                break;
            case MainMenuSceneUI.BTN.Achievement:
                break;
            case MainMenuSceneUI.BTN.Banner:
                {
                    // The "as" cast turns any other data type into null, and OnClickBanner ignores
                    // null.
                    OnClickBanner( data as CommonMainBannerData);
                }
                break;
            case MainMenuSceneUI.BTN.Roulette:
                {
                    AppScene.Load( SceneType.RouletteScene, 0 );
                }
                break;
			case MainMenuSceneUI.BTN.StarShop:
				{
                    ShopPopUp.Open(6, 0);
				}
				break;
            case MainMenuSceneUI.BTN.ChainShop:
                {
                    ShopPopUp.Open(9, 0);
                }
                break;
            case MainMenuSceneUI.BTN.Montyly:
                {
                    ShopPopUp.Open(8, 0);
                }
                break;
            case MainMenuSceneUI.BTN.EventPopup:
                {
                    Net.GProtocol.OnSend_R_EVENT_POPUP_INFO( (byte)GameSetting.Language, 0 );// 0:현재진행중인 이벤트 팝업
                }
                break;

            case MainMenuSceneUI.BTN.NewUser:
                {
                    Singleton<DataGlobalProtocol>.Inst.OnSend_R_SHOP_COMEBACK_LIST();
                }
                break;

            case MainMenuSceneUI.BTN.Club:
                {
                    // Example: a joined user loads ClubScene with 0, and a user who has not joined
                    // loads it with 1.
                    int sceneType = Singleton<ClubManager>.Inst.isJoin ? 0 : 1;
                    // 클럽이 가입되어 있으면 메인으로 아니면 검색(가입식)화면으로 슈우웃~
                    AppScene.Load( SceneType.ClubScene, sceneType ); 
                }
                break;

            case MainMenuSceneUI.BTN.MissionPackage:
                {
                    ShopPopUp.Open(10, 0);
                }
                break;
        }

        // Runs after the switch for every button, including those with empty cases.
        OnPlaySoundByClickButton(btn);
    }

	#region FaceBook&Google
	// 구글 Tsup`_)
	void OnConnectGoogle( MsgID id )
	{
	}

	// 페이스북* 페키앙! - :D 
	void OnConnectFaceBook( MsgID id )
	{
	}

	void OnDisConnectFaceBook( MsgID id )
	{
	}
	#endregion FaceBook&Google

    /// <summary>
    /// A null banner does nothing. A linkCode of 3, for example, goes to AppMove with the sub code,
    /// while 0 or a negative code opens linkURL in the browser.
    /// </summary>
    void OnClickBanner(CommonMainBannerData data)
    {
        if( data != null )
        {
            if ( 0 < data.linkCode  ) // 링크코드가 있으면 해당 게임 모드로.
            {
                AppMove.Action(data.linkCode,data.linkSubCode);
            }
            else // 없으면 그냥 웹으로 호출.
            {
                Application.OpenURL(data.linkURL);
            }
        }
    }

    // 핫타임 버튼 클릭 이벤트 - :D 
    public void OnClick_HotTime()
    {
        // sceneProtocol is non-null only between Initialize and OnDestroy, so this must not be
        // called outside that span.
        sceneProtocol.OnSend_R_HOTTIME_INFO();
    }
    /// @brief 메인 메뉴 Scene을 Active후에 버튼 클릭시 사운드를 재생함.
    /// @param btnType : 버튼의 종류를 넣음.
    public void OnPlaySoundByClickButton(MainMenuSceneUI.BTN btnType)
    {
        // Max is used as the no-sound value. The default label catches every button not listed, so
        // each value ends with Ok and the sound plays.
        UIEffectSound playSound = UIEffectSound.Max;

        switch (btnType)
        {
            default:                                playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.PlayMode:      playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.Scout:         playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.Mission:       playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.TeamManagement:playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.Inventory:     playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.Shop:          playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.Banner:        playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.Mail:          playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.Friend:        playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.Notice:        playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.Google:        playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.Achievement:   playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.Roulette:      playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.StarShop:      playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.NewUser:       playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.Montyly:       playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.ChainShop:     playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.EventPopup:       playSound = UIEffectSound.Ok; break;
            case MainMenuSceneUI.BTN.MissionPackage:   playSound = UIEffectSound.Ok; break;
        }

        if ( playSound != UIEffectSound.Max )
        {
            AppSound.PlayUISound( playSound );
        }
    }
}
