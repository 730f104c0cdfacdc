/*
 * Keeps two caches behind AssetLoader. Opened AssetBundles are keyed by the last '/'-separated
 * segment of their file path, each wrapped with a static flag, and loaded assets are keyed by
 * "bundlePath/assetName". LoadAsset checks the asset cache first, then opens the bundle through
 * LoadAssetBundle, which reuses a cached bundle or reads the file with AssetBundle.LoadFromFile.
 * UnloadAll always empties the asset cache and disposes either every bundle wrapper or only those
 * not marked static. Failures are rethrown wrapped with the method name, and OnDestroy runs
 * Dispose, so destroying the GameObject force-unloads everything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace Garlania.AssetBundle
{
    /// <summary>
    /// 번들 로더 객체
    /// </summary>
    public class AssetLoaderObject : UnmanagedMonoObject
    {
        /// <summary>
        /// 번들 로딩 완료시 호출되는 callback
        /// </summary>
        public delegate void OnLoadComplete(UnityEngine.AssetBundle bundle);

        /// <summary>
        /// Groups the parts of one asynchronous bundle request: its name, Unity operation, download
        /// handler object, static flag and completion callback.
        /// </summary>
        private class AsyncInfo : UnmanagedObject
        {
            public string bundleName { get; private set; }
            public AsyncOperation ao { get; private set; }
            public AsyncLoadAssetBundle handler { get; private set; }
            public bool bStatic { get; private set; }
            public OnLoadComplete onComplete { get; private set; }

            public AsyncInfo(string bundleName, AsyncOperation ao, AsyncLoadAssetBundle handler, bool bStatic, OnLoadComplete onComplete)
            {
                this.bundleName = bundleName;
                this.ao         = ao;
                this.handler    = handler;
                this.bStatic    = bStatic;
                this.onComplete = onComplete;
            }

            #region Dispose
            private bool m_disposed;
            protected override void Dispose(bool isDisposing)
            {
                if (m_disposed == true)
                {
                    return;
                }

                // Disposing the record also disposes the download handler object it holds.
                handler.Dispose();

                base.Dispose(isDisposing);
                m_disposed = true;
            }
            #endregion Dispose
        }

        /// <summary>
        /// Values are created only in LoadAssetBundle and are disposed before their keys are
        /// removed in UnloadAll.
        /// </summary>
        private Dictionary<string, AssetBundleObject> m_loadedBundle = new Dictionary<string, AssetBundleObject>();
        /// <summary>
        /// May hold null values: an asset missing from its bundle is still stored, so later lookups
        /// for that key return null without asking the bundle again.
        /// </summary>
        private Dictionary<string, UnityEngine.Object> m_loadedObject = new Dictionary<string, UnityEngine.Object>();

        #region Dispose
        private bool m_disposed;
        protected override void Dispose(bool isDisposing)
        {
            if (m_disposed == true)
            {
                return;
            }

            if (isDisposing == true)
            {
                // Stops all coroutines on this component, then disposes every bundle wrapper
                // regardless of its static flag.
                StopAllCoroutines();
                UnloadAll(true);
            }

            base.Dispose(isDisposing);
            m_disposed = true;
        }

        // unity 객체는 디폴트로 GameObject.ondestory에서 호출하면 된다.
        public void OnDestroy()
        {
            // Repeated calls return early through the m_disposed flag.
            Dispose();            
        }
        #endregion Dispose

        /// <summary>
        /// Bundle을 로드하는 함수
        /// </summary>
        /// <param name="bundlePath">
        /// 번들 파일의 위치
        /// </param>
        /// <param name="bStatic">
        /// 비정적 번들 해제시 유지할지 여부
        /// </param>
        /// <returns>
        /// 로딩된 bundle 객체
        /// </returns>
        public UnityEngine.AssetBundle LoadAssetBundle(string bundlePath, bool bStatic = false)
        {
            try
            {
                if (string.IsNullOrEmpty(bundlePath))
                {
                    return null;
                }

                // Two different paths that end in the same file name share one cache entry, so the
                // second path returns the bundle opened from the first.
                string bundleName = GetBundleName(bundlePath);
                UnityEngine.AssetBundle bundle = GetAssetBundle(bundleName);
                if (bundle == null)
                {
                    // Example: "/data/bundles/ui_popup" gives key "ui_popup"; the file is read
                    // only when that key is not cached yet.
                    bundle = UnityEngine.AssetBundle.LoadFromFile(bundlePath);
                    if (bundle == null)
                    {
                        return null;
                    }

                    // bStatic is recorded only here, on the first load; later calls with a
                    // different flag leave it unchanged.
                    m_loadedBundle.Add(bundleName, new AssetBundleObject(bundle, bStatic));
                }
                
                return bundle;
            }
            catch(Exception ex)
            {
                throw new Exception("[Error] AssetLoader.LoadAssetBundle", ex);
            }
        }

        /// <summary>
        /// Bundle에서 Asset을 로드하는 함수
        /// </summary>
        /// <param name="bundlePath">
        /// 번들 파일의 위치
        /// </param>
        /// <param name="assetName">
        /// 번들 안의 asset 이름
        /// </param>
        /// <param name="bStatic">
        /// 비정적 번들 해제시 유지할지 여부
        /// </param>
        /// <returns>
        /// 로딩된 asset 객체
        /// </returns>
        public T LoadAsset<T>(string bundlePath, string assetName, bool bStatic = false) where T : UnityEngine.Object
        {
            try
            {
                if (string.IsNullOrEmpty(bundlePath) ||
                    string.IsNullOrEmpty(assetName))
                {
                    return null;
                }

                // Key example: "UI/Popup" and "shop" give "UI/Popup/shop".
                string absolutePath = AssetLoader.GetAssetPath(bundlePath, assetName);
                if (m_loadedObject.ContainsKey(absolutePath) == true)
                {
                    // The as-cast returns null when the cached object is not a T, for example an
                    // asset first loaded as one type and later requested as another.
                    return m_loadedObject[absolutePath] as T;
                }

                // bundlePath is handed to LoadAssetBundle unchanged, so it must be the file path
                // whose last segment is the bundle key.
                UnityEngine.AssetBundle bundle = LoadAssetBundle(bundlePath, bStatic);
                if (bundle == null)
                {
                    return null;
                }

                T asset = bundle.LoadAsset<T>(assetName);
                m_loadedObject.Add(absolutePath, asset);

                return asset;
            }
            catch (Exception ex)
            {
                throw new Exception("[Error] AssetLoader.LoadAsset", ex);
            }
        }

        public UnityEngine.AssetBundle GetAssetBundle(string bundleName)
        {
            if (string.IsNullOrEmpty(bundleName) == true)
            {
                return null;
            }

            AssetBundleObject bundleObj = null;
            if (m_loadedBundle.TryGetValue(bundleName, out bundleObj))
            {
                return bundleObj.assetBundle;
            }

            return null;
        }

        public void UnloadAll(bool forced = false)
        {
            m_loadedObject.Clear();
            if (forced == true)
            {
                // Forced mode disposes every wrapper, static ones included, then empties the map
                // in one step.
                foreach (KeyValuePair<string, AssetBundleObject> val in m_loadedBundle)
                {
                    val.Value.Dispose();
                }
                m_loadedBundle.Clear();
            }
            else
            {
                // Keys are gathered here and removed after the loop, because removing from a
                // Dictionary while enumerating it throws InvalidOperationException.
                List<string> keys = new List<string>();
                foreach (KeyValuePair<string, AssetBundleObject> val in m_loadedBundle)
                {
                    if (val.Value.isStatic == true)
                    {
                        continue;
                    }

                    val.Value.Dispose();
                    keys.Add(val.Key);
                }

                for (int i = 0; i < keys.Count; i++)
                {
                    if (m_loadedBundle.ContainsKey(keys[i]) == true)
                    {
                        m_loadedBundle.Remove(keys[i]);
                    }
                }
            }
        }

        private static string GetBundleName(string absolutePath)
        {
            string[] arAbsPath = absolutePath.Split('/');
            // Example: "a/b/ui_popup" gives "ui_popup"; a path without '/' gives null.
            return arAbsPath.Length > 1 ? arAbsPath[arAbsPath.Length - 1] : null;
        }
    }
}
