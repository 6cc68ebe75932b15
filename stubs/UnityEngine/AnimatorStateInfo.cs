// Stand-in for the Unity engine: UnityEngine.AnimatorStateInfo.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		int m_ShortNameHash;
		int m_FullPathHash;
		float m_NormalizedTime;
		float m_Length;
		float m_Speed;

		internal AnimatorStateInfo(int shortNameHash, int fullPathHash, float normalizedTime, float length, float speed)
		{
			m_ShortNameHash = shortNameHash;
			m_FullPathHash = fullPathHash;
			m_NormalizedTime = normalizedTime;
			m_Length = length;
			m_Speed = speed;
		}

		public int shortNameHash { get { return m_ShortNameHash; } }
		public float normalizedTime { get { return m_NormalizedTime; } }

		public bool IsName(string name)
		{
			int hash = Animator.StringToHash(name);
			return m_ShortNameHash != 0 && (hash == m_ShortNameHash || hash == m_FullPathHash);
		}
	}
}
