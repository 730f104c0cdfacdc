/*
 * Owns the match's three in-game sound managers, for effects, cheers and commentary, and routes
 * play, stop, pause and volume requests to them. Background music goes through a single static
 * ISoundBGM registered by other code. Initialize must be called first: it creates each manager and
 * sets its volume as a group table value times the user's setting times 0.01. UnPause and the two
 * Set...Volume methods recompute the same product, so setting changes take effect. Play requests
 * return early when the matching user volume is 0. The cheer and commentary managers keep an extra
 * slot at their Max enum value, filled with a clip loaded by file path and cached per path.
 */
using System.Collections.Generic;
using UnityEngine;


namespace Match
{
    public class GameSound
    {
        protected delegate void dgOnSound();

        protected SoundPlayer sndPlayer { get; set; }
        protected SoundCheer sndCheer { get; set; }
        protected SoundCommentary sndCommentary { get; set; }
        protected bool isValid { get { return (null != sndPlayer) ? true : false; } }

        /// <summary>
        /// Both properties query the Max slot, the one that plays clips loaded by path.
        /// </summary>
        public bool isPlayingCheer { get { return sndCheer.IsPlaying(CheerSoundType.Max); } }
        public bool isPlayingCommentary { get { return sndCommentary.IsPlaying(CommentarySoundType.Max); } }

        public void Initialize()
        {
            sndPlayer = new SoundPlayer();
            sndPlayer.Initialize(null);
            // For a table value of 1 and a setting of 80 this gives 0.8.
            sndPlayer.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Effect) * GameSetting.fVolume_EFFECT * 0.01f);

            sndCheer = new SoundCheer();
            sndCheer.Initialize(null);
            sndCheer.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Cheer) * GameSetting.fVolume_CHEERSONG * 0.01f);

            sndCommentary = new SoundCommentary();
            sndCommentary.Initialize(null);
            sndCommentary.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Commentary) * GameSetting.fVolume_COMMENTARY * 0.01f);
        }

        public void Destroy()
        {
            // After this isValid is false, so PlaySound and StopSound return without doing
            // anything.
            sndPlayer = null;
            sndCheer = null;
            sndCommentary = null;
        }

        public void Update()
        {
        }

        public void Pause()
        {
            sndPlayer.Pause();
            sndCheer.Pause();
            sndCommentary.Pause();
        }

        /// <summary>
        /// Volumes are reapplied after resuming so any settings changed while paused are picked up.
        /// </summary>
        public void UnPause()
        {
            sndPlayer.UnPause();
            sndCheer.UnPause();
            sndCommentary.UnPause();

            sndPlayer.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Effect) * GameSetting.fVolume_EFFECT * 0.01f);
            sndCheer.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Cheer) * GameSetting.fVolume_CHEERSONG * 0.01f);
            sndCommentary.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Commentary) * GameSetting.fVolume_COMMENTARY * 0.01f);
        }

        public void PlaySound(EffectSoundType sndType)
        {
            if (!isValid)
            {
                return;
            }

            // A user volume of exactly 0 skips playback entirely instead of playing silently.
            if (GameSetting.fVolume_EFFECT == 0f)
            {
                return;
            }

            sndPlayer.Play(sndType);
        }

        public void StopSound(EffectSoundType sndType)
        {
            if (!isValid)
            {
                return;
            }

            sndPlayer.Stop(sndType);
        }
        /// <summary>
        /// Preloads every cheer clip the sound table defines and adds one extra Max slot whose clip
        /// is swapped in per request by PlayCheer(string).
        /// </summary>
        public class SoundCheer : TSoundManager<CheerSoundType>
        {
            /// <summary>
            /// Cache of loaded clips keyed by file path; Destroy unloads their audio data and
            /// empties it.
            /// </summary>
            Dictionary<string, AudioClip> dicClip;

            public SoundCheer() { }

            public bool Initialize(GameObject root)
            {
                dicClip = new Dictionary<string, AudioClip>();

                // When the base initialization fails no sounds are registered, but true is still
                // returned.
                if (base.Initialize(root))
                {
                    for (CheerSoundType n = 0; n < CheerSoundType.Max; n++)
                    {
                        AddSound(n);
                    }

                    // Registered with a null clip; PlayCheer(string) applies a loaded clip to this
                    // slot before playing it.
                    Add(CheerSoundType.Max, null);
                }
                return true;
            }

            public void Destroy()
            {
                base.Destroy();
                foreach (var val in dicClip)
                {
                    val.Value.UnloadAudioData();
                }
                dicClip.Clear();
            }

            void AddSound(CheerSoundType type)
            {
                SoundData data = AppSound.GetSound(SoundGroupType.Cheer, (int)type);
                // Types with no table entry, or whose clip fails to load from Resources under
                // Sound/, are skipped and never added.
                if (null == data)
                {
                    return;
                }
                var audioClip = Resources.Load<AudioClip>("Sound/" + data.filepath);
                if (null != audioClip)
                {
                    // Clips are shared by path, so two types using the same file leave one entry
                    // in the cache.
                    if (!dicClip.ContainsKey(data.filepath))
                        dicClip.Add(data.filepath, audioClip);
                    
                    // adjustVolume is divided by 100, so a table value of 50 registers the clip at
                    // 0.5.
                    Add(type, audioClip, data.adjustVolume / 100f, data.loop);
                }
            }

            public void PlayCheer(string filepath)
            {
                AudioClip audioClip = null;
                // A clip that failed to load is not cached, so the next call with the same path
                // tries Resources.Load again.
                if (!dicClip.ContainsKey(filepath))
                {
                    audioClip = Resources.Load<AudioClip>("Sound/" + filepath);
                    if (null != audioClip)
                    {
                        dicClip.Add(filepath, audioClip);
                    }
                }
                else
                {
                    dicClip.TryGetValue(filepath, out audioClip);
                }

                if (null != audioClip)
                {
                    ApplyClip(CheerSoundType.Max, audioClip);
                    Play(CheerSoundType.Max);
                }
            }

            public void StopCheer(float fadeTime)
            {
                // Stops every preloaded type and then the Max slot, all with the same fade time.
                for (CheerSoundType n = 0; n < CheerSoundType.Max; n++)
                {
                    Stop(n, fadeTime);
                }
                Stop(CheerSoundType.Max, fadeTime);
            }
        }

        /// <summary>
        /// Holds only the Max slot; each commentary clip is loaded on demand from Sound/commentary/
        /// and cached by path.
        /// </summary>
        public class SoundCommentary : TSoundManager<CommentarySoundType>
        {
            Dictionary<string, AudioClip> dicClip;

            public SoundCommentary() { }

            public bool Initialize(GameObject root)
            {
                dicClip = new Dictionary<string, AudioClip>();

                if (base.Initialize(root))
                {
                    Add(CommentarySoundType.Max, null);
                }
                return true;
            }

            public void Destroy()
            {
                base.Destroy();
                foreach (var val in dicClip)
                {
                    val.Value.UnloadAudioData();
                }
                dicClip.Clear();
            }

            public void PlayCommentary(string filepath)
            {
                AudioClip audioClip = null;
                if (!dicClip.ContainsKey(filepath))
                {
                    audioClip = Resources.Load<AudioClip>("Sound/commentary/" + filepath);
                    if (null != audioClip)
                    {
                        dicClip.Add(filepath, audioClip);
                    }
                }
                else
                {
                    dicClip.TryGetValue(filepath, out audioClip);
                }

                if (null != audioClip)
                {
                    ApplyClip(CommentarySoundType.Max, audioClip);
                    Play(CommentarySoundType.Max);
                }
            }

            public void StopCommentary()
            {
                Stop(CommentarySoundType.Max);
            }
        }

        /// <summary>
        /// Effect sounds are all preloaded at Initialize from the Effect group of the sound table;
        /// no clip cache is kept here.
        /// </summary>
        public class SoundPlayer : TSoundManager<EffectSoundType>
        {
            public SoundPlayer() { }

            public bool Initialize(GameObject root)
            {
                if (base.Initialize(root))
                {
                    for (EffectSoundType n = 0; n < EffectSoundType.Max; n++)
                    {
                        AddSound(n);
                    }
                }
                return true;
            }

            public void Destroy()
            {
                base.Destroy();
            }

            void AddSound(EffectSoundType type)
            {
                SoundData data = AppSound.GetSound(SoundGroupType.Effect, (int)type);
                if (null == data)
                {
                    return;
                }
                var audioClip = Resources.Load<AudioClip>("Sound/" + data.filepath);
                if (null != audioClip)
                {
                    Add(type, audioClip, data.adjustVolume / 100f, data.loop);
                }
            }
        }

        //<----------------------------------------------------------------
        // static member..
        static ISoundBGM objBGMSound { get; set; }

        /// <summary>
        /// One BGM handler is shared by every GameSound; registering replaces any earlier one.
        /// </summary>
        public static void RegisterBGMSound(ISoundBGM sBGM)
        {
            objBGMSound = sBGM;
        }

        public static void RemoveBGMSound()
        {
            objBGMSound = null;
        }


        /// <summary>
        /// Each static BGM call does nothing while no handler is registered.
        /// </summary>
        public static void PlayBGMSound(BGMSoundType eType, bool forcePlay = true, float fadeTime = 0f, float delayTime = 0f)
        {
            if (null != objBGMSound)
            {
                objBGMSound.PlayBGMSound(eType, forcePlay, fadeTime, delayTime);
            }
        }

        public static void StopBGMSound(BGMSoundType eType, float fadeTime = 0f)
        {
            if (null != objBGMSound)
            {
                objBGMSound.StopBGMSound(eType, fadeTime);
            }
        }
        public static void StopBGMSound()
        {
            if (null != objBGMSound)
            {
                objBGMSound.StopBGMSound();
            }
        }
        //---------------------------------------------------------------->
        public void PlayCheer(CheerSoundType sndType)
        {
            if (sndCheer == null)
            {
                return;
            }

            if (GameSetting.fVolume_CHEERSONG == 0f)
            {
                return;
            }

            // Break is called on the cheer manager before each new cheer is started, in both the
            // enum and the path overloads.
            sndCheer.Break();
            sndCheer.Play(sndType);
        }

        public void PlayCheer(string cheer)
        {
            if(sndCheer == null)
            {
                return;
            }

            if(GameSetting.fVolume_CHEERSONG == 0f)
            {
                return;
            }

            sndCheer.Break();
            // Goes through the path-based slot, loading Sound/ plus the given path on first use.
            sndCheer.PlayCheer(cheer);
        }

        public void StopCheer(float fadeTime = 1f)
        {
            if (sndCheer == null)
            {
                return;
            }

            sndCheer.StopCheer(fadeTime);
        }

        public void PlayCommentary(string fileName)
        {
            // Only the user volume is checked here; a 0 setting skips the request.
            if (GameSetting.fVolume_COMMENTARY == 0)
            {
                return;
            }

            sndCommentary.PlayCommentary(fileName);
        }

        /// <summary>
        /// Call after the cheer setting changes; does nothing before Initialize.
        /// </summary>
        public void SetCheerVolume()
        {
            if (sndCheer != null)
            {
                sndCheer.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Cheer) * GameSetting.fVolume_CHEERSONG * 0.01f);
            }
        }

        public void SetCommentaryVolume()
        {
            if(sndCommentary != null)
            {
                sndCommentary.SetVolume(SoundGroupTBL.GetData(SoundGroupType.Commentary) * GameSetting.fVolume_COMMENTARY * 0.01f);
            }
        }
    }
}
