// Stand-in for the Unity engine: UnityEngine.EventSystems.ExecuteEvents.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			List<T> handlers = GetHandlers<T>(target);
			foreach (T handler in handlers) functor(handler, eventData);
			return handlers.Count > 0;
		}

		static List<T> GetHandlers<T>(GameObject target) where T : IEventSystemHandler
		{
			List<T> handlers = new List<T>();
			if (!target) return handlers;
			foreach (Component c in target.GetComponents<Component>())
			{
				if (!(c is T)) continue;
				Behaviour b = c as Behaviour;
				if (b != null && !(b.enabled && target.activeInHierarchy)) continue;
				handlers.Add((T)(object)c);
			}
			return handlers;
		}
	}
}
