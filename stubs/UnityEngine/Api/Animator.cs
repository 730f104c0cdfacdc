// Stand-in for the Unity engine: Animator (parameters, the state last played and the time in it) and its state-machine types. No pose is computed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial struct AnimatorStateInfo
	{
		internal int m_FullPath, m_Name;
		internal float m_Time, m_Length, m_Speed;
		internal bool m_Loop;
		public int fullPathHash => m_FullPath;
		public float normalizedTime => m_Length > 0f ? m_Time / m_Length : 0f;
		public float length => m_Length;
		public bool IsName(string name) { int h = Animator.StringToHash(name); return h == m_FullPath || h == m_Name; }
	}

	public partial struct AnimatorClipInfo
	{
		internal AnimationClip m_Clip;
		internal float m_Weight;
		public AnimationClip clip => m_Clip;
	}

	// Receives the state callbacks of an Animator: those of the states under the state machine it sits on
	// (with a controller that has no graph, every state; each one picks the states it knows by their hashes).
	public abstract partial class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
		public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
	}

	public partial class RuntimeAnimatorController : Object
	{
		internal readonly List<AnimationClip> m_Clips = new List<AnimationClip>();
		// The behaviour types that the controller's states carry; each Animator gets its own instances.
		internal readonly List<Type> m_BehaviourTypes = new List<Type>();
		public virtual AnimationClip[] animationClips => m_Clips.ToArray();
		internal virtual IEnumerable<Type> behaviourTypes => m_BehaviourTypes;
	}

	public partial class AnimatorOverrideController : RuntimeAnimatorController
	{
		readonly Dictionary<string, AnimationClip> m_Overrides = new Dictionary<string, AnimationClip>();
		public AnimatorOverrideController() { name = ""; }
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		// By the name of the controller's original clip.
		public AnimationClip this[string name]
		{
			get
			{
				if (m_Overrides.TryGetValue(name, out AnimationClip c)) return c;
				foreach (AnimationClip o in Originals()) if (o != null && o.name == name) return o;
				return null;
			}
			set => m_Overrides[name] = value;
		}
		AnimationClip[] Originals() => runtimeAnimatorController != null ? runtimeAnimatorController.animationClips : new AnimationClip[0];
		public override AnimationClip[] animationClips
		{
			get
			{
				AnimationClip[] orig = Originals();
				var list = new List<AnimationClip>();
				foreach (AnimationClip o in orig) list.Add(o != null && m_Overrides.TryGetValue(o.name, out AnimationClip c) && c != null ? c : o);
				return list.ToArray();
			}
		}
		internal override IEnumerable<Type> behaviourTypes => runtimeAnimatorController != null ? runtimeAnimatorController.behaviourTypes : m_BehaviourTypes;
	}

	public partial class Animator : Behaviour
	{
		readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
		readonly Dictionary<int, int> m_Ints = new Dictionary<int, int>();
		readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
		readonly HashSet<int> m_Triggers = new HashSet<int>();
		// The behaviour instances of this Animator and the controller they were made for (not copied by Instantiate).
		sealed class BehaviourSet
		{
			public RuntimeAnimatorController controller;
			public readonly List<StateMachineBehaviour> list = new List<StateMachineBehaviour>();
			public readonly HashSet<Type> inferred = new HashSet<Type>();
			public AnimatorStateInfo entered;      // the state the behaviours last heard OnStateEnter for
			public string enteredPath;
			public bool changed;                   // a state was played since: the next update tells the behaviours
		}
		readonly BehaviourSet m_Set = new BehaviourSet();
		RuntimeAnimatorController m_Controller;
		string m_State;                 // full path of the state last played
		int m_StateHash;
		float m_StateTime;              // seconds in the current state (scaled by speed)

		public Animator() { Ticker.Add(this); }

		public float speed { get; set; } = 1f;

		// No root motion is computed: the root stays where the object is.
		public Vector3 rootPosition { get => transform.position; set => transform.position = value; }
		public Quaternion rootRotation { get => transform.rotation; set => transform.rotation = value; }

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get => m_Controller;
			set => m_Controller = value;
		}
		// Made when first needed for a controller; a controller wrapping the same state machines (an override) keeps them.
		List<StateMachineBehaviour> m_Behaviours
		{
			get
			{
				if (!ReferenceEquals(m_Set.controller, m_Controller))
				{
					if (!SameTypes(m_Set.controller, m_Controller))
					{
						m_Set.list.Clear();
						m_Set.inferred.Clear();
						if (m_Controller != null)
							foreach (Type t in m_Controller.behaviourTypes)
								m_Set.list.Add((StateMachineBehaviour)Activator.CreateInstance(t, true));
					}
					m_Set.controller = m_Controller;
				}
				return m_Set.list;
			}
		}
		static bool SameTypes(RuntimeAnimatorController a, RuntimeAnimatorController b)
		{
			if (a == null || b == null) return ReferenceEquals(a, b);
			return new List<Type>(a.behaviourTypes).SequenceEqual(b.behaviourTypes);
		}

		// A placeholder controller (no asset here) names no behaviours: it is taken to carry one of each
		// concrete T that the game declares, as the game's controllers carry its state-machine classes.
		public T[] GetBehaviours<T>() where T : StateMachineBehaviour
		{
			List<StateMachineBehaviour> have = m_Behaviours;
			if (m_Controller != null && m_Controller.graph == null && !m_Controller.behaviourTypes.Any() && m_Set.inferred.Add(typeof(T)))
			{
				var types = typeof(T).Assembly.GetTypes()
					.Where(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters && t.GetConstructor(Type.EmptyTypes) != null && !have.Any(b => b.GetType() == t))
					.OrderBy(t => t.FullName, StringComparer.Ordinal);
				foreach (Type t in types) have.Add((StateMachineBehaviour)Activator.CreateInstance(t));
			}
			var list = new List<T>();
			foreach (StateMachineBehaviour b in have) if (b is T x) list.Add(x);
			return list.ToArray();
		}

		// Unity's hash of a state or parameter name (CRC-32).
		static readonly uint[] s_Crc = MakeCrc();
		static uint[] MakeCrc()
		{
			var t = new uint[256];
			for (uint i = 0; i < 256; i++) { uint c = i; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1; t[i] = c; }
			return t;
		}
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? "")) crc = s_Crc[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return (int)(crc ^ 0xFFFFFFFFu);
		}

		// Parameters
		public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
		public void SetFloat(int id, float value) => m_Floats[id] = value;
		public float GetFloat(string name) => GetFloat(StringToHash(name));
		public float GetFloat(int id) => m_Floats.TryGetValue(id, out float v) ? v : 0f;
		public void SetInteger(string name, int value) => SetInteger(StringToHash(name), value);
		public void SetInteger(int id, int value) => m_Ints[id] = value;
		public int GetInteger(string name) => GetInteger(StringToHash(name));
		public int GetInteger(int id) => m_Ints.TryGetValue(id, out int v) ? v : 0;
		public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
		public void SetBool(int id, bool value) => m_Bools[id] = value;
		public bool GetBool(string name) => GetBool(StringToHash(name));
		public bool GetBool(int id) => (m_Bools.TryGetValue(id, out bool v) && v) || m_Triggers.Contains(id);
		public void SetTrigger(string name) => SetTrigger(StringToHash(name));
		public void SetTrigger(int id) => m_Triggers.Add(id);
		public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
		public void ResetTrigger(int id) => m_Triggers.Remove(id);

		// States
		public void Play(string stateName) => Play(stateName, -1, 0f);
		public void Play(string stateName, int layer) => Play(stateName, layer, 0f);
		public void Play(string stateName, int layer, float normalizedTime) => Enter(stateName, StringToHash(stateName), layer, normalizedTime);
		public void Rebind() { m_State = null; m_StateHash = 0; m_StateTime = 0f; m_Triggers.Clear(); m_Set.changed = false; m_Set.enteredPath = null; m_Set.entered = default(AnimatorStateInfo); }

		// One frame: a state played since the last frame is entered (the behaviours hear OnStateExit of the
		// old one, then OnStateEnter), else the time in the state advances, they hear OnStateUpdate and
		// OnStateMove, and the controller's first transition whose conditions hold is taken.
		public void Update(float deltaTime)
		{
			if (!isActiveAndEnabled) return;
			AnimatorGraph g = m_Controller != null ? m_Controller.graph : null;
			if (g != null && m_State == null && m_StateHash == 0 && g.defaultState != null) Enter(g.defaultState, StringToHash(g.defaultState), 0, 0f);
			if (m_Set.changed)
			{
				TellChange();
				return;
			}
			if (m_StateHash == 0) return;
			m_StateTime += deltaTime * speed;
			AnimatorStateInfo info = m_Set.entered = GetCurrentAnimatorStateInfo(0);
			foreach (StateMachineBehaviour b in Hearing(m_State)) Tell(() => b.OnStateUpdate(this, info, 0));
			foreach (StateMachineBehaviour b in Hearing(m_State)) Tell(() => b.OnStateMove(this, info, 0));
			if (g == null || m_Set.changed) return;
			AnimatorGraph.Transition t = FindTransition(g);
			if (t == null) return;
			foreach (AnimatorGraph.Condition c in t.conditions) if (c.op == 't') m_Triggers.Remove(c.param);
			Enter(t.to, StringToHash(t.to), 0, 0f);
			TellChange();
		}

		// As in Unity, a behaviour's exception is logged and the animator goes on.
		static void Tell(Action call)
		{
			try { call(); }
			catch (Exception e) { PlayerLoop.Report(e); }
		}

		// The behaviours that hear a state: those on its state machines (without a graph, all of them).
		List<StateMachineBehaviour> Hearing(string path)
		{
			List<StateMachineBehaviour> all = m_Behaviours;
			AnimatorGraph g = m_Controller != null ? m_Controller.graph : null;
			if (g == null) return new List<StateMachineBehaviour>(all);
			var list = new List<StateMachineBehaviour>();
			for (int i = 0; i < all.Count && i < g.behaviours.Count; ++i)
				if (AnimatorGraph.Under(g.behaviours[i].Key, path)) list.Add(all[i]);
			return list;
		}
		string MachineOf(StateMachineBehaviour b)
		{
			AnimatorGraph g = m_Controller != null ? m_Controller.graph : null;
			int i = m_Behaviours.IndexOf(b);
			return g != null && i >= 0 && i < g.behaviours.Count ? g.behaviours[i].Key : null;
		}

		void TellChange()
		{
			m_Set.changed = false;
			AnimatorGraph g = m_Controller != null ? m_Controller.graph : null;
			string oldPath = m_Set.enteredPath, newPath = m_State;
			if (m_Set.entered.fullPathHash != 0)
			{
				AnimatorStateInfo left = m_Set.entered;
				foreach (StateMachineBehaviour b in Hearing(oldPath)) Tell(() => b.OnStateExit(this, left, 0));
				if (g == null)
				{
					string oldMachine = Machine(oldPath);
					if (oldMachine != null && oldMachine != Machine(newPath))
						foreach (StateMachineBehaviour b in Hearing(oldPath)) Tell(() => b.OnStateMachineExit(this, StringToHash(oldMachine)));
				}
				else
					foreach (StateMachineBehaviour b in Hearing(oldPath))
					{
						string m = MachineOf(b);
						if (m != oldPath && !AnimatorGraph.Under(m, newPath)) Tell(() => b.OnStateMachineExit(this, StringToHash(m)));
					}
			}
			m_Set.enteredPath = newPath;
			m_Set.entered = GetCurrentAnimatorStateInfo(0);
			if (g == null)
			{
				string machine = Machine(newPath);
				if (machine != null && machine != Machine(oldPath))
					foreach (StateMachineBehaviour b in Hearing(newPath)) Tell(() => b.OnStateMachineEnter(this, StringToHash(machine)));
			}
			else
				foreach (StateMachineBehaviour b in Hearing(newPath))
				{
					string m = MachineOf(b);
					if (m != newPath && !AnimatorGraph.Under(m, oldPath)) Tell(() => b.OnStateMachineEnter(this, StringToHash(m)));
				}
			AnimatorStateInfo entered = m_Set.entered;
			foreach (StateMachineBehaviour b in Hearing(newPath)) Tell(() => b.OnStateEnter(this, entered, 0));
		}

		AnimatorGraph.Transition FindTransition(AnimatorGraph g)
		{
			float norm = GetCurrentAnimatorStateInfo(0).normalizedTime;
			foreach (AnimatorGraph.Transition t in g.transitions)
			{
				if (!t.From(m_State)) continue;
				if (t.exit && norm < 1f) continue;
				bool ok = true;
				foreach (AnimatorGraph.Condition c in t.conditions)
				{
					switch (c.op)
					{
						case 't': ok = GetBool(c.param); break;
						case 'f': ok = !GetBool(c.param); break;
						case '=': ok = GetInteger(c.param) == c.value; break;
						default: ok = GetInteger(c.param) != c.value; break;
					}
					if (!ok) break;
				}
				if (ok) return t;
			}
			return null;
		}

		// The state is current at once; the behaviours hear of it on the next frame.
		void Enter(string path, int hash, int layer, float normalizedTime)
		{
			AnimatorGraph g = m_Controller != null ? m_Controller.graph : null;
			if (path == null && g != null && g.byHash.TryGetValue(hash, out AnimatorGraph.State st)) path = st.path;
			m_State = path;
			m_StateHash = hash;
			m_StateTime = normalizedTime * CurrentLength();
			m_Set.changed = true;
		}
		static string Machine(string path)
		{
			if (path == null) return null;
			int i = path.LastIndexOf('.');
			return i > 0 ? path.Substring(0, i) : null;
		}
		static string ShortName(string path) { if (path == null) return null; int i = path.LastIndexOf('.'); return i >= 0 ? path.Substring(i + 1) : path; }

		AnimationClip CurrentClip()
		{
			string shortName = ShortName(m_State);
			if (m_Controller == null || shortName == null) return null;
			AnimatorGraph g = m_Controller.graph;
			if (g != null && g.states.TryGetValue(m_State, out AnimatorGraph.State st)) shortName = st.clip;
			foreach (AnimationClip c in m_Controller.animationClips) if (c != null && c.name == shortName) return c;
			return null;
		}
		// Without the clip a state lasts one second.
		float CurrentLength()
		{
			AnimatorGraph g = m_Controller != null ? m_Controller.graph : null;
			if (g != null && m_State != null && g.states.TryGetValue(m_State, out AnimatorGraph.State s)) return s.length > 0f ? s.length : 1f;
			AnimationClip c = CurrentClip();
			return c != null && c.length > 0f ? c.length : 1f;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimationClip c = CurrentClip();
			return new AnimatorStateInfo
			{
				m_FullPath = m_StateHash,
				m_Name = m_State != null ? StringToHash(ShortName(m_State)) : m_StateHash,
				m_Time = m_StateTime,
				m_Length = CurrentLength(),
				m_Speed = speed,
				m_Loop = c != null && c.wrapMode == WrapMode.Loop,
			};
		}
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			AnimationClip c = CurrentClip();
			return c == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo { m_Clip = c, m_Weight = 1f } };
		}
	}
}
