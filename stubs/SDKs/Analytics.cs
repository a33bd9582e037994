// Stand-in for Unity Analytics (UnityEngine.Analytics): no analytics service is reachable here, so a
// custom event is logged with its data.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
        NotInitialized,
        AnalyticsDisabled
    }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null ? "" : string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
            Debug.Log("Analytics.CustomEvent: " + customEventName + " {" + data + "}");
            return AnalyticsResult.Ok;
        }
    }
}
