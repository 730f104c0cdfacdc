using UnityEngine;
using Gong.Platform;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Garlania.Service.Patch;

/// <summary>
/// Patch mode only: the CDN's resources.json is compared with the one held under Config.dataPath,
/// the bundles that are missing (or whose crc changed) are downloaded into the asset bundle folder,
/// and the new list is kept before the resources are loaded (PatchComplete).
/// </summary>
public class LoginStatePatchResources : LoginState
{
    public LoginStatePatchResources(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager)
        : base(stateManager, sceneManager)
    {
    }

    public override void Enter()
    {
        base.Enter();
        GPSDK.PushLog("[LoginStatePatchResources] Enter");
        sceneMgr.StartCoroutine(AsyncPatch());
    }

    private IEnumerator AsyncPatch()
    {
        string json;
        using (WWW www = new WWW(URL.resourcesJsonURL))
        {
            GPSDK.PushLog("[PATCH] resources URL : " + www.url);
            yield return www;
            if (www.error != null)
            {
                GPSDK.PushLog("[PATCH] Error : " + www.error);
                ChangeState(LoginSceneSeq.Error, true);
                yield break;
            }
            json = www.text;
        }

        ResourcesData server = new ResourcesData(json);
        ResourcesData local = File.Exists(PatchDir.resourcesJsonPath) ? new ResourcesData(File.ReadAllText(PatchDir.resourcesJsonPath)) : new ResourcesData();

        // 없는 번들, crc가 바뀐 번들, 파일이 지워진 번들만 받는다.
        List<string> patchURL = new List<string>();
        for (int i = 0; i < server.count; i++)
        {
            ResourcesData.AssetBundleData data = server[i];
            ResourcesData.AssetBundleData held = local[data.bundleName];
            if (held == null || held.crc != data.crc || !File.Exists(Path.Combine(PatchDir.assetBundleDir, data.bundleName)))
                patchURL.Add(string.IsNullOrEmpty(data.targetDirName)
                    ? string.Format("{0}/{1}", URL.resourcesDirURL, data.bundleName)
                    : string.Format("{0}/{1}/{2}", URL.resourcesDirURL, data.targetDirName, data.bundleName));
        }
        GPSDK.PushLog(string.Format("[PATCH] {0} of {1} bundles to download", patchURL.Count, server.count));

        bool failed = false;
        int total = patchURL.Count;
        Directory.CreateDirectory(PatchDir.assetBundleDir);
        Downloader downloader = Downloader.Instance;
        downloader.onError = (msg) => { GPSDK.PushLog("[PATCH] Error : " + msg); failed = true; };
        // 받은 번들 수의 퍼센트 (받을 것이 없으면 100, downloadComplete 는 이 번들을 센 뒤에 늘어난다)
        sceneUI.UpdatePatch(0 < total ? 0f : 100f);
        downloader.onComplete = (key, bytes) =>
        {
            File.WriteAllBytes(Path.Combine(PatchDir.assetBundleDir, key), bytes);
            sceneUI.UpdatePatch(100f * (downloader.downloadComplete + 1) / Mathf.Max(1, total));
        };
        yield return downloader.Download(patchURL);

        if (failed)
        {
            ChangeState(LoginSceneSeq.Error, true);
            yield break;
        }

        File.WriteAllText(PatchDir.resourcesJsonPath, json);
        ChangeState(LoginSceneSeq.PatchComplete);
    }
}
