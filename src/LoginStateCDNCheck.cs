/*
 * Loads the market, server and app configs that the rest of login relies on, and decides whether
 * login may go on. In patch mode a coroutine fetches a white list and these configs one after
 * another from a CDN; otherwise they are read from local Resources text assets. Both paths run
 * ConfigrationSetting, which blocks builds at or below the must-update version and points the
 * game-server address at the configured one. After that the state moves to Authentication. A
 * failed load moves to Error, and the parsed configs stay in static properties that other classes
 * read, such as the update URL and messages.
 */
using UnityEngine;
using Gong.Platform;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using LitJson;

public class LoginStateCDNCheck : LoginState
{
    /// <summary>
    /// Set true before the coroutine starts and cleared by any failed download, so it stays true
    /// only when all four requests succeeded.
    /// </summary>
    private bool loadComplete = false;

    #region Public Method
    /// <summary>
    /// Static, so parsed configs outlive this state object; it is created on the first Enter that
    /// finds it null.
    /// </summary>
    private static Garlania.Service.Patch.ConfigData s_configData { get; set; }
    public static Garlania.Service.Patch.WhiteListJson whiteList { get; private set; }
    public static Garlania.Service.Patch.MarketConfigJson.MarketConfig marketConfig { get; private set; }
    public static Garlania.Service.Patch.ServerConfigJson.ServerConfig serverConfig { get; private set; }
    public static Garlania.Service.Patch.AppConfigJson appConfig { get; private set; }
    #endregion

    #region LoingStateFunction
    public LoginStateCDNCheck(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager)
        : base(stateManager, sceneManager)
    {

    }

    public override void Enter()
    {
        base.Enter();
        GPSDK.InitSDK();
        sceneUI.UpdateStateMsg( Manage.Utility.GetString( 999022 ) );

        if( s_configData == null )
        {
            s_configData = new Garlania.Service.Patch.ConfigData();
        }
 
        if (Config.isPatchMode)
        {
            loadComplete = true;
            // The coroutine runs on the scene object, because this state class cannot start one
            // itself.
            sceneMgr.StartCoroutine(AsyncLoadConfig());
        }
        else
        {
            // All three loaders run in order, even after an earlier one has already switched to
            // Error.
            LoadMarketConfig();
            LoadServerConfig();
            LoadAppConfig();

            // Moves on only when the configs are set and no update is required; a loader failure
            // has already switched to Error.
            if (ConfigrationSetting() && appConfig != null)
                ChangeState(LoginSceneSeq.Authentication);       //미리 스타트        
        }        
    }

    private IEnumerator AsyncLoadConfig()
    {
        Garlania.Service.Patch.URL.SetRootURL(System.Environment.GetEnvironmentVariable("CDN_ROOT"));   // CDN root: setting CDN_ROOT

        // Each download is awaited before the next starts; a failure only clears loadComplete, and
        // the next request still runs.
        yield return AsyncLoadJson(Garlania.Service.Patch.E_CONFIG_JSON.WhiteListJson, Garlania.Service.Patch.URL.whiteListURL);
        yield return AsyncLoadJson(Garlania.Service.Patch.E_CONFIG_JSON.MarketConfigJson, Garlania.Service.Patch.URL.marketConfigURL);
        yield return AsyncLoadJson(Garlania.Service.Patch.E_CONFIG_JSON.ServerConfigJson, Garlania.Service.Patch.URL.serverConfigURL);
        yield return AsyncLoadJson(Garlania.Service.Patch.E_CONFIG_JSON.AppConfigJson, Garlania.Service.Patch.URL.appConfigURL);

        // A missing market or server config switches to Error; a required update stops here and
        // leaves the player on the update prompt.
        if (ConfigrationSetting() == false)
        {
            if (marketConfig == null || serverConfig == null)
                ChangeState(LoginSceneSeq.Error, true);
            yield break;
        }

        // Reached only after ConfigrationSetting passed, so a failed white list or app config
        // download still leads to Error here.
        if (loadComplete)
            ChangeState(LoginSceneSeq.Authentication);
        else
        {
            ChangeState(LoginSceneSeq.Error, true);
        }
    }
    private IEnumerator AsyncLoadJson( Garlania.Service.Patch.E_CONFIG_JSON type, string url)
    {
        // A random 8-digit number goes in as the query string, for example url?48213977, so
        // repeated requests use different URLs and a cached copy is unlikely to be served.
        using (WWW wwwJson = new WWW(string.Format("{0}?{1}", url, UnityEngine.Random.Range(10000000, 99999999))))
        {
            GPSDK.PushLog("[PATCH] json URL : " + wwwJson.url);

            // Yielding the WWW object suspends the coroutine until the download ends.
            yield return wwwJson;

            if (wwwJson.error != null)
            {
                GPSDK.PushLog("[CDN] Error : " + wwwJson.error);
                wwwJson.Dispose();
                loadComplete = false;
                yield break;
            }

            string json;

            // The downloaded bytes are decoded as UTF-8 to get the JSON text.
            using (MemoryStream binaryStream = new MemoryStream(wwwJson.bytes))
            using (StreamReader reader = new StreamReader(binaryStream, Encoding.UTF8))
            {
                json = reader.ReadToEnd();
                reader.Dispose();
                reader.Close();
            }

            switch (type)
            {
                case Garlania.Service.Patch.E_CONFIG_JSON.WhiteListJson:
                    {
                        // Each case stores the raw JSON in s_configData, reads the typed object
                        // back and publishes it to its static property.
                        s_configData.SetJson<Garlania.Service.Patch.WhiteListJson>(type, json);
                        whiteList = s_configData.GetConfigJson<Garlania.Service.Patch.WhiteListJson>(Garlania.Service.Patch.E_CONFIG_JSON.WhiteListJson);
                    }
                    break;
                case Garlania.Service.Patch.E_CONFIG_JSON.MarketConfigJson:
                    { 
                        s_configData.SetJson<Garlania.Service.Patch.MarketConfigJson>(type, json);
                        Garlania.Service.Patch.MarketConfigJson marketJson  = s_configData.GetConfigJson<Garlania.Service.Patch.MarketConfigJson>(type);
                        // Only the entry for this build's market is kept; if that lookup gives
                        // null, ConfigrationSetting treats it as a failure.
                        marketConfig = marketJson.GetMarketConfig(BuildConfig.buildMarket);
                    }
                    break;
                case Garlania.Service.Patch.E_CONFIG_JSON.ServerConfigJson:
                    {
                        s_configData.SetJson<Garlania.Service.Patch.ServerConfigJson>(type, json);
                        Garlania.Service.Patch.ServerConfigJson serverJson = s_configData.GetConfigJson<Garlania.Service.Patch.ServerConfigJson>(type);
                        // The server JSON names its active entry in selected_config, and that
                        // entry becomes serverConfig.
                        serverConfig = serverJson.GetConfig(serverJson.selected_config);
                    }
                    break;
                case Garlania.Service.Patch.E_CONFIG_JSON.AppConfigJson:
                    {
                        s_configData.SetJson<Garlania.Service.Patch.AppConfigJson>(type, json);
                        appConfig = s_configData.GetConfigJson<Garlania.Service.Patch.AppConfigJson>(type);
                    }
                    break;
            }
            
            wwwJson.Dispose();
        }
    }

    private void LoadMarketConfig()
    {
        // A null from Resources.Load means no text asset by that name, which sends the state to
        // Error.
        TextAsset localConfig = Resources.Load<TextAsset>("market_config");
        if (localConfig == null)
        {
            GPSDK.PushLog("[LOCAL RESOURCE] Error : Failed to market_config.json");
            ChangeState(LoginSceneSeq.Error, true);
            return;
        }

        s_configData.SetJson<Garlania.Service.Patch.MarketConfigJson>(Garlania.Service.Patch.E_CONFIG_JSON.MarketConfigJson, localConfig.text);
        marketConfig = s_configData.GetConfigJson<Garlania.Service.Patch.MarketConfigJson>(Garlania.Service.Patch.E_CONFIG_JSON.MarketConfigJson).GetMarketConfig(BuildConfig.buildMarket);
        if (marketConfig == null)
        {
            ChangeState(LoginSceneSeq.Error, true);
            return;
        }
    }
    private void LoadServerConfig()
    {
        TextAsset localConfig = Resources.Load<TextAsset>("server_config");
        if (localConfig == null)
        {
            GPSDK.PushLog("[LOCAL RESOURCE] Error : Failed to server_config.json");
            ChangeState(LoginSceneSeq.Error, true);
            return;
        }

        s_configData.SetJson<Garlania.Service.Patch.ServerConfigJson>(Garlania.Service.Patch.E_CONFIG_JSON.ServerConfigJson, localConfig.text);
        Garlania.Service.Patch.ServerConfigJson serverJson = s_configData.GetConfigJson<Garlania.Service.Patch.ServerConfigJson>(Garlania.Service.Patch.E_CONFIG_JSON.ServerConfigJson);
        if (serverJson == null)
        {
            ChangeState(LoginSceneSeq.Error, true);
            return;
        }
        // serverConfig is not checked here; ConfigrationSetting returns false when it is null.
        serverConfig = serverJson.GetConfig(serverJson.selected_config);
    }
    private void LoadAppConfig()
    {
        TextAsset localConfig = Resources.Load<TextAsset>("app_config");
        if (localConfig == null)
        {
            GPSDK.PushLog("[LOCAL RESOURCE] Error : Failed to app_config.json");
            ChangeState(LoginSceneSeq.Error, true);
            return;
        }

        s_configData.SetJson<Garlania.Service.Patch.AppConfigJson>(Garlania.Service.Patch.E_CONFIG_JSON.AppConfigJson, localConfig.text);
        appConfig = s_configData.GetConfigJson<Garlania.Service.Patch.AppConfigJson>(Garlania.Service.Patch.E_CONFIG_JSON.AppConfigJson);
        if (appConfig == null)
        {
            ChangeState(LoginSceneSeq.Error, true);
            return;
        }
    }


    /// <summary>
    /// Returns false when a config is missing or an update is required; otherwise it sets the
    /// game-server address and returns true.
    /// </summary>
    bool ConfigrationSetting()
    {
        if (marketConfig == null || serverConfig == null)
            return false;

        //필수 업데이트 체크
        if (!string.IsNullOrEmpty(marketConfig.mustUpdate))
        {
            // Versions are compared component by component as numbers; int.Parse throws on
            // non-numeric text.
            // Uses <=, so a build that matches the must-update version is blocked too.
            if (CompareVersion(BuildConfig.VersionName, marketConfig.mustUpdate) <= 0)
            {
                sceneUI.UpdateStateMsg(marketConfig.mustUpdateMessage);

                MessageBoxUI.Open(
                   MsgType.Ok, AppMaster.OnUpdateVersion,
                   NotiType.Alert, null, marketConfig.mustUpdateMessage, null, null);
                return false;
            }
        }

        Debug.LogWarningFormat("[Configration] IP : {0}, PORT : {1}", serverConfig.serverAddress, serverConfig.serverPort);
        // ushort.Parse throws unless the port text is a number from 0 to 65535.
        Singleton<Net.NetworkManager>.Inst.UpdateAddress(SERVER_TYPE.GSERVER, serverConfig.serverAddress, ushort.Parse(serverConfig.serverPort));

        return true;
    }

    /// <summary>
    /// Missing components count as 0, so 1.2 against 1.2.0 gives 0, and 1.10 against 1.9 gives 1
    /// because 10 is greater than 9; the sign follows CompareTo.
    /// </summary>
    private static int CompareVersion(string a, string b)
    {
        string[] x = a.Split('.');
        string[] y = b.Split('.');
        for (int i = 0; i < Math.Max(x.Length, y.Length); i++)
        {
            int p = i < x.Length ? int.Parse(x[i]) : 0;
            int q = i < y.Length ? int.Parse(y[i]) : 0;
            if (p != q)
                return p.CompareTo(q);
        }
        return 0;
    }

    #endregion
}
