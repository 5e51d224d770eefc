/*
 * Scene controller reachable through a static instance. StartFlow finds the flow context, loads
 * user data, reports player start and enters the main state; in debug builds, keys 1 and 2 switch
 * the language.
 */
using UnityEngine;

public class FrameworkController : MonoBehaviour {
	public static FrameworkController instance;
	[HideInInspector]
	public FlowContext flowContext;
	public float globalFadeTime = 0.3f;
	public bool debugBuild = true;

	private void Awake() {
		instance = this;
	}
	public void StartFlow() {
		flowContext = TransformUtil.GetComponent<FlowContext>("FlowContext");
		// Data is loaded before the metrics call, so the reported level and stars come from saved
		// data.
		User.instance.LoadData();
		Metrics.PlayerStart(User.instance.GetLastLevelUnlocked(), User.instance.GetStarsPerLevel());
		flowContext.SetState(FlowContext.stateMain);
	}

	private void Update() {
		if(debugBuild && Input.GetKeyDown(KeyCode.Alpha1)) {
			User.instance.ChangeLanguage("en");
		}
		if(debugBuild && Input.GetKeyDown(KeyCode.Alpha2)) {
			User.instance.ChangeLanguage("es");
		}
	}
}
