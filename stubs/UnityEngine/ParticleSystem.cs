// Stand-in for the Unity engine: UnityEngine.ParticleSystem (no particles are drawn; it plays for duration plus lifetime).
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		enum State { Playing, Paused, Stopped }

		State m_State = State.Stopped;
		float m_StartTime;
		int m_ParticleCount;

		public float duration { get; set; } = 5f;
		public float startLifetime { get; set; } = 5f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;

		public bool isPlaying { get { return CurrentState() == State.Playing; } }

		State CurrentState()
		{
			if (m_State == State.Playing && !loop && Time.time - m_StartTime >= duration + startLifetime)
			{
				m_State = State.Stopped;
			}
			return m_State;
		}

		void OnEnable()
		{
			if (playOnAwake) Begin();
		}

		void OnDisable()
		{
			m_State = State.Stopped;
		}

		void Begin()
		{
			m_State = State.Playing;
			m_StartTime = Time.time;
		}

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			State s = CurrentState();
			if (s == State.Stopped) Begin();
			else if (s == State.Paused) m_State = State.Playing;
			if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false);
		}

		/// <summary>
		/// Here Emit only adds count to a private total. Unity spawns that many particles.
		/// </summary>
		public void Emit(int count) { m_ParticleCount += count; }

		ParticleSystem[] Children()
		{
			if (!gameObject) return new ParticleSystem[0];
			return System.Array.FindAll(gameObject.GetComponentsInChildren<ParticleSystem>(true), p => p != this);
		}
	}
}
