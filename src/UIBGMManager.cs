/*
 * Background-music manager built on TSoundManager. Initialize creates a persistent "UIBGM" root
 * once, attaches it under the given parent and registers a clip for each defined BGMSoundType
 * value from Main_1 below 15. It then picks a starting track with Random.Range(1, 3), whose
 * integer form returns 1 or 2. PlayRandom cycles through the registered tracks: it stops the
 * current one with a 0.5 fade argument and starts the next with a 0.5-second fade-in. Destroy also
 * destroys the root object, which the base Destroy leaves in place.
 */
using UnityEngine;

public class UIBGMManager : TSoundManager<BGMSoundType>
{
    GameObject goUIBGMRoot = null;

    BGMSoundType eCurPlayType = BGMSoundType.Max;
    public UIBGMManager()
    {

    }
    
	public bool Initialize(GameObject goParent = null)
    {
        // The root is created only once, and DontDestroyOnLoad keeps it alive across scene loads.
        if (null == goUIBGMRoot)
        {
            goUIBGMRoot = new GameObject("UIBGM");
            Object.DontDestroyOnLoad(goUIBGMRoot);
            GameObjectUtil.AttachObject(goParent, goUIBGMRoot);
        }

        if (base.Initialize(goUIBGMRoot))
        {
            for (int type = (int)BGMSoundType.Main_1; type < 15; ++type)
            {
                if (!System.Enum.IsDefined(typeof(BGMSoundType), (BGMSoundType)type))
                    continue;

                AddSound((BGMSoundType)type);
            }
        }
        
        int RandomBgm = Random.Range(1, 3);
        eCurPlayType = (BGMSoundType)RandomBgm;

        return true;
	}

    public new void Destroy()
    {
        base.Destroy();

        if(null != goUIBGMRoot)
        {
            goUIBGMRoot.transform.parent = null;
            Object.Destroy(goUIBGMRoot);
            goUIBGMRoot = null;
        }
    }

    void AddSound(BGMSoundType type)
    {
        SoundData data = AppSound.GetSound(SoundGroupType.BGM, (int)type);
        if (null == data)
            return;

        AudioClip clip = Resources.Load<AudioClip> (string.Format("Sound/{0}", data.filepath));
        // adjustVolume is divided by 100, so a value of 80 becomes a per-sound volume of 0.8.
        if (null != clip)
            Add(type, clip, data.adjustVolume / 100.0f, data.loop);
    }

    public void PlayRandom()
    {
        BGMSoundType PrevRandom = eCurPlayType;
        BGMSoundType RandomBgm = PrevRandom;

        // Steps forward from the current track, wrapping to Main_1 past 3, and stops at the first
        // registered key. If the current value is 2 and 3 is registered, 3 is chosen. If no key is
        // found within three steps, the last candidate tried is kept.
        for (int i = 1; i <= 3; ++i)
        {
            RandomBgm = (BGMSoundType)( (int)RandomBgm + 1 );
            if ((int)RandomBgm > 3)
                RandomBgm = BGMSoundType.Main_1;

            if (sounds != null)
            {
                if (sounds.ContainsKey(RandomBgm))
                    break;
            }
        }

        if (RandomBgm != eCurPlayType)
        {
            if (IsPlaying(eCurPlayType))
                Stop(eCurPlayType, 0.5f);
        }

        eCurPlayType = RandomBgm;
        // forcePlay is false here, so a track that is already playing is not restarted.
        if (!IsPlaying(RandomBgm))
            Play(RandomBgm, false, 0.5f);
    }

    public void StopBGM()
    {
        StopAll(0.5f);
    }
}
