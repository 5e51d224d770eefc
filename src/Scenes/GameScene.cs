/*
 * Builds the whole Game scene in code through SceneParts, in one call to Build: cameras, a colour
 * table and a prefab table filled from parallel arrays, the framework objects, sound groups,
 * screens and popups, the flow states, and last the gameplay world. Buttons are linked to flow
 * states only by name: each button stores a state object's name and a method name. The StateX
 * objects created after the screens must therefore keep exactly the names used in the Button and
 * Switch calls. Balance.json and Languages.json are read from disk during Build, so a missing file
 * throws from Build itself.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The Game scene: the framework objects, the screens and popups with their buttons, the sound groups,
/// and the world the penguin plays in.
/// </summary>
public static class GameScene {
	
	/// <summary>
	/// Each name becomes both a child GameObject and its AudioClip under the "music" sound group.
	/// </summary>
	static readonly string[] musicSounds = { "Music_GameTheme", "Music_GameOver" };
	static readonly string[] gameSounds = {
		"SFX_MG_2013_BeanCounters_BagUnload", "SFX_MG_2013_BeanCounters_BagOverloadPlayer", "SFX_MG_2013_BeanCounters_BagCatch",
		"SFX_MG_2013_BeanCounters_PlayerOverloadBagsLoop", "SFX_MG_2013_BeanCounters_PlayerOverloadBagsStart",
		"SFX_MG_2013_BeanCounters_BagImpactGround", "SFX_MG_2013_BeanCounters_AnvilImpactGround", "SFX_MG_2013_BeanCounters_FishImpactGround",
		"SFX_MG_2013_BeanCounters_VaseImpactGround", "SFX_MG_2013_BeanCounters_AnvilImpactPlayer", "SFX_MG_2013_BeanCounters_FishImpactPlayer",
		"SFX_MG_2013_BeanCounters_VaseImpactPlayer", "SFX_MG_2013_BeanCounters_BagThrowWhoosh01", "SFX_MG_2013_BeanCounters_BagThrowWhoosh02",
		"SFX_MG_2013_BeanCounters_BagThrowWhoosh03", "SFX_MG_2013_BeanCounters_UICountdown321" };
	static readonly string[] frameworkSounds = { "btn_generic", "btn_close", "btn_play", "btn_toggle", "penguin_color", "star" };
	/// <summary>
	/// colorIds and colors are parallel arrays: index i of one pairs with index i of the other, so
	/// both must keep the same length and order. For example, index 1 gives the id "red" with
	/// colour (0.8, 0.1, 0.1), and the edit screen's swatch button "Color_red".
	/// </summary>
	static readonly string[] colorIds = { "navy", "red", "green", "yellow", "pink" };
	static readonly Color[] colors = { new Color(0f, 0f, 0.5f), new Color(0.8f, 0.1f, 0.1f), new Color(0.1f, 0.6f, 0.2f), new Color(0.9f, 0.8f, 0.1f), new Color(0.9f, 0.5f, 0.7f) };
	/// <summary>
	/// Each id here names a PrefabReplacer entry, the engine prefab it is paired with, and the
	/// sprite put on that prefab.
	/// </summary>
	static readonly string[] prefabIds = { "mainImage", "popup", "help", "popupOptions", "popupPause", "gui", "resultWon", "resultLost", "congrats" };
	
	/// <summary>
	/// BuildWorld must come after BuildGameplay, because it needs the gameplay screen Transform
	/// that BuildGameplay returns.
	/// </summary>
	public static void Build() {
		GameObject mainCamera = SceneParts.Add("Main Camera", null, 0f, 0f);
		// The MainCamera tag is what Unity's Camera.main looks for.
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<AspectRatioController>();
		GameObject guiCamera = SceneParts.Add("Camera", null);
		guiCamera.AddComponent<Camera>().orthographicSize = 1f;
		guiCamera.AddComponent<UIViewport>();
		
		// The loop fills one ColorItem per colour id, so ColorSet lookups use the same ids as the
		// swatches in BuildEdit.
		ColorSet colorSet = SceneParts.Add("ColorSet", null).AddComponent<ColorSet>();
		colorSet.colorItems = new ColorSet.ColorItem[colorIds.Length];
		for (int i = 0; i < colorIds.Length; i++) {
			colorSet.colorItems[i] = new ColorSet.ColorItem();
			colorSet.colorItems[i].id = colorIds[i];
			colorSet.colorItems[i].color = colors[i];
		}
		
		PrefabReplacer replacer = SceneParts.Add("ImageReplacer", null).AddComponent<PrefabReplacer>();
		replacer.prefabItems = new PrefabReplacer.PrefabItem[prefabIds.Length];
		for (int i = 0; i < prefabIds.Length; i++) {
			replacer.prefabItems[i] = new PrefabReplacer.PrefabItem();
			replacer.prefabItems[i].id = prefabIds[i];
			replacer.prefabItems[i].prefab = Engine.Prefab(prefabIds[i]);
			// The UI2DSprite goes on the prefab itself, with a sprite named after the id; for
			// example, "popup" gets Sprite "popup".
			replacer.prefabItems[i].prefab.AddComponent<UI2DSprite>().sprite2D = new Sprite(prefabIds[i]);
		}
		
		SceneParts.Add("User", null).AddComponent<User>().gameObject.tag = "User";
		SceneParts.Add("FrameworkController", null).AddComponent<FrameworkController>();
		// Data reads each file now, from the Data folder under the app's base directory.
		// ConfigManager gets the balance text and Configurator gets the languages text.
		SceneParts.Add("ConfigManager", null).AddComponent<ConfigManager>().configText = SceneParts.Data("Balance.json");
		SceneParts.Add("Configurator", null).AddComponent<Configurator>().configText = SceneParts.Data("Languages.json");
		BuildSounds();
		
		Transform screens = SceneParts.Add("ScreenManager", null).AddComponent<ScreenManager>().transform;
		// Shadow is created before any screen, so it is ScreenManager's first child, and it is
		// also stored in ScreenManager's shadow field.
		screens.GetComponent<ScreenManager>().shadow = SceneParts.Add("Shadow", screens).AddComponent<UIPanel>();
		BuildMain(screens);
		BuildMap(screens);
		BuildEdit(screens);
		Transform gameplayScreen = BuildGameplay(screens);
		BuildResult(screens);
		// The congratulation and inter-loading screens are built inline here, between the result
		// screen and the popups, so the screens' child order follows this sequence.
		Transform congrats = SceneParts.Screen("ScreenCongratulation", screens);
		SceneParts.Label("CongratulationTitle", congrats, "congrats");
		SceneParts.Add("CongratulationImageContainer", congrats);
		SceneParts.Button("ButtonDone", congrats, "StateCongratulation", "OnButtonDone", "generic", "done");
		SceneParts.Button("ButtonLink", congrats, "StateCongratulation", "OnButtonLink", "generic", "link");
		Transform interLoading = SceneParts.Screen("ScreenInterLoading", screens);
		SceneParts.Image("LoadingInterImage", interLoading, "loading");
		SceneParts.Label("InterLoadingLabel", interLoading, "loading");
		BuildPopups(screens);
		
		// These state names must match the stateName strings given to SceneParts.Button and Switch
		// above. For example, ButtonPlay targets "StateMain" with "OnButtonPlay".
		Transform flow = SceneParts.Add("FlowContext", null).AddComponent<FlowContext>().transform;
		SceneParts.Add("StateMain", flow).AddComponent<FlowStateMain>();
		SceneParts.Add("StateMap", flow).AddComponent<FlowStateMap>();
		SceneParts.Add("StateGameplay", flow).AddComponent<FlowStateGameplay>();
		SceneParts.Add("StateResult", flow).AddComponent<FlowStateResult>();
		SceneParts.Add("StateAbout", flow).AddComponent<FlowStateAbout>();
		SceneParts.Add("StateEdit", flow).AddComponent<FlowStateEdit>();
		SceneParts.Add("StateOptions", flow).AddComponent<FlowStateOptions>();
		SceneParts.Add("StatePause", flow).AddComponent<FlowStatePause>();
		SceneParts.Add("StateCongratulation", flow).AddComponent<FlowStateCongratulation>();
		SceneParts.Add("StateHelp", flow).AddComponent<FlowStateHelp>();
		SceneParts.Add("StateInterLoading", flow).AddComponent<FlowStateInterLoading>();
		
		// The gameplay screen is passed in so the penguin marker can be parented to it.
		BuildWorld(gameplayScreen);
	}
	
	static void BuildSounds() {
		SoundManager manager = SceneParts.Add("SoundManager", null).AddComponent<SoundManager>();
		manager.controllers = new List<SoundController>();
		// The theme loops; the game-over tune ends after 3 s, then the theme comes back.
		BuildSoundGroup("music", manager.transform, musicSounds, 3f);
		// Game effects and framework UI sounds get 0.5 s clips.
		BuildSoundGroup("game", manager.transform, gameSounds, 0.5f);
		BuildSoundGroup("framework", manager.transform, frameworkSounds, 0.5f);
	}
	
	/// <summary>
	/// Makes a group object named id with a SoundController of the same id. Under it, one
	/// AudioSource per name, each holding a clip of that name and the given length in seconds.
	/// </summary>
	static void BuildSoundGroup(string id, Transform parent, string[] sounds, float length) {
		GameObject group = SceneParts.Add(id, parent);
		group.AddComponent<SoundController>().id = id;
		for (int i = 0; i < sounds.Length; i++) {
			SceneParts.Add(sounds[i], group.transform).AddComponent<AudioSource>().clip = new AudioClip(sounds[i], length);
		}
	}
	
	static void BuildMain(Transform screens) {
		Transform main = SceneParts.Screen("ScreenMain", screens);
		SceneParts.Label("MainTitle", main, "title");
		UI2DSprite logo = SceneParts.Image("Logo", main, "logo_en");
		// The logo starts on logo_en. Its SwitchSprite lists the sprites in the same en, es order
		// as the language switch's ids in BuildPopups.
		SwitchSprite logoSwitch = logo.gameObject.AddComponent<SwitchSprite>();
		logoSwitch.id = "logo";
		logoSwitch.sprites = new Sprite[] { new Sprite("logo_en"), new Sprite("logo_es") };
		SceneParts.Add("MainImageContainer", main);
		SceneParts.Button("ButtonPlay", main, "StateMain", "OnButtonPlay", "play", "play");
		SceneParts.Button("ButtonInfo", main, "StateMain", "OnButtonInfo", "generic", "info");
		SceneParts.Button("ButtonHelp", main, "StateMain", "OnButtonHelp", "generic", "help");
		SceneParts.Button("ButtonCreate", main, "StateMain", "OnButtonCreate", "generic", "create");
		SceneParts.Button("ButtonOptions", main, "StateMain", "OnButtonOptions", "generic", "options");
		SceneParts.Button("ButtonExit", main, "StateMain", "onExit", "close", "exit");
	}
	
	static void BuildMap(Transform screens) {
		Transform map = SceneParts.Screen("ScreenMap", screens);
		SceneParts.Label("MapTitle", map, "map");
		// Levels are numbered 1 to 5. For i = 3 the loop makes button IconLevel3 with id "level3",
		// a child label IconLevel3Number showing "3", a lock image IconLevel3Lock, and stars
		// IconLevel3Star1 to IconLevel3Star3.
		for (int i = 1; i <= 5; i++) {
			// The caption is null, so SceneParts.Button adds no caption label. The number label
			// below also has no textId, so no SwitchText is attached to it.
			ButtonController button = SceneParts.Button("IconLevel" + i, map, "StateMap", "OnButtonLevel", "close", null);
			button.id = "level" + i;
			SceneParts.Label(button.name + "Number", button.transform, null).text = "" + i;
			LevelController level = button.gameObject.AddComponent<LevelController>();
			// The level's icon is a UI2DSprite on the button object itself, while the lock image
			// is a separate child; the locked, active and won sprites are handed to the
			// LevelController.
			level.icon = button.gameObject.AddComponent<UI2DSprite>();
			level.lockIcon = SceneParts.Image(button.name + "Lock", button.transform, "lock");
			level.iconLocked = new Sprite("levelLocked");
			level.iconActive = new Sprite("levelActive");
			level.iconWon = new Sprite("levelWon");
			level.starsController = SceneParts.Add("Stars", button.transform).AddComponent<MapStarsController>();
			level.starsController.stars = new UI2DSprite[3];
			level.starsController.empty = new Sprite[3];
			level.starsController.full = new Sprite[3];
			// Every star starts on starEmpty, and the empty and full arrays are indexed like
			// stars, so stars[s] pairs with empty[s] and full[s].
			for (int s = 0; s < 3; s++) {
				level.starsController.stars[s] = SceneParts.Image(button.name + "Star" + (s + 1), level.starsController.transform, "starEmpty");
				level.starsController.empty[s] = new Sprite("starEmpty");
				level.starsController.full[s] = new Sprite("starFull");
			}
		}
		SceneParts.Button("ButtonMapBack", map, "StateMap", "OnButtonBack", "close", "back");
	}
	
	static void BuildEdit(Transform screens) {
		Transform edit = SceneParts.Screen("ScreenEdit", screens);
		SceneParts.Label("EditTitle", edit, "edit");
		SceneParts.Image("EditPenguin", edit, "penguin").material = new Material("PenguinMask");
		SceneParts.Label("EditStarTitle", edit, "stars");
		// No textId is given, so no SwitchText is added and the label starts without text.
		SceneParts.Label("EditStarAmountLabel", edit, null);
		for (int i = 0; i < colorIds.Length; i++) {
			// One swatch per colour id. The button id and the ColorAsigner id are both that id,
			// which is also the ColorSet key built in Build.
			ButtonController swatch = SceneParts.Button("Color_" + colorIds[i], edit, "StateEdit", "OnColor", "color", null);
			swatch.id = colorIds[i];
			swatch.gameObject.AddComponent<UI2DSprite>().sprite2D = new Sprite("swatch");
			swatch.gameObject.AddComponent<ColorAsigner>().id = colorIds[i];
		}
		SceneParts.Button("ButtonEditBack", edit, "StateEdit", "OnButtonBack", "close", "back");
	}
	
	static Transform BuildGameplay(Transform screens) {
		Transform gameplay = SceneParts.Screen("ScreenGameplay", screens);
		SceneParts.Add("GUIContainer", gameplay);
		SceneParts.Label("ScoreValue", gameplay, null);
		SceneParts.Label("BagsCounter", gameplay, null);
		// MultiplierManager is a root object, while its five labels are children of the gameplay
		// screen. Index 0 shows "x1" and index 4 shows "x5", matching the index that Show takes.
		MultiplierManager multiplier = SceneParts.Add("MultiplierManager", null).AddComponent<MultiplierManager>();
		multiplier.multipliers = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			multiplier.multipliers[i] = SceneParts.Label("Multiplier" + (i + 1), gameplay, null).gameObject;
			multiplier.multipliers[i].GetComponent<UILabel>().text = "x" + (i + 1);
		}
		SceneParts.Button("ButtonGameplayPause", gameplay, "StateGameplay", "OnButtonPause", "generic", "pause");
		return gameplay;
	}
	
	static void BuildResult(Transform screens) {
		Transform result = SceneParts.Screen("ScreenResult", screens);
		SceneParts.Label("ResultTitle", result, "result");
		SceneParts.Add("ResultImageContainer", result);
		GameObject starsContainer = SceneParts.Add("ResultStarsContainer", result);
		ResultStarsController stars = starsContainer.AddComponent<ResultStarsController>();
		stars.panel = starsContainer.AddComponent<UIPanel>();
		stars.stars = new StarController[3];
		// For each of the three stars, alphaCurve rises from 0 to 1 over one unit and effectAlpha
		// falls from 1 to 0. effectScale goes from 1 to 2 by time 0.5, and the icon starts on
		// starEmpty.
		for (int i = 0; i < 3; i++) {
			StarController star = SceneParts.Add("ResultStar" + (i + 1), starsContainer.transform).AddComponent<StarController>();
			star.icon = SceneParts.Image(star.name + "Icon", star.transform, "starEmpty");
			star.effect = SceneParts.Image(star.name + "Effect", star.transform, "starEffect");
			star.spriteFull = new Sprite("starFull");
			star.spriteComplete = new Sprite("starEmpty");
			star.alphaCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
			star.effectAlpha = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0f));
			star.effectScale = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, 2f));
			stars.stars[i] = star;
		}
		// The result buttons sit on their own UIPanel child, apart from the stars container's
		// panel.
		Transform buttons = SceneParts.Add("ResultButtonPanel", result).AddComponent<UIPanel>().transform;
		SceneParts.Button("ButtonOk", buttons, "StateResult", "OnButtonOk", "generic", "ok");
		SceneParts.Button("ResultButtonCancel", buttons, "StateResult", "OnButtonCancel", "close", "cancel");
		SceneParts.Button("ButtonReplay", buttons, "StateResult", "OnButtonReplay", "generic", "replay");
	}
	
	static void BuildPopups(Transform screens) {
		Transform about = SceneParts.Screen("PopupAbout", screens);
		SceneParts.Label("AboutTitle", about, "about");
		SceneParts.Label("AboutText", about, "about_text");
		SceneParts.Add("AboutImageContainer", about);
		SceneParts.Button("ButtonAboutBack", about, "StateAbout", "OnButtonBack", "close", "back");
		
		Transform help = SceneParts.Screen("PopupHelp", screens);
		SceneParts.Label("HelpTitle", help, "help");
		SceneParts.Label("HelpText", help, "help_text");
		SceneParts.Add("HelpImageContainer", help);
		SceneParts.Button("ButtonHelpBack", help, "StateHelp", "OnButtonBack", "close", "back");
		
		Transform options = SceneParts.Screen("PopupOptions", screens);
		SceneParts.Label("OptionsTitle", options, "options");
		SceneParts.Add("OptionsImageContainer", options);
		// Each switch item's sprite is named after the switch plus the id. For example, this
		// switch makes OptionMusicButtonOn and OptionMusicButtonOff, and the language switch makes
		// OptionLanguageButtonen and OptionLanguageButtones.
		SceneParts.Switch("OptionMusicButton", options, "StateOptions", "OnButtonMusicSwitch", "music", "On", "Off");
		SceneParts.Switch("OptionSoundButton", options, "StateOptions", "OnButtonSoundSwitch", "sound", "On", "Off");
		SceneParts.Switch("OptionLanguageButton", options, "StateOptions", "OnButtonLanguageChange", "language", "en", "es");
		SceneParts.Button("ButtonOptionsBack", options, "StateOptions", "OnButtonBack", "close", "back");
		
		Transform pause = SceneParts.Screen("PopupPause", screens);
		SceneParts.Label("PauseTitle", pause, "pause");
		SceneParts.Add("PauseImageContainer", pause);
		// The pause popup uses the same music and sound handler names, but on StatePause, and it
		// has no language switch.
		SceneParts.Switch("PauseMusicButton", pause, "StatePause", "OnButtonMusicSwitch", "music", "On", "Off");
		SceneParts.Switch("PauseSoundButton", pause, "StatePause", "OnButtonSoundSwitch", "sound", "On", "Off");
		SceneParts.Button("ButtonPauseHelp", pause, "StatePause", "OnButtonHelp", "generic", "help");
		SceneParts.Button("ButtonPauseQuit", pause, "StatePause", "OnButtonQuit", "close", "quit");
		SceneParts.Button("ButtonPauseBack", pause, "StatePause", "OnButtonBack", "close", "back");
	}
	
	/// <summary>
	/// The world, in the main camera's units: objects come down to y = -3 between x = -6 and 4.5; the
	/// penguin stands at y = -2.5; the unload area is x < -5.
	/// </summary>
	static void BuildWorld(Transform gameplayScreen) {
		// The Game object carries Gameplay and Score and is tagged "Game". The fields set on
		// gameplay below are its links to the penguin, input, thrower, truck and bag stack.
		Gameplay gameplay = SceneParts.Add("Game", null).AddComponent<Gameplay>();
		gameplay.gameObject.tag = "Game";
		gameplay.gameObject.AddComponent<Score>();
		
		GameObject lifePrefab = Engine.Prefab("Life");
		// PenguinLife's tint is the SpriteRenderer on the same prefab, so SetColor recolours the
		// life sprite itself.
		lifePrefab.AddComponent<PenguinLife>().tint = lifePrefab.AddComponent<SpriteRenderer>();
		lifePrefab.GetComponent<SpriteRenderer>().sprite = new Sprite("life");
		LifeController lives = SceneParts.Add("LifeController", null, -6f, 4.2f).AddComponent<LifeController>();
		lives.life = lifePrefab;
		lives.offsetX = 0.8f;
		
		GameObject penguinGO = SceneParts.Add("Penguin", null, 0f, -2.5f);
		penguinGO.layer = LayerMask.NameToLayer("Penguin");
		// The penguin's hit circle has radius 0.8, twice the 0.4 given to each thrown object's
		// collider in ThrowPrefab.
		penguinGO.AddComponent<CircleCollider2D>().radius = 0.8f;
		Penguin penguin = penguinGO.AddComponent<Penguin>();
		penguin.rendererSpriteColor = SceneParts.Add("PenguinBody", penguinGO.transform).AddComponent<SpriteRenderer>();
		penguin.rendererSpriteTint = SceneParts.Add("PenguinTint", penguinGO.transform).AddComponent<SpriteRenderer>();
		penguin.tears = SceneParts.Add("Tears", penguinGO.transform).AddComponent<ParticleSystem>();
		// Ten parts, Bag0 to Bag5 plus Anvil, FlowerPot, Fish and Overburden. Each gets a colour
		// sprite and a tint sprite with a Tint suffix, for example Bag3 and Bag3Tint.
		string[] parts = { "Bag0", "Bag1", "Bag2", "Bag3", "Bag4", "Bag5", "Anvil", "FlowerPot", "Fish", "Overburden" };
		penguin.spriteParts = new Penguin.SpritePart[parts.Length];
		for (int i = 0; i < parts.Length; i++) {
			penguin.spriteParts[i] = new Penguin.SpritePart();
			penguin.spriteParts[i].id = parts[i];
			penguin.spriteParts[i].color = new Sprite(parts[i]);
			penguin.spriteParts[i].tint = new Sprite(parts[i] + "Tint");
		}
		gameplay.penguin = penguin;
		
		gameplay.tapControl = SceneParts.Add("TapControl", null).AddComponent<TapControl>();
		// layerStoppers is set to an empty array rather than left null.
		gameplay.tapControl.layerStoppers = new string[0];
		
		// The thrower starts at (10.24, 3.5), right of the 4.5 edge of the landing band. It holds
		// one prefab per ThrowObject.Kind.
		gameplay.thrower = SceneParts.Add("Thrower", null, 10.24f, 3.5f).AddComponent<Thrower>();
		gameplay.thrower.throwObjects = new ThrowObject[] {
			ThrowPrefab("BeanBag", ThrowObject.Kind.BeanBag),
			ThrowPrefab("Anvil", ThrowObject.Kind.Anvil),
			ThrowPrefab("FlowerPot", ThrowObject.Kind.FlowerPot),
			ThrowPrefab("Fish", ThrowObject.Kind.Fish) };
		
		SpriteRenderer truck = SceneParts.WorldSprite("Truck", null, "truck", 6f, 3f);
		Animator truckAnimator = truck.gameObject.AddComponent<Animator>();
		// By these AddState arguments, "arrive" enters TruckArrive, which passes to TruckIdle
		// after 1.5 s. "leave" enters TruckLeave, which returns to TruckOut after 1.5 s.
		truckAnimator.AddState("Base.TruckOut");
		truckAnimator.AddState("Base.TruckArrive", 1.5f, "Base.TruckIdle");
		truckAnimator.AddState("Base.TruckIdle");
		truckAnimator.AddState("Base.TruckLeave", 1.5f, "Base.TruckOut");
		truckAnimator.AddTrigger("arrive", "Base.TruckArrive");
		truckAnimator.AddTrigger("leave", "Base.TruckLeave");
		gameplay.truckController = truck.gameObject.AddComponent<TruckController>();
		gameplay.truckController.truckAnimator = truckAnimator;
		
		// The bag pile is at (-6.3, -3), inside the unload area x < -5, and each piled bag is a
		// PiledBag prefab showing the "bag" sprite.
		gameplay.beanBagStack = SceneParts.Add("BeanBagStack", null, -6.3f, -3f).AddComponent<BeanBagStack>();
		gameplay.beanBagStack.beanBagPrefab = Engine.Prefab("PiledBag");
		gameplay.beanBagStack.beanBagPrefab.AddComponent<SpriteRenderer>().sprite = new Sprite("bag");
		
		// The arrow sits at (-6, -0.5), above the unload area, and its ArrowMarker gets the same
		// SpriteRenderer.
		SpriteRenderer arrow = SceneParts.WorldSprite("ArrowMarker", null, "arrow", -6f, -0.5f);
		arrow.gameObject.AddComponent<ArrowMarker>().spriteRenderer = arrow;
		
		GameObject timer = SceneParts.Add("NumberTimer", null);
		Animator timerAnimator = timer.AddComponent<Animator>();
		timerAnimator.AddState("Base.Idle");
		// "start" enters Count3. Each count lasts 1 s, names PlayTickSound, and passes to the next
		// state, so 3, 2, 1 take 3 s before Idle.
		timerAnimator.AddState("Base.Count3", 1f, "Base.Count2", "PlayTickSound");
		timerAnimator.AddState("Base.Count2", 1f, "Base.Count1", "PlayTickSound");
		timerAnimator.AddState("Base.Count1", 1f, "Base.Idle", "PlayTickSound");
		timerAnimator.AddTrigger("start", "Base.Count3");
		timer.AddComponent<TimerSound>();
		
		// The marker is a GUI child of the gameplay screen and follows the penguin's Transform in
		// Screen space.
		Convert3dToGUI follower = SceneParts.Add("PenguinMarker", gameplayScreen).AddComponent<Convert3dToGUI>();
		follower.target = penguinGO.transform;
		follower.spaceKind = Convert3dToGUI.SpaceKind.Screen;
	}
	
	/// <summary>
	/// A thrown object: it flies from the truck and comes down to the ground over one curve unit.
	/// </summary>
	static ThrowObject ThrowPrefab(string name, ThrowObject.Kind kind) {
		GameObject prefab = Engine.Prefab(name);
		prefab.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
		prefab.AddComponent<CircleCollider2D>().radius = 0.4f;
		Animator animator = prefab.AddComponent<Animator>();
		animator.AddState("Base.Falling");
		// "die" sends the object to Ground, which passes to Dead after 0.5 s.
		animator.AddState("Base.Ground", 0.5f, "Base.Dead");
		animator.AddState("Base.Dead");
		animator.AddTrigger("die", "Base.Ground");
		ThrowObject throwObject = prefab.AddComponent<ThrowObject>();
		throwObject.animatorThrowObject = animator;
		// Keys give height against curve time: 3.5 at 0, the same y as the thrower, 3 at 0.8, then
		// -3, the ground level, at 1.
		throwObject.heightCurve = new AnimationCurve(new Keyframe(0f, 3.5f), new Keyframe(0.8f, 3f), new Keyframe(1f, -3f));
		throwObject.kind = kind;
		return throwObject;
	}
}
