// Stand-in for Unity Analytics (UnityEngine.Analytics.Analytics.CustomEvent): the events the game sends
// are kept in memory (SentEvents: name, parameters) so a test can read them.
using System.Collections.Generic;

namespace UnityEngine.Analytics {

	public static class Analytics {

		public static readonly List<KeyValuePair<string, Dictionary<string, object>>> SentEvents =
			new List<KeyValuePair<string, Dictionary<string, object>>>();

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Dictionary<string, object> copy = eventData == null
				? new Dictionary<string, object>()
				: new Dictionary<string, object>(eventData);
			SentEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(customEventName, copy));
		}
	}
}
