// Stand-in for the Unity Analytics service: a custom event is written to the log, not sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			string parameters = string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
			Debug.Log("Analytics event " + customEventName + " {" + parameters + "}");
		}
	}
}
