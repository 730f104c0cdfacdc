// Stand-in for the Unity engine: MonoBehaviour's coroutines and delayed calls.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine.Runtime;

namespace UnityEngine
{
	public partial class MonoBehaviour
	{
		internal bool m_Awoken, m_Started, m_OnEnabled;

		public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo mi = Messages.FindNamed(GetType(), methodName, value != null);
			if (mi == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name); return null; }
			object r = Lifecycle.Call(this, mi, mi.GetParameters().Length == 1 ? new[] { value } : new object[0]);
			return r is IEnumerator e ? Coroutines.Start(this, e, methodName) : null;
		}
		public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, c => c.m_Routine == routine);
		public void StopCoroutine(Coroutine routine) => Coroutines.Stop(this, c => c == routine);
		public void StopCoroutine(string methodName) => Coroutines.Stop(this, c => c.m_MethodName == methodName);
		public void StopAllCoroutines() => Coroutines.StopAll(this);

		public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time, -1f);
		public void CancelInvoke() => Invokes.Cancel(this, null);
		public void CancelInvoke(string methodName) => Invokes.Cancel(this, methodName);

		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal readonly System.Collections.Generic.Stack<IEnumerator> m_Stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal bool m_Done;
		internal object m_Wait;          // what the coroutine waits on
		internal int m_ResumeFrame;
		internal float m_ResumeTime;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}

	/// <summary>
	/// Unlike Unity's class, no constructor here takes the time. waitTime must be set, and at its
	/// default of 0 the first check finds the wait already over.
	/// </summary>
	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float m_Until = -1f;
		public float waitTime { get; set; }
		public override bool keepWaiting
		{
			get
			{
				if (m_Until < 0f) m_Until = Time.realtimeSinceStartup + waitTime;
				bool wait = Time.realtimeSinceStartup < m_Until;
				if (!wait) m_Until = -1f;
				return wait;
			}
		}
		public override void Reset() { m_Until = -1f; }
	}

	/// <summary>
	/// No constructor sets m_Predicate, unlike Unity's WaitUntil(Func&lt;bool&gt;), so keepWaiting
	/// on any instance throws a NullReferenceException.
	/// </summary>
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public override bool keepWaiting => !m_Predicate();
	}

	/// <summary>
	/// As with WaitUntil, no constructor sets the predicate, so keepWaiting always throws.
	/// </summary>
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public override bool keepWaiting => m_Predicate();
	}

	public class AsyncOperation : YieldInstruction
	{
		internal Func<bool> m_IsDone;
		internal Func<float> m_Progress;
		internal bool m_Done;
		internal Action m_OnActivate;
		public bool isDone => m_Done || (m_IsDone != null && m_IsDone() && (allowSceneActivation || m_OnActivate == null));
		public bool allowSceneActivation { get; set; } = true;
		public AsyncOperation() { m_Done = true; }
		internal AsyncOperation(Func<bool> isDone) { m_IsDone = isDone; }
	}
}
