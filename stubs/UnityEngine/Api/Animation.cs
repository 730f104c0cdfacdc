// Stand-in for the Unity engine: the legacy Animation component and AnimationClip; they record what plays and pose nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8 }
	public enum AnimationCullingType { AlwaysAnimate = 0 }
	public enum PlayMode { StopSameLayer = 0 }

	public partial class AnimationClip : Object
	{
		public AnimationClip() { name = ""; }
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public void SampleAnimation(GameObject go, float time) { }
	}

	public partial class AnimationState
	{
		internal AnimationState(AnimationClip clip, string name) { this.clip = clip; this.name = name; }
		public AnimationClip clip { get; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length => clip != null ? clip.length : 0f;
	}

	public partial class Animation : Behaviour, IEnumerable
	{
		// The clips' states; a copy made by Instantiate takes its own on first use.
		readonly object m_Token = new object();
		List<AnimationState> m_OwnStates = new List<AnimationState>();
		object m_StatesOwner;
		List<AnimationState> m_States
		{
			get
			{
				if (m_StatesOwner == null) m_StatesOwner = m_Token;
				else if (!ReferenceEquals(m_StatesOwner, m_Token))
				{
					var copy = new List<AnimationState>();
					foreach (AnimationState s in m_OwnStates)
						copy.Add(new AnimationState(s.clip, s.name) { enabled = s.enabled, time = s.time, speed = s.speed, weight = s.weight, wrapMode = s.wrapMode });
					m_OwnStates = copy;
					m_StatesOwner = m_Token;
				}
				return m_OwnStates;
			}
		}
		public Animation() { Ticker.Add(this); }

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public AnimationCullingType cullingType { get; set; }

		AnimationState Find(string name) { foreach (AnimationState s in m_States) if (s.name == name) return s; return null; }
		public AnimationState this[string name] => Find(name);
		public AnimationClip GetClip(string name) => Find(name)?.clip;
		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			m_States.Add(new AnimationState(clip, newName) { wrapMode = clip != null ? clip.wrapMode : WrapMode.Default });
		}
		public void RemoveClip(string clipName) => m_States.RemoveAll(s => s.name == clipName);

		// What plays: the named state, or the default clip. It stays playing until stopped.
		public bool isPlaying { get { foreach (AnimationState s in m_States) if (s.enabled) return true; return false; } }
		public bool IsPlaying(string name) => Find(name)?.enabled ?? false;
		// A placeholder's animation (its prefab's clip is not shipped) plays a blank clip, over its length.
		public bool Play()
		{
			if (clip == null && gameObject != null && gameObject.m_Placeholder) clip = new AnimationClip();
			return clip != null ? Play(clip.name) : false;
		}
		public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState st = Find(animation);
			if (st == null && clip != null && clip.name == animation) { AddClip(clip, animation); st = Find(animation); }
			if (st == null) return false;
			foreach (AnimationState s in m_States) if (s != st) { s.enabled = false; s.weight = 0f; }
			st.enabled = true;
			st.weight = 1f;
			st.time = st.speed < 0f ? st.length : 0f;
			return true;
		}
		public void Stop() { foreach (AnimationState s in m_States) { s.enabled = false; s.time = 0f; } }
		public void Rewind() { foreach (AnimationState s in m_States) s.time = 0f; }
		public void Rewind(string name) { AnimationState s = Find(name); if (s != null) s.time = 0f; }
		public void Sample() { }

		// One frame of game time: a state that does not wrap stops at its clip's end.
		internal void Tick(float deltaTime)
		{
			if (!isActiveAndEnabled) return;
			foreach (AnimationState s in m_States)
			{
				if (!s.enabled) continue;
				s.time += deltaTime * s.speed;
				WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode != WrapMode.Default ? wrapMode : (s.clip != null ? s.clip.wrapMode : WrapMode.Default);
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) continue;
				if (s.speed >= 0f ? s.time >= s.length : s.time <= 0f) { s.enabled = false; s.time = 0f; }
			}
		}
		public IEnumerator GetEnumerator() => m_States.ToArray().GetEnumerator();
	}
}
