/*
 * Looks up the index of each named flow state once, in Initialize, and stores it in a static field
 * so any state can call SetState(FlowContext.stateX); each frame it also passes the Escape key on
 * to the active state's OnEscapeBack.
 */
using UnityEngine;

public class FlowContext : Context {
	/// <summary>
	/// These static indices hold 0 until Initialize runs, so they must not be read before the
	/// context is initialized.
	/// </summary>
	public static int stateIntro;
	public static int stateLoading;
	public static int stateMain;
	public static int stateMap;
	public static int stateGameplay;
	public static int stateResult;
	public static int stateAbout;
	public static int stateEdit;
	public static int stateOptions;
	public static int statePause;
	public static int stateCongrats;
	public static int stateHelp;
	public static int stateInterLoading;

	public override void Initialize() {
		stateIntro = GetStateIndex("StateIntro");
		stateLoading = GetStateIndex("StateLoading");
		stateMain = GetStateIndex("StateMain");
		stateMap = GetStateIndex("StateMap");
		stateGameplay = GetStateIndex("StateGameplay");
		stateResult = GetStateIndex("StateResult");
		stateAbout = GetStateIndex("StateAbout");
		stateEdit = GetStateIndex("StateEdit");
		stateOptions = GetStateIndex("StateOptions");
		statePause = GetStateIndex("StatePause");
		stateCongrats = GetStateIndex("StateCongratulation");
		stateHelp = GetStateIndex("StateHelp");
		stateInterLoading = GetStateIndex("StateInterLoading");
	}
	public override void Update() {
		base.Update();
		// The cast assumes that every state in this context derives from FlowState; the null check
		// skips Escape while no state is active.
		if(Input.GetKeyDown(KeyCode.Escape) && state != null) {
			((FlowState)state).OnEscapeBack();
		}
	}
}
