// Stand-in for the Unity engine: advances the animators, legacy animations and audio sources at the end of each frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Ticker
	{
		static readonly List<WeakReference<Component>> s_All = new List<WeakReference<Component>>();

		// The player loop's frame: game time advanced by Time.deltaTime.
		static Ticker() { PlayerLoop.frameEnded += () => Tick(Time.deltaTime); }

		internal static void Add(Component c) { lock (s_All) s_All.Add(new WeakReference<Component>(c)); }

		// One frame of game time for every live Animator, Animation and AudioSource.
		internal static void Tick(float deltaTime)
		{
			var live = new List<Component>();
			lock (s_All)
			{
				s_All.RemoveAll(w => !w.TryGetTarget(out Component c) || c.m_Destroyed);
				foreach (var w in s_All) if (w.TryGetTarget(out Component c) && c.gameObject != null) live.Add(c);
			}
			foreach (Component c in live)
			{
				if (c.m_Destroyed) continue;
				switch (c)
				{
					case Animator a: a.Update(deltaTime); break;
					case Animation an: an.Tick(deltaTime); break;
					case AudioSource s: s.Tick(deltaTime); break;
				}
			}
		}
	}
}
