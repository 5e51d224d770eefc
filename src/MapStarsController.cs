/*
 * SetStars(n) gives the first n stars their full sprite and the rest their empty one; for example,
 * 2 fills stars 0 and 1 and empties star 2. Every method assumes three entries in each array, so n
 * must be 0 to 3.
 */
using UnityEngine;

public class MapStarsController : MonoBehaviour {
	
	public UI2DSprite[] stars;
	public Sprite[] empty;
	public Sprite[] full;
	
	public void SetStars(int stars) {
		for (int i = 0; i < stars; i++) {
			this.stars[i].sprite2D = full[i];
		}
		for (int i = stars; i < 3; i++) {
			this.stars[i].sprite2D = empty[i];
		}
	}
	
	public void ResetStars() {
		for (int i = 0; i < 3; i++) {
			stars[i].sprite2D = empty[i];
		}
	}
	
	public void Show() {
		for (int i = 0; i < 3; i++) {
			stars[i].gameObject.SetActive(true);
		}
	}
	
	public void Hide() {
		for (int i = 0; i < 3; i++) {
			stars[i].gameObject.SetActive(false);
		}
	}
}
