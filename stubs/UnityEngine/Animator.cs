// Stand-in for the Unity engine: UnityEngine.Animator (keeps its state and parameters; no clips play, no animation events fire).
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		const string k_BaseLayer = "Base Layer.";

		static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();

		readonly Dictionary<int, bool> m_Bools = new Dictionary<int, bool>();
		readonly Dictionary<int, int> m_Integers = new Dictionary<int, int>();
		readonly HashSet<int> m_SetTriggers = new HashSet<int>();
		int m_StateHash;
		float m_StateTime;
		float m_StateStart;
		bool m_Playback = true;

		// Every trigger set on this Animator, in order (not Unity API: for hosts and tests).
		public readonly List<string> Triggers = new List<string>();

		public float speed { get; set; } = 1f;

		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			int hash = (int)~crc;
			lock (s_Names) s_Names[hash] = name;
			return hash;
		}

		static string NameOf(int hash)
		{
			string name;
			lock (s_Names) return s_Names.TryGetValue(hash, out name) ? name : hash.ToString();
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			Play(StringToHash(stateName), layer, normalizedTime);
		}

		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			string name = NameOf(stateNameHash);
			if (name.StartsWith(k_BaseLayer)) stateNameHash = StringToHash(name.Substring(k_BaseLayer.Length));
			m_StateHash = stateNameHash;
			m_StateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
			m_StateStart = Time.time;
			m_Playback = true;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			float t = m_StateTime;
			if (m_Playback && enabled) t += (Time.time - m_StateStart) * speed;
			// Length is fixed at 1 and the layer index is ignored, so normalizedTime counts
			// seconds since Play, times speed; Unity divides by the state's length and reads the
			// layer asked for.
			return new AnimatorStateInfo(m_StateHash, m_StateHash == 0 ? 0 : StringToHash(k_BaseLayer + NameOf(m_StateHash)), t, 1f, speed);
		}

		public void StopPlayback()
		{
			if (!m_Playback) return;
			m_StateTime = GetCurrentAnimatorStateInfo(0).normalizedTime;
			m_Playback = false;
		}

		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
		/// <summary>
		/// No transitions run here, so a trigger stays set until ResetTrigger, while Unity clears
		/// it once a transition consumes it.
		/// </summary>
		public void SetTrigger(int id) { m_SetTriggers.Add(id); Triggers.Add(NameOf(id)); }
		public void ResetTrigger(string name) { ResetTrigger(StringToHash(name)); }
		public void ResetTrigger(int id) { m_SetTriggers.Remove(id); }

		// Whether a trigger is set and not yet reset (not Unity API: for hosts and tests).
		public bool IsTriggerSet(string name) { return m_SetTriggers.Contains(StringToHash(name)); }

		public void SetBool(string name, bool value) { m_Bools[StringToHash(name)] = value; }
		public bool GetBool(string name) { return GetBool(StringToHash(name)); }
		public bool GetBool(int id) { bool v; return m_Bools.TryGetValue(id, out v) && v; }

		public void SetInteger(string name, int value) { m_Integers[StringToHash(name)] = value; }
		public int GetInteger(string name) { return GetInteger(StringToHash(name)); }
		public int GetInteger(int id) { int v; return m_Integers.TryGetValue(id, out v) ? v : 0; }
	}
}
