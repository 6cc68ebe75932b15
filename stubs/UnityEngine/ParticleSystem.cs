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
		public float startSpeed { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;

		public bool isPlaying { get { return CurrentState() == State.Playing; } }
		public bool isPaused { get { return CurrentState() == State.Paused; } }
		public bool isStopped { get { return CurrentState() == State.Stopped; } }
		public int particleCount { get { return m_ParticleCount; } }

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

		public void Stop() { Stop(true); }

		public void Stop(bool withChildren)
		{
			m_State = State.Stopped;
			m_ParticleCount = 0;
			if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false);
		}

		public void Pause() { Pause(true); }

		public void Pause(bool withChildren)
		{
			if (CurrentState() == State.Playing) m_State = State.Paused;
			if (withChildren) foreach (ParticleSystem p in Children()) p.Pause(false);
		}

		public void Clear() { Clear(true); }

		public void Clear(bool withChildren)
		{
			m_ParticleCount = 0;
			if (withChildren) foreach (ParticleSystem p in Children()) p.Clear(false);
		}

		public void Emit(int count) { m_ParticleCount += count; }

		public bool IsAlive() { return isPlaying || isPaused; }

		ParticleSystem[] Children()
		{
			if (!gameObject) return new ParticleSystem[0];
			return System.Array.FindAll(gameObject.GetComponentsInChildren<ParticleSystem>(true), p => p != this);
		}
	}
}
