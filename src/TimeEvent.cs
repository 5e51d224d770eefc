using UnityEngine;

public class TimeEvent
{
	public delegate void OnCallback(object obj, float delta);
	private float time;
	private float timeMax;
    private object obj;
	private OnCallback callback;
	private OnCallback callbackTick;


	/// <summary>
	/// Sets an event callback when the timer ends
	/// </summary>
	/// <param name="secondsFromNow">Seconds from now to execute the callback</param>
	/// <param name="method">Method to execute referenced as OnCallback delegate</param>
	public void Set(float secondsFromNow, OnCallback method, OnCallback methodTick, object obj = null)
	{
		// Calling Set again restarts the timer from zero.
		this.time = 0;
        this.obj = obj;
		timeMax = secondsFromNow;
		callback = method;
		callbackTick = methodTick;
	}
	/// <summary>
	/// This method should be in Update of another class that actualice it's internal time
	/// </summary>
	/// <returns>True if the event is executed</returns>
	public bool Update()
	{
		time += Time.deltaTime;
		
		if (callbackTick != null)
			callbackTick(obj, time);
		
		// Strictly greater, so a zero duration fires on the first Update. It keeps firing on every
		// later call, so the caller must stop once Update returns true.
		if (time > timeMax)
		{
			if (callback != null)
                callback(obj, timeMax - time);
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Shows the Debug brief detail info
	/// </summary>
	public void Show(float x, float y)
	{
		GUI.Label(new Rect(x, y, 200, 20), string.Empty + callback.GetType() + " " + timeMax + "-" + time);
	}
}
