/*
 * Rescales the main camera at wake so its visible width matches a 4:3 frame.
 */
using UnityEngine;

public class AspectRatioController : MonoBehaviour
{
	void Awake() 
	{
		float size = (Camera.main.orthographicSize * 1.33333333f) / Camera.main.aspect;
		Camera.main.orthographicSize = size;
	}
}
