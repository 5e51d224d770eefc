/*
 * Keeps the level's points and a combo multiplier. Each unloaded bag adds the level's BagPoint
 * times the multiplier and then raises the multiplier up to MaxMultiplier. A death or a bag
 * reaching the ground sets it back to 1. Every change rewrites the score label and the multiplier
 * display.
 */
using UnityEngine;

//--------------------------------------
//--------------------------------------
public class Score : MonoBehaviour
{
	int 	points;
	int		multiplier;
	
	UILabel scoreUI;
	
	//--------------------------------------
	//--------------------------------------
	void Awake()
	{
		// Starts at zero points and multiplier 1 before any level begins.
		ResetPoints();
	}

	//--------------------------------------
	//--------------------------------------
	public int GetPoints()
	{
		return points;
	}

	//--------------------------------------
	//--------------------------------------
	public void ResetPoints()
	{
		points	= 0;
		multiplier	= 1;
		
		UpdateUI();
	}

	//--------------------------------------
	//--------------------------------------
	public void AddPoints()
	{
		// Reads balance for Gameplay's current level on each call, so values follow the level in
		// play.
		BalanceConfig balanceConfig	= ConfigManager.instance.GetBalanceByLevel(Gameplay.instance.currentLevel);
		
		// With BagPoint 10 and MaxMultiplier 3, successive bags score 10, 20, 30, 30, making
		// totals 10, 30, 60, 90.
		points		+= balanceConfig.BagPoint * multiplier;

		//multiplicador
		multiplier++;
		
		if(multiplier > balanceConfig.MaxMultiplier)
		{
			multiplier = balanceConfig.MaxMultiplier;
		}
		
		UpdateUI();
	}
	
	//--------------------------------------
	//--------------------------------------
	public void ResetMultiplier()
	{
		multiplier	= 1;
		
		UpdateUI();
	}
	
	//--------------------------------------
	//--------------------------------------
	void UpdateUI()
	{
		if(scoreUI == null)
		{
			scoreUI		= TransformUtil.GetComponent<UILabel>("ScoreValue");
		}

		scoreUI.text	= points.ToString();
		
		// The display gets multiplier minus one, so the base multiplier of 1 shows as 0.
		MultiplierManager.instance.Show(multiplier - 1);
	}
}
