// Stand-in for the Unity engine: UnityEngine.Analytics.Analytics (events are kept in memory; nothing is sent).
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		// Every custom event sent, in order (not Unity API: for hosts and tests).
		public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Events = new List<KeyValuePair<string, IDictionary<string, object>>>();

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			if (string.IsNullOrEmpty(customEventName)) return AnalyticsResult.InvalidData;
			lock (Events) Events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, new Dictionary<string, object>(eventData ?? new Dictionary<string, object>())));
			return AnalyticsResult.Ok;
		}
	}
}
