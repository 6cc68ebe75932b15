// Stand-in for the Unity engine: UnityEngine.AnimationState.
namespace UnityEngine
{
	public sealed class AnimationState
	{
		float m_Time;
		float m_Since;
		bool m_Enabled;
		/// <summary>
		/// Speed stays 1 here because nothing sets it, while Unity's AnimationState has a settable
		/// speed.
		/// </summary>
		float m_Speed = 1f;

		internal AnimationState(string name, AnimationClip clip) { this.name = name; this.clip = clip; }

		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public float length { get { return clip != null ? clip.length : 0f; } }

		public bool enabled
		{
			get { return m_Enabled; }
			set { if (m_Enabled == value) return; m_Time = time; m_Since = Time.time; m_Enabled = value; }
		}

		public float time
		{
			get { return m_Enabled ? m_Time + (Time.time - m_Since) * m_Speed : m_Time; }
			set { m_Time = value; m_Since = Time.time; }
		}

		public float normalizedTime
		{
			get { return length > 0f ? time / length : 0f; }
			set { time = value * length; }
		}

		internal bool playing { get { return m_Enabled && (m_Speed >= 0f ? time < length : time > 0f); } }
	}
}
