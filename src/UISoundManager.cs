/*
 * Creates one persistent root object for UI sounds, then adds a clip for every UIEffectSound value
 * that has an entry in the UI sound group; Destroy tears down the base state and then the root.
 */
using UnityEngine;

/// <summary>
/// The UI effect sounds (UIEffectSound), loaded from the sound table's UI group under one root
/// object that lives across scenes.
/// </summary>
public class UISoundManager : TSoundManager<UIEffectSound>
{
    GameObject goUISoundRoot = null;

    public UISoundManager()
    {
    }

    public bool Initialize(GameObject goParent = null)
    {
        // The root is made only once, so a second Initialize reuses it.
        if (null == goUISoundRoot)
        {
            goUISoundRoot = new GameObject("UISound");
            Object.DontDestroyOnLoad(goUISoundRoot);
            GameObjectUtil.AttachObject(goParent, goUISoundRoot);
        }

        if (base.Initialize(goUISoundRoot))
        {
            for (int type = 0; type < (int)UIEffectSound.Max; ++type)
                AddSound((UIEffectSound)type);
        }
        // Returns true even when base initialization fails and no sounds are added.
        return true;
    }

    public new void Destroy()
    {
        base.Destroy();

        if (null != goUISoundRoot)
        {
            goUISoundRoot.transform.parent = null;
            Object.Destroy(goUISoundRoot);
            goUISoundRoot = null;
        }
    }

    void AddSound(UIEffectSound type)
    {
        SoundData data = AppSound.GetSound(SoundGroupType.UI, (int)type);
        if (null == data)
            return;

        // Clips load from Resources under Sound/ using the table's path, and a missing entry or
        // clip is skipped silently; the volume column is a percentage, e.g. 80 becomes 0.8.
        AudioClip clip = Resources.Load<AudioClip>(string.Format("Sound/{0}", data.filepath));
        if (null != clip)
            Add(type, clip, data.adjustVolume / 100.0f, data.loop);
    }
}
