using UnityEngine;

public class ArrowMarker : MonoBehaviour 
{
	public SpriteRenderer spriteRenderer;

	Color color;

	// Use this for initialization
	void Start () 
	{
		color = spriteRenderer.color;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Fully visible only while the penguin stands in the unload area carrying bags, otherwise
		// transparent.
		SetColor((Gameplay.instance.penguin.inUnloadArea == true && Gameplay.instance.penguin.HasBags() == true) ? 1.0f : 0.0f);
	}

	void SetColor(float alpha)
	{
		color.a = alpha;
		spriteRenderer.color = color; 
	}
}
