/*
 * Static entry point for loading assets, backed by one hidden AssetLoaderObject that the static
 * constructor places on a GameObject kept across scene loads. When Config.isPatchMode is set, a
 * path such as "UI/Popup/Shop" is split into bundle path "UI/Popup" and asset "shop". The bundle
 * file "ui_popup" is then opened from Config.assetBundleDir through the shared loader, which keeps
 * it cached until an unload call. Otherwise the same path is read through Resources. The
 * instantiating variants return a copy, and the two unload calls choose between dropping only
 * non-static bundles or every bundle.
 */
using System;
using System.IO;
using Garlania.AssetBundle;
using Object = UnityEngine.Object;
using UnityEngine;
using System.Text;

// AssetBundle 활용
// https://blog.unity.com/kr/technology/assetbundle-%ED%99%9C%EC%9A%A9%ED%95%98%EA%B8%B0

/// <summary>
/// 에셋번들 로딩 처리 모듈
/// </summary>
public class AssetLoader : UnmanagedObject
{
    private static AssetLoaderObject s_loaderObj;

    /// <summary>
    /// Runs once before first use, so the loader component exists before any static call. A failure
    /// here is rethrown wrapped, and the type then stays unusable for the rest of the run.
    /// </summary>
    static AssetLoader()
    {
        try
        {
            GameObject obj = new GameObject("[AssetLoader]");
            s_loaderObj = obj.AddComponent<AssetLoaderObject>();

            // Keeps the loader and its bundle cache alive when scenes change.
            GameObject.DontDestroyOnLoad(obj);
        }
        catch (Exception ex)
        {
            throw new Exception("[Error] static AssetLoader()", ex);
        }
    }

    private AssetLoader()
    {
    }

    #region Dispose
    private bool m_disposed;
    /// <summary>
    /// Disposing releases the shared static loader, whose own Dispose stops its coroutines and
    /// force-unloads every cached bundle.
    /// </summary>
    protected override void Dispose(bool isDisposing)
    {
        if (m_disposed == true)
        {
            return;
        }

        if (isDisposing == true)
        {
            s_loaderObj.Dispose();
        }

        base.Dispose(isDisposing);
        m_disposed = true;
    }
    #endregion Dispose

    #region Bundle
    public static UnityEngine.AssetBundle LoadAssetBundle(string bundleName, bool bStatic = false)
    {
        // Opens or reuses the bundle for the flattened file name; bStatic only takes effect the
        // first time that bundle is opened.
        return s_loaderObj.LoadAssetBundle(GetAbsoluteBundlePath(bundleName), bStatic);
    }

    public static Object[] LoadAllAssets(string bundleName, bool bStatic = false)
    {
        return LoadAllAssets<Object>(bundleName, bStatic);
    }

    public static T[] LoadAllAssets<T>(string bundleName, bool bStatic = false) where T : Object
    {
        // Unlike LoadAsset, a bundle that fails to open in patch mode yields null here, with no
        // Resources fallback. Outside patch mode, bundleName is used as a Resources folder path.
        if (Config.isPatchMode == true)
        {
            UnityEngine.AssetBundle bundle = LoadAssetBundle(bundleName, bStatic);
            if (bundle != null)
            {
                return bundle.LoadAllAssets<T>();
            }
        }
        else
        {
            return Resources.LoadAll<T>(bundleName);
        }

        return null;
    }

    public static T LoadAsset<T>(string fullPath) where T : UnityEngine.Object
    {
        string bundlePath, assetName;
        // Returns null when the path has fewer than two '/' segments or ends in '/'; the asset
        // name arrives lowercased.
        if (GetBundlePathAndAssetName(fullPath, out bundlePath, out assetName) == true)
        {
            return LoadAsset<T>(bundlePath, assetName);
        }

        return null;
    }

    public static T LoadAsset<T>(string bundlePath, string assetName) where T : UnityEngine.Object
    {
        // Patch mode reads from downloaded bundles; otherwise, or when the bundle fails to load,
        // the asset is loaded through Resources.
        if (Config.isPatchMode == true)
        {
            UnityEngine.AssetBundle bundle = LoadAssetBundle(bundlePath);
            if (bundle != null)
            {
                return bundle.LoadAsset<T>(assetName);
            }
        }

        // Example: bundlePath "UI/Popup" and assetName "shop" load the Resources key
        // "UI/Popup/shop".
        return Resources.Load<T>(GetAssetPath(bundlePath, assetName));
    }

    public static T LoadAssetWithInstantiate<T>(string fullPath) where T : UnityEngine.Object
    {
        string bundlePath, assetName;
        if (GetBundlePathAndAssetName(fullPath, out bundlePath, out assetName) == true)
        {
            return LoadAssetWithInstantiate<T>(bundlePath, assetName);
        }

        return null;
    }

    public static T LoadAssetWithInstantiate<T>(string bundlePath, string assetName) where T : UnityEngine.Object
    {
        try
        {
            T asset = LoadAsset<T>(bundlePath, assetName);
            // Returns a new copy on each call, or null when the load fails.
            return asset != null ? Object.Instantiate(asset) : null;
        }
        catch (Exception ex)
        {
            throw new Exception("[Error] AssetLoader.LoadAssetWithInstantiate", ex);
        }
    }

    public static UnityEngine.AssetBundle GetAssetBundle(string bundleName)
    {
        // Looks up by the cache key, which is the last '/'-separated segment of the absolute
        // bundle path, for example "ui_popup". A bundle not yet loaded gives null.
        return s_loaderObj.GetAssetBundle(bundleName);
    }

    public static void UnloadUnstaticBundle()
    {
        // Keeps bundles loaded with bStatic set; the asset cache is cleared either way.
        s_loaderObj.UnloadAll(false);
    }

    public static void UnloadAll()
    {
        s_loaderObj.UnloadAll(true);
    }
    #endregion Bundle


    #region Utility
    public static bool GetBundlePathAndAssetName(string fullPath, out string bundlePath, out string assetName)
    {
        bundlePath = string.Empty;
        assetName = string.Empty;

        if (string.IsNullOrEmpty(fullPath))
        {
            Debug.LogError("[Error] Bundle path is Empty!");
            return false;
        }

        // Example: "UI/Popup/Shop" splits into "UI", "Popup" and "Shop". All but the last are
        // rejoined as bundlePath "UI/Popup" with their original case, and the last becomes
        // assetName "shop".
        string[] arSplit = fullPath.Split("/"[0]);
        // A path with no '/', such as "Shop", has no bundle part and fails.
        if (arSplit.Length < 2)
        {
            Debug.LogErrorFormat("[Error] Bundle path is Error! : {0}", fullPath);
            return false;
        }

        StringBuilder sb = new StringBuilder();
        for(int i=0; i < arSplit.Length - 1; i++)
        {
            if(i > 0 )
            {
                sb.Append("/");
            }
            sb.Append(arSplit[i]);
        }
        bundlePath = sb.ToString();
        assetName = arSplit[arSplit.Length - 1].ToLower();

        // A trailing '/', as in "UI/Popup/", leaves an empty last segment, so this check rejects
        // it.
        if (string.IsNullOrEmpty(assetName))
        {
            Debug.LogError("[Error] Bundle assetName is Empty!");
            return false;
        }

        return true;
    }

    public static string GetAssetPath(string bundlePath, string assetName)
    {
        // Both arguments must be non-empty, because their last character is read directly; only
        // one trailing '/' is removed from each.
        if (bundlePath[bundlePath.Length - 1] == '/')
        {
            bundlePath = bundlePath.Remove(bundlePath.Length - 1);
        }

        if (assetName[assetName.Length - 1] == '/')
        {
            assetName = assetName.Remove(assetName.Length - 1);
        }

        // Resources keys always use '/' as the separator.
        return bundlePath + "/" + assetName;
    }

    public static string GetAbsoluteBundlePath(string bundlePath)
    {
        if (bundlePath[bundlePath.Length - 1] == '/')
        {
            bundlePath = bundlePath.Remove(bundlePath.Length - 1);
        }

        // Example: "UI/Popup/" becomes "UI/Popup", then file name "ui_popup" under
        // Config.assetBundleDir.
        return Path.Combine(Config.assetBundleDir, GetBundleName(bundlePath));
    }

    public static string GetBundleName(string bundlePath)
    {
        if (bundlePath[bundlePath.Length - 1] == '/')
        {
            bundlePath = bundlePath.Remove(bundlePath.Length - 1);
        }

        // Lowercases the path and flattens its folders into one file name: "UI/Popup" gives
        // "ui_popup".
        return bundlePath.ToLower().Replace('/', '_');
    }

    public static string GetAssetName(string assetPathInBundle)
    {
        string[] arSplit = assetPathInBundle.Split('/');
        // Returns the text after the last '/', or the whole string when there is none; case is
        // kept.
        return arSplit.Length > 1 ? arSplit[arSplit.Length - 1] : assetPathInBundle;
    }
    #endregion Utility
}
