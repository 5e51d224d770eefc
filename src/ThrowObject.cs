/*
 * A thrown item that flies from posXFrom to posXTo while its height follows heightCurve, with time
 * scaled by speed. Each falling frame it checks for overlap with the Penguin layer; on contact it
 * sends OnImpact with its Kind, plays a hit sound and destroys itself. When the curve runs out it
 * plays the die animation and ground sound, resets the score multiplier if it is a bag, and
 * destroys itself once the animator enters Base.Dead. While Gameplay is paused the animator is
 * frozen and nothing moves.
 */
using UnityEngine;

public class ThrowObject : MonoBehaviour 
{
	//--------------------------------------
	//--------------------------------------
	public enum State
	{
		Falling,
		Dying,
	}

	public enum Kind
	{
		Anvil,
		FlowerPot,
		Fish,
		BeanBag,
	}
	
	public Animator animatorThrowObject;
	public AnimationCurve heightCurve;
	public Kind kind;
	
	float time;
	float lapse;
	
	Vector3 position;
	
	int deadId;
	int nameHashPrev;
	int nameHash;
	
	State state;		
	AnimatorStateInfo info;
	
	CircleCollider2D circleCollider;
	
	int mask;

	float posXFrom;
	float posXTo;
	float speed;

	//--------------------------------------
	//--------------------------------------
	void Awake()
	{
		circleCollider		= (CircleCollider2D) this.collider2D;

		position			= this.transform.position;
		
		time				= 0;
		// Flight length is the last curve key's time; e.g. a key at 2.0 with speed 1.5 lands in
		// about 1.33 s.
		lapse				= heightCurve.keys[heightCurve.keys.Length - 1].time;
		deadId				= Animator.StringToHash("Base.Dead");
		
		mask				= 1 << LayerMask.NameToLayer("Penguin");
	}
	
	//--------------------------------------
	//--------------------------------------
	void Update()
	{
		if(Gameplay.instance.onPause)
		{
			animatorThrowObject.speed	= 0;
			return;
		}
		
		if(state == State.Falling)
		{
			if(! Gameplay.instance.onPause)
			{
				animatorThrowObject.speed	= 1.0f * speed;
			}
			
			time		+= Time.deltaTime * speed;
			
			// Progress through the flight is clamped to 1 so the final frame sits exactly on the
			// curve end.
			float f		= time / lapse;
			
			if(f > 1)
			{
				f		= 1;
			}
			
			SetPosition(f);
			
			// Landing switches to Dying, but the overlap check below still runs this frame.
			if(time > lapse)
			{
				state	= State.Dying;
				animatorThrowObject.SetTrigger("die");
				
				if(kind == Kind.BeanBag)
				{
					Gameplay.instance.score.ResetMultiplier();

					SoundManager.instance.PlaySoundOnce("game", "SFX_MG_2013_BeanCounters_BagImpactGround", false);
				}
				
				if(kind == Kind.Anvil)
				{
					SoundManager.instance.PlaySoundOnce("game", "SFX_MG_2013_BeanCounters_AnvilImpactGround", false);
				}
				
				if(kind == Kind.Fish)
				{
					SoundManager.instance.PlaySoundOnce("game", "SFX_MG_2013_BeanCounters_FishImpactGround", false);
				}
				
				if(kind == Kind.FlowerPot)
				{
					SoundManager.instance.PlaySoundOnce("game", "SFX_MG_2013_BeanCounters_VaseImpactGround", false);
				}

			}
			
			Vector2 pos;
			
			pos.x		= position.x;
			pos.y		= position.y;
			
			// The circle sits at the collider's offset from the stored position, using the
			// collider's unscaled radius.
			Collider2D colChecker	= Physics2D.OverlapCircle(pos + circleCollider.center, circleCollider.radius, mask);
			
			if(colChecker != null)
			{
				Penguin penguin	= colChecker.transform.gameObject.GetComponent<Penguin>();				
				if(penguin != null)
				{
					// Any overlap on the Penguin layer ends the object, even if no Penguin
					// component is found.
					penguin.SendMessage("OnImpact", kind);
				}
				
				if(kind == Kind.Anvil)
				{
					SoundManager.instance.PlaySoundOnce("game", "SFX_MG_2013_BeanCounters_AnvilImpactPlayer", false);
				}
				
				if(kind == Kind.Fish)
				{
					SoundManager.instance.PlaySoundOnce("game", "SFX_MG_2013_BeanCounters_FishImpactPlayer", false);
				}
				
				if(kind == Kind.FlowerPot)
				{
					SoundManager.instance.PlaySoundOnce("game", "SFX_MG_2013_BeanCounters_VaseImpactPlayer", false);
				}
				
				GameObject.Destroy(this.gameObject);
			}
		}
		
		if(state == State.Dying)
		{
			animatorThrowObject.speed		= 1;
			
			info							= animatorThrowObject.GetCurrentAnimatorStateInfo(0);
			nameHashPrev					= nameHash;
			nameHash						= info.nameHash;
			
			// The animator state is compared with the previous frame's so the object is destroyed
			// on entering Base.Dead.
			if(nameHash != nameHashPrev)
			{
				if(nameHash == deadId)
				{
					GameObject.Destroy(this.gameObject);

				}
			}			
		}
	}

	//--------------------------------------
	//--------------------------------------
	void SetPosition(float f)
	{
		// e.g. from 10.24 to 0.0 at f 0.5 gives x 5.12.
		position.x					= posXFrom + (posXTo - posXFrom) * f;
		position.y					= heightCurve.Evaluate(f);
		
		this.transform.position		= position;
	}

	//--------------------------------------
	//--------------------------------------
	public void Throw(float from, float to, float speed)
	{
		posXFrom			= from;
		posXTo				= to;
		this.speed			= speed;

		SetPosition(0);
	}
}
