/*
 * Holds id/colour pairs set in the Inspector and registers itself as the static instance in Awake;
 * GetInstance instead looks up the object named "ColorSet". Get returns the first match, or white.
 */
using UnityEngine;

public class ColorSet : MonoBehaviour {
	
	public static ColorSet instance;
	
	[System.Serializable]
	public class ColorItem {
		public string id;
		public Color color = Color.white;
	}
	public ColorItem[] colorItems;
	
	public static ColorSet GetInstance () {
		ColorSet set = TransformUtil.GetComponent<ColorSet>("ColorSet");
		instance = set;
		return instance;
	}
	
	public Color Get(string id) {
		for (int i = 0; i < colorItems.Length; i++) {
			if (colorItems[i].id == id)
				return colorItems[i].color;
		}
		return Color.white;
	}
	
	private void Awake() {
		instance = this;
	}
}
