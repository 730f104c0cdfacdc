using UnityEngine;

using Gong.Platform;

namespace Gong.Platform
{
public class GPListener : MonoBehaviour
{
    private bool isSetDeviceToken = false;
	
	public delegate void FinishedShowLogo();
	public delegate void FinishedLogin();
	public delegate void FinishedLoginForLink();
	public delegate void FailedLogin( string code );
	public delegate void FinishedLogout();
	public delegate void FailedLogout();
	public delegate void NotConnectedNetwork();
	public delegate void AgreedTerms();
	public delegate void ReceivedResponseCode( string code );
	public delegate void AllowedPermissions();
	public delegate void ReceivePushUrl( string url );
	public delegate void FinishedBilling( string state );
	public delegate void FinishedGetAccountLinkStatus();
	public delegate void TerminateApp();

    // Event Handler Instances
    public static event FinishedShowLogo onFinishedShowLogo;
    public static event FinishedLogin onFinishedLogin;
    public static event FinishedLoginForLink onFinishedLoginForLink;
    public static event FailedLogin onFailedLogin;
    public static event FinishedLogout onFinishedLogout;
    public static event FailedLogout onFailedLogout;
    public static event NotConnectedNetwork onNotConnectedNetwork;
    public static event AgreedTerms onAgreedTerms;
    public static event ReceivedResponseCode onReceivedResponseCode;
    public static event AllowedPermissions onAllowedPermissions;
    public static event ReceivePushUrl onReceivePushUrl;
    public static event FinishedBilling onFinishedBilling;
    public static event FinishedGetAccountLinkStatus onFinishedGetAccountLinkStatus;
    public static event TerminateApp onTerminateApp;

    /// <summary>
    /// Drops every subscriber on all events. GPSDK.InitSDK calls this first, so any handler added
    /// before InitSDK is lost and must be added again afterwards.
    /// </summary>
    public static void initListener()
    {
        print("[GPListener] initListener");
        
        onFinishedShowLogo = null;
        onFinishedLogin = null;
        onFinishedLoginForLink = null;
        onFailedLogin = null;
        onFinishedLogout = null;
        onFailedLogout = null;
        onNotConnectedNetwork = null;
        onAgreedTerms = null;
        onReceivedResponseCode = null;
        onAllowedPermissions = null;
        onReceivePushUrl = null;
        onFinishedBilling = null;
        onFinishedGetAccountLinkStatus = null;
        onTerminateApp = null;
    }

    void Update()
    {
    }
	
	// 로고 팝업 보여주고 난 이후
    public void didFinishedShowLogo()
    {
		print("[GPListener] didFinishedShowLogo");
        // Only finds an active object with exactly this name. If it is missing, the scene does not
        // advance and onFinishedShowLogo is never raised.
        GameObject _obj = GameObject.Find("LogoScene");
        if (_obj == null)
        {
            Debug.LogWarning("LogoScene object is not found. Put in LogoScene object in your scene.");
            return;
        }
		
		// A LogoScene object without the component also returns silently, before the event.
		LogoScene _logoScene = (LogoScene)_obj.GetComponent("LogoScene");
		if (_logoScene == null)
		{
			return;
		}
		
		// The scene change starts before subscribers are notified.
		_logoScene.goNextScene();

        if (onFinishedShowLogo != null)
        {
            onFinishedShowLogo();
        }
    }
	
	// 로그인 완료 리스너
	// 게스트 모드인 경우는, 원격 게스트 로그인 성공 콜백이 도착하는 시점입니다.
	// 게스트 모드에서는 나중에 GPSDK.showAccountInfoPopup을 호출하면, 로그인 / 계정연동 팝업이 뜹니다.
    public void didFinishedLogin()
    {
        print("[GPListener] didFinishedLogin");

        if (onFinishedLogin != null)
        {
            onFinishedLogin();
        }
    }
	
	// 계정연동 완료 리스너
	// 게스트 모드인 경우는, 원격 게스트 로그인 성공 콜백이 도착하고, 마켓 로그인도 완료된 이후의 시점입니다.
    public void didFinishedLoginForLink()
    {
        print("[GPListener] didFinishedLoginForLink");

        if (onFinishedLoginForLink != null)
        {
            onFinishedLoginForLink();
        }
    }
	
	// 로그인 실패 리스너
    public void didFailedLogin(string code)
    {
		// int.Parse throws on a non-numeric or empty code, so the event is not raised in that
		// case. Subscribers get the original string, not the parsed number.
		int _code = int.Parse(code);
        print("[GPListener] didFailedLogin : " + _code);

        if (onFailedLogin != null)
        {
            onFailedLogin(code);
        }
    }
	
	// 로그아웃 완료 리스너
    public void didFinishedLogout()
    {
        print("[GPListener] didFinishedLogout");

        if (onFinishedLogout != null)
        {
            onFinishedLogout();
        }
    }
	
	// 로그아웃 실패 리스너
    public void didFailedLogout()
    {
        print("[GPListener] didFailedLogout");

        if (onFailedLogout != null)
        {
            onFailedLogout();
        }
    }
	
	// 인터넷 연결 끊김
    public void didNotConnectedNetwork()
    {
        print("[GPListener] didNotConnectedNetwork");
		
		if (onNotConnectedNetwork != null)
        {
            onNotConnectedNetwork();
        }
    }
	
	// 약관에 대한 사용자 동의 완료
    public void didAgreedTerms()
    {
        print("[GPListener] didAgreedTerms");
		
		if (onAgreedTerms != null)
        {
            onAgreedTerms();
        }
    }
	
	// 회원 스토리지 접근 코드 수신
    public void didReceivedResponseCode(string code)
    {
		// Same rule as didFailedLogin: a non-numeric code throws before the event fires.
		int _code = int.Parse(code);
        print("[GPListener] didReceivedResponseCode : " + _code);

        if (onReceivedResponseCode != null)
        {
            onReceivedResponseCode(code);
        }
    }
	
	// 권한 요청 후 허용하기
    public void didAllowedPermissions()
    {
        print("[GPListener] didAllowedPermissions");

        if (onAllowedPermissions != null)
        {
            onAllowedPermissions();
        }
    }

    public void didReceivePushUrl(string url)
    {
        print("[GPListener] didReceivePushUrl : " + url);

        if (onReceivePushUrl != null)
        {
            onReceivePushUrl(url);
        }
    }
	
	// 결제 완료 리스너
	// 결제에 실패하거나 사용자가 취소한 경우 EBILLING_FAILED, 
	// 결제에 성공하거나 사용자가 혹시 구매한 아이템의 목록을 복원한 경우 EBILLING_SUCCESSED, EBILLING_SUCCESSED_RESTORE
	public void didFinishedBilling(string state)
	{
		// The state arrives as a string of an EBillingState number, for example "-2" or "1", and
		// is passed on unparsed.
		print("[GPListener] didFinishedBilling : " + state);

		if (onFinishedBilling != null)
        {
            onFinishedBilling(state);
        }
	}
	
	// 계정연동 상태 조회 완료 리스너
	// isLinked 를 통해 게임에서 계정연동된 유저인지 판단하고, 계정연동 혜택을 받았다면, 연동 UI 및 혜택을 보여주지 않도록 합니다.
	public void didFinishedGetAccountLinkStatus()
	{
		print("[GPListener] didFinishedGetAccountLinkStatus");
		
		if (onFinishedGetAccountLinkStatus != null)
        {
            onFinishedGetAccountLinkStatus();
        }
	}

    public void didTerminateApp()
    {
		print("[GPListener] didTerminateApp");

        if (onTerminateApp != null)
        {
            onTerminateApp();
        }
    }
}
}
