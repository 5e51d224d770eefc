/*
 * Player character that follows horizontal input from TapControl, carries bean bags caught from
 * falling objects and drops them one per touch release in the unload area into BeanBagStack,
 * scoring each. A non-bag hit, or catching a sixth bag, kills it; it decrements lives, updates the
 * icons and reports the remaining count through onPenguinDied. Its State gates movement in Update,
 * and inputAdded keeps the TapControl subscriptions from being added or removed twice. Sprites are
 * swapped by string id from spriteParts, with the tint layer recoloured to the chosen player
 * colour each time.
 */
using UnityEngine;

//--------------------------------------
//--------------------------------------
public class Penguin : MonoBehaviour
{
	public enum State
	{
		None,
		Game,
		Pause,
		Dead,
	}
	
	//--------------------------------------
	//--------------------------------------
	[System.Serializable]
	public class SpritePart
	{
		public string				id;
		public Sprite 				color;
		public Sprite 				tint;
	}

	public SpriteRenderer rendererSpriteColor;
	public SpriteRenderer rendererSpriteTint;
	public ParticleSystem tears;
	public SpritePart[]				spriteParts;
	
	/// <summary>
	/// Horizontal clamp applied by SetPosition to the touch target.
	/// </summary>
	public float limitPenguinMinPosx			= -5.5f;
	public float limitPenguinMaxPosx			= 4.0f;
	public float positionSmoothDampTime			= 0.07f;
	/// <summary>
	/// Positions left of this x count as the unload area.
	/// </summary>
	public float unloadPositionx				= -5.0f;

	
	[HideInInspector]
	public Vector3					position;
	
	[HideInInspector]
	public float 					positionXTarget;
	float							positionXTargetRef;	
	
	int								beanBags;
	int								lives		= 3;

	public bool						died;
	
	public bool						inUnloadArea;

	State 							state;
	int								livesMax;

	Color							color;

	Score							score;
	
	TapControl						tapControl;
	BeanBagStack					beanBagStack;

	/// <summary>
	/// Prevents double subscription, which would make each input event fire twice.
	/// </summary>
	bool							inputAdded;
	
	AudioSource						soundOverloadLoop;
	AudioSource						soundOverload;
	
	public delegate void OnCallback(int lives);
	public OnCallback				onPenguinDied;
	
	//--------------------------------------
	//--------------------------------------
	public void SetLives(int lives)
	{
		// Sets both the maximum and the current count; ResetLives later restores to this maximum.
		livesMax		= lives;
		this.lives		= livesMax;
		
		LifeController.instance.UpdateLives(lives);
	}

	//--------------------------------------
	//--------------------------------------
	public void ResetLives()
	{
		lives			= livesMax;
		LifeController.instance.UpdateLives(lives);
	}

	//--------------------------------------
	//--------------------------------------
	public void SetColor(Color color)
	{
		this.color		= color;
		rendererSpriteTint.color	= color;
	}

	//--------------------------------------
	//--------------------------------------
	public void Pause(bool value)
	{
		if(value)
		{
			state	= State.Pause;
			RemoveInput();
		}
		else
		{
			state	= State.Game;
			AddInput();
		}
	}

	//--------------------------------------
	//--------------------------------------
	public void Initialize()
	{
		state			= State.Game;

		ResetBags();		
		AddInput();
		
		// Re-enables the collider that Stop and Die turn off, so ThrowObject's overlap check can
		// find the penguin again.
		collider2D.enabled		= true;
		
		died					= false;
		position.x				= 0;
		positionXTarget			= position.x;
	}

	//--------------------------------------
	//--------------------------------------
	void Die()
	{
		state					= State.Dead;
		
		RemoveInput();
		
		//penguin
		collider2D.enabled		= false;
		died					= true;
		// Decremented before the callback, so Gameplay receives the lives remaining; 0 ends the
		// level.
		lives--;
		
		tears.Stop();

		
		LifeController.instance.UpdateLives(lives);
		
		StopOverloadSounds();
		
		if(onPenguinDied != null)
		{
			onPenguinDied(lives);
		}

		Gameplay.instance.score.ResetMultiplier();
	}
	
	//--------------------------------------
	//--------------------------------------
	public void Stop()
	{
		state					= State.None;
		RemoveInput();


		collider2D.enabled		= false;
	}
	
	//--------------------------------------
	//--------------------------------------
	public void OnImpact(ThrowObject.Kind kind)
	{
		if(kind == ThrowObject.Kind.BeanBag)
		{
			AddBag();
		}
		else
		{
			Die();

			// Runs after Die so that the hit object's sprite, named after its Kind such as
			// "Anvil", is what remains shown.
			SetSprite(kind.ToString());
		}
	}
	
	//--------------------------------------
	//--------------------------------------
	void Start()
	{
		position				= this.transform.position;
		positionXTarget			= position.x;

		SetBagSprite();

		state					= State.None;

		score					= TransformUtil.GetComponent<Score>("Game");
	}
	
	//--------------------------------------
	//--------------------------------------
	public void SetData(TapControl tapControl, BeanBagStack beanBagStack)
	{
		this.tapControl			= tapControl;
		this.beanBagStack		= beanBagStack;
	}
	
	//--------------------------------------
	//--------------------------------------
	void AddInput()
	{
		// Subscriptions are added with a guard, so Initialize and Pause(false) can both call this
		// safely.
		if(inputAdded)
		{
			return;
		}
		
		tapControl.OnMovedCallback += OnMoved;
		tapControl.OnEndCallback += OnMoveEnd;
		tapControl.OnBeginCallback += OnMoveStart;
		
		inputAdded			= true;
	}
	
	//--------------------------------------
	//--------------------------------------
	void RemoveInput()
	{
		if(!inputAdded)
		{
			return;
		}
		
		tapControl.OnMovedCallback -= OnMoved;
		tapControl.OnEndCallback -= OnMoveEnd;
		tapControl.OnBeginCallback -= OnMoveStart;
		
		inputAdded			= false;
	}
	
	//--------------------------------------
	//--------------------------------------
	void OnMoved(Vector2 pos, Vector2 dPos)
	{
		if(died)
		{
			return;
		}
		
		if(Gameplay.instance.onPause)
		{
			return;
		}
		
		SetPosition(pos.x);
		
		
	}
	
	//--------------------------------------
	//--------------------------------------
	void OnMoveStart(Vector2 pos)
	{
		if(died)
		{
			return;
		}
		
		if(Gameplay.instance.onPause)
		{
			return;
		}
		
		SetPosition(pos.x);
	}
	
	//--------------------------------------
	//--------------------------------------
	void OnMoveEnd(bool isTap, Vector2 pos)
	{
		if(died)
		{
			return;
		}
		
		if(Gameplay.instance.onPause)
		{
			return;
		}
		
		// One bag is unloaded per release, tap or drag alike, only while standing in the unload
		// area.
		if(inUnloadArea)
		{
			if(HasBags())
			{
				SubBag();
				// This may fill the stack and trigger onBagsCompleted, ending the level.
				beanBagStack.AddBag();
				
				//adicionar score
				score.AddPoints();
			}
		}
	}
	
	//--------------------------------------
	//--------------------------------------
	public void SetLimits(float min, float max)
	{
		limitPenguinMinPosx 	= min;
		limitPenguinMaxPosx		= max;
	}

	//--------------------------------------
	//--------------------------------------
	public void SetPosition(float pos)
	{
		// e.g. a touch at x 6.0 is clamped to 4.0, and one at -7.0 to -5.5.
		positionXTarget			= pos;

		if(positionXTarget > limitPenguinMaxPosx) 
		{
			positionXTarget		= limitPenguinMaxPosx;
		}
		
		if(positionXTarget < limitPenguinMinPosx)
		{
			positionXTarget		= limitPenguinMinPosx;
		}
	}

	//--------------------------------------
	//--------------------------------------
	public void ForcePosition(float pos)
	{
		positionXTarget			= pos;
		// Moves the transform at once, even outside the Game state, where Update would not.
		position.x				= pos;
		this.transform.position	= position;
	}
	
	//--------------------------------------
	//--------------------------------------
	void Update()
	{
		if(state == State.Game)
		{
			// The penguin snaps straight to the target each frame.
			position.x				= positionXTarget;
			
			this.transform.position	= position;
			
			// Recomputed only during Game, so the flag keeps its last value while paused or dead.
			if(position.x < unloadPositionx)
			{
				inUnloadArea	= true;
			}
			else
			{
				inUnloadArea	= false;
			}
		}
	}
	
	//--------------------------------------
	//--------------------------------------
	public int GetBagCount()
	{
		return beanBags;
	}

	//--------------------------------------
	//--------------------------------------
	public bool HasBags()
	{
		return beanBags > 0;
	}
	
	//--------------------------------------
	//--------------------------------------
	public void ResetBags()
	{
		beanBags	= 0;
		SetBagSprite();
		
		tears.Stop();
	}
	
	//--------------------------------------
	//--------------------------------------
	public void AddBag()
	{
		beanBags++;
		
		// A sixth bag caps the count at 5, shows the overburden sprite and kills the penguin.
		if(beanBags > 5)
		{
			SoundManager.instance.PlaySound("game", "SFX_MG_2013_BeanCounters_BagOverloadPlayer", false);
			beanBags	= 5;
			SetSprite("Overburden");
			Die();
		}
		else
		{
			SoundManager.instance.PlaySound("game", "SFX_MG_2013_BeanCounters_BagCatch", false);
			
			
			// Overload sounds start once at four bags; the null check stops them restarting until
			// StopOverloadSounds clears the references.
			if(soundOverloadLoop == null && beanBags >= 4)
			{
				soundOverloadLoop	= SoundManager.instance.PlaySoundOnce("game", "SFX_MG_2013_BeanCounters_PlayerOverloadBagsLoop", true);
				soundOverload		= SoundManager.instance.PlaySoundOnce("game", "SFX_MG_2013_BeanCounters_PlayerOverloadBagsStart", false);
			}
			
			tears.Play();
			// Tear rate scales with load, e.g. 3 bags gives 15.
			tears.emissionRate	= beanBags * 5;
			
			SetBagSprite();
		}
	}

	//--------------------------------------
	//--------------------------------------
	public void SubBag()
	{
		beanBags--;
		
		// Dropping below four bags ends the overload sounds.
		if(beanBags < 4)
		{
			StopOverloadSounds();
		}
		
		// Removing a bag from zero leaves the count at 0 and stops the tears.
		if(beanBags < 0)
		{
			beanBags = 0;
			tears.Stop();
		}

		tears.emissionRate	= beanBags * 5;
		
		SetBagSprite();
	}
	
	//--------------------------------------
	//--------------------------------------
	void StopOverloadSounds()
	{
		if(soundOverloadLoop != null && soundOverloadLoop.isPlaying)
		{
			soundOverloadLoop.Stop();
			soundOverloadLoop		= null;
		}
		if(soundOverload != null && soundOverload.isPlaying)
		{
			soundOverload.Stop();
			soundOverload			= null;
		}
	}
	
	//--------------------------------------
	//--------------------------------------
	void SetBagSprite()
	{
		// e.g. three bags selects "Bag3".
		SetSprite("Bag" + beanBags);
	}

	//--------------------------------------
	//--------------------------------------
	void SetSprite(string id)
	{
		int index		= SearchSprite(id);
		
		// Unknown ids leave the current sprite in place.
		if(index == -1)
		{
			return;
		}
		
		SpritePart part	= spriteParts[index];
		
		rendererSpriteColor.sprite		= part.color;
		rendererSpriteTint.sprite		= part.tint;
		
		// The tint is reapplied because sprite swaps should keep the chosen colour.
		rendererSpriteTint.color		= color;
	}
	
	//--------------------------------------
	//--------------------------------------
	int SearchSprite(string id)
	{
		for(int i = 0; i < spriteParts.Length; i++)
		{
			if(spriteParts[i].id == id)
			{
				return i;
			}
		}
		
		return -1;
	}
}
