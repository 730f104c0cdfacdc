// Stand-in for NGUI's EventDelegate: a callback (a delegate, or a target's method by name with parameters) kept in lists that widgets fire.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;
		object mValue;
		public Type expectedType = typeof(void);

		public Parameter() { }

		public object value
		{
			get
			{
				if (mValue != null) return mValue;
				if (obj != null && !string.IsNullOrEmpty(this.field))
				{
					Type t = obj.GetType();
					FieldInfo fi = t.GetField(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (fi != null) return fi.GetValue(obj);
					PropertyInfo pi = t.GetProperty(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (pi != null) return pi.GetValue(obj, null);
				}
				return obj;
			}
			set { mValue = value; }
		}
	}

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] Parameter[] mParameters;
	public bool oneShot = false;

	Callback mCachedCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public Parameter[] parameters
	{
		get
		{
			if (mParameters == null) mParameters = BuildParameters();
			return mParameters;
		}
	}
	public bool isValid => mCachedCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName));
	public bool isEnabled => mCachedCallback != null || (mTarget != null && mTarget.enabled);

	MethodInfo FindMethod()
	{
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return null;
		for (Type t = mTarget.GetType(); t != null; t = t.BaseType)
		{
			foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (mi.Name == mMethodName) return mi;
		}
		return null;
	}

	Parameter[] BuildParameters()
	{
		MethodInfo mi = FindMethod();
		if (mi == null) return new Parameter[0];
		ParameterInfo[] infos = mi.GetParameters();
		var ps = new Parameter[infos.Length];
		for (int i = 0; i < infos.Length; i++) ps[i] = new Parameter { expectedType = infos[i].ParameterType };
		return ps;
	}

	void Set(Callback call)
	{
		Clear();
		if (call == null) return;
		mCachedCallback = call;
		mTarget = call.Target as MonoBehaviour;
		mMethodName = call.Method.Name;
	}

	public void Set(MonoBehaviour target, string methodName)
	{
		Clear();
		mTarget = target;
		mMethodName = methodName;
	}

	public void Clear()
	{
		mTarget = null;
		mMethodName = null;
		mCachedCallback = null;
		mParameters = null;
	}

	public bool Execute()
	{
		if (mCachedCallback != null)
		{
			mCachedCallback();
			return true;
		}
		MethodInfo mi = FindMethod();
		if (mi == null) return false;
		ParameterInfo[] infos = mi.GetParameters();
		object[] args = new object[infos.Length];
		Parameter[] ps = parameters;
		for (int i = 0; i < infos.Length; i++)
		{
			object v = i < ps.Length ? ps[i].value : null;
			if (v == null && infos[i].ParameterType.IsValueType) v = Activator.CreateInstance(infos[i].ParameterType);
			args[i] = v;
		}
		mi.Invoke(mi.IsStatic ? null : mTarget, args);
		return true;
	}

	bool Matches(Callback call) => call != null && mCachedCallback != null && mCachedCallback.Equals(call);

	public override bool Equals(object obj)
	{
		if (obj == null) return !isValid;
		if (obj is Callback cb) return Matches(cb) || (mTarget == cb.Target as MonoBehaviour && mMethodName == cb.Method.Name && mCachedCallback == null);
		if (obj is EventDelegate del)
		{
			if (mCachedCallback != null && del.mCachedCallback != null) return mCachedCallback.Equals(del.mCachedCallback);
			return mTarget == del.mTarget && mMethodName == del.mMethodName;
		}
		return false;
	}
	/// <summary>
	/// This stub hashes the method name, while NGUI's EventDelegate returns one fixed hash for
	/// every instance.
	/// </summary>
	public override int GetHashCode() => mMethodName == null ? 0 : mMethodName.GetHashCode();
	public override string ToString() => mTarget != null ? mTarget.GetType().Name + "/" + mMethodName : (mMethodName ?? "[delegate]");

	// Fires every valid delegate of the list; one-shot ones are removed after they run.
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				// An exception from a delegate leaves this loop and skips the rest of the list.
				// NGUI in player builds catches and logs it, then goes on.
				del.Execute();
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot) { list.RemoveAt(i); continue; }
			}
			++i;
		}
	}

	public static bool IsValid(List<EventDelegate> list)
	{
		if (list == null) return false;
		foreach (EventDelegate del in list) if (del != null && del.isValid) return true;
		return false;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		var del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) => Add(list, callback, false);
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list) if (d != null && d.Matches(callback)) return d;
		var del = new EventDelegate(callback) { oneShot = oneShot };
		list.Add(del);
		return del;
	}
	public static void Add(List<EventDelegate> list, EventDelegate ev) => Add(list, ev, ev != null && ev.oneShot);
	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null || ev == null) return;
		foreach (EventDelegate d in list) if (d != null && d.Equals(ev)) return;
		if (ev.mCachedCallback != null)
		{
			list.Add(new EventDelegate(ev.mCachedCallback) { oneShot = oneShot });
			return;
		}
		var copy = new EventDelegate(ev.mTarget, ev.mMethodName) { oneShot = oneShot };
		if (ev.mParameters != null) copy.mParameters = (Parameter[])ev.mParameters.Clone();
		list.Add(copy);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; i++)
			if (list[i] != null && list[i].Matches(callback)) { list.RemoveAt(i); return true; }
		return false;
	}
}
