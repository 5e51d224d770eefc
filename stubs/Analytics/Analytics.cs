// Stand-in for the analytics SDK that src/Metrics.cs calls: each event is printed as one line with
// its name and parameters. The auto-log component is a plain MonoBehaviour that the Loader scene holds.
using System.Collections.Generic;
using UnityEngine;

namespace Disney.DMOAnalytics
{
	public class DMOAnalytics
	{
		public static readonly DMOAnalytics SharedAnalytics = new DMOAnalytics();

		public void LogAnalyticsEventWithContext(string eventName, Dictionary<string, object> parameters)
		{
			List<string> pairs = new List<string>();
			foreach (KeyValuePair<string, object> pair in parameters)
				pairs.Add(pair.Key + "=" + pair.Value);
			System.Console.WriteLine("[analytics] " + eventName + " " + string.Join(", ", pairs));
		}
	}

	public class DMOAnalyticsAutoLog : MonoBehaviour
	{
	}
}
