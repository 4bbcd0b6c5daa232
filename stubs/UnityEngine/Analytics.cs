// Stand-in for Unity Analytics: CustomEvent prints the event and its data instead of sending it.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, object> p in eventData) pairs.Add(p.Key + "=" + p.Value);
            Debug.Write("[Analytics] " + customEventName + " {" + string.Join(", ", pairs) + "}");
            return AnalyticsResult.Ok;
        }
    }
}
