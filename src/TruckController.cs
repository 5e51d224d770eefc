/*
 * Drives a truck Animator through an out, arriving, in and leaving cycle. Arrive and Leave fire an
 * animator trigger and store one callback; Update compares the base layer's current state hash
 * with the previous frame's, and on entering the idle or out animation state it sets In or Out and
 * invokes the stored callback once.
 */
using UnityEngine;

public class TruckController : MonoBehaviour {
	public enum State {
		Out,
		Arriving,
		In,
		Leaveing
	}
	public delegate void Callback();
	public Animator truckAnimator;
	private Callback endCallback;
	private State state;
	private int arriveId;
	private int inId;
	private int leaveId;
	private int outId;
	private int nameHashPrev;
	private int nameHash;

	private void Start() {
		inId = Animator.StringToHash("Base.TruckIdle");
		outId = Animator.StringToHash("Base.TruckOut");
	}
	private void Update() {
		AnimatorStateInfo newStateInfo = truckAnimator.GetCurrentAnimatorStateInfo(0);
		nameHashPrev = nameHash;
		// nameHash starts at 0, so the first frame always counts as a change; with no callback
		// stored, it only sets the state.
		nameHash = newStateInfo.nameHash;
		// ha cambiado el estado
		if(nameHash != nameHashPrev) {
			if(nameHash == inId) {
				state = State.In;
				if(endCallback != null) {
					// The callback is cleared before it runs, so a callback that calls Arrive or
					// Leave can store a new one without it being wiped afterwards.
					Callback callback = endCallback;
					endCallback = null;
					callback();
				}
			}
			if(nameHash == outId) {
				state = State.Out;
				if(endCallback != null) {
					Callback callback = endCallback;
					endCallback = null;
					callback();
				}
			}
		}
	}
	public void Arrive(Callback callback) {
		// A call made in any other state is ignored and its callback never runs; state starts as
		// Out, the enum's first value, so Arrive is the first call that has an effect.
		if(state != State.Out)
			return;
		endCallback = callback;
		truckAnimator.SetTrigger("arrive");
		state = State.Arriving;
	}
	public void Leave(Callback callback) {
		if(state != State.In)
			return;
		endCallback = callback;
		truckAnimator.SetTrigger("leave");
		state = State.Leaveing;
	}
}
