// Stand-in for the Unity engine: the coroutine and Invoke scheduler (internal).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class Scheduler
	{
		sealed class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double time;
			public int frame;
			public float repeat;
			public bool done;
		}

		static readonly List<Coroutine> s_Running = new List<Coroutine>();
		static readonly List<Invocation> s_Invokes = new List<Invocation>();
		static bool s_InEndOfFrame;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + (owner != null ? owner.name : "") + "' is inactive!");
				return null;
			}
			return StartNested(owner, routine, methodName);
		}

		static Coroutine StartNested(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
			s_Running.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			while (true)
			{
				if (c.m_Done) return;
				bool more;
				try { more = c.m_Routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; }
				if (c.m_Done) return;
				if (!more) { Finish(c); return; }
				object y = c.m_Routine.Current;
				c.m_Wait = null;
				c.m_EndOfFrame = false;
				c.m_ResumeTime = float.MinValue;
				c.m_ResumeFrame = Time.frameCount + 1;
				if (y is WaitForSeconds w)
					c.m_ResumeTime = (float)(Time.s_Time + w.m_Seconds);
				else if (y is WaitForEndOfFrame)
				{
					c.m_EndOfFrame = true;
					c.m_ResumeFrame = Engine.s_InFrame && !s_InEndOfFrame ? Time.frameCount : Time.frameCount + 1;
				}
				else if (y is Coroutine inner)
				{
					if (inner.m_Done) continue;
					WaitFor(c, inner);
				}
				else if (y is AsyncOperation op)
				{
					if (op.isDone) continue;
					c.m_Wait = op;
				}
				else if (y is CustomYieldInstruction cy)
				{
					if (!cy.keepWaiting) continue;
					c.m_Wait = cy;
				}
				else if (y is IEnumerator e)
				{
					Coroutine nested = StartNested(c.m_Owner, e, null);
					if (nested.m_Done) continue;
					WaitFor(c, nested);
				}
				return;
			}
		}

		static void WaitFor(Coroutine c, Coroutine inner)
		{
			c.m_Wait = inner;
			if (inner.m_Waiters == null) inner.m_Waiters = new List<Coroutine>();
			inner.m_Waiters.Add(c);
		}

		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			if (c.m_Waiters == null) return;
			foreach (Coroutine w in c.m_Waiters)
				if (!w.m_Done && w.m_Wait == c && w.m_Owner)
					Advance(w);
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			if (c.m_Wait is Coroutine) return false;
			if (c.m_Wait is AsyncOperation op) return op.isDone;
			if (c.m_Wait is CustomYieldInstruction cy) return !cy.keepWaiting;
			if (c.m_EndOfFrame != endOfFrame) return false;
			return Time.frameCount >= c.m_ResumeFrame && Time.s_Time + 1e-4 >= c.m_ResumeTime;
		}

		internal static void RunCoroutines(bool endOfFrame)
		{
			s_InEndOfFrame = endOfFrame;
			foreach (Coroutine c in s_Running.ToArray())
			{
				if (c.m_Done) continue;
				if (!c.m_Owner) { c.m_Done = true; continue; }
				if (Ready(c, endOfFrame)) Advance(c);
			}
			s_Running.RemoveAll(c => c.m_Done);
			s_InEndOfFrame = false;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_Running)
				if (ReferenceEquals(c.m_Owner, owner) && !c.m_Done && match(c))
					c.m_Done = true;
		}

		internal static void StopOwner(MonoBehaviour owner)
		{
			foreach (Coroutine c in s_Running)
				if (ReferenceEquals(c.m_Owner, owner))
					c.m_Done = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
		{
			s_Invokes.Add(new Invocation { owner = owner, method = methodName, time = Time.s_Time + time, frame = Time.frameCount, repeat = repeatRate });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string methodName)
		{
			foreach (Invocation i in s_Invokes)
				if (ReferenceEquals(i.owner, owner) && (methodName == null || i.method == methodName))
					i.done = true;
		}

		internal static void RunInvokes()
		{
			foreach (Invocation i in s_Invokes.ToArray())
			{
				if (i.done) continue;
				if (!i.owner) { i.done = true; continue; }
				if (Time.frameCount <= i.frame || Time.s_Time + 1e-4 < i.time) continue;
				if (i.repeat >= 0f)
				{
					i.time += Math.Max(i.repeat, Time.s_FrameTime);
					i.frame = Time.frameCount;
				}
				else
					i.done = true;
				Engine.CallByName(i.owner, i.method, null);
			}
			s_Invokes.RemoveAll(i => i.done);
		}

		internal static void Clear()
		{
			foreach (Coroutine c in s_Running) c.m_Done = true;
			s_Running.Clear();
			s_Invokes.Clear();
		}
	}
}
