using UnityEngine;

/// <summary>
/// One life icon, tinted with the penguin's colour.
/// </summary>
public class PenguinLife : MonoBehaviour {
	
	public SpriteRenderer tint;
	
	public void SetColor(Color color) {
		tint.color = color;
	}
	
	public void Show() {
		gameObject.SetActive(true);
	}
	
	public void Hide() {
		gameObject.SetActive(false);
	}
}
