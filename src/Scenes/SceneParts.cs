using UnityEngine;

/// <summary>
/// The pieces both scenes are built from, standing in for what the Unity scene files would hold.
/// Art is a named blank placeholder.
/// </summary>
public static class SceneParts {
	
	public static GameObject Add(string name, Transform parent) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}
	
	public static GameObject Add(string name, Transform parent, float x, float y) {
		GameObject go = Add(name, parent);
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}
	
	public static TextAsset Data(string file) {
		return new TextAsset(System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Data", file)));
	}
	
	/// <summary>
	/// A screen or popup: a panel that fades in over 0.3 s.
	/// </summary>
	public static Transform Screen(string name, Transform parent) {
		GameObject go = Add(name, parent);
		go.AddComponent<UIPanel>();
		go.AddComponent<Panel.ScreenAlpha>().curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.3f, 0.91f));
		return go.transform;
	}
	
	public static UILabel Label(string name, Transform parent, string textId) {
		UILabel label = Add(name, parent).AddComponent<UILabel>();
		if (textId != null) {
			label.gameObject.AddComponent<SwitchText>().id = textId;
		}
		return label;
	}
	
	public static UI2DSprite Image(string name, Transform parent, string sprite) {
		UI2DSprite image = Add(name, parent).AddComponent<UI2DSprite>();
		image.sprite2D = new Sprite(sprite);
		return image;
	}
	
	public static SpriteRenderer WorldSprite(string name, Transform parent, string sprite, float x, float y) {
		SpriteRenderer renderer = Add(name, parent, x, y).AddComponent<SpriteRenderer>();
		renderer.sprite = new Sprite(sprite);
		return renderer;
	}
	
	/// <summary>
	/// A button that, when released, calls methodName on the state named stateName, with a caption.
	/// </summary>
	public static ButtonController Button(string name, Transform parent, string stateName, string methodName, string soundId, string captionId) {
		GameObject go = Add(name, parent);
		ButtonController button = go.AddComponent<ButtonController>();
		button.gameObjectName = stateName;
		button.methodName = methodName;
		button.soundId = soundId;
		go.AddComponent<Animator>();
		go.AddComponent<BoxCollider>();
		if (captionId != null) {
			Label(name + "Label", go.transform, captionId);
		}
		return button;
	}
	
	/// <summary>
	/// A switch button whose sprite shows one of ids.
	/// </summary>
	public static SwitchElement Switch(string name, Transform parent, string stateName, string methodName, string captionId, params string[] ids) {
		ButtonController button = Button(name, parent, stateName, methodName, "toggle", captionId);
		button.gameObject.AddComponent<UI2DSprite>();
		SwitchElement element = button.gameObject.AddComponent<SwitchElement>();
		element.items = new SwitchElement.SpriteItem[ids.Length];
		for (int i = 0; i < ids.Length; i++) {
			element.items[i] = new SwitchElement.SpriteItem();
			element.items[i].id = ids[i];
			element.items[i].sprite = new Sprite(name + ids[i]);
		}
		return element;
	}
}
