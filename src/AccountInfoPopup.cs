/*
 * Shows which external accounts (Facebook, Google+, Google Play) the current platform user has
 * linked, and starts a link login for any that are not. Open activates the popup and calls Apply,
 * which resets all three rows and then hides the button and fills the label for each non-empty ID
 * on the user. A link button stores the chosen platform in platformType before calling
 * LoginForLink. The platform listener's onFinishedLoginForLink event, subscribed in Init, later
 * runs finishedLoginForLink, which reads platformType to name the account in a yes/no box. Either
 * answer in that box logs in again and loads the login scene.
 */
using UnityEngine;

public class AccountInfoPopup : UIBase
{
    [SerializeField] private UILabel labelFacebook;
    [SerializeField] private UILabel labelGooglePlus;
    [SerializeField] private UILabel labelGooglePlay;

    [SerializeField] private GameObject buttonFacebook;
    [SerializeField] private GameObject buttonGooglePlus;
    [SerializeField] private GameObject buttonGooglePlay;
    [SerializeField] private GameObject textureGooglePlay;
    /// <summary>
    /// Stays -1 until a link button is pressed. finishedLoginForLink reads it, so the dialog text
    /// and the login call both target the platform of the last button clicked. With -1 the platform
    /// name in the dialog stays empty.
    /// </summary>
    private int platformType = -1;

    public override void Init()
    {
        base.Init();
        // The handler is attached on each Init call. The callback arrives through the platform
        // listener after one of the OnLink methods has started a link login.
        Gong.Platform.GPListener.onFinishedLoginForLink += finishedLoginForLink;
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        return true;
    }

    public void Apply()
    {
        Gong.Platform.GPUser user = Gong.Platform.GPSDK.getUser();
        
        // Every row is reset to its unlinked state first, so reopening the popup after a change
        // does not keep a stale hidden button or an old label.
        SetActive(true);

        buttonFacebook.SetActive(true);
        buttonGooglePlus.SetActive(true);
        buttonGooglePlay.SetActive(true);

        UIUtil.SetLabel(labelFacebook, string.Empty);
        UIUtil.SetLabel(labelGooglePlus, string.Empty);
        UIUtil.SetLabel(labelGooglePlay, string.Empty);

        // A null or empty ID counts as not linked and the row keeps its button. Example:
        // facebookID "abc" hides buttonFacebook and sets labelFacebook to the fixed prefix
        // followed by "abc".
        if (user.facebookID != null && user.facebookID.Length > 0)
        {
            buttonFacebook.SetActive(false);
            UIUtil.SetLabel(labelFacebook, "연동완료 : " + user.facebookID);
        }

        if (user.googlePlusID != null && user.googlePlusID.Length > 0)
        {
            buttonGooglePlus.SetActive(false);
            UIUtil.SetLabel(labelGooglePlus, "연동완료 : " + user.googlePlusID);
        }

        if (user.googlePlayID != null && user.googlePlayID.Length > 0)
        {
            buttonGooglePlay.SetActive(false);
            UIUtil.SetLabel(labelGooglePlay, "연동완료 : " + user.googlePlayID);
        }
    }
    
    void finishedLoginForLink()
    {
        Gong.Platform.GPSDK.PushLog("finishedLoginForLink");

        string content = string.Empty;
        string platform = string.Empty;
        Gong.Platform.GPUser user = Gong.Platform.GPSDK.getUser();

        // The codes map to names as follows: 1000 is Guest, 0 is Facebook, 1 is Google+ and 1001
        // is Google Play. Any other value, including the initial -1, leaves platform empty in the
        // dialog text.
        if (platformType == 1000)
        {
            platform = "Guest";
        }
        else if (platformType == 0)
        {
            platform = "Facebook";
        }
        else if (platformType == 1)
        {
            platform = "Google+";
        }
        else if (platformType == 1001)
        {
            platform = "Google Play";
        }
 
        Gong.Platform.GPSDK.PushLog("user.isLinked : " + user.isLinked);

        // When isLinked is false, the account just signed in can be added to the current team's
        // data. When it is true, the dialog only offers to continue playing as that account.
        if (!user.isLinked)
        {
            content = string.Format(
                platform + "(" + user.uid + ") 을 추가 연동하여\n" +
                Singleton<UserBase>.Inst.TeamName + "닉네임의 게임데이터를 동일하게 사용할 수 있습니다.\n연동 계정으로 추가하시겠습니까?\n선택을 완료하시면 모든 창을 닫고 로그인 화면으로 이동합니다."
                );
            MessageLogoBoxUI.Open(delegate(MsgID id) {
                // The popup hides before any login call, and both answers end by loading the login
                // scene.
                SetActive(false);
                if (id == MsgID.Ok)
                {
                    // Ok completes the link with LoginForLink(platformType, false), while the
                    // OnLink buttons passed true. The returned value becomes
                    // LoginState.platformType.
                    LoginState.platformType = Gong.Platform.GPSDK.LoginForLink(platformType, false);
                }
                else
                {
                    // Declining logs in again with the platform already stored in LoginState, not
                    // with the one just tried.
                    LoginState.platformType = Gong.Platform.GPSDK.Login(LoginState.platformType);
                }
                AppScene.Load(SceneType.LoginScene);
            }, 0, "계정연동", content, "예", "아니오");
        }
        else
        {
            content = string.Format(
                platform + "(" + user.uid + ") 계정은\n" +
                Singleton<UserBase>.Inst.TeamName + " 닉네임의 게임 데이터를 사용 중인 계정이어서 연동이 불가합니다.\n" +
                platform + "(" + user.uid + ")계정으로\n 게임을 이어서 플레이 하시겠습니까?\n계정을 선택하시면 모든 창을 닫고 로그인 화면으로 이동합니다."
                );
            MessageLogoBoxUI.Open(delegate (MsgID id) {
                SetActive(false);
                if (id == MsgID.Ok)
                {
                    // Ok switches to the platform that was just signed in, replacing
                    // LoginState.platformType.
                    LoginState.platformType = Gong.Platform.GPSDK.Login(platformType);
                    AppScene.Load(SceneType.LoginScene);
                }
                else
                {
                    LoginState.platformType = Gong.Platform.GPSDK.Login(LoginState.platformType);
                    AppScene.Load(SceneType.LoginScene);
                }
            }, 0, "계정연동", content, "예", "아니오");
        }
    }

    public void OnOk()
    {
        Gong.Platform.GPSDK.PushLog("Click ok button.");
        SetActive(false);
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
    
    public void OnLinkFacebook()
    {
        Gong.Platform.GPSDK.PushLog("Click link facebook.");
        platformType = (int)AUTH_PLATFORM.Facebook;
        // This only starts the flow; the outcome is handled later in finishedLoginForLink.
        Gong.Platform.GPSDK.LoginForLink(platformType, true);
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
    
    public void OnLinkGooglePlus()
    {
        Gong.Platform.GPSDK.PushLog("Click link google plus.");
        platformType = (int)AUTH_PLATFORM.Google;
        Gong.Platform.GPSDK.LoginForLink(platformType, true);
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
    
    public void OnLinkGooglePlay()
    {
        Gong.Platform.GPSDK.PushLog("Click link google play.");
        platformType = (int)AUTH_PLATFORM.GooglePlay;
        Gong.Platform.GPSDK.LoginForLink(platformType, true);
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    static public AccountInfoPopup Open()
    {
        // The popup is activated in the UI.MessageLogoBox slot from the "BoxUI/AccountInfoPopup"
        // resource. Apply runs only when a popup instance comes back.
        AccountInfoPopup ui = MainUI.ActiveUI<AccountInfoPopup>(UI.MessageLogoBox, new UIResc("BoxUI/AccountInfoPopup"), true, false);

        if (ui != null)
        {
            ui.Apply();
        }

        return ui;
    }
}
