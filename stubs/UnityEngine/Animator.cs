// Stand-in for the Unity engine's Animator. What the animator controller asset would hold is a small
// table that the scene gives it: the start state, the state each trigger leads to, and for a state
// optionally a length in seconds (scaled by speed), the state that follows, and an animation-event
// message sent to its GameObject on entering it.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	public class Animator : Behaviour
	{
		class StateEntry
		{
			public float length;
			public string next;
			public string message;
		}

		public float speed = 1f;
		Dictionary<string, StateEntry> states = new Dictionary<string, StateEntry>();
		Dictionary<string, string> triggers = new Dictionary<string, string>();
		string current;
		string trigger;
		float time;

		/// <summary>The first state added is the start state.</summary>
		public void AddState(string name, float length = 0f, string next = null, string message = null)
		{
			states[name] = new StateEntry { length = length, next = next, message = message };
			if (current == null)
				current = name;
		}

		public void AddTrigger(string name, string state)
		{
			triggers[name] = state;
		}

		public void SetTrigger(string name)
		{
			trigger = name;
		}

		/// <summary>The stand-in's tables move on triggers alone.</summary>
		public void SetBool(string name, bool value)
		{
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { nameHash = StringToHash(current ?? "") };
		}

		public static int StringToHash(string name)
		{
			return name.GetHashCode();
		}

		internal void Tick(float deltaTime)
		{
			string target;
			if (trigger != null && triggers.TryGetValue(trigger, out target))
				Enter(target);
			trigger = null;
			time += deltaTime * speed;
			StateEntry entry;
			if (current != null && states.TryGetValue(current, out entry) && entry.next != null && time >= entry.length)
				Enter(entry.next);
		}

		void Enter(string state)
		{
			current = state;
			time = 0f;
			string message = states[state].message;
			if (message != null)
				gameObject.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
