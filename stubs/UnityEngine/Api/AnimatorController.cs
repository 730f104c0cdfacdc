// Stand-in for the Unity engine: an Animator Controller asset, read from a plain text file (its states and clip lengths, the behaviours on its state machines, its transitions).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	// The controller's graph. A file of lines (# starts a comment):
	//   default PATH                      the state a new Animator starts in
	//   state PATH CLIP LENGTH [loop]     a state: its full path, its clip's name and length in seconds
	//   behaviour PATH CLASS              a StateMachineBehaviour on the state machine (or state) PATH: it hears every state under it
	//   FROM -> TO [exit] [COND ...]      a transition: FROM is a state, MACHINE.* (any state under it) or * (any state);
	//                                     exit waits for the end of FROM's clip; COND is NAME (bool true or trigger set),
	//                                     !NAME (bool false), NAME=N or NAME!=N (int). A trigger is used up by its transition.
	internal sealed class AnimatorGraph
	{
		internal sealed class State
		{
			public string path, clip;
			public int hash;
			public float length;
			public bool loop;
		}
		internal sealed class Condition
		{
			public int param;
			public char op;      // 't' true or trigger, 'f' false, '=' equal, '!' not equal
			public int value;
		}
		internal sealed class Transition
		{
			public string from;  // state path, "MACHINE.*" or "*"
			public string to;
			public bool exit;
			public readonly List<Condition> conditions = new List<Condition>();
			public bool From(string state)
			{
				if (from == "*") return state != to;
				if (from.EndsWith(".*")) return state != null && state.StartsWith(from.Substring(0, from.Length - 1), StringComparison.Ordinal);
				return from == state;
			}
		}

		public string defaultState;
		public readonly Dictionary<string, State> states = new Dictionary<string, State>();
		public readonly Dictionary<int, State> byHash = new Dictionary<int, State>();
		public readonly List<KeyValuePair<string, Type>> behaviours = new List<KeyValuePair<string, Type>>();
		public readonly List<Transition> transitions = new List<Transition>();

		public static AnimatorGraph Parse(string text, string source)
		{
			var g = new AnimatorGraph();
			int n = 0;
			foreach (string raw in text.Split('\n'))
			{
				++n;
				string line = raw.Trim();
				int hashMark = line.IndexOf('#');
				if (hashMark >= 0) line = line.Substring(0, hashMark).Trim();
				if (line.Length == 0) continue;
				string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				try
				{
					if (w.Length >= 3 && w[1] == "->") g.transitions.Add(ParseTransition(w));
					else if (w[0] == "default") g.defaultState = w[1];
					else if (w[0] == "state")
					{
						var s = new State { path = w[1], clip = w[2], hash = Animator.StringToHash(w[1]), length = float.Parse(w[3], CultureInfo.InvariantCulture), loop = w.Length > 4 && w[4] == "loop" };
						g.states[s.path] = s;
						g.byHash[s.hash] = s;
					}
					else if (w[0] == "behaviour")
					{
						Type t = FindType(w[2], typeof(StateMachineBehaviour));
						if (t == null) throw new FormatException("no behaviour class " + w[2]);
						g.behaviours.Add(new KeyValuePair<string, Type>(w[1], t));
					}
					else throw new FormatException("unknown line");
				}
				catch (Exception e) when (!(e is FormatException && e.Message.StartsWith(source)))
				{
					throw new FormatException(string.Format("{0}:{1}: {2} ({3})", source, n, line, e.Message), e);
				}
			}
			foreach (Transition t in g.transitions)
				if (!g.states.ContainsKey(t.to)) throw new FormatException(source + ": a transition goes to an unknown state " + t.to);
			if (g.defaultState != null && !g.states.ContainsKey(g.defaultState)) throw new FormatException(source + ": unknown default state " + g.defaultState);
			return g;
		}

		static Transition ParseTransition(string[] w)
		{
			var t = new Transition { from = w[0], to = w[2] };
			for (int i = 3; i < w.Length; ++i)
			{
				string c = w[i];
				if (c == "exit") { t.exit = true; continue; }
				int ne = c.IndexOf("!=", StringComparison.Ordinal), eq = c.IndexOf('=');
				if (ne > 0) t.conditions.Add(new Condition { param = Animator.StringToHash(c.Substring(0, ne)), op = '!', value = int.Parse(c.Substring(ne + 2), CultureInfo.InvariantCulture) });
				else if (eq > 0) t.conditions.Add(new Condition { param = Animator.StringToHash(c.Substring(0, eq)), op = '=', value = int.Parse(c.Substring(eq + 1), CultureInfo.InvariantCulture) });
				else if (c[0] == '!') t.conditions.Add(new Condition { param = Animator.StringToHash(c.Substring(1)), op = 'f' });
				else t.conditions.Add(new Condition { param = Animator.StringToHash(c), op = 't' });
			}
			return t;
		}

		// The class of that name, of any loaded assembly, that is a kind of the given one (null: none).
		internal static Type FindType(string name, Type kind)
		{
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null && kind.IsAssignableFrom(t)) return t;
			}
			return null;
		}

		// The behaviours of PATH's machine hear the states under it.
		public static bool Under(string machine, string state) =>
			state != null && (state == machine || state.StartsWith(machine + ".", StringComparison.Ordinal));
	}

	public partial class RuntimeAnimatorController
	{
		internal AnimatorGraph m_Graph;
		internal virtual AnimatorGraph graph => m_Graph;

		// A controller shipped as text: the file PATH.controller.txt under the resources folder; null when there is none.
		internal static RuntimeAnimatorController LoadFile(string root, string path)
		{
			string file = FindFile(root, path.Replace('\\', '/').Trim('/') + ".controller.txt");
			if (file == null) return null;
			var c = new RuntimeAnimatorController { name = Path.GetFileName(path) };
			c.m_Graph = AnimatorGraph.Parse(File.ReadAllText(file), Path.GetFileName(file));
			var made = new HashSet<string>();
			foreach (AnimatorGraph.State s in c.m_Graph.states.Values)
				if (made.Add(s.clip)) c.m_Clips.Add(new AnimationClip { name = s.clip, length = s.length, wrapMode = s.loop ? WrapMode.Loop : WrapMode.Once });
			foreach (KeyValuePair<string, Type> b in c.m_Graph.behaviours) c.m_BehaviourTypes.Add(b.Value);
			return c;
		}

	// Resource paths are not case sensitive.
	internal static string FindFile(string root, string rel)
	{
		string at = root;
		foreach (string part in rel.Split('/'))
		{
			if (!Directory.Exists(at)) return null;
			string next = null;
			foreach (string e in Directory.GetFileSystemEntries(at))
				if (string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase)) { next = e; break; }
			if (next == null) return null;
			at = next;
		}
		return File.Exists(at) ? at : null;
	}
	}

	public partial class AnimatorOverrideController
	{
		internal override AnimatorGraph graph => runtimeAnimatorController != null ? runtimeAnimatorController.graph : m_Graph;
	}
}
