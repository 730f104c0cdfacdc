/*
 * Drives the login screen panels, keeping one panel active at a time, and UpdateUI does the
 * switching as the login states report progress. The states call the Update methods to show a
 * status text, patch or load progress, the channel buttons or the enter-game button. The Facebook,
 * Google Plus and Google Play buttons each hide the channel panel, run their optional callback,
 * start the SDK login for that platform and record it in LoginState.platformType. The guest button
 * first shows a warning box and starts the guest login in its callback.
 */
using UnityEngine;
using Gong.Platform;

public class LoginSceneUI
    : UIBase
{
    /// <summary>
    /// None is only the starting value of eCurrent, and FindNextUI has no panel for it.
    /// </summary>
    enum eLoginUI  
    {
        eLoginState_None = 0,

        eLoginState_StateText,
        eLoginState_Patch,
        eLoginState_Load,
        eLoginState_SelectChannel,
        eLoginState_EnterGame,
    }

    /// <summary>
    /// eCurrent and uiCurrent track the visible panel, and uiPrev holds the panel hidden most
    /// recently.
    /// </summary>
    private eLoginUI eCurrent;
    private GameObject uiCurrent;
    private GameObject uiPrev;

    public GameObject uiPatch;
    public UIProgressBar uiProgressBar;
    public UILabel label_Percent;
    public UILabel label_DownLoad;

    public GameObject uiLoad;
    public UIProgressBar uiProgressBarLoad;
    public UILabel label_PercentLoad;
    public UILabel label_Loading;

    public GameObject uiEnterGame;
    public GameObject uiSelectChannel;
    public UILabel label_SelectChannel;

    public GameObject uiState;
    public UILabel label_StateMsg;

    // Callback.
    public EventDelegate.Callback onEnterGame { get; set; }
    public EventDelegate.Callback onFaceBook { get; set; }
    public EventDelegate.Callback onGuest { get; set; }
    public EventDelegate.Callback onGooglePlus { get; set; }
    public EventDelegate.Callback onGooglePlay { get; set; }

    // For GP
    public GameObject goGooglePlayButton;

    public override void Init()
    {
        base.Init();

        uiProgressBar.value = 0f;
        uiProgressBarLoad.value = 0f;

        uiPrev = null;
        // eCurrent stays None here, so the first UpdateUI call goes through even for StateText and
        // hides uiState before showing the target panel again.
        uiCurrent = uiState;

        UIUtil.SetLabel(label_SelectChannel, 999046);
        UIUtil.SetActive(uiSelectChannel, false);

    }

    public override bool Shuts()
    {
        return base.Shuts();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void UpdateUI(eLoginUI eUI)
    {
        // A request for the panel already shown does nothing, so repeated progress updates do not
        // toggle it.
        if (this.eCurrent == eUI)
            return;

        this.eCurrent = eUI;
        UIUtil.SetActive(this.uiCurrent, false);
        this.uiPrev = this.uiCurrent;

        // FindNextUI returns null for a value that has no panel.
        this.uiCurrent = FindNextUI(eUI);

        UIUtil.SetActive(this.uiCurrent, true);
    }


    private GameObject FindNextUI(eLoginUI eUI)
    {
        switch (eUI)
        {
            case eLoginUI.eLoginState_StateText: return this.uiState;
            case eLoginUI.eLoginState_Patch: return this.uiPatch;
            case eLoginUI.eLoginState_Load: return this.uiLoad;
            case eLoginUI.eLoginState_SelectChannel: return this.uiSelectChannel;
            case eLoginUI.eLoginState_EnterGame: return this.uiEnterGame;
        }

        return null;
    }

    public void UpdateStateMsg(string msg)
    {
        GPSDK.PushLog("[UpdateStateMsg] msg : " + msg);
        UpdateUI(eLoginUI.eLoginState_StateText);
        UIUtil.SetLabel(label_StateMsg, msg);
    }

    public void UpdatePatch(float percent)
    {
        // Values above 100 are ignored, not clamped. The bar takes 0 to 1, so 45.7 sets 0.457, and
        // the cast truncates the label to 45%.
        if (percent > 100)
            return;

        UpdateUI(eLoginUI.eLoginState_Patch);
        uiProgressBar.value = percent / 100f;
        UIUtil.SetLabel(label_Percent, string.Format("{0}%", ((int)percent).ToString()));
    }

    public void UpdateLoad(float percent)
    {
        // Same rule as UpdatePatch, applied to the load bar.
        if (percent > 100)
            return;

        UpdateUI(eLoginUI.eLoginState_Load);
        uiProgressBarLoad.value = percent / 100f;
        UIUtil.SetLabel(label_PercentLoad, string.Format("{0}%", ((int)percent).ToString()));
    }

    public void UpdateSelectChannel()
    {
        UpdateUI(eLoginUI.eLoginState_SelectChannel);
    }

    public void UpdateEnterGame()
    {
        UpdateUI(eLoginUI.eLoginState_EnterGame);
    }

    public void OnClick_Guest()
    {
        UIUtil.SetActive(uiSelectChannel, false);

        // The login starts only in the dialog callback, so nothing is sent until the warning box
        // is closed.
        MessageLogoBoxUI.Open(
            (MsgID id) => 
            {
                UpdateStateMsg(Manage.Utility.GetString( 999032 ));      //Loading
                GPSDK.Login((int)ePlatformType.kPlatformType_Guest);
                LoginState.platformType = (int)ePlatformType.kPlatformType_Guest;
            },
            0, 
            "경고", 
            "게스트 인증으로 플레이 하시면 \n구매기록을 포함한 모든 플레이 정보가 유실 될 수 있습니다. \n게임 내 설정에서 계정연동을 하여 사용해 주세요.", 
            "확인", 
            null);

        GPSDK.PushLog("Click on guest.");
    }

    public void OnClick_ConnectFaceBook()
    {
        UIUtil.SetActive(uiSelectChannel, false);

        // The optional hook runs before the status text is shown and before the login call.
        if (null != onFaceBook)
            onFaceBook();

        UpdateStateMsg(Manage.Utility.GetString(999032));      //Loading
        GPSDK.Login((int)ePlatformType.kPlatformType_FaceBook);
        // Written to the static shared by all login states; Authentication also writes it and logs
        // it.
        LoginState.platformType = (int)ePlatformType.kPlatformType_FaceBook;
        GPSDK.PushLog("Click on facebook.");
    }
    public void OnClick_GooglePlus()
    {
        UIUtil.SetActive(uiSelectChannel, false);

        if (null != onGooglePlus)
            onGooglePlus();

        UpdateStateMsg(Manage.Utility.GetString(999032));      //Loading
		GPSDK.Login((int)ePlatformType.kPlatformType_GooglePlus);
        LoginState.platformType = (int)ePlatformType.kPlatformType_GooglePlus;
        GPSDK.PushLog("Click on google plus.");
    }

    public void OnClick_GooglePlay()
    {
        UIUtil.SetActive(uiSelectChannel, false);

        if (null != onGooglePlay)
            onGooglePlay();

        UpdateStateMsg(Manage.Utility.GetString(999032));      //Loading
        GPSDK.Login((int)ePlatformType.kPlatformType_GooglePlay);
        LoginState.platformType = (int)ePlatformType.kPlatformType_GooglePlay;
        GPSDK.PushLog("Click on google play.");
    }

    public void OnClick_EnterGame()
    {
        AppSound.PlayUISound(UIEffectSound.GameStart);

        // Entering the game is left to whoever set onEnterGame; with no callback set, only the
        // sound plays and the log is written.
        if (null != onEnterGame)
            onEnterGame();

        GPSDK.PushLog("Enter the game now.");
    }
}
