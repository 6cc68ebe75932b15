// Stand-in for the Unity engine: UnityEngine.Events.UnityEventBase (listeners added in code; no persistent ones).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	[Serializable]
	public abstract class UnityEventBase
	{
		readonly List<Delegate> m_Calls = new List<Delegate>();

		protected void AddCall(Delegate call) { if (call != null) m_Calls.Add(call); }
		protected void RemoveCall(Delegate call) { m_Calls.RemoveAll(d => d.Equals(call)); }
		protected Delegate[] Calls() { return m_Calls.ToArray(); }

		public void RemoveAllListeners() { m_Calls.Clear(); }
		public int GetPersistentEventCount() { return 0; }
		public int listenerCount { get { return m_Calls.Count; } }
	}
}
