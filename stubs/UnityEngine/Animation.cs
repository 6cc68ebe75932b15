// Stand-in for the Unity engine: UnityEngine.Animation (legacy). Clips have no curves: a clip plays for its length, and no animation events fire.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Animation : Behaviour, IEnumerable
	{
		AnimationClip m_Clip = new AnimationClip();
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

		public AnimationClip clip { get { return m_Clip; } set { m_Clip = value; } }

		public AnimationState this[string name] { get { return State(name); } }

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_States.Values) if (s.playing) return true;
				return false;
			}
		}

		AnimationState State(string name)
		{
			name = name ?? "";
			AnimationState s;
			if (!m_States.TryGetValue(name, out s))
			{
				AnimationClip c = m_Clip != null && m_Clip.name == name ? m_Clip : new AnimationClip(name, 0f);
				s = new AnimationState(name, c);
				m_States[name] = s;
			}
			return s;
		}

		public bool Play()
		{
			return m_Clip != null && Play(m_Clip.name);
		}

		/// <summary>
		/// An unknown name gets a new state with a zero-length clip here, and Play returns true;
		/// Unity reports the missing state and returns false.
		/// </summary>
		public bool Play(string animation)
		{
			AnimationState state = State(animation);
			foreach (AnimationState s in m_States.Values) if (s != state) { s.enabled = false; s.time = 0f; }
			state.time = 0f;
			state.enabled = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in m_States.Values) { s.enabled = false; s.time = 0f; }
		}

		public IEnumerator GetEnumerator() { return new List<AnimationState>(m_States.Values).GetEnumerator(); }
	}
}
