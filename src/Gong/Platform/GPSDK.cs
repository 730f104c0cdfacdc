using UnityEngine;
using System.Collections;

using System.Runtime.InteropServices;
using MiniJSON;

using Gong.Platform;

namespace Gong.Platform
{
public class GPSDK : MonoBehaviour
{
	// 로컬 푸시 메시지의 전달 메소드
	public void messageByNative(string msg)
	{
		print( "[messageByNative] message : " + msg );
	}

	public static bool isGooglePlayBuild = false;

	/// <summary>
	/// Calls an instance-style Call on the class object itself. When args is null, the method is
	/// called with no arguments. Callers pass an explicit null for that.
	/// </summary>
	public static void javaCall(string package, string method, params object[] args)
	{
		AndroidJavaClass cls = new AndroidJavaClass(package);
		
		if (args == null)
		{
			cls.Call(method);
		}
		else
		{
			cls.Call(method, args);
		}

		// Concatenating the array logs its type name, not the argument values.
		Debug.Log("[javaCall] : " + package + " method : " + method + " args : " + args);
	}

	public static void javaCallStatic(string package, string method, params object[] args)
	{
		AndroidJavaClass cls = new AndroidJavaClass(package);
		
		if (args == null)
		{
			cls.CallStatic(method);
		}
		else
		{
			cls.CallStatic(method, args);
		}

		Debug.Log("[javaCallStatic] : " + package + " method : " + method + " args : " + args);
	}

	public static string javaCallStaticRet(string package, string method, params object[] args)
	{
		AndroidJavaClass cls = new AndroidJavaClass(package);

		if (args == null)
		{
			return cls.CallStatic<string>(method);
		}

		// Calls without arguments return before this log line, so they are never logged.
		Debug.Log("[javaCallStatic] : " + package + " method : " + method + " args : " + args);
		
		return cls.CallStatic<string>(method, args);
	}
	
	public static bool javaCallStaticRetBool(string package, string method, params object[] args)
	{
		AndroidJavaClass cls = new AndroidJavaClass(package);
		
		if (args == null)
		{
			return cls.CallStatic<bool>(method);
		}
		
		Debug.Log("[javaCallStaticRetBool] : " + package + " method : " + method + " args : " + args);

		return cls.CallStatic<bool>(method, args);
	}
	
	public static int javaCallStaticRetInt(string package, string method, params object[] args)
	{
		AndroidJavaClass cls = new AndroidJavaClass(package);
		
		if (args == null)
		{
			return cls.CallStatic<int>(method);
		}
		
		Debug.Log("[javaCallStaticRetInt] : " + package + " method : " + method + " args : " + args);

		return cls.CallStatic<int>(method, args);
	}

	public static void initRootViewController()
	{

	}
	
	[DllImport("__Internal")]
    private static extern void iosSetGameRootViewController ();

	[DllImport("__Internal")]
    private static extern void iosInitSDK (string gameKey, int serviceMode);

	[DllImport("__Internal")]
    private static extern string iosGetServiceMode();

	[DllImport("__Internal")]
    private static extern void iosSetServiceMode (int mode);

	[DllImport("__Internal")]
    private static extern int iosLogin (int type);
	
	[DllImport("__Internal")]
    private static extern int iosLoginForLink (int type, bool checkLinked);

	[DllImport("__Internal")]
	private static extern void iosShowLoginPopup ();

	[DllImport("__Internal")]
	private static extern void iosShowLogoPopup (bool fixedRotation);

	[DllImport("__Internal")]
    private static extern void iosLogout ();

	[DllImport("__Internal")]
    private static extern void iosShowLogViewer ();
	
	[DllImport("__Internal")]
    private static extern void iosShowAccountInfo ();
	
	[DllImport("__Internal")]
    private static extern void iosClearAllCaches ();
	
	[DllImport("__Internal")]
    private static extern void iosShowAlertDialog (string message);

	[DllImport("__Internal")]
	private static extern void iosSetScreenOrientation (int orientation);

	[DllImport("__Internal")]
	private static extern string iosGetUser ();

	/// <summary>
	/// Run this before any other call. It clears all GPListener subscribers and sets
	/// isGooglePlayBuild, which PurchaseItem depends on.
	/// </summary>
	public static void InitSDK()
	{
		GPListener.initListener();
		
		string gameKey = GPSDKSettings.GameKey;
        string googleGameID = GPSDKSettings.GoogleGameID;
        string onestoreID = GPSDKSettings.OnestoreID;
		string service_mode = GPSDKSettings.ServiceMode;
		isGooglePlayBuild = GPSDKSettings.IsGooglePlayBuild;
		
		// Stays -1 when ServiceMode is not alpha, beta or real. -1 is the same value as
		// EServiceModeAlpha, so an unknown mode behaves as alpha. A null ServiceMode throws on
		// ToLower.
		int serviceMode = -1;
		
		if( service_mode.ToLower() == "alpha" )
		{
			serviceMode = (int) GPConstants.EServiceMode.EServiceModeAlpha; 
		}
		else if( service_mode.ToLower() == "beta" )
		{
			serviceMode = (int) GPConstants.EServiceMode.EServiceModeBeta;
		}
		else if( service_mode.ToLower() == "real" )
		{
			serviceMode = (int) GPConstants.EServiceMode.EServiceModeReal;
		}
        
        // The native side receives the current Unity activity as its context.
        AndroidJavaClass mainActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = mainActivity.GetStatic<AndroidJavaObject>("currentActivity");
		
		javaInitSDK(gameKey, serviceMode, activity);
	}

	public static string getServiceMode()
	{
	    // This default is always overwritten by the native result.
	    string serviceMode = "alpha";

		serviceMode = javaGetServiceMode();
		
		return serviceMode;
	}

	public static void setServiceMode(int mode)
	{

		javaSetServiceMode(mode);
	}
	
	// 플랫폼에 대한 로그인 시도
	// 로그인은 내부적으로 구글플레이/페이스북/GPSDK계정으로 로그인을 시도하고 계정 연동까지 2분정도 시간이 걸립니다
	// 로그인에 실패하면 실패 콜백이 호출됩니다
	public static int Login(int type)
	{
		// The native return value replaces -1, so -1 is seen only if the native side returns it.
		int result = -1;
		
		result = javaLogin(type);
		
		return result;
	}
	
	// 계정연동을 수행하는 로그인
	// 게스트 모드에서는, 로그인 이후 함께 시도하는 계정연동에 관한 임시 원격 게스트 프로필 저장이 실패할 수 있으므로, checkLinked = true 를 통해
	// 연동 확인 과정을 시도해주세요. 정상적으로 계정 연동이 된 경우면 약 ~1초 이내로 완료됩니다.
	// 게스트 모드가 아니면 SDK 내부에서 필요에 따라 계정연동 과정에 대한 처리를 진행합니다.
	public static int LoginForLink(int type, bool checkLinked)
	{
		PushLog("[GPSDK] LoginForLink : " + type + " checkLinked : " + checkLinked);
		
		int result = -1;
		
		result = javaLoginForLink(type, checkLinked);
		
		return result;
	}

	// 로그인 팝업 띄우기 (로그인 전용, 팝업 창 높이 : 100%)
	// 게스트 모드의 로그인 경우 계정연동 팝업을 대신 띄웁니다.
	// 게스트 모드에서는, 로그인주체 = UID 를 사용하지 않기 때문에, 원격 게스트 로그인 성공 / 기기 계정 연동 성공 또는 취소의 경우에서 로그인 완료 콜백이 도착합니다.
	public static void ShowLoginPopup()
	{
		javaShowLoginPopup();
	}
	
	// 로그인 팝업 띄우기 (로고+로그인, 팝업 창 높이 : 23%)
	// 게스트 모드의 로그인 경우 계정연동 팝업을 대신 띄웁니다.
	// 게스트 모드에서는, 로그인주체 = UID 를 사용하지 않기 때문에, 원격 게스트 로그인 성공 / 기기 계정 연동 성공 또는 취소의 경우에서 로그인 완료 콜백이 도착합니다.
	public static void ShowLogoPopup(bool fixedRotation)
	{
		PushLog("[GPSDK] ShowLogoPopup : " + fixedRotation);
		
		// The native popup gets only the activity. fixedRotation is written to the log but not
		// passed on.
		AndroidJavaClass mainActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = mainActivity.GetStatic<AndroidJavaObject>("currentActivity");
		
		javaShowLogoPopup(activity);
	}
	
	// 로그아웃 
	// 로그아웃 시도 결과는, GPListener.didFinishedLogout 또는 GPListener.didFailedLogout 으로 반환됩니다.
	public static void Logout()
	{
		javaLogout();
	}

	// 로컬 PUSH 알림 등록
	public static void SendLocalPushNotification(int interval, string message)
	{
		PushLog("[GPSDK] SendLocalPushNotification - interval : " + interval + " message : " + message);
		
		javaSendLocalPushNotification(interval, message);
	}

	// 로컬 PUSH 알림 등록(Custom Sound)
	public static void SendLocalPushNotificationEx(int interval, string message, string soundName)
	{
		PushLog("[GPSDK] SendLocalPushNotificationEx - interval : " + interval + " message : " + message + " soundName : " + soundName);

		javaSendLocalPushNotification(interval, message, soundName);
	}

	// 게임 내 구매 목록 확인 및 결제 상품 구매
	// 게임 내 관련 UI 와 결제 연동의 책임은 게임에서 구현합니다.
	public static void PurchaseItem(string productID)
	{ // google, one store
		// Before InitSDK, isGooglePlayBuild is still false, so the purchase goes the
		// non-Google-Play route.
		javaPurchaseItem(productID, isGooglePlayBuild);
	}

	// 스크린 오리엔테이션 설정
	public static void SetScreenOrientation(int orientation)
	{
		PushLog("[GPSDK] SetScreenOrientation - orientation : " + orientation);
	}

	// 서버 및 클라이언트 로그 뷰어 보여주기
	public static void ShowLogViewer()
	{
		PushLog("[GPSDK] ShowLogViewer");
		
		javaShowLogViewer();
	}

	// 계정정보 보여주기
	// 게스트 모드에서는, 로그인 또는 로그인 및 계정연동 확인을 할 수 있는 팝업이 보여집니다.
	// 게스트 모드가 아닌 경우에는, 계정정보 + 설정 팝업이 보여집니다.
	public static void showAccountInfoPopup()
	{
		javaShowAccountInfo();
	}

	// 모든 캐쉬 삭제
	public static void ClearAllCaches()
	{
		PushLog("[GPSDK] ClearAllCaches");
		
		javaClearAllCaches();
	}

	// Alert Dialog 보여주기
	public static void ShowAlertDialog(string message)
	{
		javaShowAlert(message);
	}
	
	// Toast 메시지 보여주기
	public static void ShowToastMessage(string message)
	{
		javaShowToastMessage(message);
	}
    
	// 계정연동 희망 확인 팝업 보여주기
	// (계정연동 확인 팝업이 로그인 성공 직후 자동으로 보여지므로, 게임의 페이지에서 계정연동 버튼을 통해 계정연동 확인을 시작할 때 사용합니다. 예를 들어 로그인 페이지에서 계정연동 하세요, 아이템 인벤토리에서 계정연동 하세요 등이 있습니다.)
	public static void ShowAlertLinkConfirm()
	{
		PushLog("[GPSDK] ShowAlertLinkConfirm");
		
		javaShowAlertLinkConfirm();
	}
	
	// 계정연동 상태 조회
	// 무조건적인 상태 조회를 수행합니다.
	// 게스트 모드에서만 유효하고, 게스트 모드가 아닌 경우에는 아무 것도 하지 않습니다.
	public static void GetAccountLinkStatus()
	{
		javaGetAccountLinkStatus();
	}
	
	// 계정정보 보여주기
	public static void ShowAlertAccountInfo(string message)
	{
		PushLog("[GPSDK] ShowAlertAccountInfo : " + message);
		
		javaShowAlertAccountInfo(message);
	}
    
	// 배너 버튼 보여주기
	public static void ShowBanner(int type)
	{
		javaShowBanner(type);
	}

	// 배너 버튼 보여주기
	public static void ShowBannerTestPopup()
	{
		PushLog("[GPSDK] ShowBannerTestPopup");
		
		javaShowBannerTestPopup();
	}

	// SDK 로그를 서버에 보냅니다
	// 문제가 생겼을 때 로그분석에 용이하도록 서버에 저장합니다.
	public static void PushLog(string log)
	{
		// Every wrapper that logs through here makes an extra native call before its own call.
		javaPushLog(log);
	}
	
	// 유저 정보 불러오기
	public static GPUser getUser()
	{
		GPUser user = new GPUser();

		string userJSON = string.Empty;
		
		userJSON = javaGetUser();
		
		PushLog("[GPSDK] received getUser - json length : " + userJSON.Length);
		
		// An empty string means no signed-in user and gives null, not an empty GPUser.
		if( userJSON.Length <= 0 ) return null;
		
		// Assumes the JSON is an object. A key missing from it reads as null and is skipped.
		System.Collections.IDictionary fields = (System.Collections.IDictionary)Json.Deserialize(userJSON);
		
		string keyID = string.Empty;
        string keyPlatformUID = string.Empty;
        string keyProvider = string.Empty;
        string keyGameID = string.Empty;
        string keyEmail = string.Empty;
        string keyName = string.Empty;
        string keyPictureURL = string.Empty;
        string keyGender = string.Empty;
        string keyMarket = string.Empty;
        string keyAccessToken = string.Empty;
        string keyRefreshToken = string.Empty;
        string keyLocale = string.Empty;
        string keyPushToken = string.Empty;
        string keyGameToken = string.Empty;
        string keyIsLinked = string.Empty;
        string keyFacebookID = string.Empty;
        string keyGooglePlusID = string.Empty;
        string keyGooglePlayID = string.Empty;
		
		if( fields["id"] != null ) keyID = fields["id"].ToString ();
		if( fields["platformUID"] != null ) keyPlatformUID = fields["platformUID"].ToString ();
		if( fields["provider"] != null ) keyProvider = fields["provider"].ToString ();
		if( fields["gameID"] != null ) keyGameID = fields["gameID"].ToString ();
		if( fields["email"] != null ) keyEmail = fields["email"].ToString ();
		if( fields["name"] != null ) keyName = fields["name"].ToString ();
		if( fields["pictureURL"] != null ) keyPictureURL = fields["pictureURL"].ToString ();
		if( fields["gender"] != null ) keyGender = fields["gender"].ToString ();
		if( fields["market"] != null ) keyMarket = fields["market"].ToString ();
		if( fields["accessToken"] != null ) keyAccessToken = fields["accessToken"].ToString ();
		if( fields["refreshToken"] != null ) keyRefreshToken = fields["refreshToken"].ToString ();
        if( fields["locale"] != null ) keyLocale = fields["locale"].ToString ();
        if( fields["pushToken"] != null ) keyPushToken = fields["pushToken"].ToString ();
        if( fields["gameToken"] != null ) keyGameToken = fields["gameToken"].ToString ();
		if( fields["isLinked"] != null ) keyIsLinked = fields["isLinked"].ToString ();
		if( fields["facebookID"] != null ) keyFacebookID = fields["facebookID"].ToString ();
		if( fields["googlePlusID"] != null ) keyGooglePlusID = fields["googlePlusID"].ToString ();
		if( fields["googlePlayID"] != null ) keyGooglePlayID = fields["googlePlayID"].ToString ();
		
		// Only non-empty values overwrite GPUser, so absent or empty fields keep the GPUser
		// defaults.
		if( keyID.Length > 0 ) user.uid = keyID;
		if( keyPlatformUID.Length > 0 ) user.platformUID = keyPlatformUID;
		if( keyProvider.Length > 0 ) user.provider = keyProvider;
		if( keyGameID.Length > 0 ) user.gameID = keyGameID;
		if( keyEmail.Length > 0 ) user.email = keyEmail;
		if( keyName.Length > 0 ) user.name = keyName;
		if( keyPictureURL.Length > 0 ) user.pictureURL = keyPictureURL;
		if( keyGender.Length > 0 ) user.gender = keyGender;
		if( keyMarket.Length > 0 ) user.market = keyMarket;
		if( keyAccessToken.Length > 0 ) user.accessToken = keyAccessToken;
		if( keyRefreshToken.Length > 0 ) user.refreshToken = keyRefreshToken;
		if( keyLocale.Length > 0 ) user.locale = keyLocale;
		if( keyPushToken.Length > 0 ) user.pushToken = keyPushToken;
		if( keyGameToken.Length > 0 ) user.gameToken = keyGameToken;
		if( keyFacebookID.Length > 0 ) user.facebookID = keyFacebookID;
		if( keyGooglePlusID.Length > 0 ) user.googlePlusID = keyGooglePlusID;
		if( keyGooglePlayID.Length > 0 ) user.googlePlayID = keyGooglePlayID;
		// A non-empty isLinked value sets true unless it is "false" (any case) or "0". A
		// missing or empty value gives false.
		if( keyIsLinked.Length > 0 && keyIsLinked.ToLower() != "false" && keyIsLinked != "0" ) user.isLinked = true;
		else user.isLinked = false;
		
		print("[GPSDK] user uid : " + user.uid);
		return user;
	}
	
	//--------------------------------------------------------------------
	// Native methods declration
	
	public static void javaInitSDK(string gameKey, int serviceMode, AndroidJavaObject obj)
	{
		// All Android wrappers below go to static methods of this Java class. Method names must
		// match the Java side exactly.
		javaCallStatic("com.gpsdk.JavaPlugin", "javaInitSDK", gameKey, serviceMode, obj);
	}
	
	public static void javaInitPush(string appId, string apiKey, AndroidJavaObject obj)
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaInitPush", appId, apiKey, obj);
	}
	
	public static string javaGetServiceMode()
	{
		// The explicit null selects the no-argument call in the helper.
		return javaCallStaticRet("com.gpsdk.JavaPlugin", "javaGetServiceMode", null);
	}
	
	public static void javaSetServiceMode(int mode)
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaSetServiceMode", mode);
	}
	
	public static int javaLogin(int type)
	{
		return javaCallStaticRetInt("com.gpsdk.JavaPlugin", "javaLogin", type);
	}
	
	public static int javaLoginForLink(int type, bool checkLinked)
	{
		return javaCallStaticRetInt("com.gpsdk.JavaPlugin", "javaLoginForLink", type, checkLinked);
	}
	
	public static void javaShowLoginPopup()
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaShowLoginPopup", null);
	}
	
	public static void javaShowLogoPopup(AndroidJavaObject obj)
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaShowLogoPopup", obj);
	}
	
	public static void javaLogout()
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaLogout", null);
	}
	
	public static void javaShowLogViewer()
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaShowLogViewer", null);
	}
	
	public static void javaShowAccountInfo()
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaShowAccountInfo", null);
	}
	
	public static void javaClearAllCaches()
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaClearAllCaches", null);
	}
	
	public static string javaGetUser()
	{
		return javaCallStaticRet("com.gpsdk.JavaPlugin", "javaGetUser", null);
	}
	
	public static void javaShowAlert(string message)
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaShowAlert", message);
	}
	
	public static void javaShowToastMessage(string message)
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaShowToastMessage", message);
	}
	
	[DllImport("__Internal")]
    private static extern void iosSendLocalPushNotification (int interval, string message);
	
	public static void javaSendLocalPushNotification(int interval, string message)
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaSendLocalPushNotification", interval, message);
	}

	public static void javaSendLocalPushNotification(int interval, string message, string soundName)
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaSendLocalPushNotification", interval, message, soundName);
	}
	
	[DllImport("__Internal")]
    private static extern void iosSendLocalPushNotificationEx (int interval, string message, string soundName);
	
	[DllImport("__Internal")]
    private static extern void iosPurchaseItem (string productID);
	
	public static void javaPurchaseItem(string productID, bool isGooglePlay)
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaPurchaseItem", productID, isGooglePlay);
	}
	
	[DllImport("__Internal")]
    private static extern void iosShowAlertLinkConfirm ();
	
	public static void javaShowAlertLinkConfirm()
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaShowAlertLinkConfirm", null);
	}

	[DllImport("__Internal")]
    private static extern void iosGetAccountLinkStatus ();
	
	public static void javaGetAccountLinkStatus()
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaGetAccountLinkStatus", null);
	}
	
	public static void javaShowAlertAccountInfo(string message)
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaShowAlertAccountInfo", message);
	}
	
	[DllImport("__Internal")]
    private static extern void iosShowBanner (int type);
	
	public static void javaShowBanner(int type)
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaShowBanner", type);
	}
	
	[DllImport("__Internal")]
    private static extern void iosShowBannerTestPopup ();
	
	public static void javaShowBannerTestPopup()
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaShowBannerTestPopup", null);
	}
	
	[DllImport("__Internal")]
    private static extern void iosPushLog (string log);
	
	public static void javaPushLog(string log)
	{
		javaCallStatic("com.gpsdk.JavaPlugin", "javaPushLog",  log);
	}
	
	private static string mainActivity = "com.unity3d.player.UnityPlayer";
}
}
