// Stand-in for the Unity engine: UnityEngine.MonoBehaviour.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Engine.CallByName(this, methodName, value) as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Scheduler.Start(this, routine, methodName);
		}

		public void StopCoroutine(Coroutine routine) { Scheduler.Stop(this, c => c == routine); }
		public void StopAllCoroutines() { Scheduler.Stop(this, c => true); }

		/// <summary>
		/// Passes -1 as the repeat rate, so the method runs once. Unity's InvokeRepeating and
		/// CancelInvoke are absent here.
		/// </summary>
		public void Invoke(string methodName, float time) { Scheduler.AddInvoke(this, methodName, time, -1f); }
	}
}
