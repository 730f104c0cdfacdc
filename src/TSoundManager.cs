/*
 * A generic registry that maps enum keys to child GameObjects, each carrying an AudioSource and a
 * fixed per-sound volume. Initialize must run first: it creates the dictionary, uses the given
 * root or creates one, and gets or adds a SoundFading on that root. Until then isValid is false
 * and every method returns early. Setup methods such as Add, Attach and ApplyClip check isValid
 * only. Playback methods also need the active flag through isActive. The volume a source plays at
 * is the manager volume times the per-sound volume, and timed fades are handed to the shared
 * SoundFading.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TSoundManager<ESound> where ESound : struct, IComparable, IConvertible, IFormattable
{
    /// <summary>
    /// Looks up the AudioSource once, at construction. The volume here is the per-sound multiplier
    /// and cannot change afterwards.
    /// </summary>
    protected class SoundInfo
    {
        public SoundInfo(GameObject snd, float volume)
        {
            sound = snd;
            audio = snd.GetComponent<AudioSource>();
            this.volume = volume;
        }
        public GameObject sound { get; private set; }
        public AudioSource audio { get; private set; }
        public float volume { get; private set; }
    }

    protected Dictionary<ESound, SoundInfo> sounds { get; private set; }

    protected SoundFading fading { get; private set; }

    public GameObject goRoot { get; private set; }

    public float volume { get; private set; }

    public bool active { get; private set; }

    public bool isValid { get { return (null != sounds) ? true : false; } }
    public bool isActive { get { return (true == active && isValid) ? true : false; } }

    public TSoundManager()
    {
    }

    public bool Initialize(GameObject root)
    {
        sounds      = new Dictionary<ESound, SoundInfo>();

        goRoot = root;
        if (null == goRoot)
            goRoot = new GameObject("Sound(s)");

        // An existing SoundFading is reused, so managers that share a root also share one fading
        // component.
        fading = goRoot.GetComponent<SoundFading>();
        if (null == fading)
            fading = goRoot.AddComponent<SoundFading>();

        volume = 1.0f;
        active = true;

        return true;
    }

    public void Destroy()
    {
        // StopAll needs isActive, which needs sounds to be non-null, so it has to run before the
        // dictionary is cleared. Clip data is unloaded, but the sound GameObjects are not
        // destroyed here.
        goRoot = null;

        if (null != sounds)
        {
            StopAll();
            foreach (var item in sounds)
            {
                if (item.Value.audio.clip)
                    item.Value.audio.clip.UnloadAudioData();
            }
            sounds.Clear();

            sounds = null;
        }

        if (null != fading)
        {
            fading.Clear();
            fading = null;
        }
    }

    public void Add(ESound eSound, AudioClip clip, float volume = 1.0f, bool IsLoop = false)
    {
        if (!isValid)
            return;

        GameObject sound = null;
        if (sounds.ContainsKey(eSound))
        {
            sound = sounds[eSound].sound;
        }
        else
        {
            // A new GameObject is named after the enum value. Attach below parents it under the
            // root, resets its local transform and copies the root's layer.
            sound = new GameObject(eSound.ToString());
        }

        if (null != sound)
        {
            AudioSource audio = sound.AddComponent<AudioSource>();
            audio.playOnAwake = false;
            if (null != clip)
            {
                audio.clip = clip;
                audio.loop = IsLoop;
            }

            Attach(sound, goRoot);
        }
        
        // Dictionary.Add throws if the key is already present, so registering a key again needs
        // Remove first.
        sounds.Add(eSound, new SoundInfo(sound, volume));
    }

    public void Remove(ESound eSound)
    {
        if (!isValid)
            return;
        if (!sounds.ContainsKey(eSound))
            return;

        // Only the dictionary entry is dropped; the GameObject and its AudioSource stay in the
        // scene.
        sounds.Remove(eSound);
    }

    public void Attach(GameObject sound, GameObject attach)
    {
        if (null == sound || null == attach)
            return;

        sound.transform.parent = attach.transform;
        sound.transform.localPosition = Vector3.zero;
        sound.transform.localRotation = Quaternion.identity;
        sound.transform.localScale = Vector3.one;
        if (sound.layer != attach.layer)
            sound.layer = attach.layer;
    }

    public void Attach(ESound eSound, GameObject attach)
    {
        if (!isValid)
            return;
        if (!sounds.ContainsKey(eSound))
            return;

        var info = sounds[eSound];
        if (null == info)
            return;

        Attach(info.sound, attach);
    }

    public void Detach(ESound eSound, bool attachRoot = true)
    {
        if (!isValid)
            return;
        if (!sounds.ContainsKey(eSound))
            return;

        var info = sounds[eSound];
        if (null == info)
            return;

        if (attachRoot)
            Attach(info.sound, goRoot);
        else
            info.sound.transform.parent = null;
    }

    public void ApplyClip(ESound eSound, AudioClip clip)
    {
        if (!isValid)
            return;
        if (!sounds.ContainsKey(eSound))
            return;

        var info = sounds[eSound];
        if (null == info)
            return;

        info.audio.clip = clip;
    }

    public void ApplyLoop(ESound eSound, bool loop)
    {
        if (!isValid)
            return;
        if (!sounds.ContainsKey(eSound))
            return;

        var info = sounds[eSound];
        if (null == info)
            return;

        info.audio.loop = loop;
    }

    public bool IsPlaying(ESound eSound)
    {
        if (!isActive)
            return false;
        if (!sounds.ContainsKey(eSound))
            return false;

        var info = sounds[eSound];
        if (null == info)
            return false;

        return info.audio.isPlaying;
    }

    public void Play(ESound eSound, bool forcePlay = true, float fadeTime = 0.0f, float delayTime = 0.0f)
    {
        if (!isActive)
            return;
        if (!sounds.ContainsKey(eSound))
            return;

        var info = sounds[eSound];
        if (null == info)
            return;

        if (!forcePlay)
        {
            if (info.audio.isPlaying)
                return;
        }

        if (null == info.audio.clip)
            return;

        // A fade starts the source at volume 0 and lets SoundFading raise it.
        if (0.0f < fadeTime)
        {
            info.audio.volume = 0.0f;
            if (0.0f < delayTime)
                info.audio.PlayDelayed(delayTime);
            else
                info.audio.Play();
            // The speed is the target divided by fadeTime. With volume 0.5, a per-sound volume of
            // 0.8 and fadeTime 2, the target is 0.4 and the speed is 0.2 per second, so the target
            // is reached in 2 seconds.
            fading.FadeIn(info.audio, volume * info.volume, volume * info.volume / fadeTime);
        }
        else
        {
            info.audio.volume = volume * info.volume;
            if (0.0f < delayTime)
                info.audio.PlayDelayed(delayTime);
            else
                info.audio.Play();
        }
    }

    /// <summary>
    /// The volume parameter hides the manager's volume property, so this overload scales the
    /// per-sound volume by the caller's value instead.
    /// </summary>
    public void Play(ESound eSound, float volume, bool forcePlay = true, float fadeTime = 0.0f, float delayTime = 0.0f)
    {
        if (!isActive)
            return;
        if (!sounds.ContainsKey(eSound))
            return;

        var info = sounds[eSound];
        if (null == info)
            return;

        if (!forcePlay)
        {
            if (info.audio.isPlaying)
                return;
        }

        if (null == info.audio.clip)
            return;

        if (0.0f < fadeTime)
        {
            info.audio.volume = 0.0f;
            if (0.0f < delayTime)
                info.audio.PlayDelayed(delayTime);
            else
                info.audio.Play();
            fading.FadeIn(info.audio, volume * info.volume, volume * info.volume / fadeTime);
        }
        else
        {
            info.audio.volume = volume * info.volume;
            if (0.0f < delayTime)
                info.audio.PlayDelayed(delayTime);
            else
                info.audio.Play();
        }
    }


    public void Stop(ESound eSound, float fadeTime = 0.0f)
    {
        if (!isActive)
            return;
        if (!sounds.ContainsKey(eSound))
            return;

        var info = sounds[eSound];
        if (null == info)
            return;

        // fadeTime is passed as FadeOut's speed argument. A fade-out to 0 ends with SoundFading
        // stopping the source.
        if (0.0f < fadeTime)
            fading.FadeOut(info.audio, 0.0f, fadeTime);
        else
            info.audio.Stop();
    }

    public void StopAll(float fadeTime = 0.0f)
    {
        if (!isActive)
            return;

        foreach (var info in sounds)
        {
            // Each source is stopped at once, and then FadeOut is called for it with fadeTime.
            info.Value.audio.Stop();
            fading.FadeOut(info.Value.audio, 0.0f, fadeTime);
        }
    }

    public void Pause()
    {
        if (!isActive)
            return;

        foreach (var info in sounds)
        {
            if (null != info.Value)
                info.Value.audio.Pause();
        }
    }

    public void UnPause()
    {
        if (!isActive)
            return;

        foreach (var info in sounds)
        {
            if (null != info.Value )
                info.Value.audio.UnPause();
        }
    }

    public void Break()
    {
        if (!isActive)
            return;
        // Pending fades are cleared first, so no fade keeps changing a volume after the stop.
        fading.Clear();

        foreach (var info in sounds)
        {
            if (null != info.Value)
                info.Value.audio.Stop();
        }
    }

    public void SetVolume(float value)
    {
        if (volume == value)
            return;

        // The value is stored before the validity check, so it is kept even when there are no
        // sounds yet.
        volume = value;

        if (!isValid)
            return;

        foreach (var info in sounds)
        {
            // Every source is updated, so paused ones resume at the new volume; stopped ones also
            // get it again in their next Play.
            if (null != info.Value)
                info.Value.audio.volume = info.Value.volume * volume;
        }
    }

    public void SetActive(bool value)
    {
        // Break runs on every call, even when activating, so all sounds stop and pending fades are
        // dropped.
        Break();
        active = value;
    }
}
