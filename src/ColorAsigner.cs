/*
 * On Start, tints the sibling UI2DSprite with the ColorSet colour stored under id, or white when
 * the id is unknown.
 */
using UnityEngine;

public class ColorAsigner : MonoBehaviour {
	
	private UI2DSprite sprite;
	
	public string id;
	
	// Use this for initialization
	void Start () {
		sprite = GetComponent<UI2DSprite>();
		if (sprite == null) {
			Debug.Log("Sprite not set");
			return;
		}
		sprite.color = ColorSet.instance.Get(id);
	}
}
