/*
 * A MonoBehaviour that moves AudioSource volumes toward target values at a constant rate per
 * second, one step per frame. Fading, FadeIn and FadeOut check the request with IsValid and call
 * Remove, so each of them leaves at most one entry per source. They then queue a FadeInfo with a
 * signed slope. Unity's Update advances every entry by Time.deltaTime. Finished entries are
 * collected in clearInfos and removed only after the loop, because fadeInfos cannot change during
 * its foreach. Clear drops all pending fades and leaves the current volumes as they are.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundFading : MonoBehaviour
{
    /// <summary>
    /// Holds one source, its target volume (value) and a slope in volume units per second. The sign
    /// of the slope gives the direction of the fade.
    /// </summary>
    protected class FadeInfo
    {
        public FadeInfo(AudioSource aud, float val, float slp)
        {
            audio = aud;
            value = val;
            slope = slp;
        }
        public AudioSource audio { get; set; }
        public float value { get; set; }
        public float slope { get; set; }

        public bool Update(float deltaTime)
        {
            bool finished = false;
            // Linear step: with volume 1.0, slope -0.3 and deltaTime 0.5, the new volume is 0.85.
            float volume = audio.volume + slope * deltaTime;

            // A step past the target is clamped to the target and reports finished. A slope of
            // zero matches neither branch and never finishes, but IsValid rejects non-positive
            // speeds before one is queued.
            if (0.0f > slope)
            {
                if (volume < value)
                {
                    // The source is stopped only when the step went below zero. Fading out to 0
                    // from 0.1 with a step of -0.15 gives -0.05, so the source stops at volume 0.
                    // A fade to 0.2 that lands at 0.1 is clamped but keeps playing.
                    if (0.0f > volume)
                        audio.Stop();

                    finished = true;
                    volume = value;
                }
            }
            else if (0.0f < slope)
            {
                if (value < volume)
                {
                    finished = true;
                    volume = value;
                }
            }

            audio.volume = volume;

            return finished;
        }
    }

    protected List<FadeInfo> fadeInfos = new List<FadeInfo>();
    protected List<FadeInfo> clearInfos = new List<FadeInfo>();

    /// <summary>
    /// Returns false for a null source, a source that is not playing, or a volume already at the
    /// target. A non-positive speed applies the target at once and also returns false, so no fade
    /// is queued.
    /// </summary>
    public bool IsValid(AudioSource audio, float volume, float speed)
    {
        if (null == audio)
            return false;
        if (!audio.isPlaying)
            return false;
        if (volume == audio.volume)
            return false;

        if (0.0f >= speed)
        {
            audio.volume = volume;
            return false;
        }

        return true;
    }

    public bool IsExists(AudioSource audio)
    {
        foreach (var info in fadeInfos)
            if (info.audio == audio)
                return true;
        return false;
    }

    /// <summary>
    /// 특정볼륨 도달시까지 Fade in/out
    /// </summary>
    public bool Fading(AudioSource audio, float volume, float speed = 0.3f)
    {
        if (!IsValid(audio, volume, speed))
            return false;

        Remove(audio);
        // The direction comes from comparing the target with the current volume.
        fadeInfos.Add(new FadeInfo(audio, volume, (volume < audio.volume) ? -speed : speed));
        return true;
    }

    /// <summary>
    /// 특정볼륨까지 Fade in
    /// </summary>
    public bool FadeIn(AudioSource audio, float volume = 1.0f, float speed = 0.3f)
    {
        if (!IsValid(audio, volume, speed))
            return false;

        // A target below the current volume is refused here; an equal target was already refused
        // by IsValid.
        if (volume < audio.volume)
            return false;

        Remove(audio);
        fadeInfos.Add(new FadeInfo(audio, volume, speed));
        return true;
    }

    /// <summary>
    /// 특정볼륨까지 Fade out
    /// </summary>
    public bool FadeOut(AudioSource audio, float volume = 0.0f, float speed = 0.3f)
    {
        if (!IsValid(audio, volume, speed))
            return false;

        // A target above the current volume is refused, which is the mirror of FadeIn's check.
        if (audio.volume < volume)
            return false;

        Remove(audio);
        fadeInfos.Add(new FadeInfo(audio, volume, -speed));
        return true;
    }

    public bool Remove(AudioSource audio)
    {
        if (0 == fadeInfos.Count)
            return false;

        foreach (var info in fadeInfos)
        {
            if (info.audio == audio)
            {
                // Returning right after the removal means the enumeration never continues over the
                // changed list.
                fadeInfos.Remove(info);
                return true;
            }
        }
        return false;
    }

    public void Clear()
    {
        fadeInfos.Clear();
        clearInfos.Clear();
    }

    void Update()
    {
        if (0 == fadeInfos.Count)
            return;

        foreach (var info in fadeInfos)
        {
            if (info.Update(Time.deltaTime))
                clearInfos.Add(info);
        }

        if (0 < clearInfos.Count)
        {
            foreach (var info in clearInfos)
                fadeInfos.Remove(info);

            clearInfos.Clear();
        }
    }
}
