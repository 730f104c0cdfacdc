// Stand-in for the Unity engine: the coroutine scheduler and Invoke timers of the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Runtime
{
	internal static class Coroutines
	{
		static readonly List<Coroutine> s_All = new List<Coroutine>();
		static readonly List<(AsyncOperation op, Action<AsyncOperation> cb)> s_Completions = new List<(AsyncOperation, Action<AsyncOperation>)>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			// A null routine gives null here; Unity's StartCoroutine throws a
			// NullReferenceException instead.
			if (routine == null) return null;
			if (owner.m_Destroyed || (owner.m_GameObject != null && !owner.m_GameObject.m_IsAsset && !owner.m_GameObject.activeInHierarchy))
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			co.m_Stack.Push(routine);
			s_All.Add(co);
			Advance(co);   // runs up to its first yield at once, as Unity does
			return co;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine co in s_All.ToArray())
				if (co.m_Owner == (object)owner && !co.m_Done && match(co)) Finish(co);
		}
		internal static void StopAll(MonoBehaviour owner) => Stop(owner, c => true);

		static void Finish(Coroutine co)
		{
			co.m_Done = true;
			co.m_Stack.Clear();
			s_All.Remove(co);
		}

		// Steps the coroutine until it yields something to wait on, or ends.
		static void Advance(Coroutine co)
		{
			while (!co.m_Done)
			{
				if (co.m_Stack.Count == 0) { Finish(co); return; }
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { PlayerLoop.Report(e); Finish(co); return; }
				if (co.m_Done) return;   // stopped from inside
				if (!more) { co.m_Stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.m_Stack.Push(nested); continue; }
				co.m_Wait = y;
				co.m_ResumeFrame = Time.frameCount + 1;
				if (y is WaitForSeconds ws) co.m_ResumeTime = Time.time + ws.m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.m_Wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || Time.frameCount < co.m_ResumeFrame) return false;
			switch (w)
			{
				case WaitForSeconds _: return Time.time >= co.m_ResumeTime;
				case Coroutine child: return child.m_Done;
				case AsyncOperation op: return op.isDone;
				// Any other yield, WaitForFixedUpdate included, resumes on a later frame's Update
				// pass here; Unity resumes WaitForFixedUpdate after a physics step.
				default: return true;
			}
		}

		// Resumes every coroutine whose wait is over (after Update, or at the end of the frame).
		internal static void Run(bool endOfFrame)
		{
			if (s_All.Count == 0 && s_Completions.Count == 0) return;
			foreach (Coroutine co in s_All.ToArray())
			{
				if (co.m_Done || !Ready(co, endOfFrame)) continue;
				if (co.m_Owner.m_Destroyed) { Finish(co); continue; }
				co.m_Wait = null;
				Advance(co);
			}
			if (!endOfFrame && s_Completions.Count > 0)
			{
				foreach (var c in s_Completions.ToArray())
				{
					if (!c.op.isDone) continue;
					s_Completions.Remove(c);
					try { c.cb(c.op); } catch (Exception e) { PlayerLoop.Report(e); }
				}
			}
		}

		internal static void Clear() { s_All.Clear(); s_Completions.Clear(); }
	}

	internal static class Invokes
	{
		sealed class Entry { public MonoBehaviour owner; public string name; public float time, rate; }
		static readonly List<Entry> s_All = new List<Entry>();

		internal static void Add(MonoBehaviour owner, string name, float delay, float rate)
		{
			if (Messages.FindNamed(owner.GetType(), name, false) == null)
			{
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			s_All.Add(new Entry { owner = owner, name = name, time = Time.time + delay, rate = rate });
		}

		internal static void Cancel(MonoBehaviour owner, string name) => s_All.RemoveAll(e => e.owner == (object)owner && (name == null || e.name == name));

		internal static void Run()
		{
			if (s_All.Count == 0) return;
			foreach (Entry e in s_All.ToArray())
			{
				if (e.time > Time.time || !s_All.Contains(e)) continue;
				if (e.owner.m_Destroyed) { s_All.Remove(e); continue; }
				if (e.rate > 0f) e.time += e.rate; else s_All.Remove(e);
				MethodInfo mi = Messages.FindNamed(e.owner.GetType(), e.name, false);
				if (mi != null && mi.GetParameters().Length == 0) Lifecycle.Call(e.owner, mi);
			}
		}

		internal static void Clear() => s_All.Clear();
	}
}
