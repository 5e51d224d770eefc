/*
 * Starts metrics in Awake and, on Start, finds the flow context and enters the intro state; it
 * exposes itself as a static instance.
 */
using UnityEngine;

public class FrameworkLoaderController : MonoBehaviour {
	public static FrameworkLoaderController instance;
	[HideInInspector]
	public FlowContext flowContext;
	public float globalFadeTime = 0.3f;
	public string sceneToLoadName = "";

	private void Awake() {
		instance = this;

		//  Metrics
		Metrics.Start();
	}
	// Use this for initialization
	void Start () {
		// Start runs after Awake, so metrics have already been started by the time the intro state
		// begins.
		StartFlow();
	}
	
	public void StartFlow() {
		flowContext = TransformUtil.GetComponent<FlowContext>("FlowContext");
		flowContext.SetState(FlowContext.stateIntro);
	}
}
