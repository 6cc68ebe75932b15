// Stand-in for the Unity engine: UnityEngine.AudioSource (nothing is heard; it keeps what it was asked to play).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		float m_Volume = 1f;
		float m_Pitch = 1f;
		bool m_Playing;
		float m_StartTime;

		// Every clip this source was asked to play, with Play or PlayOneShot (not Unity API: for hosts and tests).
		public readonly List<AudioClip> Played = new List<AudioClip>();

		public AudioClip clip { get; set; }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;

		public bool isPlaying
		{
			get
			{
				if (!m_Playing) return false;
				if (clip == null) return m_Playing = false;
				if (!loop && (Time.time - m_StartTime) * Mathf.Abs(m_Pitch) >= clip.length) return m_Playing = false;
				return true;
			}
		}

		void OnEnable()
		{
			if (playOnAwake) Play();
		}

		void OnDisable()
		{
			m_Playing = false;
		}

		public void Play()
		{
			if (clip == null) return;
			Played.Add(clip);
			m_Playing = true;
			m_StartTime = Time.time;
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null) return;
			Played.Add(clip);
		}
	}
}
