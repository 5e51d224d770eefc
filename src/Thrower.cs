/*
 * Spawns ThrowObjects on a timer while in the Throwing state. Time advances at throwRatio, and
 * each time it passes throwTime one object is picked by weighted random from percents and thrown
 * from x 10.24 to a random landing x at fallSpeed. Initialize starts or restarts the timer from
 * zero; Stop halts spawning but leaves objects already in flight.
 */
using UnityEngine;

//--------------------------------------
//--------------------------------------
public class Thrower : MonoBehaviour
{
	//--------------------------------------
	//--------------------------------------
	public enum State
	{
		None,
		Throwing,
	}
	
	public ThrowObject[] throwObjects;
	
	float[] percents;
	
	State state;
	float time;

	float throwTime		= 1.0f;
	float throwRatio	= 1.0f;
	float fallSpeed		= 1.0f;
	
	int objectIndex		= -1;
	int objectIndexPrev;
	
	//--------------------------------------
	//--------------------------------------
	void Awake()
	{
		// Default weights used until SetPercent changes them; index order matches throwObjects.
		percents 		= new float[4];
		percents[0] 	= 60;
		percents[1] 	= 20;
		percents[2] 	= 10;
		percents[3] 	= 10;
	}

	//--------------------------------------
	//--------------------------------------
	public void SetPercent(int index, int value)
	{
		percents[index]		= value;
	}

	//--------------------------------------
	//--------------------------------------
	void Update()
	{
		if(state == State.Throwing)
		{
			time		+= Time.deltaTime * throwRatio;
			
			if(time > throwTime)
			{
				// Subtracting rather than zeroing keeps the overshoot, e.g. time 1.1 with
				// throwTime 1.0 carries 0.1 forward.
				time	-= throwTime;
				Throw();
			}
		}
	}

	//--------------------------------------
	//--------------------------------------
	public void SetThrowRatio(float ratio)
	{
		throwRatio		= ratio;
	}
	
	//--------------------------------------
	//--------------------------------------
	public void SetThrowTime(float time)
	{
		throwTime		= time;
	}
	
	//--------------------------------------
	//--------------------------------------
	public void SetFallSpeed(float fallSpeed)
	{
		this.fallSpeed	= fallSpeed;
	}
	
	//--------------------------------------
	//--------------------------------------
	public void Initialize()
	{
		state			= State.Throwing;
		time			= 0;
	}
	
	//--------------------------------------
	//--------------------------------------
	public void Stop()
	{
		state			= State.None;
	}
	
	//--------------------------------------
	//--------------------------------------
	void Throw()
	{
		objectIndexPrev	= objectIndex;
		
		objectIndex		= GetThrowObjectIndex(percents);
		
		// Picking the same index twice in a row falls back to index 0.
		if(objectIndex == objectIndexPrev)
		{
			objectIndex = 0;
		}
		
		GameObject go	= (GameObject)Instantiate(throwObjects[objectIndex].gameObject);
		
		ThrowObject throwObject	= go.GetComponent<ThrowObject>();
		
		if(objectIndex == 0)
		{
			// Index 0 lands between -5.0 and 4.5; the others may reach -6.0.
			throwObject.Throw(10.24f, Random.Range(-5.0f, 4.5f), fallSpeed);
		}
		else
		{
			throwObject.Throw(10.24f, Random.Range(-6.0f, 4.5f), fallSpeed);
		}
		
		int id					= (int)(Random.value * 3) + 1;
		
		SoundManager.instance.PlaySound("game", "SFX_MG_2013_BeanCounters_BagThrowWhoosh0" + id, false);
	}

	//--------------------------------------
	//--------------------------------------
	int GetThrowObjectIndex(float[] percents)
	{
		float sum	= 0;
		
		for(int i = 0; i < percents.Length; i++)
		{
			sum			+= percents[i];
		}
		
		// Weighted pick: with 60, 20, 10, 10 and random 75, 75 is not below 60, then 15 is below
		// 20, so index 1.
		float random	= Random.Range(0.0f, sum);
		
		for(int i = 0; i < percents.Length; i++)
		{
			if(random < percents[i])
			{
				return i;
			}
			
			random		-= percents[i];
		}
		
		// Reached only if the draw equals the full sum.
		return 0;
	}
}
