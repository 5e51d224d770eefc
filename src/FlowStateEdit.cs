/*
 * Lets the player recolor the penguin. On entry it records where it was opened from, shows the
 * screen, applies the saved color and shows the total stars. Each color button stores the chosen
 * id and color and repaints the sprite. Back or Escape saves the data, reports the color, and then
 * goes to the map for a new user or to the main state otherwise.
 */
using UnityEngine;

public class FlowStateEdit : FlowState {
	UI2DSprite penguin;
	UILabel starsAmount;
	Material penguinMaterial;
	string openFrom;

	public override void Initialize () {
		base.Initialize ();
		penguin = TransformUtil.GetComponent<UI2DSprite>("EditPenguin");
		// The sprite gets its own copy of the material, so the color set in ChangeColor changes
		// only this sprite and not the shared original.
		penguinMaterial = new Material(penguin.material);
		penguin.material = penguinMaterial;
		starsAmount = TransformUtil.GetComponent<UILabel>("EditStarAmountLabel");
	}

	public override void Begin (params object[] parameters)
	{
		Metrics.PageView_EditPenguin(User.instance.newUser);
		// Begin needs a string as its first argument; calling it with no arguments throws, and any
		// value other than "newUser" leads back to the main state.
		openFrom = (string)parameters[0];
		screenManager.Open("ScreenEdit", EditOpened);
		ChangeColor();
		starsAmount.text = "" + User.instance.GetTotalStarsCount();
	}
	void EditOpened() {

	}

	void OnButtonBack(Object obj) {
		EditClosed();
	}
	void EditClosed() {

		User.instance.penguinColored = true;
		User.instance.SaveData();
		Metrics.EditPenguin("EditScreen", User.instance.penguinColor, User.instance.GetLastLevelUnlocked());

		if(openFrom == "newUser")
			SetState(FlowContext.stateMap);
		else
			SetState(FlowContext.stateMain);
	}
	public override void OnEscapeBack() {
		EditClosed();
	}
	void OnColor(Object obj) {
		// The sender must be a ButtonController, because its id selects both the stored color id
		// and the color taken from ColorSet.
		ButtonController buttonController = (ButtonController)obj;
		User.instance.penguinColorId = buttonController.id;
		User.instance.SetPenguinColor(ColorSet.instance.Get(buttonController.id));
		ChangeColor();
	}
	void ChangeColor() {
		penguinMaterial.SetColor("_Color", User.instance.penguinColor);
		penguinMaterial.SetTexture("_MainTex", penguinMaterial.GetTexture("_MainTex"));
		penguinMaterial.SetTexture("_Mask", penguinMaterial.GetTexture("_Mask"));
		penguin.SetDirty();

		// A sprite that has no panel only gets SetDirty, with no panel refresh.
		if(penguin.panel != null) {
			penguin.panel.Refresh();
		}
	}
}
