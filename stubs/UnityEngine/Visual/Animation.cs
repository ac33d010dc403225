// Stand-in for Unity's Animator and Animation: parameters and the played state are kept as plain state
// (no clips are evaluated). The Animator's controller asset is stood in by two scene-set fields.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		static readonly Dictionary<int, string> s_hashNames = new Dictionary<int, string>();

		// Controller stand-in, set from the scene file: the entry state, and rules "param=value>State"
		// (or "trigger>State") that move to State when that parameter is set to that value.
		public string defaultState = "";
		public string[] transitions = new string[0];

		// runtime state: a clone starts afresh
		[System.NonSerialized] readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
		[System.NonSerialized] string m_state;

		public float speed { get; set; } = 1f;

		// Stable per name (FNV-1a), and remembered so a hash can be mapped back to its name.
		public static int StringToHash(string name)
		{
			unchecked
			{
				uint h = 2166136261;
				foreach (char c in name) { h ^= c; h *= 16777619; }
				s_hashNames[(int)h] = name;
				return (int)h;
			}
		}

		void Set(string name, object value, string text)
		{
			m_params[name] = value;
			foreach (var rule in transitions)
			{
				int gt = rule.IndexOf('>');
				if (gt < 0) continue;
				string lhs = rule.Substring(0, gt).Trim();
				int eq = lhs.IndexOf('=');
				string p = eq < 0 ? lhs : lhs.Substring(0, eq).Trim();
				if (p != name) continue;
				if (eq >= 0 && !string.Equals(lhs.Substring(eq + 1).Trim(), text, System.StringComparison.OrdinalIgnoreCase)) continue;
				m_state = rule.Substring(gt + 1).Trim();
			}
		}

		public void SetBool(string name, bool value) { Set(name, value, value ? "true" : "false"); }
		public void SetInteger(string name, int value) { Set(name, value, value.ToString(CultureInfo.InvariantCulture)); }
		public void SetFloat(string name, float value) { Set(name, value, value.ToString(CultureInfo.InvariantCulture)); }
		public void SetTrigger(int id) { string n; Set(s_hashNames.TryGetValue(id, out n) ? n : id.ToString(), true, "true"); }

		public void Play(string stateName) { m_state = stateName; }
		public void PlayInFixedTime(string stateName) { m_state = stateName; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(m_state ?? defaultState); }
	}

	public struct AnimatorStateInfo
	{
		readonly string m_name;
		internal AnimatorStateInfo(string name) { m_name = name ?? ""; }

		// Short name ("Focused") or layer path ("Base Layer.Focused").
		public bool IsName(string name) => name != null && m_name.Length > 0 && (m_name == name || name.EndsWith("." + m_name) || m_name.EndsWith("." + name));
	}

	public class AnimationState
	{
		public float speed { get; set; } = 1f;
	}

	public class Animation : Behaviour
	{
		[System.NonSerialized] readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

		// The clip Play() without a name plays.
		public string defaultClip = "";

		[field: System.NonSerialized] public string playing { get; private set; }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!m_states.TryGetValue(name, out s)) { s = new AnimationState(); m_states[name] = s; }
				return s;
			}
		}

		public bool Play() { return Play(defaultClip); }
		public bool Play(string animation) { playing = animation; return true; }
		public void CrossFade(string animation, float fadeLength) { playing = animation; }
	}
}
