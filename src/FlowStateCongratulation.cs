/*
 * Opens the congratulation screen, rebuilds its image from a prefab on every entry, and reports
 * the finished game with stars per level and a one-based level number; when the screen has opened,
 * it marks the congratulation as shown for the user.
 */
using UnityEngine;

public class FlowStateCongratulation : FlowState {
	PrefabReplacer prefabReplacer;
	Transform congratsImageContainer;
	GameObject congratsGO;

	public override void Initialize () {
		base.Initialize ();

		prefabReplacer = TransformUtil.GetComponent<PrefabReplacer>("ImageReplacer");
		congratsImageContainer = TransformUtil.GetComponent<Transform>("CongratulationImageContainer");
	}

	public override void Begin (params object[] parameters)
	{
		screenManager.Open("ScreenCongratulation", CongratulationOpened);

		// Destroying the previous instance keeps repeated entries from stacking copies in the
		// container.
		if(congratsGO != null)
			Object.Destroy(congratsGO);

		congratsGO = prefabReplacer.Instantiate(congratsImageContainer, "congrats");
		congratsGO.SendMessage("OnTint", SendMessageOptions.DontRequireReceiver);

		// currentLevelIndex is zero-based, so an index of 4 is reported as level 5.
		Metrics.GameFinished("CongratulationsScreen", User.instance.GetStarsPerLevel(), User.instance.currentLevelIndex+1);
	}
	void CongratulationOpened() {
		User.instance.allLevelsCongratsDone = true;
	}
	void OnButtonDone(Object obj) {
		SetState(FlowContext.stateMain);
	}
	void OnButtonLink(Object obj) {

	}
}
