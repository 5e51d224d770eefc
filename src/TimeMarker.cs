using UnityEngine;
using System.Collections.Generic;

public static class TimeMarker {
	
	private static Dictionary<string, float> markers = new Dictionary<string, float>();
	
	public static void SetMarker(string name) {
		markers[name] = Time.time;
	}
	
	/// <summary>
	/// Seconds since the marker was set; 0 when it was not set.
	/// </summary>
	public static float GetMarker(string name, bool remove) {
		float time;
		if (!markers.TryGetValue(name, out time))
			return 0f;
		if (remove)
			markers.Remove(name);
		return Time.time - time;
	}
}
