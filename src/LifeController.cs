/*
 * Builds the row of life icons from a prefab, recolours them and shows or hides them to match a
 * life count. Create must run before SetColor or UpdateLives, since both read the list it fills.
 * Each Create destroys the previous icons, so calling it again per level does not pile up copies.
 */
using UnityEngine;
using System.Collections.Generic;

public class LifeController : MonoBehaviour
{
	public static LifeController instance;
	
	public GameObject life;
	
	public float	offsetX;
	
	List<PenguinLife> lives;

	//--------------------------------------
	//--------------------------------------
	void Awake()
	{
		instance	= this;
	}

	//--------------------------------------
	//--------------------------------------
	public void Create(int amount)
	{
		// Icons from an earlier Create are destroyed before the list is replaced.
		if(lives != null)
		{
			for(int i = 0; i < lives.Count; i++)
			{
				Destroy(lives[i].gameObject);
			}
		}
		
		lives			= new List<PenguinLife>();
		
		for(int i = 0; i < amount; i++)
		{
			GameObject life		= (GameObject) Instantiate(this.life);
			
			PenguinLife comp	= life.GetComponent<PenguinLife>();
			
			life.transform.parent	= this.transform;
			// Icons are spaced along local x, e.g. offsetX 0.5 puts the third icon at 1.0.
			life.transform.localPosition = new Vector3(offsetX * i, 0, 0);
			
			lives.Add(comp);
		}
	}

	//--------------------------------------
	//--------------------------------------
	public void SetColor(Color color)
	{
		for(int i = 0; i < lives.Count; i++)
		{
			lives[i].SetColor(color);
		}
	}

	//--------------------------------------
	//--------------------------------------
	public void UpdateLives(int lives)
	{
		// The first count icons are shown and the rest hidden; a count above the number of icons
		// created would index past the list.
		for(int i = 0; i < lives; i++)
		{
			this.lives[i].Show();
		}
		
		for(int i = lives; i < this.lives.Count; i++)
		{
			this.lives[i].Hide();
		}
	}
}
