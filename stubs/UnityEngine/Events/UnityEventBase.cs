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
		protected Delegate[] Calls() { return m_Calls.ToArray(); }
	}
}
