// Stand-in for the NGUI user-interface library's event binding: UIEventTrigger runs its delegates when
// NGUI's camera sends OnPress(true) and OnPress(false); EventDelegate calls a method by name.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();

	void OnPress(bool pressed)
	{
		foreach (EventDelegate entry in (pressed ? onPress : onRelease).ToArray())
			entry.Execute();
	}
}

public class EventDelegate
{
	readonly MonoBehaviour target;
	readonly string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		Engine.Send(target, methodName);
	}
}
