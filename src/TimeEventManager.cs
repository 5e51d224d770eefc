using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs each added TimeEvent every frame until it fires.
/// </summary>
public class TimeEventManager : MonoBehaviour {
	
	public static TimeEventManager instance;
	
	private List<TimeEvent> events = new List<TimeEvent>();
	
	/// <summary>
	/// Finds the one in the loaded scene, or makes it.
	/// </summary>
	public static TimeEventManager GetInstance() {
		if (instance == null) {
			instance = FindObjectOfType<TimeEventManager>();
		}
		if (instance == null) {
			instance = new GameObject("TimeEventManager").AddComponent<TimeEventManager>();
		}
		return instance;
	}
	
	public void Add(float seconds, TimeEvent.OnCallback callback, TimeEvent.OnCallback tick = null, object obj = null) {
		TimeEvent timeEvent = new TimeEvent();
		timeEvent.Set(seconds, callback, tick, obj);
		events.Add(timeEvent);
	}
	
	private void Update() {
		// A copy, because callbacks may add events.
		TimeEvent[] running = events.ToArray();
		for (int i = 0; i < running.Length; i++) {
			if (running[i].Update()) {
				events.Remove(running[i]);
			}
		}
	}
}
