// Stand-in for UnityEngine.Analytics (Unity Analytics; not available here): each event is printed as an [analytics] line.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }

	public static class Analytics
	{
		public static AnalyticsResult Transaction(string productId, decimal amount, string currency)
		{
			Host.Print("analytics", "transaction " + productId + " " + amount.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + currency);
			// Always Ok here, unlike Unity Analytics, whose result can also report a failure such
			// as NotInitialized.
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			List<string> pairs = new List<string>();
			if (eventData != null)
				foreach (KeyValuePair<string, object> kv in eventData) pairs.Add(kv.Key + "=" + System.Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture));
			Host.Print("analytics", customEventName + " {" + string.Join(", ", pairs) + "}");
			return AnalyticsResult.Ok;
		}
	}
}
