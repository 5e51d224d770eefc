using UnityEngine;

public class TimerSound : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void PlayTickSound()
	{
		SoundManager.instance.PlaySound("game", "SFX_MG_2013_BeanCounters_UICountdown321", false);
	}
}
