/*
 * Turns mouse or single-touch input into begin, move and end callbacks with positions in the game
 * camera's world space. On desktop it reads mouse button 0; a press that starts over a collider on
 * one of the layerStoppers layers, seen from the GUI camera, is ignored. On mobile it follows the
 * first finger to begin and ignores the others until that finger ends. The end callback reports
 * whether the gesture counted as a tap, with different rules per platform.
 */
using UnityEngine;

//--------------------------------------
//--------------------------------------
public class TapControl : MonoBehaviour
{
	//---------------------------------------------
	//---------------------------------------------	
	public delegate void BeginDelegate(Vector2 pos);
	public delegate void MovedDelegate(Vector2 pos, Vector2 dPos);
	public delegate void EndDelegate(bool isTap, Vector2 pos);
	
	//---------------------------------------------
	//---------------------------------------------
	bool inMobile;
	
	//---------------------------------------------
	//---------------------------------------------		
	public BeginDelegate OnBeginCallback;
	public MovedDelegate OnMovedCallback;
	public EndDelegate OnEndCallback;

	Camera					cameraGame;
	Camera					cameraGUI;

	/// <summary>
	/// Bit mask of the layers named in layerStoppers, built in Awake.
	/// </summary>
	int						layerStopperMask;
	public string[]			layerStoppers;

	//---------------------------------------------
	//---------------------------------------------				
	bool touchPress;
	bool canTap;
	int currFingerId;
	/// <summary>
	/// Last and previous world positions; move deltas are their difference.
	/// </summary>
	Vector3 currMousePos = Vector3.zero;
	Vector3 prevMousePos = Vector3.zero;
	Vector3 deltaMousePos = Vector3.zero;
	/// <summary>
	/// Mobile hold time, counted only while canTap is still true.
	/// </summary>
	float timeCount;
	/// <summary>
	/// Desktop press start time, used for the tap test.
	/// </summary>
	float saveTime;
	
	//---------------------------------------------
	//---------------------------------------------	
	void OnBegin(Vector2 pos)
	{
		if(OnBeginCallback != null)
			OnBeginCallback(pos);
	}
	
	//---------------------------------------------
	//---------------------------------------------	
	void OnMoved(Vector2 pos, Vector2 dPos)
	{
		if(OnMovedCallback != null)
			OnMovedCallback(pos, dPos);
	}

	//---------------------------------------------
	//---------------------------------------------		
	void OnEnd(bool isTap, Vector2 pos)
	{
		if(OnEndCallback != null)
			OnEndCallback(isTap, pos);
	}
	
	//---------------------------------------------
	//---------------------------------------------	
	void Awake ()
	{
		//---------------------------------------------
		//---------------------------------------------			
		inMobile 		= Application.platform == RuntimePlatform.Android || 
						  Application.platform == RuntimePlatform.IPhonePlayer;

		//---------------------------------------------
		//---------------------------------------------			
		cameraGame		= TransformUtil.GetComponent<Camera>("Main Camera");
		cameraGUI		= TransformUtil.GetComponent<Camera>("Camera");
		
		layerStopperMask			= 0;
		
		for(int i = 0; i < layerStoppers.Length; i++)
		{
			// Masking with 31 keeps the shift in 0 to 31; an unknown name (-1) becomes bit 31.
			layerStopperMask		+= 1 << (LayerMask.NameToLayer(layerStoppers[i]) & 31);
		}
	}

	//---------------------------------------------
	//---------------------------------------------		
	public void Update () 
	{
		//---------------------------------------------
		//---------------------------------------------
		if(!inMobile)
		{			
			//---------------------------------------------			
			// Begin
			//---------------------------------------------
			if(!touchPress)
			{
				if(Input.GetMouseButtonDown(0))
				{
					Ray mousePos	= cameraGUI.ScreenPointToRay(Input.mousePosition);
					
					// 3D raycast from the GUI camera; hitting a stopper layer drops the press
					// entirely.
					if(Physics.Raycast(mousePos, 10000f, layerStopperMask))
					{
						return;
					}
					
					// Converts the screen position to world coordinates; the Vector2 callbacks
					// drop z.
					currMousePos	= cameraGame.ScreenToWorldPoint(Input.mousePosition);
					prevMousePos 	= currMousePos;
					saveTime 		= Time.time;
					OnBegin(currMousePos);
					touchPress 		= true;
				}			
			}
			//---------------------------------------------
			// Update
			//---------------------------------------------			
			else
			{			
				prevMousePos 	= currMousePos;
				currMousePos 	= cameraGame.ScreenToWorldPoint(Input.mousePosition);

				// OnMoved fires only when the position actually changed since the last frame.
				if(currMousePos.x != prevMousePos.x || currMousePos.y != prevMousePos.y)
				{
					deltaMousePos 	= currMousePos - prevMousePos;
					OnMoved(currMousePos, deltaMousePos);
				}

				//---------------------------------------------
				// End
				//---------------------------------------------					
				if(Input.GetMouseButtonUp(0))
				{
					// On desktop a release within 1.2 s counts as a tap, even if the mouse moved.
					if((Time.time - saveTime) < 1.2f)
					{
						OnEnd(true, currMousePos);
					}
					else
					{
						OnEnd(false, currMousePos);
					}
					
					touchPress 		= false;
				}
			}					
		}								
		//---------------------------------------------
		//---------------------------------------------
		else
		{			
			
			// The hold timer advances only until the first move clears canTap.
			if(canTap)
			{
				timeCount += Time.deltaTime;
			}
			
			for(int i=0; i< Input.touches.Length; i++)
			{
				//---------------------------------------------	
				// Begin			
				//---------------------------------------------
				if(!touchPress)
				{
					// Only a Began touch starts tracking, and only when nothing is tracked yet;
					// its fingerId is remembered.
					if(Input.touches[i].phase == TouchPhase.Began)
					{
						currFingerId 	= Input.touches[i].fingerId;
						touchPress 		= true;
						canTap 			= true;
						timeCount 		= 0;
						currMousePos 	= cameraGame.ScreenToWorldPoint(Input.touches[i].position);
						prevMousePos 	= currMousePos;
						OnBegin(currMousePos);	
					}
				}
				//---------------------------------------------
				// Update
				//---------------------------------------------
				else
				{
					if(Input.touches[i].phase == TouchPhase.Moved)
					{
						if(Input.touches[i].fingerId == currFingerId)
						{
							// Any movement of the tracked finger rules out a tap.
							canTap 			= false;
							prevMousePos 	= currMousePos;
							currMousePos 	= cameraGame.ScreenToWorldPoint(Input.touches[i].position);
							deltaMousePos 	= currMousePos - prevMousePos;
							OnMoved(currMousePos, deltaMousePos);
						}
					}
					
					//---------------------------------------------	
					// End				
					//---------------------------------------------
					if(Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled)
					{
						if(Input.touches[i].fingerId == currFingerId)
						{	
							touchPress 		= false;
							// A tap needs no movement and at most 1.2 s held; the end position
							// comes from the touch itself.
							OnEnd(canTap && timeCount <= 1.2f, cameraGame.ScreenToWorldPoint(Input.touches[i].position));
						}
					}
				}
			}
						
		}
	}
}
